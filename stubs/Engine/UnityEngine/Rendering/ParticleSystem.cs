// Stand-in for Unity's UnityEngine.ParticleSystem (engine effects): play and stop (for the system
// and, by default, its child systems) and the emission module's switch.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [SerializeField] bool m_EmissionEnabled = true;
        bool m_Playing, m_Paused;

        public void Play(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) { p.m_Playing = true; p.m_Paused = false; } }
        public void Stop(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) { p.m_Playing = false; p.m_Paused = false; } }

        ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        // A module is a handle on its system: setting it on a copy changes the system.
        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }
            public bool enabled { set { m_System.m_EmissionEnabled = value; } }
        }
    }
}
