/*
 * Stores the new-task notification and confirm-dialog clips. ResetAudioDatas rebuilds one clipless
 * entry for each type below MAX.
 */
using System;
using UnityEngine;

public class AudioNotification : AudioDataBase<AudioNotification.AudioData> {
	public enum AudioCallType {
		RunText,

		Confirm_BtnNo,
		Confirm_BtnYes,
		BtnClose,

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
