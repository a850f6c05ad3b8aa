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
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    /// <summary>The player has no keyboard, mouse or touch screen: nothing is ever pressed or polled as touching.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static bool anyKey { get { return false; } }
        public static bool anyKeyDown { get { return false; } }
        /// <summary>A handler reading the finger of the tap that called it (the player's `tap`) gets a touch at the screen's centre.</summary>
        public static Touch GetTouch(int index) { return new Touch { fingerId = index, position = new Vector2(Screen.width / 2f, Screen.height / 2f), phase = TouchPhase.Stationary, tapCount = 1 }; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
        public static float dpi { get { return 96f; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
    }

    public static class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";
        public static string deviceModel { get { return "PC"; } }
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
        public static int processorFrequency { get { return 2000; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
    }

    public static class QualitySettings
    {
        public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int s_Level = 2;
        public static int GetQualityLevel() { return s_Level; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = Mathf.Clamp(index, 0, names.Length - 1); }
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
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) { return RectangleContainsScreenPoint(rect, screenPoint, null); }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            var c = new Vector3[4];
            rect.GetWorldCorners(c);
            Vector2 a = WorldToScreenPoint(cam, c[0]), b = WorldToScreenPoint(cam, c[2]);
            return screenPoint.x >= a.x && screenPoint.x <= b.x && screenPoint.y >= a.y && screenPoint.y <= b.y;
        }
    }
}
