/*
 * Stores the room HUD button clips. ResetAudioDatas rebuilds one clipless entry for each type
 * below MAX.
 */
using System;
using UnityEngine;

public class AudioRoomHUD : AudioDataBase<AudioRoomHUD.AudioData> {
	public enum AudioCallType {
		BtnSpace,
		BtnPlayerInfo,
		BtnOptions,
		BtnIAP,
		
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
