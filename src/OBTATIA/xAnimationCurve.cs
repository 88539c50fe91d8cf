/*
 * Mirrors a Unity AnimationCurve in protobuf-annotated classes so protobuf-net can write it.
 * xAnimationCurve holds the two wrap modes and an array of xKeyFrame, and each class has a method
 * to convert from the Unity type and one to convert back to it.
 */
using UnityEngine;

namespace OBTATIA
{
    [ProtoBuf.ProtoContract]
    public class xAnimationCurve
    {
        [ProtoBuf.ProtoMember(2)]
        public WrapMode preWrapMode;
        [ProtoBuf.ProtoMember(3)]
        public WrapMode postWrapMode;
        /// <summary>
        /// Member numbers 1 to 3 identify fields in bytes already written, so reassigning them
        /// breaks reading old data. The array starts empty, so a new instance converts to a curve
        /// with no keys.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public xKeyFrame[] xkeyFrames = new xKeyFrame[0];


        /// <summary>
        /// Copies both wrap modes and converts each key in order, so the result has exactly as many
        /// frames as the source curve has keys.
        /// </summary>
        public static xAnimationCurve ConvertFromAnimationCurve(AnimationCurve crv)
        {
            xAnimationCurve xcrv = new xAnimationCurve();
            xcrv.preWrapMode = crv.preWrapMode;
            xcrv.postWrapMode = crv.postWrapMode;

            xcrv.xkeyFrames = new xKeyFrame[crv.keys.Length];
            for (int i=0;i<xcrv.xkeyFrames.Length;i++)
            {
                xcrv.xkeyFrames[i] = xKeyFrame.ConvertFromKeyFrame(crv.keys[i]);
            }
            return xcrv;
        }

        /// <summary>
        /// Builds the whole Keyframe array first and assigns it in one step, then restores the wrap
        /// modes that ConvertFromAnimationCurve saved.
        /// </summary>
        public AnimationCurve ToAnimationCurve()
        {
            AnimationCurve crv = new AnimationCurve();
            Keyframe[] ks = new Keyframe[xkeyFrames.Length];

            for (int i = 0; i < xkeyFrames.Length; i++)
            {
                ks[i] = xkeyFrames[i].ToKeyFrame();
            }
            crv.keys =  ks;
            crv.preWrapMode = preWrapMode;
            crv.postWrapMode = postWrapMode;

            return crv;
        }
    }

    /// <summary>
    /// Only time, value and the two tangents are stored, so a round trip keeps exactly these four
    /// numbers per key.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class xKeyFrame
    {
        [ProtoBuf.ProtoMember(1)]
        public float time;
        [ProtoBuf.ProtoMember(2)]
        public float value;
        [ProtoBuf.ProtoMember(3)]
        public float inTangent;
        [ProtoBuf.ProtoMember(4)]
        public float outTangent;

        public static xKeyFrame ConvertFromKeyFrame(Keyframe k)
        {
            xKeyFrame xk = new xKeyFrame();
            xk.time = k.time;
            xk.value = k.value;
            xk.inTangent = k.inTangent;
            xk.outTangent = k.outTangent;

            return xk;
        }

        public Keyframe ToKeyFrame()
        {
            return new Keyframe(time, value, inTangent, outTangent);
        }

    }

}
