// Stand-in for Unity's UnityEngine.AudioClip (engine audio): a named buffer of interleaved float
// samples with its channel count and frequency.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float[] m_Data = new float[0];
        int m_Samples, m_Channels = 1, m_Frequency = 44100;

        // The blank placeholder for missing sound: a clip with no samples.
        AudioClip() { }

        public int samples { get { return m_Samples; } }
        public int channels { get { return m_Channels; } }
        public int frequency { get { return m_Frequency; } }
        public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (channels <= 0) throw new ArgumentException("Number of channels passed to AudioClip.Create must be greater than 0");
            if (frequency <= 0) throw new ArgumentException("Frequency passed to AudioClip.Create must be greater than 0");
            return new AudioClip
            {
                name = name,
                m_Samples = Math.Max(0, lengthSamples),
                m_Channels = channels,
                m_Frequency = frequency,
                m_Data = new float[Math.Max(0, lengthSamples) * channels],
            };
        }

        // Both copy data.Length values starting at sample offsetSamples, wrapping past the clip's end.
        public bool GetData(float[] data, int offsetSamples)
        {
            if (m_Data.Length == 0) return false;
            int start = offsetSamples * m_Channels;
            for (int i = 0; i < data.Length; i++) data[i] = m_Data[Index(start + i)];
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            if (m_Data.Length == 0) return false;
            int start = offsetSamples * m_Channels;
            for (int i = 0; i < data.Length; i++) m_Data[Index(start + i)] = data[i];
            return true;
        }

        int Index(int i) { return ((i % m_Data.Length) + m_Data.Length) % m_Data.Length; }
    }
}
