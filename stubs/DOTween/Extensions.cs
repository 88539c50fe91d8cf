// Stand-in for DOTween's shortcut and settings extensions (transform.DOMove(...), image.DOFillAmount(...), .OnComplete(...)).
using System;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Fixed seed so that runs repeat exactly.
        static readonly System.Random ShakeRandom = new System.Random(1);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Move(target, false, endValue, duration, VectorOptions.AllAxes, snapping);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Move(target, false, new Vector3(endValue, 0, 0), duration, new VectorOptions { x = true }, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Move(target, false, new Vector3(0, endValue, 0), duration, new VectorOptions { y = true }, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Move(target, true, endValue, duration, VectorOptions.AllAxes, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Move(target, true, new Vector3(endValue, 0, 0), duration, new VectorOptions { x = true }, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Move(target, true, new Vector3(0, endValue, 0), duration, new VectorOptions { y = true }, snapping);
        }

        static Tweener Move(Transform target, bool local, Vector3 endValue, float duration, VectorOptions axes, bool snapping)
        {
            Tweener t = local
                ? new Tweener(target, () => target.localPosition, v => target.localPosition = v, endValue, duration)
                : new Tweener(target, () => target.position, v => target.position = v, endValue, duration);
            axes.snapping = snapping;
            t.options = axes;
            return DOTween.Register(t);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Tweener t = new Tweener(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
            t.isAngle = true;
            return DOTween.Register(t);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Tweener t = new Tweener(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
            t.isAngle = true;
            return DOTween.Register(t);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Register(new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration));
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            Tweener t = new Tweener(target, () => target.localScale, v => target.localScale = v, new Vector3(0, endValue, 0), duration);
            t.options = new VectorOptions { y = true };
            return DOTween.Register(t);
        }

        // Scale jumps towards start+punch and springs back, vibrato times, overshooting backwards by elasticity (0..1);
        // it ends where it started.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Tweener t = new Tweener(target, () => target.localScale, v => target.localScale = v, punch, duration);
            float clampedElasticity = Math.Clamp(elasticity, 0f, 1f);
            t.offsetAt = f =>
            {
                float wave = (float)Math.Sin(f * Math.PI * (vibrato + 1));
                if (wave < 0)
                {
                    wave *= clampedElasticity;
                }
                return punch * (wave * (1f - f));
            };
            return DOTween.Register(t);
        }

        // The local position shakes through vibrato-per-second random points within strength (each turn away from the last
        // by up to randomness degrees), fading out if fadeOut, and comes back to where it started.
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Tweener t = new Tweener(target, () => target.localPosition, v => target.localPosition = v, Vector3.zero, duration);
            int count = Math.Max(2, (int)(vibrato * duration));
            Vector3[] points = new Vector3[count + 1];
            // This fixed seed makes every run shake along the same path; DOTween draws these
            // angles from UnityEngine.Random, so its shakes differ from run to run.
            double angle = ShakeRandom.NextDouble() * 360;
            for (int i = 1; i < count; i++)
            {
                float fade = fadeOut ? (float)(count - i) / count : 1f;
                angle = angle - 180 + (ShakeRandom.NextDouble() * 2 - 1) * randomness;
                double rad = angle * Math.PI / 180;
                points[i] = new Vector3(strength.x * (float)Math.Cos(rad), strength.y * (float)Math.Sin(rad), strength.z * (float)Math.Cos(rad)) * fade;
            }
            t.offsetAt = f =>
            {
                float at = f * count;
                int i = Math.Min((int)at, count - 1);
                float k = at - i;
                return points[i] + (points[i + 1] - points[i]) * k;
            };
            t.options = new VectorOptions { x = true, y = true, z = true, snapping = snapping };
            return DOTween.Register(t);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = Math.Clamp(endValue, 0f, 1f);
            return DOTween.Register(new Tweener(target, () => new Vector3(target.fillAmount, 0, 0), v => target.fillAmount = v.x, new Vector3(endValue, 0, 0), duration));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        // loops -1 = forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        // The end value is taken as a change from the start value.
        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.isRelative = true;
            return t;
        }
    }
}
