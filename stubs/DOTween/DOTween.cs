// Stand-in for the DOTween library (DG.Tweening): real tweens, stepped every frame by a hidden persistent component.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public enum LogBehaviour { ErrorsOnly }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        // Tweens always run in safe mode here (a tween whose target is destroyed is killed) and are never recycled.
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            EnsureComponent();
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Register(new Tweener(null, getter, setter, endValue, duration));
        }

        public static Sequence Sequence()
        {
            return Register(new Sequence());
        }

        internal static T Register<T>(T tween) where T : Tween
        {
            EnsureComponent();
            tweens.Add(tween);
            return tween;
        }

        internal static void Unregister(Tween tween)
        {
            tweens.Remove(tween);
        }

        static void EnsureComponent()
        {
            if (component == null)
            {
                // None yet, or the old one went with an engine reset: its tweens went with it.
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideInHierarchy;
                UnityEngine.Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
        }

        // One frame: every running tween moves on by deltaTime; finished ones and ones whose target is gone are dropped.
        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tweens.Contains(tween))
                {
                    continue;
                }
                if (tween.TargetDestroyed())
                {
                    tweens.Remove(tween);
                    continue;
                }
                try
                {
                    tween.Goto(tween.elapsed + deltaTime);
                }
                catch (Exception e)
                {
                    // Safe mode: an error inside a tween or its callback is reported and the tween dropped.
                    Engine.Report(e, "DOTween tween");
                    tweens.Remove(tween);
                    continue;
                }
                if (tween.isComplete)
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    // The hidden object that drives all tweens, like DOTween's own "[DOTween]" object.
    internal class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Step(Time.deltaTime);
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
