/*
 * Drives the mission-target panel of the space HUD. SetTargetInfo looks up a star's mission, world
 * position and coordinate cell and fills the coordinate, section and zone texts, while
 * CleanTargetInfo resets them to unknown placeholders. As the player moves,
 * OnSpaceMainLayerPosUpdate compares the current cell with the stored target and sets an INSIDE
 * bool on each visible panel animator. Once all four item bases report ready, the main animator is
 * pushed to WAITING, and the first ShowLoading after a new target fires LOAD.
 */
#define DEF_DISABLE_DEBUGLOG

using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using SolvoVik.Utilities;

/// <summary>
/// To control UI_SpaceLayer HUD
/// </summary>
public class UISpaceHUDTargetController : MonoBehaviour 
{
	#region public data
	[Header("Link Text")]
	public Text coordinateText;
	public GameObject coordinateXYGroup;
	public Text coordinateX;
	public Text coordinateY;
	public Text sectionText;
	public Text zoneText;
	public Text filterText;
	public Text starTitleText;
	
	[Header("Link Ani")]
	public Animator targetInfoAni;
	public Animator coordinatesAni;
	public Animator sectionAni;
	public Animator zoneAni;
	public Animator filterAni;

	[Header("Check All Ani End")]
	public UISpaceHUDTargetItemBase coordinateBase;
	public UISpaceHUDTargetItemBase sectionBase;
	public UISpaceHUDTargetItemBase zoneBase;
	public UISpaceHUDTargetItemBase filterBase;
	#endregion
	
	#region private data
	/// <summary>
	/// missionData and coordinateInfo must both be set for OnSpaceMainLayerPosUpdate to compare
	/// positions; layerBase is only needed for the filter panel.
	/// </summary>
	private MissionData missionData;
	private CoordinateInfo coordinateInfo = null;
	private SpaceLayerBase layerBase = null;
	/// <summary>
	/// Set by SetTargetInfo and consumed by ShowLoading, so the LOAD trigger fires once per new
	/// target.
	/// </summary>
	private bool isLoading = false;
	private UI_SpaceHUD_MissionLoad missonLoadLink;

	// ani trigger & state
	private readonly string animatorLoad = "LOAD";	
	private readonly string animatorWaiting = "WAITING";	
	private readonly string animatorInside = "INSIDE";
	#endregion
	
	#region unity functions
	private void Awake()
	{
		missonLoadLink = GetComponent<UI_SpaceHUD_MissionLoad>();
	}

	private void OnEnable()
	{
		// The state machine callback is re-attached on each enable so that entering IDLE routes to
		// OnSMEnter.
		StandardStateMachine stateMachine = targetInfoAni.GetBehaviour<StandardStateMachine>();
		stateMachine.onStateEnter = OnSMEnter;
		// Without loaded player info the lock flags keep their previous values.
		if(Singleton<SaveInfoManager>.Instance.playerInfo == null)	return;
		// A panel stays locked until the matching game progress is reached; each item base reads
		// its flag in its own OnEnable.
		sectionBase.isLock = !Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.UI_TARGET_SECTION);
		zoneBase.isLock = !Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.UI_TARGET_ZONE);
		filterBase.isLock = !Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.ENABLE_FILTER);	
	}

	private void FixedUpdate() 
	{
		// Runs every physics step, so the WAITING trigger is set again on each step while all four
		// panels stay ready.
		if(coordinateBase.isReady && sectionBase.isReady && zoneBase.isReady && filterBase.isReady)
			targetInfoAni.SetTrigger(animatorWaiting);

	}

	#endregion

	#region public functions

	public void ShowLoading()
	{
		// If the animator is not initialized yet, the request stays pending and a later call fires
		// it.
		if(isLoading && targetInfoAni.isInitialized)
		{
			targetInfoAni.SetTrigger(animatorLoad);	
			isLoading = false;
		}
	}

	public void CleanTargetInfo()
	{	
		starTitleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UISpaceHUD_MissionInfo_NoData");
		zoneText.text = ConstValue.MISSIONINFO_UNKNOW;
		sectionText.text = ConstValue.MISSIONINFO_UNKNOW;
		coordinateText.text = ConstValue.MISSIONINFO_UNKNOW;
		coordinateX.text = ConstValue.STAR_POS_UNKNOW;
		coordinateY.text = ConstValue.STAR_POS_UNKNOW;
		coordinateText.gameObject.SetActive(true);
		coordinateXYGroup.SetActive(false);
		// Clearing these makes the next OnSpaceMainLayerPosUpdate take its fallback branch and
		// turn every INSIDE flag off.
		coordinateInfo = null;
		missionData = null;
		layerBase = null;
	}

	public void SetTargetInfo(string starId)
	{
		// Each lookup below returns early on failure: save data gives the mission id, the mission
		// table gives the title and coordinate flags, and the space controller gives the star
		// position, its layer and that position's cell.
		var missionInfo = Singleton<SaveInfoManager>.Instance.GetMissionInfo(starId);
		if(missionInfo == null)
		{
			Debug.Log("UISpaceHUDTargetController SetTargetInfo missionInfo is null");
			return;
		}
		missionData = Singleton<GoogleDataManager>.Instance.missionDataView.GetMissionData(missionInfo.missionId);	
		if(missionData == null)
		{
			Debug.LogError("UISpaceHUDTargetController SetTargetInfo missionData is null");
			return;
		}
		var starBaseData = TSRootBehaviour<GameController>.Instance.spaceCtrl.GetStarBaseData(starId, out layerBase);	
		if(starBaseData == null)
		{
			Debug.LogError("UISpaceHUDTargetController SetTargetInfo starBaseData is null");
			return;
		}	
		coordinateInfo = TSRootBehaviour<GameController>.Instance.spaceCtrl.GetCoordinateInfoForMissionHint(starBaseData.worldPos);	
		if(coordinateInfo == null)
		{
			Debug.LogError("UISpaceHUDTargetController SetTargetInfo coordinateInfo is null");
			return;
		}

		// set Star Name
		missonLoadLink.missionString = missionData.missionTitle;

		// set Zone Text
		zoneText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(coordinateInfo.subAreaLocKey);
		
		// set * Text
		sectionText.text = ConstValue.MISSIONINFO_UNKNOW;
		
		// set * Text (Unknown)
		coordinateText.gameObject.SetActive(false);
		coordinateXYGroup.SetActive(true);
		coordinateX.text = ConstValue.STAR_POS_UNKNOW;
		coordinateY.text = ConstValue.STAR_POS_UNKNOW;
		if(coordinateInfo != null)
		{
			// An empty area key means the star lies outside any named section, so a dedicated
			// no-section string is shown.
			if(coordinateInfo.areaLocKey.Equals(string.Empty))	// Nosection
			{
				sectionText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(ConstValue.LOCKEY_NOSECTION);
			}
			else
			{
				sectionText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(coordinateInfo.areaLocKey);
			}
			//x, y can't unknown
			if(!missionData.missionCoordinateX.Equals(ConstValue.STAR_POS_UNKNOW))
			{
				// Area numbers are padded to two digits, so areaX 7 shows as "07"; a coordinate
				// the mission marks as unknown keeps the placeholder.
				coordinateX.text = string.Format("{0:00}", coordinateInfo.areaX);
			}
			if(!missionData.missionCoordinateY.Equals(ConstValue.STAR_POS_UNKNOW))
			{
				coordinateY.text = string.Format("{0:00}", coordinateInfo.areaY);
			}
		}
		
		// set isLoading
		isLoading = true;
		
		// update filter ui to new target
		TSRootBehaviour<GameController>.Instance.spaceCtrl.ForceUpdateCoordinateHUD(); 
	}
	
	public void OnSpaceMainLayerPosUpdate(CoordinateInfo nowCoordinates)
	{  
		//change animation state
		if(nowCoordinates != null && coordinateInfo != null && missionData != null)
		{
			if(coordinatesAni.gameObject.activeInHierarchy)
			{
				// The coordinate panel counts as inside only when both mission coordinates are
				// known and the current cell matches the target in both X and Y.
				if(!missionData.missionCoordinateX.Equals(ConstValue.STAR_POS_UNKNOW) && !missionData.missionCoordinateY.Equals(ConstValue.STAR_POS_UNKNOW) && nowCoordinates.areaX == coordinateInfo.areaX && nowCoordinates.areaY == coordinateInfo.areaY)
				{
					coordinatesAni.SetBool(animatorInside, true);
				}
				else
				{
					coordinatesAni.SetBool(animatorInside, false);
				}
			}
			if(sectionAni.gameObject.activeInHierarchy)
			{
				if(nowCoordinates.areaLocKey.Equals(coordinateInfo.areaLocKey))
				{
					sectionAni.SetBool(animatorInside, true);
				}
				else
				{
					sectionAni.SetBool(animatorInside, false);
				}
			}
			if(zoneAni.gameObject.activeInHierarchy)
			{
				if(nowCoordinates.subAreaLocKey.Equals(coordinateInfo.subAreaLocKey))
				{
					zoneAni.SetBool(animatorInside, true);
				}
				else
				{
					zoneAni.SetBool(animatorInside, false);
				}
			}
			// The filter panel compares the global filter switch with the layer's filter type:
			// FILTER_OFF needs it off, FILTER_ON needs it on, ALWAYS always matches, and any other
			// type leaves the flag as it was.
			if(null != layerBase && filterAni.gameObject.activeInHierarchy)
			{
				switch(layerBase.filterType)
				{
				case EnumSpaceLayerFilter.FILTER_OFF:
					if(!TSRootBehaviour<GameController>.Instance.enableFilter)
					{
						filterAni.SetBool(animatorInside, true);
					}
					else
					{
						filterAni.SetBool(animatorInside, false);
					}
					break;
				case EnumSpaceLayerFilter.FILTER_ON:
					if(TSRootBehaviour<GameController>.Instance.enableFilter)
					{
						filterAni.SetBool(animatorInside, true);
					}
					else
					{
						filterAni.SetBool(animatorInside, false);
					}
					break;
				case EnumSpaceLayerFilter.ALWAYS:
					filterAni.SetBool(animatorInside, true);
					break;
				}
			}
		}
		else
		{
			// Without a current position or a target, every active panel is marked outside,
			// including the filter panel even when layerBase is null.
			if(coordinatesAni.gameObject.activeInHierarchy)
				coordinatesAni.SetBool(animatorInside, false);
			if(sectionAni.gameObject.activeInHierarchy)
				sectionAni.SetBool(animatorInside, false);
			if(zoneAni.gameObject.activeInHierarchy)
				zoneAni.SetBool(animatorInside, false);
			if(filterAni.gameObject.activeInHierarchy)
				filterAni.SetBool(animatorInside, false);
		}
	}
	#endregion

	#region private sm & functions
	private void OnSMEnter(AnimatorStateInfo info)
	{
		// Returning to IDLE re-requests a coordinate HUD update so the INSIDE flags are applied
		// again.
		if(info.IsName("IDLE"))
		{
			TSRootBehaviour<GameController>.Instance.spaceCtrl.ForceUpdateCoordinateHUD();
		}
	}


	#endregion


}
