// Stand-in for UnityEngine.ParticleSystem (engine component): no particles, it only knows
// whether it is playing.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [NonSerialized] private bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }

        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
    }
}
