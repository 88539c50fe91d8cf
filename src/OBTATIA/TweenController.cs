/*
 * Drives one tween of a Transform property frame by frame. InitAnimation leaves the component
 * disabled; after Delay, through Invoke or at once, InitAnimationDelay records the start value,
 * resets elapsed and enables it, so Update runs only once from and elapsed are set. Each Update
 * advances elapsed, turns it into t between 0 and 1, and writes from + (To - from) * curve(t) on
 * each axis. GetValue and SetValue pick the property by the same animationMode, so the start is
 * read from the same property that is written. At t = 1 the tween restarts or returns to the pool.
 */
using UnityEngine;

namespace OBTATIA.Scripts
{
    /// <summary>
    /// Runs one Animation2D.DoAnimate: after Delay seconds it moves, turns or scales objTransform
    /// from where it stands (plus DeviationOfEachCoordinate) to To in timeLength seconds, each axis
    /// following its curve of aisAnimationCurve (linear when none). A repeating animation starts
    /// over from the same point; a finished one returns the controller to Animation2D's pool.
    /// </summary>
    public class TweenController : MonoBehaviour
    {
        public Transform objTransform;
        public Vector3 To;
        public Animation2D.AnimationMode animationMode;
        public bool Repeat;
        public float Delay;
        public float timeLength;
        public OBTATIAAnimationCurve aisAnimationCurve;
        public Vector3 DeviationOfEachCoordinate;

        private Vector3 from;
        private float elapsed;

        /// <summary>
        /// Called by Animation2D once every field is set. The pooled controller is disabled until
        /// the delay has passed.
        /// </summary>
        public void InitAnimation()
        {
            // Disabling keeps Update from running with the from and elapsed left by an earlier use
            // of this pooled controller.
            enabled = false;
            if (Delay > 0)
            {
                // Invoke finds the method by its name, so that name string must match
                // InitAnimationDelay exactly.
                Invoke("InitAnimationDelay", Delay);
            }
            else
            {
                InitAnimationDelay();
            }
        }

        void InitAnimationDelay()
        {
            // At y 0 with a deviation of y 10 and To at y 50, the object jumps to 10 and then
            // moves 40.
            from = GetValue() + DeviationOfEachCoordinate;
            elapsed = 0;
            SetValue(from);
            enabled = true;
        }

        void Update()
        {
            if (objTransform == null)
            {
                // A destroyed target ends the tween at once and hands the controller back to the
                // pool.
                this.DeactivateAndAddToPool();
                return;
            }
            elapsed += Time.deltaTime;
            // timeLength 2 with 0.5 s elapsed gives t = 0.25; a zero or negative length gives t =
            // 1, so the value lands on To in the first frame.
            float t = timeLength > 0 ? elapsed / timeLength : 1;
            if (t > 1)
            {
                t = 1;
            }
            SetValue(new Vector3(
                from.x + (To.x - from.x) * Progress(aisAnimationCurve == null ? null : aisAnimationCurve.Curve_X, t),
                from.y + (To.y - from.y) * Progress(aisAnimationCurve == null ? null : aisAnimationCurve.Curve_Y, t),
                from.z + (To.z - from.z) * Progress(aisAnimationCurve == null ? null : aisAnimationCurve.Curve_Z, t)));
            if (t >= 1)
            {
                if (Repeat)
                {
                    // Repeat snaps back to the stored from rather than playing backward, and the
                    // deviation is not added again.
                    elapsed = 0;
                    SetValue(from);
                }
                else
                {
                    this.DeactivateAndAddToPool();
                }
            }
        }

        static float Progress(AnimationCurve curve, float t)
        {
            return curve == null ? t : curve.Evaluate(t);
        }

        Vector3 GetValue()
        {
            switch (animationMode)
            {
                case Animation2D.AnimationMode.Position:
                    return objTransform.position;
                case Animation2D.AnimationMode.LocalPosition:
                    return objTransform.localPosition;
                case Animation2D.AnimationMode.EulerAngles:
                    return objTransform.eulerAngles;
                case Animation2D.AnimationMode.LocalEulerAngles:
                    return objTransform.localEulerAngles;
                // Any mode other than the four named ones uses localScale, in the same way as
                // SetValue.
                default:
                    return objTransform.localScale;
            }
        }

        void SetValue(Vector3 value)
        {
            switch (animationMode)
            {
                case Animation2D.AnimationMode.Position:
                    objTransform.position = value;
                    break;
                case Animation2D.AnimationMode.LocalPosition:
                    objTransform.localPosition = value;
                    break;
                case Animation2D.AnimationMode.EulerAngles:
                    objTransform.eulerAngles = value;
                    break;
                case Animation2D.AnimationMode.LocalEulerAngles:
                    objTransform.localEulerAngles = value;
                    break;
                default:
                    objTransform.localScale = value;
                    break;
            }
        }
    }
}
