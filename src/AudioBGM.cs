using System;
using UnityEngine;

/// <summary>
/// Inspector table mapping each music track to its clip.
/// </summary>
public class AudioBGM : AudioDataBase<AudioBGM.AudioData> {
	/// <summary>
	/// Saves and the data sheets name these values (saves by number, sheets by name), so new tracks
	/// go just above MAX. BGM_MUTE is no track: it stands for silence.
	/// </summary>
	public enum AudioCallType {
		BGM_MUTE,
		BGM_MAINMENU,
		BGM_STAGE_ONE,
		BGM_LAST,

		MAX
	}

	[Serializable]
	public struct AudioData {
		public AudioCallType type;
		public AudioClip clip;

		public AudioData(AudioCallType setType) {
			type = setType;
			clip = null;
		}
	}

	/// <summary>
	/// One entry per type in enum order, with all clips cleared.
	/// </summary>
	public override void ResetAudioDatas() {
		audioDatas.Clear();
		for (int i = 0; i < (int)AudioCallType.MAX; i++) {
			audioDatas.Add(new AudioData((AudioCallType)i));
		}
	}
}
