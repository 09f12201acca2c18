// Stand-in for Unity's Renderer, SpriteRenderer, Sprite, ParticleSystem (+ MainModule, ParticleSystemRenderer) and Camera:
// nothing is drawn or emitted; each keeps the values the scripts set, a particle system "plays" for duration + start
// lifetime in scaled time (or until Stop when looping), and Camera.main finds the enabled camera tagged "MainCamera".
using System;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public sealed class Sprite : Object
    {
        // Stand-in factory (no textures here): a blank sprite with a name, for hosts and tests.
        public static Sprite Placeholder(string name) { return new Sprite { name = name }; }
    }

    public sealed class ParticleSystemRenderer : Renderer { }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public sealed class ParticleSystem : Component
    {
        // Main module values (Unity's defaults), kept on the system; MainModule writes through to them.
        float m_duration = 5f, m_startLifetime = 5f;
        bool m_loop = true;

        [NonSerialized] bool playing;
        [NonSerialized] float start;

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float duration { get { return ps.m_duration; } set { ps.m_duration = value; } }
            public float startLifetime { get { return ps.m_startLifetime; } set { ps.m_startLifetime = value; } }
            public bool loop { get { return ps.m_loop; } set { ps.m_loop = value; } }
        }

        public MainModule main { get { return new MainModule(this); } }

        // Like Unity, Play and Stop act on the child systems too.
        public void Play() { foreach (var p in Family()) { p.playing = true; p.start = Time.time; } }
        public void Stop() { foreach (var p in Family()) p.playing = false; }

        // True from Play until the last particle's life ends (duration + start lifetime), or until Stop when looping.
        public bool isPlaying { get { return playing && (m_loop || Time.time - start < m_duration + m_startLifetime); } }

        ParticleSystem[] Family() { return GetComponentsInChildren<ParticleSystem>(true).Where(p => p != null).ToArray(); }
    }

    public class Camera : Behaviour
    {
        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
    }
}
