// Stand-in for Unity's UnityEngine.ReflectionProbe and its UnityEngine.Rendering enums (engine
// rendering): a probe's settings and its render requests, each answered with a new render id.
namespace UnityEngine.Rendering
{
    public enum ReflectionProbeMode { Baked = 0, Realtime = 1, Custom = 2 }
    public enum ReflectionProbeRefreshMode { OnAwake = 0, EveryFrame = 1, ViaScripting = 2 }
    public enum ReflectionProbeTimeSlicingMode { AllFacesAtOnce = 0, IndividualFaces = 1, NoTimeSlicing = 2 }
}

namespace UnityEngine
{
    using UnityEngine.Rendering;

    public sealed class ReflectionProbe : Behaviour
    {
        static int s_lastRenderId;
        static ReflectionProbe() { EngineHost.ResetAll += () => s_lastRenderId = 0; }

        [SerializeField] ReflectionProbeMode m_Mode = ReflectionProbeMode.Baked;
        [SerializeField] ReflectionProbeRefreshMode m_RefreshMode = ReflectionProbeRefreshMode.OnAwake;
        [SerializeField] ReflectionProbeTimeSlicingMode m_TimeSlicingMode = ReflectionProbeTimeSlicingMode.AllFacesAtOnce;
        [SerializeField] float m_Intensity = 1f;
        [SerializeField] int m_Importance = 1;

        public ReflectionProbeMode mode { get { return m_Mode; } set { m_Mode = value; } }
        public ReflectionProbeRefreshMode refreshMode { get { return m_RefreshMode; } set { m_RefreshMode = value; } }
        public ReflectionProbeTimeSlicingMode timeSlicingMode { get { return m_TimeSlicingMode; } set { m_TimeSlicingMode = value; } }
        public float intensity { get { return m_Intensity; } set { m_Intensity = value; } }
        public int importance { get { return m_Importance; } set { m_Importance = value; } }

        // The stand-in renders at once, so every render is finished when asked about.
        public int RenderProbe() { return ++s_lastRenderId; }
        public bool IsFinishedRendering(int renderId) { return renderId > 0 && renderId <= s_lastRenderId; }
    }
}
