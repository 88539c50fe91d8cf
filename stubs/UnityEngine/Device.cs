// Stand-in for the device parts of UnityEngine: SystemInfo, NetworkReachability, Microphone (records a quiet tone),
// AndroidJavaObject/AndroidJavaClass (no Java here: calls answer defaults or further stand-in objects).
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "device-0001"; } }
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Microphone
    {
        // The clip is filled at once with a quiet 440 Hz tone, so a recorded message holds data.
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            int samples = Math.Max(1, lengthSec) * frequency;
            AudioClip clip = AudioClip.Create("Microphone", samples, 1, frequency, false);
            float[] data = new float[samples];
            for (int i = 0; i < samples; i++)
                data[i] = 0.05f * (float)Math.Sin(2 * Math.PI * 440 * i / frequency);
            clip.SetData(data, 0);
            return clip;
        }

        public static void End(string deviceName)
        {
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public string className { get; private set; }

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        // No Java runtime: an object return gives another stand-in, a string "", anything else its default.
        static T Answer<T>(string name)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
                return (T)(object)new AndroidJavaObject(name);
            if (typeof(T) == typeof(string))
                return (T)(object)"";
            return default(T);
        }

        public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName); }
        public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName); }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
