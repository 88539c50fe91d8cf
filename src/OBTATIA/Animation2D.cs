using UnityEngine;
using System.Collections.Generic;
using OBTATIA.Scripts;

namespace OBTATIA
{
    /// <summary>
    /// A controller is either idle in pool (disabled) or running in activeAnimationsTweens;
    /// GetFromPool and DeactivateAndAddToPool move it between them.
    /// </summary>
    public static class Animation2D
    {
        private static bool tweenControllerPoolInitiated = false;
        private static List<TweenController> pool = new List<TweenController>();
        private static List<TweenController> activeAnimationsTweens = new List<TweenController>();
        /// <summary>
        /// Only used to give each created controller a distinct GameObject name.
        /// </summary>
        private static int Counter = 0;

        private static Dictionary<string, OBTATIAAnimationCurve> predefinedCurves = new Dictionary<string, OBTATIAAnimationCurve>();

        public enum AnimationMode
        {
            Position,
            LocalPosition,
            EulerAngles,
            LocalEulerAngles,
            LocalScale
        }

        public enum AnimationType
        {
            LERP, SLERP, MOVETOWARDS,CURVE
        }


        /// <summary>
        /// Sets every field first and calls InitAnimation last.
        /// </summary>
        private static void ActivateTweenController(this TweenController tweenCntrl,Transform objTransform, Vector3 to, AnimationMode animationMode, bool repeat, float delay, float timeLength, OBTATIAAnimationCurve aisAnimationCurve, Vector3 DeviationOfEachCoordinate)
        {
            tweenCntrl.objTransform = objTransform;
            tweenCntrl.To = to;
            tweenCntrl.animationMode = animationMode;
            tweenCntrl.Repeat = repeat;
            tweenCntrl.Delay = delay;
            tweenCntrl.timeLength = timeLength;
            tweenCntrl.aisAnimationCurve = aisAnimationCurve;
            tweenCntrl.DeviationOfEachCoordinate = DeviationOfEachCoordinate;
            tweenCntrl.InitAnimation();
        }

        /// <summary>
        /// Pre-creates at most 30 controllers. Only the first call has any effect; later calls add
        /// nothing, whatever the size.
        /// </summary>
        public static void CacheAnimation2D(int size)
        {
            if (size > 30)
                size = 30;
            CheckIfTweenControllerInitated_IfNotThenInitiate(size);
        }

        private static void CheckIfTweenControllerInitated_IfNotThenInitiate(int size)
        {
            if (!tweenControllerPoolInitiated)
            {
                // Set before filling, so a repeated call can never build a second batch.
                tweenControllerPoolInitiated = true;
                for (int i = 0; i < size; i++)
                {
                    DeactivateAndAddToPool(CreateNew());
                }
                Init();
            }
        }

        private static TweenController CreateNew()
        {
            Counter++;
            GameObject obj = new GameObject(("TweenController_" + Counter));
            // Hidden from the hierarchy and kept across scene loads, so pooled controllers outlive
            // the scene that created them.
            obj.hideFlags = HideFlags.HideInHierarchy;
            GameObject.DontDestroyOnLoad(obj);
            return obj.AddComponent<TweenController>();
        }

        /// <summary>
        /// Deactivate And AddToPool is used to Cache the Animation 2D
        /// </summary>
        /// <param name="tweenCntrlr"></param>
        public static void DeactivateAndAddToPool(this TweenController tweenCntrlr)
        {
            // Prevents a duplicate entry, which would let GetFromPool hand one controller to two
            // animations.
            if (pool.Contains(tweenCntrlr))
                return;
            try
            {
                tweenCntrlr.enabled = false;
                pool.Add(tweenCntrlr);
                // Cancels a pending delayed start so it cannot run on a controller that is back in
                // the pool.
                tweenCntrlr.CancelInvoke("InitAnimationDelay");
                activeAnimationsTweens.Remove(tweenCntrlr);
            }catch(System.Exception)
            {
            }
        }


        /// <summary>
        /// To Animate any GameObject this method should be used.
        /// </summary>
        /// <param name="myTransform">it should be transform of the Gameobject to animate it</param>
        /// <param name="to"> it is position to where GameObject needs to animate</param>
        /// <param name="animationMode">"Position," "LocalPosition," "EulerAngles," "LocalEulerAngles," "LocalScale"</param>
        /// <param name="repeat">if you want to repeat the Animation</param>
        /// <param name="delay">delay before starting an animation (ex. "3f")</param>
        /// <param name="aisAnimCurve">It should be equal either null or New OBTATIAAnimationCurve() object (ex. "new OBTATIAAnimationCurve()") to animate with linear speed
        /// or can be used predefined OBTATIAAnimationCurvewhich give various type of animation speed </param>
        /// <param name="LengthOfAnimation">it is time in seconds to lenght of animation (ex. "1.2f")</param>
        /// <param name="DeviationOfEachCoordinate">Deviation to add before starting of animation (ex. "Vector3.one")</param>
        public static void DoAnimate(this Transform myTransform, Vector3 to, AnimationMode animationMode, bool repeat, float delay, OBTATIAAnimationCurve aisAnimCurve, float LengthOfAnimation, Vector3 DeviationOfEachCoordinate)
        {
            // Creates a controller when the pool is empty, so this works without CacheAnimation2D;
            // it is tracked as active before it starts.
            TweenController tweenCntrl = GetFromPool();
            activeAnimationsTweens.Add(tweenCntrl);
            tweenCntrl.ActivateTweenController(myTransform,to,animationMode,repeat,delay,LengthOfAnimation, aisAnimCurve, DeviationOfEachCoordinate);
        }
        
        public static OBTATIAAnimationCurve GetOBTATIAAnimationCurveOfName(string nameOfAnimation)
        {
            // Throws KeyNotFoundException when no curve of that name is registered.
            return predefinedCurves[nameOfAnimation];
        }
        private static TweenController GetFromPool()
        {
            // Reuses an idle controller first; a new one is made only when none is idle.
            if (pool.Count > 0)
            {
                TweenController temp = pool[0];
                pool.RemoveAt(0);
                return temp;
            }
            else
            {
                return CreateNew();
            }
        }

        private static void Init()
        {
            // Loads every TextAsset under Resources/OBTATIAData/AnimationData and unloads each
            // right after reading its text.
            TextAsset[] animationData = Resources.LoadAll<TextAsset>("OBTATIAData/AnimationData");
            for (int i = 0; i < animationData.Length; i++)
            {
                string json = animationData[i].text;
                Resources.UnloadAsset(animationData[i]);
            }
        }

        public static void StopAndRemoveAllAnimations(this Transform transform)
        {
            // Walks backwards because DeactivateAndAddToPool removes entries from this list; a
            // forward loop would skip the entry after each removal.
            for (int i = activeAnimationsTweens.Count - 1; i >= 0; i--)
            {
                if(activeAnimationsTweens[i].objTransform == transform)
                {
                    activeAnimationsTweens[i].DeactivateAndAddToPool();
                }
            }
        }
    }
}
