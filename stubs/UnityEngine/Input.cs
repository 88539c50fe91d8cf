// Stand-in for UnityEngine.Input: keys pressed by the player (PressKey: down for the next frame only),
// and the location service fed from the DEVICE_LOCATION environment setting ("lat,lon[,alt]"; unset = location off).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Input
    {
        // Key -> the frame (Time.frameCount) in which it is down.
        static readonly Dictionary<KeyCode, int> pressed = new Dictionary<KeyCode, int>();
        static readonly LocationService locationService = new LocationService();

        public static LocationService location { get { return locationService; } }

        // The key goes down in the next frame and up again after it (a tap).
        public static void PressKey(KeyCode key)
        {
            pressed[key] = Time.frameCount + 1;
        }

        static bool IsDownThisFrame(KeyCode key)
        {
            int frame;
            if (!pressed.TryGetValue(key, out frame)) return false;
            // A press from before the clock was reset (Engine.Reset) lies in the future: drop it.
            if (frame > Time.frameCount + 1) pressed.Remove(key);
            return frame == Time.frameCount;
        }

        public static bool GetKeyDown(KeyCode key) { return IsDownThisFrame(key); }
        public static bool GetKeyUp(KeyCode key) { return IsDownThisFrame(key); }

        public static bool GetMouseButtonDown(int button) { return IsDownThisFrame(KeyCode.Mouse0 + button); }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public enum LocationServiceStatus
    {
        Stopped = 0,
        Initializing = 1,
        Running = 2,
        Failed = 3
    }

    public struct LocationInfo
    {
        public float latitude;
        public float longitude;
        public float altitude;
    }

    public class LocationService
    {
        LocationServiceStatus currentStatus = LocationServiceStatus.Stopped;
        LocationInfo data;

        static string Setting { get { return Environment.GetEnvironmentVariable("DEVICE_LOCATION"); } }

        public bool isEnabledByUser { get { return !string.IsNullOrWhiteSpace(Setting); } }
        public LocationServiceStatus status { get { return currentStatus; } }
        public LocationInfo lastData { get { return data; } }

        public void Start()
        {
            Start(10f, 10f);
        }

        // The fix is there at once; a setting that is unset or not "lat,lon[,alt]" makes the service fail.
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
        {
            string setting = Setting;
            string[] parts = (setting ?? "").Split(',');
            float lat = 0, lon = 0, alt = 0;
            bool ok = isEnabledByUser && parts.Length >= 2 && parts.Length <= 3
                && float.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                && float.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lon)
                && (parts.Length == 2 || float.TryParse(parts[2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out alt));
            if (!ok)
            {
                currentStatus = LocationServiceStatus.Failed;
                return;
            }
            data = new LocationInfo
            {
                latitude = lat,
                longitude = lon,
                altitude = alt
            };
            currentStatus = LocationServiceStatus.Running;
        }

        public void Stop()
        {
            currentStatus = LocationServiceStatus.Stopped;
        }
    }
}
