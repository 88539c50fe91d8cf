/*
 * Extension methods that turn an AnimationCurve into protobuf bytes and back, using
 * xAnimationCurve for the conversion and xSerialization for the encoding.
 */
using UnityEngine;

namespace OBTATIA
{
    public static class xAnimationCurveExtended
    {
        public static byte[] SerializeAnimationCurve(this AnimationCurve curve)
        {
            xAnimationCurve xcrv = xAnimationCurve.ConvertFromAnimationCurve(curve);
            return xSerialization<xAnimationCurve>.SerializeProto(xcrv);
        }

        public static AnimationCurve DeserializeAnimationCurve(this byte[] byt)
        {
            xAnimationCurve xcrv = xSerialization<xAnimationCurve>.DeserializeProto(byt);
            return xcrv.ToAnimationCurve();
        }
    }
}
