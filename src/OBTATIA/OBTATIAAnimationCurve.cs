/*
 * Holds one AnimationCurve per axis so X, Y and Z can each follow their own timing curve, and is
 * serializable so Unity can edit it in the inspector.
 */
using UnityEngine;

namespace OBTATIA
{
    [System.Serializable]
    public class OBTATIAAnimationCurve
    {
        public AnimationCurve Curve_Z;
        public AnimationCurve Curve_Y;
        public AnimationCurve Curve_X;

        /// <summary>
        /// All three axes reference the same curve object, so changing keys through one axis
        /// changes the others.
        /// </summary>
        public OBTATIAAnimationCurve(AnimationCurve curve)
        {
            Curve_X = curve;
            Curve_Y = curve;
            Curve_Z = curve;
        }

        /// <summary>
        /// The default is a linear ramp from value 0 at time 0 to value 1 at time 1, with a
        /// separate curve object per axis.
        /// </summary>
        public OBTATIAAnimationCurve()
        {
            Keyframe[] ks = new Keyframe[] { new Keyframe(0, 0), new Keyframe(1, 1) };
            Curve_X = new AnimationCurve(ks);
            Curve_Y = new AnimationCurve(ks);
            Curve_Z = new AnimationCurve(ks);
        }
    }
}
