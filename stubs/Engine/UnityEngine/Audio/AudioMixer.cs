// Stand-in for Unity's UnityEngine.Audio.AudioMixer and AudioMixerSnapshot (engine audio): the
// mixer's exposed parameters as a table, and its snapshots.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        Dictionary<string, float> m_Parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value) { m_Parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return m_Parameters.TryGetValue(name, out value); }
    }

    public class AudioMixerSnapshot : Object
    {
        [SerializeField] AudioMixer m_AudioMixer;

        // Settable here so a scene built in code can give the snapshot its mixer.
        public AudioMixer audioMixer { set { m_AudioMixer = value; } }

        public void TransitionTo(float timeToReach) { }
    }
}
