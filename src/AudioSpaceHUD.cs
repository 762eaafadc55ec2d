/*
 * Stores the space HUD clips for navigation, scanning, filtering and tutorial sounds, keyed by
 * AudioCallType, for AudioController to search.
 */
using System;
using UnityEngine;

public class AudioSpaceHUD : AudioDataBase<AudioSpaceHUD.AudioData> {
	public enum AudioCallType {
		//MissionList
		BtnMissionList_Click,

		//Evidence
		BtnScan_Click,

		//NavigationPad
		BtnReposition_Click,
		BtnBack_Click,
		NavMovement_Click,
		NavMovement_Move,
		NavDial_Rotate,
		NavDial_Lock,

		//ButtonFilter
		ButtonFilter_Click,

		//Tutorial
		BtnGuideClick,
		GuideArror,

		NavDial_LockBlockout,
		NavMovement_MoveBlockout,
		ButtonFilter_ClickBlockout,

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
	/// Makes exactly one entry per type; extra same-type entries, which the random player chooses
	/// among, must be added afterward.
	/// </summary>
	public override void ResetAudioDatas() {
		audioDatas.Clear();
		for (int i = 0; i < (int)AudioCallType.MAX; i++) {
			AudioCallType type = (AudioCallType)Enum.Parse(typeof(AudioCallType), i.ToString());
			audioDatas.Add(new AudioData(type));
		}
	}
}
