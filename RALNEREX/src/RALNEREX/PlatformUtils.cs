using UnityEngine;

namespace RALNEREX
{
    /// <summary>
    /// Device facts: the iPhone X screen shape, the build's version code, the Android device id.
    /// </summary>
    public static class PlatformUtils
    {
        /// <summary>
        /// iPhone X and later: the tall 19.5:9 screen with a notch.
        /// </summary>
        public static bool IsIphoneX
        {
            get
            {
                if (Application.platform != RuntimePlatform.IPhonePlayer)
                    return false;
                float ratio = (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height);
                return ratio > 2.1f;
            }
        }

        /// <summary>
        /// The build number shown after the version, as " (n)"; empty when the build has none.
        /// </summary>
        public static string GetBundleVersionCode()
        {
            TextAsset code = Resources.Load<TextAsset>("BundleVersionCode");
            return code != null && !string.IsNullOrEmpty(code.text) ? " (" + code.text.Trim() + ")" : string.Empty;
        }

        public static string GetAndroidDeviceId()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }
    }
}
