// Stand-in for UnityEngine.MovieTexture (engine movie asset). No video is decoded: Play "plays"
// for the movie's duration on the simulated clock (Time.time) and then the movie has ended.
namespace UnityEngine
{
    public class MovieTexture : Texture
    {
        // The length can't be read from the file here; every movie lasts this long.
        internal const float StandInDuration = 5f;

        private bool m_Playing;
        private float m_StartTime;
        private AudioClip m_AudioClip;

        public float duration { get { return StandInDuration; } }
        public bool isReadyToPlay { get { return true; } }

        public bool isPlaying
        {
            get
            {
                if (m_Playing && Time.time - m_StartTime >= duration) m_Playing = false;
                return m_Playing;
            }
        }

        /// <summary>The movie's sound track, as long as the movie.</summary>
        public AudioClip audioClip
        {
            get
            {
                if (m_AudioClip == null)
                {
                    m_AudioClip = new AudioClip();
                    m_AudioClip.name = name;
                    m_AudioClip.length = duration;
                }
                return m_AudioClip;
            }
        }

        public void Play()
        {
            if (m_Playing) return;
            m_Playing = true;
            m_StartTime = Time.time;
            EngineHost.Output("[movie] play " + name);
        }

        /// <summary>Stops and rewinds.</summary>
        public void Stop() { m_Playing = false; }
    }
}
