// Stand-in for Unity's rendering components (Camera, Renderer, MeshRenderer, Light, TextMesh, RenderTexture, ParticleSystem): state only, nothing is drawn.
using System;

namespace UnityEngine
{
    /// <summary>A perspective camera; the projections are computed from its transform, fieldOfView and the screen's aspect.</summary>
    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>()) if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hh = HalfHeight(Mathf.Abs(p.z) < 1e-6f ? 1e-6f : p.z), hw = hh * aspect;
            return new Vector3(0.5f + 0.5f * p.x / hw, 0.5f + 0.5f * p.y / hh, p.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float hh = HalfHeight(position.z), hw = hh * aspect;
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * hw, (position.y - 0.5f) * 2f * hh, position.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z)); }
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
            Vector3 origin = orthographic ? ViewportToWorldPoint(new Vector3(position.x, position.y, 0f)) : transform.position;
            return new Ray(origin, orthographic ? transform.forward : far - origin);
        }
        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(new Vector3(position.x / Screen.width, position.y / Screen.height, 0f)); }
    }

    public class Renderer : Component
    {
        Material[] m_Materials;
        public bool enabled { get; set; } = true;
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public Material[] sharedMaterials { get { return m_Materials ?? (m_Materials = new[] { new Material(Shader.Find("Standard")) }); } set { m_Materials = value; } }
        public Material sharedMaterial { get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; } set { sharedMaterials = new[] { value }; } }
        /// <summary>As in the engine, the renderer's own copies (made on first use).</summary>
        public Material[] materials
        {
            get
            {
                if (!m_Instanced) { m_Instanced = true; sharedMaterials = Array.ConvertAll(sharedMaterials, m => m == null ? null : new Material(m)); }
                return sharedMaterials;
            }
            set { sharedMaterials = value; m_Instanced = true; }
        }
        bool m_Instanced;
        public Material material { get { Material[] m = materials; return m.Length > 0 ? m[0] : null; } set { materials = new[] { value }; } }
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public enum LightType { Spot, Directional, Point }
    public enum LightShadows { None, Hard, Soft }

    public sealed class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Directional;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public LightShadows shadows { get; set; }
    }

    public enum TextAlignment { Left, Center, Right }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public float characterSize { get; set; } = 1f;
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { }
        public bool Create() { return true; }
        public void Release() { }
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    /// <summary>Play/Stop/Pause flags and an emitted-particle count; nothing is simulated.</summary>
    public sealed class ParticleSystem : Component
    {
        bool m_Playing = true, m_Paused;
        int m_Particles;

        public struct MainModule
        {
            readonly ParticleSystem m_Owner;
            internal MainModule(ParticleSystem owner) { m_Owner = owner; }
            public float simulationSpeed { get { return m_Owner.m_SimulationSpeed; } set { m_Owner.m_SimulationSpeed = value; } }
            public bool loop { get { return m_Owner.m_Loop; } set { m_Owner.m_Loop = value; } }
            public float duration { get { return m_Owner.m_Duration; } }
        }
        internal float m_SimulationSpeed = 1f, m_Duration = 5f;
        internal bool m_Loop = true;

        public MainModule main { get { return new MainModule(this); } }
        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isStopped { get { return !m_Playing; } }
        public bool isPaused { get { return m_Paused; } }
        public int particleCount { get { return m_Particles; } }

        ParticleSystem[] Targets(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (var p in Targets(withChildren)) { p.m_Playing = true; p.m_Paused = false; } }
        public void Stop() { Stop(true, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (var p in Targets(withChildren)) { p.m_Playing = false; p.m_Paused = false; if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) p.m_Particles = 0; }
        }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (var p in Targets(withChildren)) p.m_Paused = true; }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { foreach (var p in Targets(withChildren)) p.m_Particles = 0; }
        public void Emit(int count) { m_Particles += count; }
    }
}
