/*
 * Holds the general UI clips for dialogue, main menu, about-us and option sounds, keyed by
 * AudioCallType, for AudioController to search.
 */
using System;
using UnityEngine;

public class AudioDefault : AudioDataBase<AudioDefault.AudioData> {
	public enum AudioCallType {
		StarReport_BtnClose,
		StarReport_PlanetColle,

		Dialogue_DefRunText,
		Dialogue_Next,
		Dialogue_NoteRunText,

		SpaceDialog_RunText,
		SpaceDialog_Next,

		MainMenu_BtnPlay,
		MainMenu_BtnAboutUs,
		MainMenu_BtnReset,
		MainMenuLoading_RunText,

		AboutUs_BtnRight,
		AboutUs_BtnLeft,
		AboutUs_Slide_Zip,
		AboutUs_BtnFB,
		AboutUs_BtnTwitter,
		AboutUs_BtnSite,
		AboutUs_BtnClose,

		Option_MusicOn,
		Option_MusicOff,
		Option_SFXOn,
		Option_SFXOff,
		Option_BtnClose,

		/// <summary>
		/// Count sentinel; ResetAudioDatas gives it no entry, and it is never a valid sound.
		/// </summary>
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
   /// Rebuilds the list with one clipless entry per type, in declaration order, discarding any
   /// clips already assigned.
   /// </summary>
   public override void ResetAudioDatas() {
      audioDatas.Clear();
      for (int i = 0; i < (int)AudioCallType.MAX; i++) {
         AudioCallType type = (AudioCallType)System.Enum.Parse(typeof(AudioCallType), i.ToString());
         audioDatas.Add(new AudioData(type));
      }
   }
}
