/*
 * Stores the mission panel clips, keyed by AudioCallType. ResetAudioDatas rebuilds one clipless
 * entry for each type below MAX.
 */
using System;
using UnityEngine;

public class AudioMission : AudioDataBase<AudioMission.AudioData> {
	public enum AudioCallType {
		Mission_NewItem,
		Mission_BtnClose,
		Mission_Tab,
		Mission_RunText,

		MissionItem_Click,
		MissionItem_RunText,

		Content_BtnClose,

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


	public override void ResetAudioDatas() {
		audioDatas.Clear();
		for (int i = 0; i < (int)AudioCallType.MAX; i++) {
			AudioCallType type = (AudioCallType)System.Enum.Parse(typeof(AudioCallType), i.ToString());
			audioDatas.Add(new AudioData(type));
		}
	}
}
