// Stand-in for DOTween's tween types (Tween, Tweener, Sequence): time, loops, easing and callbacks of one animation.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal bool hasTarget;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool isRelative;
        internal TweenCallback onComplete;
        internal float elapsed;
        internal bool started;
        internal bool isComplete;

        // One loop's length, or with includeLoops all loops (infinite loops: Infinity).
        public float Duration(bool includeLoops = true)
        {
            if (!includeLoops)
            {
                return duration;
            }
            return loops < 0 ? float.PositiveInfinity : duration * loops;
        }

        internal bool TargetDestroyed()
        {
            return hasTarget && target == null;
        }

        // Puts the tween at time `time` from its start (all loops counted) and fires OnComplete when it reaches the end.
        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed = time;
            bool complete = loops >= 0 && time >= duration * loops;
            int completedLoops;
            float position;
            if (complete)
            {
                completedLoops = Math.Max(loops - 1, 0);
                position = duration;
            }
            else if (duration <= 0)
            {
                completedLoops = 0;
                position = 0;
            }
            else
            {
                completedLoops = (int)(time / duration);
                position = time - completedLoops * duration;
            }
            Apply(position, completedLoops);
            if (complete && !isComplete)
            {
                isComplete = true;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
            else if (!complete)
            {
                isComplete = false;
            }
        }

        // The fraction 0..1 of the loop, run backwards on the odd loops of a yoyo.
        internal float LoopFraction(float position, int completedLoops)
        {
            float t = duration > 0 ? Math.Clamp(position / duration, 0f, 1f) : 1f;
            if (loopType == LoopType.Yoyo && completedLoops % 2 == 1)
            {
                t = 1f - t;
            }
            return t;
        }

        internal abstract void Startup();

        internal abstract void Apply(float position, int completedLoops);
    }

    // A tween of one Vector3 value (floats ride in x) read with a getter and written with a setter.
    public class Tweener : Tween
    {
        readonly DOGetter<Vector3> getter;
        readonly DOSetter<Vector3> setter;
        readonly Vector3 endValue;
        internal VectorOptions options = VectorOptions.AllAxes;
        // For punch and shake: the offset from the start value at a fraction of the loop (the end value is unused).
        internal Func<float, Vector3> offsetAt;
        // For rotations: the change goes the short way round.
        internal bool isAngle;
        Vector3 startValue;
        Vector3 changeValue;

        internal Tweener(UnityEngine.Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            this.target = target;
            hasTarget = target != null;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override void Startup()
        {
            startValue = getter();
            if (isRelative)
            {
                changeValue = endValue;
            }
            else
            {
                changeValue = endValue - startValue;
                if (isAngle)
                {
                    changeValue = new Vector3(ShortAngle(changeValue.x), ShortAngle(changeValue.y), ShortAngle(changeValue.z));
                }
            }
        }

        internal override void Apply(float position, int completedLoops)
        {
            float t = LoopFraction(position, completedLoops);
            Vector3 from = startValue;
            Vector3 value = offsetAt != null ? from + offsetAt(t) : from + changeValue * OutQuad(t);
            setter(options.Constrain(value, getter()));
        }

        // DOTween's default ease.
        static float OutQuad(float t)
        {
            return -t * (t - 2f);
        }

        static float ShortAngle(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180f)
            {
                degrees -= 360f;
            }
            else if (degrees < -180f)
            {
                degrees += 360f;
            }
            return degrees;
        }
    }

    // Tweens placed on one timeline (Append, Join, Insert) and played as one, with linear time like DOTween's sequences.
    public class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        readonly List<float> startTimes = new List<float>();
        float lastInsertTime;

        internal Sequence()
        {
        }

        public Sequence Append(Tween t)
        {
            return Add(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Add(lastInsertTime, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            return Add(atPosition, t);
        }

        Sequence Add(float at, Tween t)
        {
            DOTween.Unregister(t);
            children.Add(t);
            startTimes.Add(at);
            lastInsertTime = at;
            duration = Math.Max(duration, at + t.Duration());
            return this;
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float position, int completedLoops)
        {
            float time = LoopFraction(position, completedLoops) * duration;
            bool backwards = loopType == LoopType.Yoyo && completedLoops % 2 == 1;
            for (int k = 0; k < children.Count; k++)
            {
                int i = backwards ? children.Count - 1 - k : k;
                Tween child = children[i];
                float local = time - startTimes[i];
                if (child.TargetDestroyed() || (local < 0 && !child.started))
                {
                    continue;
                }
                child.Goto(Math.Clamp(local, 0f, child.Duration()));
            }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    // Which axes a Vector3 tween writes (DOMoveX writes only x) and whether values snap to whole numbers.
    internal struct VectorOptions
    {
        public bool x;
        public bool y;
        public bool z;
        public bool snapping;

        public static VectorOptions AllAxes { get { return new VectorOptions { x = true, y = true, z = true }; } }

        public Vector3 Constrain(Vector3 value, Vector3 current)
        {
            Vector3 result = new Vector3(x ? value.x : current.x, y ? value.y : current.y, z ? value.z : current.z);
            if (snapping)
            {
                result = new Vector3((float)Math.Round(result.x), (float)Math.Round(result.y), (float)Math.Round(result.z));
            }
            return result;
        }
    }
}
