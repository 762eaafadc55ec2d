/*
 * Routes the game's sounds through one component. Awake finds six sibling clip tables and the
 * master mixer's snapshots, and the Play methods search those tables by enum type. Effects play on
 * audioManager's sfx and sfx-loop sources. Music plays on its bgm source, and DOTween fades the
 * BGM_MAIN_VOLUME mixer parameter around each clip change. FixedUpdate restarts a finished music
 * clip after a countdown whose length is chosen at the last PlayBGM. Room ambience is faded on a
 * second mixer through per-room volume parameters.
 */
#define DEF_DISABLE_DEBUGLOG

using System;
using UnityEngine;
using UnityEngine.Audio;
using DG.Tweening;
using System.Collections.Generic;
using TypeSafe;
using System.Xml.Serialization;
using System.Linq;


public class AudioController : TSRootBehaviour<AudioController> {
	/// <summary>
	/// Targets for the mixer volume parameters: 0 is the fully-up end of a fade and -50 the muted
	/// end.
	/// </summary>
	private const float defVolume = 0f;
	private const float minVolume = -50f;
	private const float defSfxLoopVolume = 1f;


	/// <summary>
	/// Seconds left before FixedUpdate replays a stopped music clip; it counts down only while the
	/// bgm source is idle and still holds a clip.
	/// </summary>
	[ReadOnly] public float nowInterval = 0;

	/// <summary>
	/// Value the countdown resets to, set by ResetInterval from roomInterval or spaceInterval.
	/// </summary>
	private float nowMaxInterval = 30f;
	public float roomInterval = 30f;
	public float spaceInterval = 30f;

	public UnityEngine.Audio.AudioMixer masterMixer;

	public UnityEngine.Audio.AudioMixer roomMixer;

	[ReadOnly]
	public UnityEngine.Audio.AudioMixerSnapshot[] snapShots;

	[ReadOnly]
	public EnumAudioSnapShot nowSnapshot;

	public AudioManager audioManager;

	private AudioDefault audioDefault;
	private AudioMission audioMission;
	private AudioNotification audioNotification;
	private AudioRoomHUD audioRoomHUD;
	private AudioSpaceHUD audioSpaceHUD;
	private AudioBGM audioBGM;


	[Header("MainMenu")]
	public float bgmFadeToMuteMM;
	public float delayToPlayMM;
	public float bgmFadeFromMuteMM;
	public float delayToPlaySpace;
	public BGMTransition[] spaceBGMTransition;

	[Header("Space BGM Default")]
	public float bgmFadeToMuteSpace = 0.5f;
	public float bgmFadeFromMuteSpace = 0.5f;
	
	[Header("Room BGM Default")]
	public float bgmFadeToMuteRoom;
	public float delayToPlayRoom;
	public float bgmFadeFromMuteRoom;
	public BGMTransition[] roomBGMTransition;

	[Header("BGM Mute")]
	public float bgmFadeToMute;
	public float bgmFadeFromMute;

	[Header("Snapshot MainMenu To Room")]
	public float snapshot_MMToSilent;
	public float snapshot_MMSilentToRoom;

	[Header("Snapshot To Space")]
	public float snapshot_SpaceToSilent;
	public float snapshot_SilentToSpace;

	[Header("Snapshot To Room")]
	public float snapshot_RoomToSilent;
	public float snapshot_SilentToRoom;

	[Header("Snapshot Room To Slide")]
	public float snapshot_RoomToSlide;

	[Header("Snapshot Slide To Room")]
	public float snapshot_SlideToRoom;

	[Header("Rooms Transition")]
	public float roomTransitionToMute;
	public float roomTransitionFromMute;


	[HideInInspector]
	public AudioBGM.AudioCallType currentBgm = AudioBGM.AudioCallType.BGM_MUTE;

	void Awake() {
		audioDefault = GetComponent<AudioDefault>();
		audioMission = GetComponent<AudioMission>();
		audioNotification = GetComponent<AudioNotification>();
		audioRoomHUD = GetComponent<AudioRoomHUD>();
		audioSpaceHUD = GetComponent<AudioSpaceHUD>();
		audioBGM = GetComponent<AudioBGM>();

		InitSnapshots();
	}

	/// <summary>
	/// Example: with a 30-second interval, a non-playing clip gets 30 s of silence, then Play is
	/// called and the countdown restarts. Setting the clip to null, as MuteBGM does, stops the
	/// countdown.
	/// </summary>
	void FixedUpdate () {
		if (!audioManager.bgmAudioSource.isPlaying && null != audioManager.bgmAudioSource.clip) {
			nowInterval -= Time.fixedDeltaTime;
			if(nowInterval<=0) {
				nowInterval = nowMaxInterval;
				audioManager.bgmAudioSource.Play();
			}
		}
	}


	[ContextMenu("InitSnapshots")]
	void InitSnapshots() {
		// Sized by MAX so each enum value indexes its own slot; a slot left null is reported and
		// skipped by ChangeSnapshot.
		snapShots = new UnityEngine.Audio.AudioMixerSnapshot[(int)EnumAudioSnapShot.MAX];

		for (int i = 0; i < snapShots.Length; i++) {
			try {
				// Parsing the numeric string yields the enum value whose number is i.
				EnumAudioSnapShot snapShot = (EnumAudioSnapShot)System.Enum.Parse(typeof(EnumAudioSnapShot), i.ToString());
				snapShots[i] = masterMixer.FindSnapshot("Snapshot_" + snapShot.ToString());
			} catch {
				Debug.LogError("snapShots get null: " + i);
			}
		}
	}

	public void ChangeSnapsht_MainMenuToLoading() {
		ChangeSnapshot(EnumAudioSnapShot.Silent, snapshot_MMToSilent);
	}
	public void ChangeAudio_LoadingToRoom() {
		// The snapshot time is used as the music fade-down time, with no delay and a zero fade-up,
		// so the room track jumps to full volume once the fade-down ends.
		PlayBGM(Singleton<SaveInfoManager>.Instance.playerInfo.currentRoomBGM, true, snapshot_MMSilentToRoom, 0f, 0f);
		ChangeSnapshot(EnumAudioSnapShot.Room, snapshot_MMSilentToRoom);
	}

	public void ChangeSnapshot(EnumAudioSnapShot snapShot) {
		ChangeSnapshot(snapShot, 1f);
	}
	public void ChangeSnapshot(EnumAudioSnapShot snapShot, float duration) {
		if (snapShot.Equals(EnumAudioSnapShot.MAX)) {
			Debug.LogError("ChangeSnapShot snapShot Use MAX ERROR");
			return;
		}
		if (null == snapShots[(int)snapShot]) {
			Debug.LogError("ChangeSnapShot snapShot null: " + snapShot.ToString());
			return;
		}
		nowSnapshot = snapShot;
		snapShots[(int)snapShot].TransitionTo(duration);
	}


	public void PlayMainMenuBGM() {
		PlayBGM(AudioBGM.AudioCallType.BGM_MAINMENU, true, bgmFadeToMuteMM, delayToPlayMM, bgmFadeFromMuteMM);
	}
	
	/// <summary>
	/// The first roomBGMTransition entry with a matching type overrides the room defaults. The room
	/// interval is then used for replays.
	/// </summary>
	public void PlayRoomBGMByTriggerEvent(AudioBGM.AudioCallType type) {
		float _bgmFadeToMute = bgmFadeToMuteRoom;
		float _delayToPlay = delayToPlayRoom;
		float _bgmFadeFromMute = bgmFadeFromMuteRoom;
		for(int i=0;i< roomBGMTransition.Length; ++i) {
			if(roomBGMTransition[i].type == type) {
				_bgmFadeToMute = roomBGMTransition[i].fadeToMute;
				_delayToPlay = roomBGMTransition[i].delayToPlay;
				_bgmFadeFromMute = roomBGMTransition[i].fadeFromMute;
				break;
			}
		}
		Debug.Log(string.Format("PlayRoomBGMByTriggerEvent [{0}] fadeTo[{1}] delay[{2}] fadeFrom[{3}]", type.ToString(), _bgmFadeToMute, _delayToPlay, _bgmFadeFromMute));
		PlayBGM(type, true, _bgmFadeToMute, _delayToPlay, _bgmFadeFromMute);
	}

	/// <summary>
	/// Same lookup as the room version over spaceBGMTransition. It passes isRoom false, so replays
	/// use spaceInterval.
	/// </summary>
	public void PlaySpaceBGMByTriggerEvent(AudioBGM.AudioCallType type) {
		float _bgmFadeToMute = bgmFadeToMuteSpace;
		float _delayToPlay = delayToPlaySpace;
		float _bgmFadeFromMute = bgmFadeFromMuteSpace;
		for(int i=0;i< spaceBGMTransition.Length; ++i) {
			if(spaceBGMTransition[i].type == type) {
				_bgmFadeToMute = spaceBGMTransition[i].fadeToMute;
				_delayToPlay = spaceBGMTransition[i].delayToPlay;
				_bgmFadeFromMute = spaceBGMTransition[i].fadeFromMute;
				break;
			}
		}
		Debug.Log(string.Format("PlaySpaceBGMByTriggerEvent [{0}] fadeTo[{1}] delay[{2}] fadeFrom[{3}]", type.ToString(), _bgmFadeToMute, _delayToPlay, _bgmFadeFromMute));
		PlayBGM(type, false, _bgmFadeToMute, _delayToPlay, _bgmFadeFromMute);
	}



	/// <summary>
	/// The one music-volume tween in flight. Every music method kills it before starting another,
	/// so two tweens never drive BGM_MAIN_VOLUME at once.
	/// </summary>
	Tweener changeBGMTweener;

	public void PlayBGM(AudioBGM.AudioCallType type, bool isRoom, float toMute = 0.5F, float delay = 0, float toPlay = 0.5f) {
		if(type == AudioBGM.AudioCallType.BGM_MUTE) {
			Debug.Log("PlayBGM Mute");
			MuteBGM();
			return;
		}

		// A missing entry and an entry with no clip assigned both end at the error below.
		AudioBGM.AudioData audio = audioBGM.audioDatas.Find(delegate (AudioBGM.AudioData t) {
         return t.type == type;
      });
		if (null == audio.clip) {
			Debug.LogError("PlayBGM Find ERROR:" + type.ToString());
			return;
		}

		// Runs before the same-clip check, so even a skipped change restarts the replay countdown.
		ResetInterval(isRoom);

		// Asking for the track already loaded only fades volume back up. If a mute fade is
		// running, killing it without completing skips its clip-clearing callback, so the track
		// survives.
		if ((null != audioManager.bgmAudioSource.clip) && (audioManager.bgmAudioSource.clip.Equals(audio.clip))) {
			Debug.Log("PlayBGM the same bgm skip to chagne");
			ShowBGM();
			return;
		}

		if (null != changeBGMTweener) {
			// Kill(false) does not complete the tween, so an unfinished chain never reaches its
			// callbacks.
			changeBGMTweener.Kill(false);
		}

		// Two stages: fade down over toMute, then a second tween that waits delay seconds. When
		// that tween starts, it swaps in the clip, plays it and fades up over toPlay. Example:
		// with 1, 2 and 1, there is 1 s of fade-out, 2 s of silence, then the new track fades in
		// over 1 s.
		changeBGMTweener = masterMixer.DOSetFloat(ConstValue.BGM_MAIN_VOLUME, minVolume, toMute).OnComplete(
			() => {
				// The field is reassigned to the second stage so that a later Kill stops it too.
				changeBGMTweener = masterMixer.DOSetFloat(ConstValue.BGM_MAIN_VOLUME, defVolume, toPlay).OnStart(
					() => {
						audioManager.bgmAudioSource.clip = audio.clip;
						audioManager.bgmAudioSource.Play();
						currentBgm = type;
					}
				).SetDelay(delay);
			}
		);
	}

	private void ShowBGM() {
		if (null != changeBGMTweener) {
			changeBGMTweener.Kill(false);
		}
		changeBGMTweener = masterMixer.DOSetFloat(ConstValue.BGM_MAIN_VOLUME, defVolume, bgmFadeFromMute);
	}

	public void MuteBGM() {
		if (null != changeBGMTweener) {
			changeBGMTweener.Kill(false);
		}
		// The clip is cleared only when the fade finishes, which also stops the FixedUpdate
		// replay.
		changeBGMTweener = masterMixer.DOSetFloat(ConstValue.BGM_MAIN_VOLUME, minVolume, bgmFadeToMute).OnComplete(
			() => {
				audioManager.bgmAudioSource.clip = null;
				currentBgm = AudioBGM.AudioCallType.BGM_MUTE;
			}
		);
		
	}


	void ResetInterval(bool isRoom) {
		if (isRoom) {
			nowMaxInterval = roomInterval;
		}
		else {
			nowMaxInterval = spaceInterval;
		}
		nowInterval = nowMaxInterval;
	}
	/// <summary>
	/// Only one looping effect at a time: any current loop is stopped and replaced.
	/// </summary>
	public void PlaySfxLoopAudio(AudioClip clip) {
		if (audioManager.sfxLoopAudioSource.isPlaying) {
			audioManager.sfxLoopAudioSource.Stop();
		}
		audioManager.sfxLoopAudioSource.clip = clip;
		audioManager.sfxLoopAudioSource.Play();
	}

	/// <summary>
	/// Clamps to the AudioSource range; for example, 1.4 becomes 1 and -0.2 becomes 0.
	/// </summary>
	public void SetSfxLoopAudioVolume(float setVolume) {
		if (setVolume < 0) {
			setVolume = 0;
		}
		else if(setVolume > 1) {
			setVolume = 1;
		}
		audioManager.sfxLoopAudioSource.volume = setVolume;
	}

	public void StopSfxLoopAudio() {
		audioManager.sfxLoopAudioSource.Stop();
	}

	public void PlayAudioDefault(AudioDefault.AudioCallType type) {
		AudioDefault.AudioData audio = audioDefault.audioDatas.Find(delegate (AudioDefault.AudioData t) {
			return t.type == type;
		});
		if (null == audio.clip) {
			return;
		}

		audioManager.sfxAudioSource.PlayOneShot(audio.clip);
	}

	public void PlayAudioDefaultLoop(AudioDefault.AudioCallType type) {
		AudioDefault.AudioData audio = audioDefault.audioDatas.Find(delegate (AudioDefault.AudioData t) {
			return t.type == type;
		});
		if (null == audio.clip) {
			return;
		}

		// Resets to full volume, since a previous space loop may have left the source at 0.
		SetSfxLoopAudioVolume(defSfxLoopVolume);
		PlaySfxLoopAudio(audio.clip);
	}



	/*------------------------------当前任务面板--------------------------------*/
	public void PlayAudioMission(AudioMission.AudioCallType type) {
		AudioMission.AudioData audio = audioMission.audioDatas.Find(delegate (AudioMission.AudioData t) {
			return t.type == type;
		});
		if (null == audio.clip) {
			return;
		}

		audioManager.sfxAudioSource.PlayOneShot(audio.clip);
	}

	public void PlayAudioMissionLoop(AudioMission.AudioCallType type) {
		AudioMission.AudioData audio = audioMission.audioDatas.Find(delegate (AudioMission.AudioData t) {
			return t.type == type;
		});
		if (null == audio.clip) {
			return;
		}

		SetSfxLoopAudioVolume(defSfxLoopVolume);
		PlaySfxLoopAudio(audio.clip);
	}


	/*------------------------------新任务提示--------------------------------*/
	public void PlayAudioNotification(AudioNotification.AudioCallType type) {
		AudioNotification.AudioData audio = audioNotification.audioDatas.Find(delegate (AudioNotification.AudioData t) {
			return t.type == type;
		});
		if (null == audio.clip) {
			return;
		}

		audioManager.sfxAudioSource.PlayOneShot(audio.clip);
	}

	/*------------------------------Room主界面--------------------------------*/
	public void PlayAudioRoomHUD(AudioRoomHUD.AudioCallType type) {
		AudioRoomHUD.AudioData audio = audioRoomHUD.audioDatas.Find(delegate (AudioRoomHUD.AudioData t) {
			return t.type == type;
		});
		if (null == audio.clip) {
			return;
		}

		audioManager.sfxAudioSource.PlayOneShot(audio.clip);
	}


	/*------------------------------Space主界面--------------------------------*/
	public void PlayAudioSpaceHUD(AudioSpaceHUD.AudioCallType type) {
		AudioSpaceHUD.AudioData audio = audioSpaceHUD.audioDatas.Find(delegate (AudioSpaceHUD.AudioData t) {
			return t.type == type;
		});
		if (null == audio.clip) {
			return;
		}

		audioManager.sfxAudioSource.PlayOneShot(audio.clip);
	}
	/// <summary>
	/// Picks among every entry sharing the type; the integer Random.Range excludes its maximum, so
	/// three matches give index 0, 1 or 2.
	/// </summary>
	public void PlayAudioSpaceHUDRandom(AudioSpaceHUD.AudioCallType type) {
		List<AudioSpaceHUD.AudioData> audio = audioSpaceHUD.audioDatas.FindAll(delegate (AudioSpaceHUD.AudioData t) {
			return t.type == type;
		});
		if (null == audio || 0 >= audio.Count) {
			return;
		}

		int index = UnityEngine.Random.Range(0, audio.Count);

		audioManager.sfxAudioSource.PlayOneShot(audio[index].clip);
	}

	public void PlayAudioSpaceLoop(AudioSpaceHUD.AudioCallType type) {
		AudioSpaceHUD.AudioData audio = audioSpaceHUD.audioDatas.Find(delegate (AudioSpaceHUD.AudioData t) {
			return t.type == type;
		});
		if (null == audio.clip) {
			return;
		}

		// Starts silent: callers must raise the level with SetSfxLoopAudioVolume to hear it.
		SetSfxLoopAudioVolume(0f);
		PlaySfxLoopAudio(audio.clip);
	}


	/// <summary>
	/// Sets a separate master parameter instantly, so the BGM fades, which drive BGM_MAIN_VOLUME,
	/// never override this setting.
	/// </summary>
	public void EnableMusic(bool isEnable) {
		if (isEnable) {
			masterMixer.SetFloat("BGMMasterVolume", 0f);
		} else {
			masterMixer.SetFloat("BGMMasterVolume", -80f);
		}
	}
	public void EnableSound(bool isEnable) {
		if (isEnable) {
			masterMixer.SetFloat("SFXMasterVolume", 0f);
		} else {
			masterMixer.SetFloat("SFXMasterVolume", -80f);
		}
	}

	/// <summary>
	/// Maps a room tile name to its exposed parameter on roomMixer. An unknown name logs and
	/// returns an empty string, which both callers treat as "do nothing".
	/// </summary>
	private string GetRoomVolumeName(string roomName) {
		switch(roomName) {
			case "Tile01_CentralRoom":
				return "CentralRoomVolume";
			case "Tile02_PlanetsRoom":
				return "PlanetsRoomVolume";
			case "Tile03_ResearchRoom":
				return "ResearchRoomVolume";
			case "Tile04_StationRoom":
				return "StationRoomVolume";
			case "Tile05_Bedroom":
				return "BedRoomVolume";
			case "Tile06_EngineRoom":
				return "EngineRoomVolume";
			case "Tile07_ExitRoom":
				return "ExitRoomVolume";
			case "Tile08_OuterSpace":
				return "OuterSpaceVolume";
		}
		Debug.LogError("GetRoomVolumeName Error: " + roomName);
		return string.Empty;
	}
	public void PlayRoomSound(string roomName) {
		string volumeName = GetRoomVolumeName(roomName);
		if (!volumeName.Equals(string.Empty)) {
			// These room fades are not stored, so nothing kills them; a later call starts a new
			// tween on the same parameter.
			roomMixer.DOSetFloat(volumeName, defVolume, roomTransitionFromMute);
		}
	}

	public void MuteRoomSound(string roomName) {
		string volumeName = GetRoomVolumeName(roomName);
		if (!volumeName.Equals(string.Empty)) {
			roomMixer.DOSetFloat(volumeName, minVolume, roomTransitionToMute);
		}
	}
}
