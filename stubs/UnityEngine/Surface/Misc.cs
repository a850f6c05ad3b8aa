// Stand-in for Unity's AudioSource, immediate-mode GUI (GUI, GUILayout, GUIContent, GUIStyle, GUISkin), AssetBundle and Social (Game Center): no sound, no drawing, no bundles, not signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>Keeps clip, volume and the playing flag; no sound is made.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public sealed class GUIContent
    {
        public string text { get; }
        public GUIContent(string text) { this.text = text; }
    }

    public sealed class GUIStyleState
    {
        public Color textColor { get; set; } = Color.white;
    }

    public sealed class GUIStyle
    {
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle label { get; } = new GUIStyle();
    }

    /// <summary>Immediate-mode GUI: nothing is drawn and no button is ever pressed.</summary>
    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();
    }

    public static class GUILayout
    {
        public static void Label(GUIContent content) { }
        public static bool Button(string text) { return false; }
    }

    /// <summary>No bundles are shipped: a bundle holds no assets.</summary>
    public class AssetBundle : Object
    {
        public T[] LoadAllAssets<T>() where T : Object { return new T[0]; }
    }

    /// <summary>The platform's social service (Game Center): sign-in answers not signed in.</summary>
    public static class Social
    {
        public static ILocalUser localUser { get; } = new SocialPlatforms.Impl.LocalUser();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        public string id { get { return "0"; } }
        public void Authenticate(Action<bool> callback) { Debug.Log("Social: not signed in (stand-in)"); callback?.Invoke(false); }
    }
}
