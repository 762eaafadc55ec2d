using UnityEngine;
using System;
using DG.Tweening;
using CinemaDirector;
using TypeSafe;

public class CinemaCutsceneController : Singleton<CinemaCutsceneController>
{
	public bool SkipCutscene;

	public void PlaySlideCutscene(string cutsceneName, Action callback, Action gameFadeOutCallback = null)
	{
		Singleton<SaveInfoManager>.Instance.AddCollectionMemory(cutsceneName);
		if (SkipCutscene)
		{
			if(callback != null)
			{
				callback();
			}
			return;
		}
		
		Color gameFadeInColor = Color.black;
		float gameFadeInDuration = 0.3f;
		float movieFadeInPoint = 0f;
		Color movieFadeInColor = Color.black;
		float movieFadeInDuration = 0.3f;
		
		Color movieFadeOutColor = Color.black;
		float movieFadeOutDuration = 0.3f;
		
		Color gameFadeOutColor = Color.black;
		float gameFadeOutDuration = 0.3f;
		
		// Transition to Slide map
		var oldSnapshot = TSRootBehaviour<AudioController>.Instance.nowSnapshot;        
		TSRootBehaviour<AudioController>.Instance.ChangeSnapshot(EnumAudioSnapShot.Slide, 
		                                                         TSRootBehaviour<AudioController>.Instance.snapshot_RoomToSlide);
		
        // check is credit on desktop
        if(cutsceneName.Equals(EnumSlideName.Slide_Credit.ToString()))
        {
            cutsceneName += "_PC";
        }
        
		var movieObj = Singleton<ResourceManager>.Instance.GetCutsceneMovie(cutsceneName);
		if (null != movieObj)
		{
			var transition = movieObj.GetComponent<CutsceneTransition>();
			if (null != transition)
			{
				gameFadeInColor = transition.gameFadeInColor;
				gameFadeInDuration = transition.gameFadeInTime;
				
				movieFadeOutColor = transition.movieFadeOutColor;
				movieFadeOutDuration = transition.movieFadeOutTime;
				
				movieFadeInPoint = transition.startMovieFadeInPoint;
				movieFadeInColor = transition.movieFadeInColor;
				movieFadeInDuration = transition.movieFadeInTime;
				
				gameFadeOutColor = transition.gameFadeOutColor;
				gameFadeOutDuration = transition.gameFadeOutTime;
			}
			TSRootBehaviour<UIRootController>.Instance.FadeToColor(gameFadeInColor, 
			                                                       true, 
			                                                       gameFadeInDuration, 
			                                                       () =>
			{
				TSRootBehaviour<UIRootController>.Instance.cutscenePlayerCtrl.PlayMovie(
					movieObj, 
					movieFadeOutColor, 
					movieFadeOutDuration, 
					movieFadeInColor, 
					movieFadeInDuration,
					movieFadeInPoint, 
					()=> 
					{
						if(gameFadeOutCallback != null)
						{
							gameFadeOutCallback();
						}
						
						TSRootBehaviour<AudioController>.Instance.ChangeSnapshot(oldSnapshot, 
						                                                         TSRootBehaviour<AudioController>.Instance.snapshot_SlideToRoom);
						TSRootBehaviour<UIRootController>.Instance.FadeToColor(gameFadeOutColor, 
						                                                       false, 
						                                                       gameFadeOutDuration, 
						                                                       callback, 
						                                                       true);	
					}
				);
			}, 
			                                                       true);// Disable Controls
		}
		else
		{
			var cutscene = Singleton<ResourceManager>.Instance.GetCutscene(cutsceneName);
			if (null == cutscene)
            {
				
#if DEF_DISABLE_DEBUGLOG
#else
				Debug.LogWarning("CinemaCutsceneController GetCutscene NULL: " + cutsceneName);
#endif
				TSRootBehaviour<AudioController>.Instance.ChangeSnapshot(oldSnapshot, 
				                                                         TSRootBehaviour<AudioController>.Instance.snapshot_SlideToRoom);
				if (callback != null)
				{
					callback();
				}
				
				return ; 
			}
			
			var cutsceneObj = TSUtil.Instantiate(cutscene, null, true, true);
			var cut = cutsceneObj.GetComponent<Cutscene>();
			if (null == cut)
			{
				Debug.LogWarning("CinemaCutsceneController GetCutscene Cutscene component Null: " + cutsceneName);
				TSRootBehaviour<AudioController>.Instance.ChangeSnapshot(oldSnapshot, 
				                                                         TSRootBehaviour<AudioController>.Instance.snapshot_SlideToRoom);
				if (callback != null)
				{
					callback();
				}

				return;
			}

			var transition = cut.GetComponent<CutsceneTransition>();
			if (null != transition)
			{
				gameFadeInColor = transition.gameFadeInColor;
				gameFadeInDuration = transition.gameFadeInTime;
				
				movieFadeOutColor = transition.movieFadeOutColor;
				movieFadeOutDuration = transition.movieFadeOutTime;
				
				movieFadeInColor = transition.movieFadeInColor;
				movieFadeInDuration = transition.movieFadeInTime;
				
				gameFadeOutColor = transition.gameFadeOutColor;
				gameFadeOutDuration = transition.gameFadeOutTime;
			}
			
			cut.gameObject.SetActive(false);
			TSRootBehaviour<UIRootController>.Instance.FadeToColor(gameFadeInColor, 
			                                                       true, 
			                                                       gameFadeInDuration, 
			                                                       () =>
			{
				TSRootBehaviour<CameraGroupController>.Instance.EnableCameras(false);
				PlayResourceCutscene(cut, 
				                     () =>
				{
					Debug.Log("PlayResourceCutscene finish");
					
					if (gameFadeOutCallback != null)
					{
						gameFadeOutCallback();
					}
					
					TSRootBehaviour<AudioController>.Instance.ChangeSnapshot(oldSnapshot, 
					                                                         TSRootBehaviour<AudioController>.Instance.snapshot_SlideToRoom);
					TSRootBehaviour<CameraGroupController>.Instance.EnableCameras(true);
					
					TSRootBehaviour<UIRootController>.Instance.FadeToColor(gameFadeOutColor, 
					                                                       false, 
					                                                       gameFadeOutDuration, 
					                                                       ()=> 
					{
										if (callback != null)
										{
											callback();
										}		
					}, 
					                                                       true);
				});
			}, 
			                                                       true);// Disable Controls
		}
	}

	private void PlayResourceCutscene(Cutscene cut, Action callback)
	{
		cut.gameObject.SetActive(true);
		CutsceneCallback cutsceneCB = cut.gameObject.GetComponent<CutsceneCallback>();
		if (null == cutsceneCB)
		{
			cutsceneCB = cut.gameObject.AddComponent<CutsceneCallback>();
			cutsceneCB.autoDestroy = true;
		}
		cutsceneCB.finishCallback = callback;
		cut.Play();
	}
}
