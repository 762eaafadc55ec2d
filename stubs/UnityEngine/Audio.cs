// Stand-ins for UnityEngine.AudioClip and AudioSource (engine audio). No sound is made: a source
// keeps its values and prints what it plays through EngineHost.Output.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds; 0 for a blank clip, whose length is unknown.</summary>
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        private AudioClip m_Clip;
        private float m_Volume = 1f;
        [NonSerialized] private bool m_Playing;
        [NonSerialized] private float m_EndTime;   // Time.time the clip ends; 0 when it has no length and plays until Stop

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

        /// <summary>True from Play/PlayDelayed until Stop or the end of the clip (a clip without a length plays until Stop).</summary>
        public bool isPlaying
        {
            get
            {
                if (m_Playing && m_EndTime > 0f && Time.time >= m_EndTime) m_Playing = false;
                return m_Playing;
            }
        }

        public void Play() { PlayDelayed(0f); }

        public void PlayDelayed(float delay)
        {
            if (m_Clip == null) return;
            m_Playing = true;
            m_EndTime = m_Clip.length > 0f ? Time.time + delay + m_Clip.length : 0f;
            EngineHost.Output(delay > 0f
                ? string.Format(CultureInfo.InvariantCulture, "[audio] play {0} in {1}s", m_Clip.name, delay)
                : "[audio] play " + m_Clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            EngineHost.Output("[audio] play " + clip.name + " (one shot)");
        }

        public void Stop()
        {
            if (m_Playing && m_Clip != null) EngineHost.Output("[audio] stop " + m_Clip.name);
            m_Playing = false;
        }
    }
}
