// Stand-in for UnityEngine.SceneManagement: scenes are built by code the player registers by name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        internal int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }
        SceneManager.SceneInfo Info => SceneManager.Info(m_Handle);
        public int handle => m_Handle;
        public string name => Info?.name;
        /// <summary>
        /// The path is always made from a fixed Assets/Scenes folder and the scene name, whereas
        /// Unity reports the scene asset's real path.
        /// </summary>
        public string path => Info == null ? null : "Assets/Scenes/" + Info.name + ".unity";
        public int buildIndex => Info?.buildIndex ?? -1;
        public bool isLoaded => Info?.loaded ?? false;
        public bool IsValid() => Info != null;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects()
        {
            int h = m_Handle;
            return Engine.LiveObjects().Where(g => g.transform.parent == null && g.m_Scene.m_Handle == h && !g.m_DontDestroy).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
        public bool Equals(Scene o) => m_Handle == o.m_Handle;
        public override bool Equals(object o) => o is Scene s && s.m_Handle == m_Handle;
        public override int GetHashCode() => m_Handle;
    }

    /// <summary>
    /// Scene table: SceneManager.RegisterScene(name, build) adds a scene (build index = order of registration);
    /// build creates the scene's root GameObjects with new GameObject/AddComponent. Components made inside build get their
    /// placeholders and Awake/OnEnable after the whole build, as a scene file would.
    /// </summary>
    public static class SceneManager
    {
        internal class SceneInfo { public string name; public int buildIndex; public bool loaded; }
        static readonly List<(string name, Action build)> s_Table = new List<(string, Action)>();
        static readonly Dictionary<int, SceneInfo> s_Scenes = new Dictionary<int, SceneInfo>();
        static readonly List<(string name, LoadSceneMode mode, SceneLoadOperation op)> s_Pending = new List<(string, LoadSceneMode, SceneLoadOperation)>();
        static int s_NextHandle = 1, s_Active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>Adds (or replaces) a scene of the table; build makes its root objects.</summary>
        public static void RegisterScene(string name, Action build)
        {
            int i = s_Table.FindIndex(e => e.name == name);
            if (i >= 0) s_Table[i] = (name, build); else s_Table.Add((name, build));
        }
        public static int sceneCountInBuildSettings => s_Table.Count;
        public static int sceneCount => s_Scenes.Values.Count(s => s.loaded);

        internal static SceneInfo Info(int h) => s_Scenes.TryGetValue(h, out SceneInfo i) ? i : null;
        internal static void ResetState()
        {
            s_Scenes.Clear(); s_Pending.Clear(); s_Active = 0;
            sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
        }

        public static Scene GetActiveScene() => new Scene(s_Active);
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Scene old = GetActiveScene(); s_Active = scene.m_Handle;
            activeSceneChanged?.Invoke(old, scene);
            return true;
        }
        public static Scene GetSceneByName(string name) => new Scene(s_Scenes.FirstOrDefault(kv => kv.Value.loaded && kv.Value.name == name).Key);
        public static Scene GetSceneByBuildIndex(int index) => new Scene(s_Scenes.FirstOrDefault(kv => kv.Value.loaded && kv.Value.buildIndex == index).Key);
        public static Scene GetSceneAt(int index) => new Scene(s_Scenes.Where(kv => kv.Value.loaded).ElementAtOrDefault(index).Key);

        static string NameOf(int buildIndex) => buildIndex >= 0 && buildIndex < s_Table.Count ? s_Table[buildIndex].name : null;

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(NameOf(sceneBuildIndex), mode); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!Known(sceneName)) return;
            if (Engine.s_InFrame) s_Pending.Add((sceneName, mode, null));
            else LoadSceneNow(sceneName, mode);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(NameOf(sceneBuildIndex), LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(NameOf(sceneBuildIndex), mode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!Known(sceneName)) return null;
            return new SceneLoadOperation(sceneName, mode);
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName) { var s = GetSceneByName(sceneName); return UnloadSceneAsync(s); }
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            // This stub unloads the scene at once and returns an operation that is already done,
            // whereas Unity unloads over later frames. It also has no check against unloading the
            // last loaded scene, which Unity refuses.
            if (!scene.isLoaded) return null;
            Unload(scene);
            var op = new SceneLoadOperation(null, LoadSceneMode.Additive);
            op.Done();
            return op;
        }
        static bool Known(string name)
        {
            if (name != null && s_Table.Any(e => e.name == name)) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return false;
        }
        static void Unload(Scene s)
        {
            // The whole scene is deactivated before any of it is destroyed.
            GameObject[] roots = s.GetRootGameObjects();
            foreach (GameObject g in roots) Engine.DisableForDestroy(g);
            foreach (GameObject g in roots) if (!g.m_Destroyed) Engine.DestroyTree(g);
            s_Scenes[s.m_Handle].loaded = false;
            sceneUnloaded?.Invoke(s);
        }

        internal static void RunPendingLoads()
        {
            var list = s_Pending.ToList(); s_Pending.Clear();
            foreach (var p in list) LoadSceneNow(p.name, p.mode);
        }

        /// <summary>Destroys the old scene (Single mode; DontDestroyOnLoad objects stay), builds the new one, raises sceneLoaded.</summary>
        internal static void LoadSceneNow(string name, LoadSceneMode mode)
        {
            int index = s_Table.FindIndex(e => e.name == name);
            if (index < 0) { Known(name); return; }
            // Every load writes a log line in this stub. Unity logs nothing on a successful scene
            // load.
            Debug.Log("SceneManager: loading " + name);
            Scene old = GetActiveScene();
            if (mode == LoadSceneMode.Single)
                foreach (var kv in s_Scenes.Where(kv => kv.Value.loaded).ToList()) Unload(new Scene(kv.Key));
            int h = s_NextHandle++;
            s_Scenes[h] = new SceneInfo { name = name, buildIndex = index, loaded = true };
            var scene = new Scene(h);
            if (mode == LoadSceneMode.Single) s_Active = h;
            var made = new List<Component>();
            List<Component> outer = Engine.s_Deferred;
            Engine.s_Deferred = made;
            try
            {
                int keep = s_Active; s_Active = h;
                try { s_Table[index].build(); }
                catch (Exception e) { Debug.LogException(e); }
                s_Active = keep;
            }
            finally { Engine.s_Deferred = outer; }
            Engine.FinishBuild(made);
            Time.LevelLoaded();
            if (mode == LoadSceneMode.Single) activeSceneChanged?.Invoke(old, scene);
            sceneLoaded?.Invoke(scene, mode);
        }

        internal sealed class SceneLoadOperation : AsyncOperation
        {
            readonly string m_Name; readonly LoadSceneMode m_Mode; int m_Frames;
            public SceneLoadOperation(string name, LoadSceneMode mode) { m_Name = name; m_Mode = mode; }
            internal void Done() { Complete(); }
            /// <summary>Progress climbs 0.3 a frame to 0.9 and stays there a frame; then, with allowSceneActivation, the scene loads and it ends.</summary>
            protected internal override void Tick()
            {
                if (m_Name == null) { Complete(); return; }
                m_Frames++;
                bool ready = progress >= 0.9f;
                progress = Math.Min(0.9f, m_Frames * 0.3f);
                if (ready && allowSceneActivation)
                {
                    LoadSceneNow(m_Name, m_Mode);
                    Complete();
                }
            }
        }
    }
}
