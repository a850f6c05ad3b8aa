// Stand-in for Unity's scene and prefab files: builds GameObjects from lines of text, for the player's scene tables and
// the prefab files under Resources (one syntax for both).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// One line an object or a value; blank lines and lines starting with # are skipped.
    /// "A/B/Name" makes an object Name under the object A/B (made as a plain object when no line made it), with the
    /// component Name when the game or the engine has that class; "A/B/Name:Class" gives it the component Class instead
    /// (several lines may add several components to one object); "-A/B/Name" makes it inactive.
    /// "Class.field = value" sets a field of the last component of Class made so far, once every object is made. A value "@path" is the prefab
    /// (or asset) Resources.Load gives for that path, a value naming an object of this file is that object (or its
    /// component of the field's type), "a, b, c" fills an array or a list, "{...}" or "[...]" is JSON.
    /// After the build, a GameObject or component field of a component that is named like one of its object's children,
    /// and is still null, points at that child.
    /// </summary>
    public static class SceneBuilder
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>A class of the game (Assembly-CSharp) or of the engine (UnityEngine.UI, UnityEngine) by its name.</summary>
        public static Type FindClass(string name)
        {
            Assembly game = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Assembly-CSharp") ?? GameAssembly();
            Type t = game?.GetType(name, false) ?? typeof(Object).Assembly.GetType("UnityEngine.UI." + name, false)
                ?? typeof(Object).Assembly.GetType("UnityEngine." + name, false) ?? (name.Contains('.') ? Engine.FindType(name) : null);
            return t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract ? t : null;
        }

        static Assembly GameAssembly()
        {
            try { return Assembly.Load("Assembly-CSharp"); } catch (System.IO.FileNotFoundException) { return null; }
        }

        /// <summary>Builds the lines; returns the root objects in the order they were made. Assets are prefabs (not live).</summary>
        public static List<GameObject> Build(string source, IEnumerable<string> lines, bool asset)
        {
            var made = new Dictionary<string, GameObject>();
            var roots = new List<GameObject>();
            var last = new Dictionary<string, Component>();
            var values = new List<(Component c, string target, string value)>();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int eq = line.IndexOf(" = ", StringComparison.Ordinal);
                if (eq > 0)
                {
                    string target = line.Substring(0, eq).Trim();
                    int dot = target.IndexOf('.');
                    if (dot > 0 && last.TryGetValue(target.Substring(0, dot), out Component owner)) values.Add((owner, target, line.Substring(eq + 3).Trim()));
                    continue; // else the class is not in this file
                }
                bool inactive = line.StartsWith("-");
                if (inactive) line = line.Substring(1);
                int colon = line.IndexOf(':');
                string path = colon < 0 ? line : line.Substring(0, colon);
                string cls = colon < 0 ? path.Substring(path.LastIndexOf('/') + 1) : line.Substring(colon + 1);
                Type t = FindClass(cls);
                if (t == null && colon >= 0) Debug.LogWarning(source + ": no component " + cls + " in the build");
                GameObject go = Made(made, roots, path, asset);
                if (inactive) go.m_ActiveSelf = false;
                last["Transform"] = go.transform; // "Transform.localPosition = x, y, z", "Transform.tag = Player"
                if (t == null) continue;
                Component c = go.GetComponent(t) is Component had && had.GetType() == t ? had : Engine.AddComponent(go, t, false);
                if (c != null) last[t.Name] = c;
            }
            foreach (var (c, target, value) in values) Assign(source, c, target, value, made);
            foreach (var kv in made)
            {
                Transform parent = kv.Value.transform.m_Parent;
                if (parent == null) continue;
                foreach (Component pc in parent.gameObject.m_Components)
                {
                    FieldInfo f = Field(pc.GetType(), kv.Value.name);
                    if (f == null || f.GetValue(pc) != null) continue;
                    if (f.FieldType == typeof(GameObject)) f.SetValue(pc, kv.Value);
                    else if (typeof(Component).IsAssignableFrom(f.FieldType) && kv.Value.GetComponent(f.FieldType) is Component cc) f.SetValue(pc, cc);
                }
            }
            return roots;
        }

        static GameObject Made(Dictionary<string, GameObject> made, List<GameObject> roots, string path, bool asset)
        {
            if (made.TryGetValue(path, out GameObject go)) return go;
            int slash = path.LastIndexOf('/');
            made[path] = go = new GameObject(path.Substring(slash + 1), asset);
            if (slash < 0) { roots.Add(go); return go; }
            GameObject parent = Made(made, roots, path.Substring(0, slash), asset);
            if (asset) go.transform.SetParentRaw(parent.transform, false);
            else go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>A serialized or plain field of the type or its bases, by name.</summary>
        public static FieldInfo Field(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Fields);
                if (f != null && !f.IsStatic && !f.IsInitOnly) return f;
            }
            return null;
        }

        /// <summary>
        /// Sets "Class.field" (or a settable property, such as "Class.tag"), or a field of a nested serializable object
        /// ("Class.a.b", "Class.list[0].b": a missing object or list entry is made on the way).
        /// </summary>
        static void Assign(string source, object c, string target, string value, Dictionary<string, GameObject> made)
        {
            object owner = c;
            string[] steps = target.Substring(target.IndexOf('.') + 1).Split('.');
            try
            {
                for (int i = 0; i < steps.Length; i++)
                {
                    string name = steps[i];
                    int br = name.IndexOf('['), index = br > 0 ? int.Parse(name.Substring(br + 1, name.Length - br - 2)) : -1;
                    FieldInfo f = Field(owner.GetType(), br > 0 ? name.Substring(0, br) : name);
                    bool end = i == steps.Length - 1;
                    PropertyInfo p = f == null && end ? owner.GetType().GetProperty(name) : null;
                    if (p != null && p.CanWrite) { p.SetValue(owner, Value(value, p.PropertyType, made)); return; }
                    if (f == null) { Debug.LogWarning(source + ": no field " + target); return; }
                    if (end && index < 0)
                    {
                        if (value == "null" && owner is Component oc) Engine.s_KeepNull.GetOrCreateValue(oc).Add(f.Name);
                        f.SetValue(owner, Value(value, f.FieldType, made)); return;
                    }
                    object next = f.GetValue(owner);
                    if (next == null) f.SetValue(owner, next = Activator.CreateInstance(f.FieldType));
                    if (index >= 0)
                    {
                        var list = (IList)next;
                        Type et = f.FieldType.GetGenericArguments()[0];
                        while (list.Count <= index) list.Add(end || typeof(Object).IsAssignableFrom(et) ? null : Activator.CreateInstance(et));
                        if (end) { list[index] = Value(value, et, made); return; }
                        next = list[index];
                    }
                    owner = next;
                }
            }
            catch (Exception e) { Debug.LogWarning(source + ": " + target + " = " + value + ": " + e.Message); }
        }

        /// <summary>A ScriptableObject asset file (.asset): a line naming its class, then "Class.field = value" lines.</summary>
        public static ScriptableObject BuildAsset(string source, IEnumerable<string> lines, string name)
        {
            ScriptableObject so = null;
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int eq = line.IndexOf(" = ", StringComparison.Ordinal);
                if (eq < 0) { so = ScriptableObject.CreateInstance(line); if (so != null) so.name = name; }
                else if (so != null) Assign(source, so, line.Substring(0, eq).Trim(), line.Substring(eq + 3).Trim(), null);
            }
            return so;
        }

        /// <summary>Converts a value of a line to the field's type.</summary>
        public static object Value(string s, Type t, IDictionary<string, GameObject> made = null)
        {
            if (t == typeof(string)) return s;
            if ((s.StartsWith("{") || s.StartsWith("[")) && !typeof(Object).IsAssignableFrom(t)) return JsonUtility.FromJson(s, t);
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                object[] items = s.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).Select(x => Value(x, et, made)).ToArray();
                if (t.IsArray) { Array a = Array.CreateInstance(et, items.Length); for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i); return a; }
                var list = (IList)Activator.CreateInstance(t);
                foreach (object o in items) list.Add(o);
                return list;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (s == "null") return null;
                if (s.StartsWith("@")) return Resources.Load(s.Substring(1), t == typeof(Object) ? typeof(GameObject) : t);
                GameObject go = made == null ? GameObject.Find(s) : made.TryGetValue(s, out GameObject m) ? m : null; // no table: a live object (a tap's argument)
                if (go == null) throw new ArgumentException("no object " + s);
                return t == typeof(GameObject) || t == typeof(Object) ? go : go.GetComponent(t);
            }
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t == typeof(bool)) return s == "1" || bool.Parse(s);
            if (t == typeof(Vector3) || t == typeof(Vector2))
            {
                float[] v = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                return t == typeof(Vector2) ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
            }
            return Convert.ChangeType(s, Nullable.GetUnderlyingType(t) ?? t, CultureInfo.InvariantCulture);
        }
    }
}
