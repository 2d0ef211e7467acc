// Stand-in for Unity's UnityEngine.ReflectionProbe and its UnityEngine.Rendering enums (engine
// rendering): a probe's settings and its render requests, each answered with a new render id.
namespace UnityEngine.Rendering
{
    public enum ReflectionProbeMode { Baked = 0 }
    public enum ReflectionProbeRefreshMode { OnAwake = 0 }
    public enum ReflectionProbeTimeSlicingMode { AllFacesAtOnce = 0 }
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

        public int RenderProbe() { return ++s_lastRenderId; }
    }
}
