using UnityEngine;
using UnityEngine.EventSystems;
using System;
using DG.Tweening;
using TypeSafe;
using Colorful;

/// <summary>大需要更新主攝影機、地形攝影機的屬性</summary>
public class CameraGroupController : TSRootBehaviour<CameraGroupController>
{
    private const float originSize = 9.6f;
	public Camera cacheMainCam;
	public Camera cacheUICam;
	[HideInInspector]
	public float camWidthSize;
	// 主攝影機才需要設計屬效果
	private Colorful.ChannelMixer mainCamChannelMixer;
	[HideInInspector]
	public Colorful.RadialBlur mainCamRadiaBlur;
	private Colorful.DoubleVision[] mainCamDoubleVisions;
	private HueSaturationValue mainCamHueSaturationValue;
	private GlitchEffect mainCamGlitch;
	private GlitchEffect uiCamGlitch;
	private Sequence filterSeq;
	[HideInInspector]
	public GlobalCameraShaker mainCamShaker;
	[HideInInspector]
	public GlobalCameraDrift mainCamDrift;

	private Tweener spaceMoveTweener;

    public float targetSize = 9.2f;
    [ReadOnly] public bool enableCamSizeChange = true;

    public float effectSpaceEnter;

    public PhysicsRaycaster raycaseter;


    private Colorful.DirectionalBlur mainCamMotionBlur;
    private UnityStandardAssets.ImageEffects.BlurOptimized mainCamBlurOptimized;

    public float enableMainCamMotionBlurMinValue = 1f;
    public float mainCamMotionBlurStrength = 0.1f;

    [HideInInspector]
    public Tweener camStandbyTW = null;

    //=============================================================================================
    #region Unity Function
    //=============================================================================================
    void Awake()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }
        cacheMainCam = Camera.main;
        camWidthSize = Camera.main.orthographicSize * Screen.height / Screen.width;

		mainCamChannelMixer = cacheMainCam.GetComponent<ChannelMixer>();
		mainCamChannelMixer.enabled = false;
        mainCamRadiaBlur = cacheMainCam.GetComponent<RadialBlur>();
        mainCamRadiaBlur.enabled = false;
		mainCamDoubleVisions = cacheMainCam.GetComponents<DoubleVision>();
		foreach (var doubleVision in mainCamDoubleVisions)
        {
			doubleVision.enabled = false;	
		}
		mainCamHueSaturationValue = cacheMainCam.GetComponent<HueSaturationValue>();
        mainCamHueSaturationValue.enabled = false;
        mainCamShaker = cacheMainCam.GetComponent<GlobalCameraShaker>();
		mainCamDrift = cacheMainCam.GetComponent<GlobalCameraDrift>();
		mainCamGlitch = cacheMainCam.GetComponent<GlitchEffect>();

        Instance.EnableDrift(false);
		Instance.EnableCameraStandbyForSpace(false);


        mainCamMotionBlur = cacheMainCam.GetComponent<DirectionalBlur>();
        mainCamBlurOptimized = cacheMainCam.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
        mainCamMotionBlur.enabled = true;
        mainCamMotionBlur.Strength = 0f;

		uiCamGlitch = cacheUICam.GetComponent<GlitchEffect>();


		Debug.Log(string.Format("camWidthSize: [{0}][{1}][{2}] [{3}]", camWidthSize, Screen.height, Screen.width, cacheMainCam.aspect));
    }
	#endregion


    //=============================================================================================
    #region Slider
    //=============================================================================================
    public void ResetCameraPos(bool useTween = false)
	{
        Vector3 endPos = new Vector3(0, 0, ConstValue.Cam_Z);
        if (useTween)
        {
            cacheMainCam.transform.DOLocalMove(endPos, 0.15f);
        }
        else
        {
            cacheMainCam.transform.position = endPos;
        }
    }
	
	/// <summary>for debug force reset camera size</summary>
	public void ResetCameraOrthographicSize()
	{
		cacheMainCam.orthographicSize = originSize;
		cacheUICam.orthographicSize = originSize;
		enableCamSizeChange = true;
	}
	
	public void EnableCameras(bool isEnable)
	{
		cacheMainCam.enabled = isEnable;
		cacheUICam.enabled = isEnable;
	}
	
    public void BlurMainCamera(bool isBlur)
    {
	}

	#endregion

	//=============================================================================================
	#region Filter & Effect
	//=============================================================================================
	public void DisableFilter()
	{
		mainCamChannelMixer.enabled = false;
		for (int i = 0; i < mainCamDoubleVisions.Length; i++)
		{
			mainCamDoubleVisions[i].enabled = false;	
		}
	}
	public void EffectFilter(bool isShow, Action effectInEndCallback)
	{
		float filterDur = 0.35f;
        if (filterSeq != null)
        {
            filterSeq.Kill();
        }
        filterSeq = DOTween.Sequence();

		for (int i = 0; i < mainCamDoubleVisions.Length; i++)
		{
			var doubleVision = mainCamDoubleVisions[i];
			doubleVision.enabled = true;
			doubleVision.Amount = 0f;

            Tweener tw = DOVirtual.Float(0f, 1f, filterDur, value =>
            {
                doubleVision.Amount = value;
            });
			if (i == 0)
			{
                filterSeq.Append(tw);
			}
			else
			{
                filterSeq.Join(tw);
			}
		}
        filterSeq.AppendCallback(() =>
        {
            mainCamChannelMixer.enabled = isShow;
            if (effectInEndCallback != null)
            {
                effectInEndCallback();
            }
        });

		for (int i = 0; i < mainCamDoubleVisions.Length; i++)
		{
			var doubleVision = mainCamDoubleVisions[i];

            Tweener tw = DOVirtual.Float(1f, 0f, filterDur, value =>
            {
                doubleVision.Amount = value;
            }).OnComplete(()=>
			{
                doubleVision.enabled = false;
			});
			if (i == 0)
			{
                filterSeq.Append(tw);
			}
			else
			{
                filterSeq.Join(tw);
			}
		}
	}

	public void EnableGlitch(bool isEnable)
	{
		uiCamGlitch.enabled = isEnable;	
	}
	public void SetGlitch(float intensity)
	{
		uiCamGlitch.intensity = intensity;
	}


	public void EnableHueSaturationValue(bool isEnable)
	{
        mainCamHueSaturationValue.enabled = isEnable;
	}

	public void EnableRaycaster(bool isEnable)
	{
        raycaseter.enabled = isEnable;
	}

    #endregion
    //=============================================================================================
    #region Space Camera
    //=============================================================================================
    public void EffectSpaceEnter()
	{
		cacheMainCam.orthographicSize = effectSpaceEnter;
	}
	public void OnSpaceCameraMove(TouchPhase touchPhase, Vector3 now)
    {
#if DEF_DISABLE_DEBUGLOG
#else
		Debug.Log(string.Format("CameraGroupController OnSpaceCameraMove touchPhase:{0} ~ {1}", touchPhase, enableCamSizeChange));
#endif
        switch (touchPhase)
        {
			case TouchPhase.Moved:
                cacheMainCam.orthographicSize = Mathf.Lerp(cacheMainCam.orthographicSize,
				                                           targetSize,
				                                           0.05f);
			    break;
			case TouchPhase.Ended:
				if(enableCamSizeChange)
                {
                    cacheMainCam.orthographicSize = Mathf.Lerp(cacheMainCam.orthographicSize,
                                                               originSize,
                                                               0.05f);	
                }
			    break;
        }
    }

	public void EnableDrift(bool isEnable)
	{
		mainCamDrift.enabled = isEnable;
		if (isEnable)
		{
			mainCamDrift.ResetSaveAcceleration ();
		}
	}
    #endregion

    #region Room Camera

    public void EnableMainCamGlitch(bool isEnable)
    {
        mainCamGlitch.enabled = isEnable;
    }
	public void EnableMainCamMotoinBlur(bool isEnable)
    {
        mainCamMotionBlur.enabled = isEnable;
    }

    public void EnableMainCamBlurOptimized(bool isEnable)
    {
        mainCamBlurOptimized.enabled = isEnable;
    }

    public void OnMainCameraMove_Room(bool isMove, float moveValue, float radian)
    {
		mainCamMotionBlur.Angle = radian;
		if (isMove && moveValue >= enableMainCamMotionBlurMinValue)
		{
			mainCamMotionBlur.Strength = Mathf.Lerp(mainCamMotionBlur.Strength, mainCamMotionBlurStrength, 0.1f);
		}
		else
		{
			if (mainCamMotionBlur.Strength < 0.01f)
			{
				mainCamMotionBlur.Strength = 0f;
			}
			else
			{
				mainCamMotionBlur.Strength = Mathf.Lerp(mainCamMotionBlur.Strength, 0f, 0.4f);
			}
		}
    }


	#endregion

	private void CreateCameraStandby()
    {
        float toPosx = UnityEngine.Random.Range(TSRootBehaviour<GameDataController>.Instance.spaceCamStandbyDisMin, TSRootBehaviour<GameDataController>.Instance.spaceCamStandbyDisMax);
        float toPosy = UnityEngine.Random.Range(TSRootBehaviour<GameDataController>.Instance.spaceCamStandbyDisMin, TSRootBehaviour<GameDataController>.Instance.spaceCamStandbyDisMax);
        float duration = UnityEngine.Random.Range(TSRootBehaviour<GameDataController>.Instance.spaceCamStandbyDurationMin, TSRootBehaviour<GameDataController>.Instance.spaceCamStandbyDurationMax);
        camStandbyTW = cacheMainCam.transform.DOLocalMove(new Vector3(toPosx, toPosy, 0), duration).
            SetLoops(2, LoopType.Yoyo).SetEase(Ease.InOutSine).SetRelative(true).OnComplete(()=> 
			{
				CreateCameraStandby();
            });
    }

    public void EnableCameraStandbyForSpace(bool isEnable)
    {
        if (null == camStandbyTW)
        {
            CreateCameraStandby();
        }

        if (isEnable)
        { 
            camStandbyTW.Play();

        }
        else
        {
            camStandbyTW.Kill();
            camStandbyTW = null;
        }
    }
}
