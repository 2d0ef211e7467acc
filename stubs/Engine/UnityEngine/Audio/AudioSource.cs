// Stand-in for Unity's UnityEngine.AudioSource (engine audio): plays its clip (looping or once) and
// one-shots over it, on the unscaled clock as the audio device does; a sound is playing until its
// clip's length (at the source's pitch) has passed. With playOnAwake the source starts when its
// object becomes active (seen at the start of the next frame); a source that goes inactive stops.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        static List<AudioSource> s_sources = new List<AudioSource>();
        static HashSet<AudioSource> s_active = new HashSet<AudioSource>();
        static AudioSource()
        {
            EngineHost.FrameStarted += WatchActivation;
            EngineHost.ResetAll += () => { s_sources.Clear(); s_active.Clear(); };
        }

        static void WatchActivation()
        {
            s_sources.RemoveAll(s => !s);
            s_active.RemoveWhere(s => !s);
            foreach (AudioSource s in s_sources.ToArray())
            {
                bool active = s.isActiveAndEnabled;
                if (active && s_active.Add(s) && s.m_PlayOnAwake) s.Play();
                if (!active && s_active.Remove(s)) s.Stop();
            }
        }

        public AudioSource() { s_sources.Add(this); }

        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] float m_Pitch = 1f;
        [SerializeField] bool m_Loop;
        bool m_Playing;
        float m_Position, m_Since;          // clip seconds played as of unscaled time m_Since
        List<float> m_OneShotEnds = new List<float>();

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { set { m_Loop = value; } }
        public float pitch { set { m_Position = Played; m_Since = Time.unscaledTime; m_Pitch = value; } }

        public bool isPlaying
        {
            get
            {
                m_OneShotEnds.RemoveAll(end => end <= Time.unscaledTime);
                if (m_Playing && !m_Loop && Played >= ClipLength) m_Playing = false;
                return m_Playing || m_OneShotEnds.Count > 0;
            }
        }

        public void Play()
        {
            m_Playing = m_Clip != null;
            m_Position = 0f;
            m_Since = Time.unscaledTime;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Position = 0f;
            m_OneShotEnds.Clear();
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
            m_OneShotEnds.Add(Time.unscaledTime + Duration(clip.length));
        }

        float ClipLength { get { return m_Clip != null ? m_Clip.length : 0f; } }
        float Played { get { return m_Playing ? m_Position + (Time.unscaledTime - m_Since) * Math.Abs(m_Pitch) : m_Position; } }
        float Duration(float clipSeconds) { return m_Pitch != 0f ? clipSeconds / Math.Abs(m_Pitch) : float.PositiveInfinity; }
    }
}
