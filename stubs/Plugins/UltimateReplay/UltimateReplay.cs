// Stand-in for Ultimate Replay (UltimateReplay), with the project's additions to ReplayManager: records snapshots of every
// ReplayObject to persistentDataPath/ReplayFiles/ReplayData.replay and plays them back through the behaviours' virtuals.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace UltimateReplay
{
    public static class ReplayTime
    {
        // Where playback is between the last applied snapshot and the next one, 0..1.
        public static float Delta;
        public static float TimeScale = 1f;
    }

    public class ReplayState
    {
        readonly MemoryStream stream;
        readonly BinaryWriter writer;
        readonly BinaryReader reader;

        public ReplayState() { stream = new MemoryStream(); writer = new BinaryWriter(stream); }
        internal ReplayState(byte[] data) { stream = new MemoryStream(data); reader = new BinaryReader(stream); }
        internal byte[] ToArray() { writer.Flush(); return stream.ToArray(); }

        public void Write(bool value) { writer.Write(value); }
        public void Write(int value) { writer.Write(value); }
        public void Write(float value) { writer.Write(value); }
        public void Write(string value) { writer.Write(value ?? ""); }
        public void Write(Vector3 value) { writer.Write(value.x); writer.Write(value.y); writer.Write(value.z); }
        public void Write(Quaternion value) { writer.Write(value.x); writer.Write(value.y); writer.Write(value.z); writer.Write(value.w); }

        public bool ReadBool() { return reader.ReadBoolean(); }
        public int Read32() { return reader.ReadInt32(); }
        public float ReadFloat() { return reader.ReadSingle(); }
        public string ReadString() { return reader.ReadString(); }
        public Vector3 ReadVec3() { return new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()); }
        public Quaternion ReadQuat() { return new Quaternion(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()); }
    }

    public class ReplayBehaviour : MonoBehaviour
    {
        public virtual void Awake() { }
        public virtual void OnEnable() { }
        public virtual void OnReplayStart() { }
        /// <summary>
        /// Nothing in this stub calls OnReplaySpawned or OnReplayPlayPause, because it neither
        /// re-creates recorded objects nor pauses playback. Ultimate Replay calls them when it
        /// spawns an object for playback and when playback is paused or resumed.
        /// </summary>
        public virtual void OnReplaySpawned(Vector3 position, Quaternion rotation) { }
        public virtual void OnReplayPlayPause(bool paused) { }
        public virtual void OnReplayReset() { }
        public virtual void OnReplayUpdate() { }
        public virtual void OnReplaySerialize(ReplayState state) { }
        public virtual void OnReplayDeserialize(ReplayState state) { }
    }

    // Marks an object for recording; its ReplayBehaviours (on it and its children) give and take its state.
    public class ReplayObject : MonoBehaviour
    {
        internal int ReplayId;
        internal List<ReplayBehaviour> observed = new List<ReplayBehaviour>();

        void Awake() { ReplayManager.Register(this); RefreshObservedComponents(); }
        void OnDestroy() { ReplayManager.Unregister(this); }

        public void RefreshObservedComponents() { observed = GetComponentsInChildren<ReplayBehaviour>(true).ToList(); }
    }

    public class ReplayTransform : ReplayBehaviour
    {
        Vector3 lastPosition, targetPosition, lastScale, targetScale;
        Quaternion lastRotation = Quaternion.identity, targetRotation = Quaternion.identity;

        public override void OnReplaySerialize(ReplayState state)
        {
            state.Write(transform.position);
            state.Write(transform.rotation);
            state.Write(transform.localScale);
        }

        public override void OnReplayDeserialize(ReplayState state)
        {
            OnReplayReset();
            targetPosition = state.ReadVec3();
            targetRotation = state.ReadQuat();
            targetScale = state.ReadVec3();
        }

        public override void OnReplayReset()
        {
            lastPosition = targetPosition;
            lastRotation = targetRotation;
            lastScale = targetScale;
        }

        public override void OnReplayUpdate()
        {
            transform.position = Vector3.Lerp(lastPosition, targetPosition, ReplayTime.Delta);
            transform.rotation = Quaternion.Lerp(lastRotation, targetRotation, ReplayTime.Delta);
            transform.localScale = Vector3.Lerp(lastScale, targetScale, ReplayTime.Delta);
        }
    }

    public class ReplayManager : MonoBehaviour
    {
        class Snapshot
        {
            public float time;
            public Dictionary<int, byte[][]> states = new Dictionary<int, byte[][]>();
        }

        static ReplayManager s_Instance;
        static readonly List<ReplayObject> s_Objects = new List<ReplayObject>();
        static int s_NextId;

        public float recordFPS = 10f;

        // The project's additions: assets that playback puts back in place (scene data, so empty unless set).
        public Material shadowMaterial;
        public Material alphaStrikeShadowMaterial;
        public GameObject prefabsTransformer;
        public GameObject prefabsTrueform;
        public List<Texture2D> statusEffectTextures = new List<Texture2D>();
        public List<AudioClip> audioClips = new List<AudioClip>();

        MemoryStream recordStream;
        BinaryWriter recordWriter;
        float recordTime, recordTimer, playTime;
        List<Snapshot> snapshots;
        int appliedFrame;

        public static bool IsRecording { get; private set; }
        public static bool IsReplaying { get; private set; }

        public static ReplayManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType<ReplayManager>();
                    if (s_Instance == null) s_Instance = new GameObject("ReplayManager").AddComponent<ReplayManager>();
                    DontDestroyOnLoad(s_Instance.gameObject);
                }
                return s_Instance;
            }
        }

        static string RecordPath { get { return Path.Combine(Application.persistentDataPath, "ReplayFiles", "ReplayData.replay"); } }

        public Texture2D GetStatusEffectByName(string name) { return statusEffectTextures.Find(t => t != null && t.name == name); }
        public AudioClip GetAudioClipByName(string name) { return audioClips.Find(c => c != null && c.name == name); }

        internal static void Register(ReplayObject obj) { if (!s_Objects.Contains(obj)) { s_Objects.Add(obj); obj.ReplayId = s_NextId++; } }
        internal static void Unregister(ReplayObject obj) { s_Objects.Remove(obj); }

        // Objects are matched between recording and playback by the order they appear in the scene.
        static List<ReplayObject> Live()
        {
            s_Objects.RemoveAll(o => o == null);
            return s_Objects.ToList();
        }

        // The editor gives an object a ReplayObject with its first ReplayBehaviour; a scene that names only the behaviour
        // gets it here, before its states are taken or applied.
        static void AdoptBehaviours()
        {
            foreach (ReplayBehaviour b in FindObjectsOfType<ReplayBehaviour>())
                if (b.GetComponentInParent<ReplayObject>() == null) b.gameObject.AddComponent<ReplayObject>();
        }

        static void Renumber()
        {
            s_NextId = 0;
            foreach (ReplayObject o in Live()) o.ReplayId = s_NextId++;
        }

        /// <summary>
        /// cleanRecording is ignored, and a new stream always replaces the earlier recording. In
        /// Ultimate Replay, false keeps adding to the existing recording instead.
        /// </summary>
        public static void BeginRecording(bool cleanRecording = true)
        {
            ReplayManager m = Instance;
            if (IsReplaying) StopPlayback();
            AdoptBehaviours();
            Renumber();
            m.recordStream = new MemoryStream();
            m.recordWriter = new BinaryWriter(m.recordStream);
            m.recordTime = m.recordTimer = 0f;
            IsRecording = true;
            m.Capture(m.recordWriter);
        }

        public static void StopRecording()
        {
            if (!IsRecording) return;
            ReplayManager m = Instance;
            m.Capture(m.recordWriter);
            m.recordWriter.Flush();
            Directory.CreateDirectory(Path.GetDirectoryName(RecordPath));
            File.WriteAllBytes(RecordPath, m.recordStream.ToArray());
            IsRecording = false;
        }

        public static void BeginPlayback(bool fromStart = false)
        {
            ReplayManager m = Instance;
            if (IsRecording) StopRecording();
            byte[] data = PlaybackData();
            if (data == null || data.Length == 0) { Debug.LogWarning("ReplayManager: no replay to play"); return; }
            m.snapshots = Read(data);
            AdoptBehaviours();
            Renumber();
            m.playTime = m.snapshots[0].time;
            m.appliedFrame = 0;
            IsReplaying = true;
            ReplayTime.Delta = 0f;
            m.Apply(m.snapshots[0]);
            m.ForEach(b => b.OnReplayReset());
            m.ForEach(b => b.OnReplayStart());
        }

        // The scene before playback is not put back: every caller leaves the battle scene right after.
        public static void StopPlayback(bool restorePreviousSceneState = false)
        {
            IsReplaying = false;
        }

        // The project keeps a downloaded replay in FilesReplayManager.filesReplay.memoryStream (in the game's assembly,
        // found by name); without one, the last local recording plays.
        static byte[] PlaybackData()
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType("FilesReplayManager");
                object files = t?.GetField("filesReplay")?.GetValue(null);
                var ms = files == null ? null : t.GetField("memoryStream")?.GetValue(files) as MemoryStream;
                if (ms != null) return ms.ToArray();
            }
            return File.Exists(RecordPath) ? File.ReadAllBytes(RecordPath) : null;
        }

        void Awake()
        {
            if (s_Instance == null) s_Instance = this;
        }

        void Update()
        {
            if (IsRecording)
            {
                recordTime += Time.deltaTime;
                recordTimer += Time.deltaTime;
                if (recordTimer >= 1f / recordFPS)
                {
                    recordTimer = 0f;
                    Capture(recordWriter);
                }
            }
            if (IsReplaying)
            {
                playTime += Time.deltaTime * ReplayTime.TimeScale;
                // The snapshot ahead of the play time is the target the behaviours move towards.
                int frame = snapshots.FindLastIndex(s => s.time <= playTime);
                int target = Math.Min(frame + 1, snapshots.Count - 1);
                while (appliedFrame < target) Apply(snapshots[++appliedFrame]);
                Snapshot a = snapshots[Math.Max(frame, 0)], b = snapshots[target];
                ReplayTime.Delta = b.time > a.time ? Mathf.Clamp01((playTime - a.time) / (b.time - a.time)) : 1f;
                ForEach(x => x.OnReplayUpdate());
            }
        }

        void Capture(BinaryWriter w)
        {
            List<ReplayObject> live = Live();
            w.Write(recordTime);
            w.Write(live.Count);
            foreach (ReplayObject o in live)
            {
                w.Write(o.ReplayId);
                w.Write(o.observed.Count);
                foreach (ReplayBehaviour b in o.observed)
                {
                    var state = new ReplayState();
                    try { if (b != null) b.OnReplaySerialize(state); }
                    catch (Exception e) { Debug.LogError(e); state = new ReplayState(); }
                    byte[] bytes = state.ToArray();
                    w.Write(bytes.Length);
                    w.Write(bytes);
                }
            }
        }

        static List<Snapshot> Read(byte[] data)
        {
            var list = new List<Snapshot>();
            var r = new BinaryReader(new MemoryStream(data));
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                var s = new Snapshot { time = r.ReadSingle() };
                int objects = r.ReadInt32();
                for (int i = 0; i < objects; i++)
                {
                    int id = r.ReadInt32();
                    var states = new byte[r.ReadInt32()][];
                    for (int j = 0; j < states.Length; j++) states[j] = r.ReadBytes(r.ReadInt32());
                    s.states[id] = states;
                }
                list.Add(s);
            }
            return list;
        }

        void Apply(Snapshot s)
        {
            foreach (ReplayObject o in Live())
            {
                byte[][] states;
                if (!s.states.TryGetValue(o.ReplayId, out states)) continue;
                for (int i = 0; i < states.Length && i < o.observed.Count; i++)
                {
                    try { if (o.observed[i] != null) o.observed[i].OnReplayDeserialize(new ReplayState(states[i])); }
                    catch (Exception e) { Debug.LogError(e); }
                }
            }
        }

        void ForEach(Action<ReplayBehaviour> action)
        {
            foreach (ReplayObject o in Live())
                foreach (ReplayBehaviour b in o.observed)
                {
                    try { if (b != null) action(b); }
                    catch (Exception e) { Debug.LogError(e); }
                }
        }
    }
}
