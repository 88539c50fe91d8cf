/*
 * Static helpers for Base64 and UTF-8 text conversion, for pinning and serializing
 * AnimationCurves, and for clamping floats. A curve is written as keys ending in '$', each holding
 * five comma-separated fields, and DecodeCurve reads the same layout back. Invariant culture keeps
 * the decimal point as '.', so it never clashes with the comma separator.
 */
using UnityEngine;
using System;
using System.Globalization;

namespace OBTATIA
{
    public static class GeneralExtension
    {

        #region Encrypt/decrypt  
        public static String Base64Decode(String base64EncodedData)
        {
            // FromBase64String throws FormatException on input that is not valid Base64.
            byte[] bytes = System.Convert.FromBase64String (base64EncodedData);
            return System.Text.Encoding.UTF8.GetString (bytes);
        }

        public static String Base64Encode(String plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes (plainText);
            return System.Convert.ToBase64String (plainTextBytes);
        }

        public static void CorrectTheOBTATIACurve(this OBTATIAAnimationCurve animCurve)
        {
            CorrectTheCurve(animCurve.Curve_X);
            CorrectTheCurve(animCurve.Curve_Y);
            CorrectTheCurve(animCurve.Curve_Z);
        }

        /// <summary>
        /// Pins the first key to time 0, value 0 and the last key to time 1, value 1. An empty
        /// curve throws, and with a single key both writes hit that key, which ends at (1,1).
        /// </summary>
        public static void CorrectTheCurve (this AnimationCurve curve)
        {
            Keyframe[] keys = curve.keys;
            keys[0].value = 0;
            keys[0].time = 0;
            keys[(keys.Length - 1)].value = 1;
            keys[(keys.Length - 1)].time = 1;
            // AnimationCurve.keys hands back a copy, so the changed array has to be assigned back
            // to take effect.
            curve.keys = keys;
        }

        static string CurveToString(this AnimationCurve animationCurve) 
        {
            Keyframe[] keys = animationCurve.keys;
            string returnString = string.Empty;

            for (int i = 0; i < keys.Length; i++)
            {
                // Field order is inTangent, outTangent, tangentMode, time, value, and DecodeCurve
                // parses them in that order.
                returnString += keys[i].inTangent.ToString(CultureInfo.InvariantCulture) +","+ keys[i].outTangent.ToString(CultureInfo.InvariantCulture) +","+ keys[i].tangentMode +","+ keys[i].time.ToString(CultureInfo.InvariantCulture) +","+ keys[i].value.ToString(CultureInfo.InvariantCulture) +"$";
            }

            return returnString;
        }

        public static string DecodeBase64String(this String str)
        {
            return Base64Decode (str);
        }

        static AnimationCurve DecodeCurve(this string data)
        {
            AnimationCurve animCurve = new AnimationCurve();

            string[] _curveData = data.Split('$');
            // Each key ends with '$', so Split leaves an empty last piece that is skipped.
            // "0,0,0,0,0$1,1,0,1,1$" splits into three pieces and yields two keys. A malformed
            // field makes Parse throw.
            for (int i = 0; i < _curveData.Length-1; i++)
            {
                string[] _data = _curveData[i].Split(',');

                Keyframe key = new Keyframe();

                key.inTangent  =  float.Parse(_data[0], CultureInfo.InvariantCulture) ;
                key.outTangent =  float.Parse(_data[1], CultureInfo.InvariantCulture) ;
                key.tangentMode=  int.Parse(_data[2]) ;
                key.time       =  float.Parse(_data[3], CultureInfo.InvariantCulture) ;
                key.value      =  float.Parse(_data[4], CultureInfo.InvariantCulture) ;

                animCurve.AddKey(key);
            }

            return animCurve;
        }


        public static String EncodeBase64String(this String str)
        {
            return Base64Encode (str);
        }

        #endregion

        #region Convert
        /// <summary>
        /// Encodes as UTF-8, despite the ASCII in the name.
        /// </summary>
        public static byte[] GetASCIIBytes(this String str)
        {
            return System.Text.Encoding.UTF8.GetBytes (str);
        }

        public static String GetASCIIString(this byte[] b)
        {
            return System.Text.Encoding.UTF8.GetString (b);
        }
        #endregion


        #region Normalization
        /// <summary>
        /// Clamps to the range -1 to 1: 1.5 becomes 1 and -3 becomes -1. NaN fails both comparisons
        /// and is returned unchanged.
        /// </summary>
        public static float Normalize(this float _value)
        {
            if (_value > 1) 
            {
                return 1;
            }
            else if(_value < -1)
            {
                return -1;
            }
            else
            {
                return _value;
            }
        }
        #endregion
    }
}
