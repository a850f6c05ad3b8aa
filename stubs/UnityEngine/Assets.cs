// Stand-in for Unity's Resources, asset types (TextAsset, Sprite, Texture2D, AudioClip, ...) and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }
        public byte[] bytes => m_Bytes;
        public override string ToString() => text;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; }
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, ETC_RGB4 = 34, ETC2_RGBA8 = 47 }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        byte[] m_Data;
        public TextureFormat format { get; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width; this.height = height; format = textureFormat;
            m_Pixels = new Color[Math.Max(0, width * height)];
        }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }
        /// <summary>
        /// Unlike Unity's shared built-in white texture, this gives a new 4x4 texture on every
        /// call, and its pixels keep their default value rather than being white.
        /// </summary>
        public static Texture2D whiteTexture => new Texture2D(4, 4);
        /// <summary>
        /// Unlike Unity's shared built-in black texture, this gives a new 4x4 texture on every
        /// call, with pixels left at their default value.
        /// </summary>
        public static Texture2D blackTexture => new Texture2D(4, 4);
        /// <summary>
        /// Out-of-range coordinates are always clamped here, while Unity clamps or repeats them
        /// according to wrapMode. A texture with no pixels gives Color.clear.
        /// </summary>
        public Color GetPixel(int x, int y) => m_Pixels.Length == 0 ? Color.clear : m_Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = c; }
        public Color[] GetPixels() => (Color[])m_Pixels.Clone();
        public void SetPixels(Color[] colors) { m_Pixels = (Color[])colors.Clone(); }
        public Color32[] GetPixels32() => m_Pixels.Select(c => (Color32)c).ToArray();
        public void SetPixels32(Color32[] colors) { m_Pixels = colors.Select(c => (Color)c).ToArray(); }
        /// <summary>
        /// Does nothing here, while Unity uploads the pixel changes to the GPU.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public bool Resize(int w, int h) { width = w; height = h; m_Pixels = new Color[w * h]; return true; }
        /// <summary>
        /// Unlike Unity, the bytes are not decoded: width, height and pixels stay as they were, and
        /// any non-empty array counts as success.
        /// </summary>
        public bool LoadImage(byte[] data) { m_Data = data; return data != null && data.Length > 0; }
        public bool LoadImage(byte[] data, bool markNonReadable) => LoadImage(data);
        public void LoadRawTextureData(byte[] data) { m_Data = data; }
        public byte[] GetRawTextureData() => m_Data ?? new byte[0];
        /// <summary>
        /// Returns whatever bytes were last loaded instead of encoding the current pixels to PNG as
        /// Unity does. SetPixel changes never reach the output.
        /// </summary>
        public byte[] EncodeToPNG() => m_Data ?? new byte[0];
        public byte[] EncodeToJPG() => m_Data ?? new byte[0];
        public byte[] EncodeToJPG(int quality) => EncodeToPNG();
        /// <summary>
        /// A no-op here; Unity copies pixels from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border { get; private set; }
        /// <summary>
        /// The box is always centred on the origin here. Unity offsets a sprite's bounds by its
        /// pivot.
        /// </summary>
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public Sprite() { texture = new Texture2D(2, 2); rect = new Rect(0, 0, 2, 2); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
            => new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        /// <summary>
        /// The extrude value is ignored here, and the overload below ignores meshType as well;
        /// Unity uses both when building the sprite mesh.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) => Create(texture, rect, pivot, pixelsPerUnit);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) => Create(texture, rect, pivot, pixelsPerUnit);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        { Sprite s = Create(texture, rect, pivot, pixelsPerUnit); s.border = border; return s; }
    }
    public enum SpriteMeshType { FullRect, Tight }

    [Serializable]
    public struct Bounds
    {
        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        public void Encapsulate(Vector3 p) { Vector3 a = Vector3.Min(min, p), b = Vector3.Max(max, p); center = (a + b) * 0.5f; extents = (b - a) * 0.5f; }
        public bool Intersects(Bounds o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public bool LoadAudioData() => true;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
    }

    /// <summary>Loads assets by path: text files from &lt;app dir&gt;/Resources, prefab (.prefab) and ScriptableObject (.asset) files
    /// built by SceneBuilder, blank placeholders for the rest.</summary>
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();
        internal static void ResetCache() { s_Cache.Clear(); }
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        static string FindFile(string path)
        {
            string full = Path.Combine(Root, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            if (File.Exists(full)) return full;
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta"));
        }
        static string Stem(string path) => Path.GetFileName(path.Replace('\\', '/'));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        /// <summary>
        /// Unity returns null when no asset exists at the path. Here, a path with no matching file
        /// still gives a blank placeholder for most types. Only TextAsset requests and failed
        /// prefab or .asset matches give null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            if (s_Cache.TryGetValue((path, type), out Object cached) && cached != null) return cached;
            Object result;
            string file = FindFile(path);
            if (file != null && file.EndsWith(".prefab") && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
            {
                GameObject root = Prefab(path, file);
                result = type == typeof(Object) || type == typeof(GameObject) ? root : root.GetComponent(type) ?? root.GetComponentInChildren(type, true);
                if (result == null) return null;
            }
            else if (file != null && file.EndsWith(".asset") && (type == typeof(Object) || typeof(ScriptableObject).IsAssignableFrom(type)))
            {
                result = SceneBuilder.BuildAsset(file, File.ReadAllLines(file), Stem(path));
                if (result == null || !type.IsInstanceOfType(result)) return null;
            }
            else if (type.IsAssignableFrom(typeof(TextAsset)) && file != null) result = new TextAsset(File.ReadAllBytes(file)) { name = Stem(path) };
            else if (type == typeof(TextAsset)) return null;
            else result = Placeholder(type, Stem(path));
            if (result != null) s_Cache[(path, type)] = result;
            return result;
        }
        /// <summary>The prefab file's root object, built once (not live).</summary>
        static GameObject Prefab(string path, string file)
        {
            if (s_Cache.TryGetValue((path, typeof(GameObject)), out Object cached) && cached != null) return (GameObject)cached;
            GameObject root = SceneBuilder.Build(file, File.ReadAllLines(file), true).FirstOrDefault() ?? new GameObject(Stem(path), true);
            s_Cache[(path, typeof(GameObject))] = root;
            return root;
        }
        /// <summary>A blank asset of the type: a prefab GameObject (not live) for GameObject/Object/components, else a new instance.</summary>
        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, true);
                if (type == typeof(Object) || type == typeof(GameObject)) return go;
                return type.IsAbstract ? null : Engine.AddComponent(go, type, false);
            }
            if (type.IsAbstract) return null;
            if (typeof(ScriptableObject).IsAssignableFrom(type)) { var so = (ScriptableObject)Activator.CreateInstance(type, true); so.name = name; return so; }
            try { var o = (Object)Activator.CreateInstance(type, true); o.name = name; return o; }
            catch (MissingMethodException) { return null; }
        }
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(Root, path.Replace('\\', '/'));
            if (systemTypeInstance == typeof(TextAsset))
                return Directory.Exists(dir) ? Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f)
                    .Select(f => (Object)new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileNameWithoutExtension(f) }).ToArray() : new Object[0];
            bool view = systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance);
            if (Directory.Exists(dir)) // a folder: its prefab files; for other asset types (sprites, ...) each file, a blank one named after it
                return Directory.GetFiles(dir, view ? "*.prefab" : "*").Where(f => !f.EndsWith(".meta")).OrderBy(f => f)
                    .Select(f => Load(path.TrimEnd('/') + "/" + Path.GetFileNameWithoutExtension(f), systemTypeInstance)).Where(o => o != null).ToArray();
            if (path.EndsWith("/")) return new Object[0];
            Object p = Load(path, systemTypeInstance);
            return p == null ? new Object[0] : new[] { p };
        }
        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        /// <summary>
        /// The asset is loaded at once on the calling thread, so asset is already set before the
        /// request completes on its first tick. Unity loads in the background.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type) { var r = new ResourceRequest(Load(path, type)); return r; }
        /// <summary>
        /// Frees nothing here, unlike Unity.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new ResourceRequest(null); return op; }
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; }
        internal ResourceRequest(Object asset) { this.asset = asset; }
        protected internal override void Tick() { Complete(); }
    }

    /// <summary>JSON of public and [SerializeField] fields (System.Text.Json with fields, no properties).</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_Options = MakeOptions(false), s_Pretty = MakeOptions(true);
        static JsonSerializerOptions MakeOptions(bool indented)
        {
            var resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(UnityFields);
            return new JsonSerializerOptions
            {
                IncludeFields = true, WriteIndented = indented, TypeInfoResolver = resolver,
                AllowTrailingCommas = true, ReadCommentHandling = JsonCommentHandling.Skip,
                NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
            };
        }
        static void UnityFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object || info.Type.IsPrimitive) return;
            info.Properties.Clear();
            var seen = new HashSet<string>();
            for (Type t = info.Type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Fields that hold UnityEngine.Object references are left out entirely.
                    // Unity's JsonUtility writes them as instance IDs.
                    if (!Engine.IsSerialized(f) || typeof(Object).IsAssignableFrom(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType) || !seen.Add(f.Name)) continue;
                    FieldInfo fi = f;
                    JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                    p.Get = o => fi.GetValue(o);
                    p.Set = (o, v) => fi.SetValue(o, v);
                    info.Properties.Add(p);
                }
        }
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? s_Pretty : s_Options);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            return JsonSerializer.Deserialize(json, type, s_Options);
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            object fresh = FromJson(json, objectToOverwrite.GetType());
            if (fresh == null) return;
            using JsonDocument doc = JsonDocument.Parse(json);
            for (Type t = objectToOverwrite.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Engine.IsSerialized(f) && doc.RootElement.TryGetProperty(f.Name, out _)) f.SetValue(objectToOverwrite, f.GetValue(fresh));
        }
    }
}
