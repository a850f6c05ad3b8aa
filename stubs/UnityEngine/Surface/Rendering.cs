// Stand-in for Unity's rendering components (Camera, Renderer, MeshRenderer, Light, TextMesh, RenderTexture, ParticleSystem): state only, nothing is drawn.
namespace UnityEngine
{
    /// <summary>A perspective camera; the projections are computed from its transform, fieldOfView and the screen's aspect.</summary>
    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public RenderTexture targetTexture { get; set; }
        /// <summary>
        /// This is always the screen's aspect, even when targetTexture is set. Unity derives it
        /// from the target texture's size and the camera's viewport rect.
        /// </summary>
        float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>()) if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        float HalfHeight(float depth) { return depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hh = HalfHeight(Mathf.Abs(p.z) < 1e-6f ? 1e-6f : p.z), hw = hh * aspect;
            return new Vector3(0.5f + 0.5f * p.x / hw, 0.5f + 0.5f * p.y / hh, p.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float hh = HalfHeight(position.z), hw = hh * aspect;
            return transform.position + transform.rotation * new Vector3((position.x - 0.5f) * 2f * hw, (position.y - 0.5f) * 2f * hh, position.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, 1f));
            return new Ray(transform.position, far - transform.position);
        }
    }

    public class Renderer : Component
    {
        Material[] m_Materials;
        public bool enabled { get; set; } = true;
        /// <summary>The renderer's own materials (one, made on first use).</summary>
        public Material[] materials { get { return m_Materials ?? (m_Materials = new[] { new Material(Shader.Find("Standard")) }); } set { m_Materials = value; } }
        public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { materials = new[] { value }; } }
    }

    public class MeshRenderer : Renderer { }

    public sealed class Light : Behaviour { }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class RenderTexture : Texture { }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    /// <summary>Play/Stop flags and an emitted-particle count; nothing is simulated.</summary>
    public sealed class ParticleSystem : Component
    {
        float m_SimulationSpeed = 1f;
        int m_Particles;

        public struct MainModule
        {
            readonly ParticleSystem m_Owner;
            internal MainModule(ParticleSystem owner) { m_Owner = owner; }
            public float simulationSpeed { get { return m_Owner.m_SimulationSpeed; } set { m_Owner.m_SimulationSpeed = value; } }
        }

        public MainModule main { get { return new MainModule(this); } }
        public bool isPlaying { get; private set; } = true; // play on awake
        public int particleCount { get { return m_Particles; } }

        ParticleSystem[] Targets(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
        public void Play() { foreach (var p in Targets(true)) p.isPlaying = true; }
        public void Stop() { Stop(true, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (var p in Targets(withChildren)) { p.isPlaying = false; if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) p.m_Particles = 0; }
        }
        /// <summary>
        /// Particles never expire here: the count only grows until a Stop with
        /// StopEmittingAndClear. Unity removes each particle when its lifetime ends.
        /// </summary>
        public void Emit(int count) { m_Particles += count; }
    }
}
