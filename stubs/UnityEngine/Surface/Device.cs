// Stand-in for Unity's device API (Input, Touch, KeyCode, Screen, SleepTimeout, SystemInfo, QualitySettings, RectTransformUtility): no keyboard, mouse or touch reaches the player; the device is this machine.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>The player has no keyboard, mouse or touch screen: nothing is ever pressed or polled as touching.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        /// <summary>A handler reading the finger of the tap that called it (the player's `tap`) gets a touch at the screen's centre.</summary>
        public static Touch GetTouch(int index) { return new Touch { position = new Vector2(Screen.width / 2f, Screen.height / 2f), phase = TouchPhase.Stationary }; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return ReadFirst("/sys/class/dmi/id/product_name", null) ?? "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        /// <summary>Stable for this machine and user.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(h).ToLowerInvariant();
            }
        }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        /// <summary>MHz from /proc/cpuinfo; 0 when unknown (as the engine answers).</summary>
        public static int processorFrequency
        {
            get
            {
                string line = ReadFirst("/proc/cpuinfo", "cpu MHz");
                return line != null && double.TryParse(line.Substring(line.IndexOf(':') + 1).Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double mhz) ? (int)mhz : 0;
            }
        }
        static string ReadFirst(string path, string prefix)
        {
            try
            {
                if (!System.IO.File.Exists(path)) return null;
                foreach (string l in System.IO.File.ReadLines(path)) if (prefix == null ? l.Trim().Length > 0 : l.StartsWith(prefix)) return l.Trim();
            }
            catch (Exception) { }
            return null;
        }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
    }

    public static class QualitySettings
    {
        static int s_Level;
        public static int GetQualityLevel() { return s_Level; }
        public static void SetQualityLevel(int index) { s_Level = index; }
    }

    public sealed class RectTransformUtility
    {
        /// <summary>With no camera the point is already in screen space (an overlay canvas).</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
            Vector3 s = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(s.x, s.y);
        }
    }
}
