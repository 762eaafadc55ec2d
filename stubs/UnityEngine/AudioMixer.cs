// Stand-ins for UnityEngine.Audio.AudioMixer and AudioMixerSnapshot (engine mixer assets). The
// mixer keeps the exposed values set on it and prints each one set (not a tween's steps); a
// snapshot transition is recorded and printed.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private readonly Dictionary<string, AudioMixerSnapshot> m_Snapshots = new Dictionary<string, AudioMixerSnapshot>();

        // The snapshot last transitioned to (stand-in record).
        internal AudioMixerSnapshot currentSnapshot;

        public bool SetFloat(string name, float value)
        {
            m_Floats[name] = value;
            EngineHost.Output(string.Format(CultureInfo.InvariantCulture, "[audio] mixer {0} = {1}", name, value));
            return true;
        }

        // A tween's step (DOSetFloat) sets the value without a line for each frame.
        internal void SetFloatQuiet(string name, float value)
        {
            m_Floats[name] = value;
        }

        public bool GetFloat(string name, out float value)
        {
            return m_Floats.TryGetValue(name, out value);
        }

        public AudioMixerSnapshot FindSnapshot(string name)
        {
            AudioMixerSnapshot snapshot;
            if (!m_Snapshots.TryGetValue(name, out snapshot))
            {
                snapshot = new AudioMixerSnapshot();
                snapshot.name = name;
                snapshot.audioMixer = this;
                m_Snapshots[name] = snapshot;
            }
            return snapshot;
        }
    }

    public class AudioMixerSnapshot : Object
    {
        internal AudioMixer audioMixer;

        public void TransitionTo(float timeToReach)
        {
            if (audioMixer != null) audioMixer.currentSnapshot = this;
            EngineHost.Output(string.Format(CultureInfo.InvariantCulture, "[audio] snapshot {0} in {1}s", name, timeToReach));
        }
    }
}
