/*
 * Updates the navigation dial's area, sub-area and coordinate readouts from each CoordinateInfo
 * position update. On enable, the area and zone animators are shown only once the matching
 * progress flags are set. Their CHANGE triggers fire only when the localization key differs from
 * the one seen on the previous update. The previous keys and section are kept between calls.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UINavDialController : MonoBehaviour {
    
    public Text axisX, axisY;
    public Text areaName, subAreaName;

    public GameObject coordinateObject;

    public AnimationCurve curve;

    public Animator animatorArea;
    public Animator animatorZone;

    public float effectDuration = 0.3f;

    /// <summary>
    /// Holds the section from the last area change, so that both the old and the new section's link
    /// lines can play.
    /// </summary>
    CoordinateInfo lastSectionInfo;
    string lastAreaLocKey = string.Empty, lastSubAreaLocKey = string.Empty;

    void OnEnable() {
        // With no player info, both animators keep their current active state.
        if ( Singleton<SaveInfoManager>.Instance.playerInfo == null ) { return; }
        if ( Singleton<SaveInfoManager>.Instance.CheckProgress( EnumGameProgress.UI_TARGET_SECTION ) ) {
            animatorArea.gameObject.SetActive(true);
        }
        else {
            animatorArea.gameObject.SetActive(false);
        }
        if ( Singleton<SaveInfoManager>.Instance.CheckProgress( EnumGameProgress.UI_TARGET_ZONE ) ) {
            animatorZone.gameObject.SetActive(true);
        }
        else {
            animatorZone.gameObject.SetActive(false);
        }
    }

    public void OnSpaceMainLayerPosUpdate(CoordinateInfo info) {
		string _tmpAreaLocKey = string.Empty;
		string _tmpSubAreaLocKey = string.Empty;

        // For null info the keys stay empty, so the next update with any area key counts as a
        // change.
        if(info == null) {
            areaName.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(ConstValue.LOCKEY_NOSECTION);
            subAreaName.text = "???";
            axisX.text = "";
            axisY.text = "";
        }
        else {
            _tmpAreaLocKey = info.areaLocKey;
			if(!_tmpAreaLocKey.Equals(lastAreaLocKey)) {
				// An empty area key shows the no-section text.
				if(_tmpAreaLocKey.Equals(string.Empty)) {
					areaName.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(ConstValue.LOCKEY_NOSECTION);
				}
				else {
					areaName.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(_tmpAreaLocKey);
				}
				if(animatorArea.gameObject.activeInHierarchy) {
					animatorArea.SetTrigger("CHANGE");
				}

				// The first area seen is only recorded. Lines play only on later changes.
				if(lastSectionInfo != null) {
					if(null != info.lineLink) { info.lineLink.PlayLines(); }
					if(null != lastSectionInfo.lineLink) { lastSectionInfo.lineLink.PlayLines(); }
				}
				lastSectionInfo = info;
			}

            _tmpSubAreaLocKey = info.subAreaLocKey;
			// An empty sub-area key leaves the old text but still stores an empty last key. So A,
			// then empty, then A fires CHANGE again on the third update.
			if(!_tmpSubAreaLocKey.Equals(string.Empty)) {
				if(!_tmpSubAreaLocKey.Equals(lastSubAreaLocKey)) {
					if(animatorZone.gameObject.activeInHierarchy) {
						animatorZone.SetTrigger("CHANGE");
					}
					subAreaName.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(_tmpSubAreaLocKey);
				}
			}

			if(!info.areaLocKey.Equals(string.Empty)) {
				// A hidden position still shows the coordinate object, but with ?? in place of the
				// numbers.
				if ( info.isHidePos ) {
					coordinateObject.SetActive( true );
					axisX.text = "??";
					axisY.text = "??";
				}
				else {
					coordinateObject.SetActive( true );
            		// The format pads to at least two digits, so 5 becomes "05".
            		axisX.text = string.Format("{0:00}",info.areaX) ;
            		axisY.text = string.Format("{0:00}",info.areaY);
				}
			}
			else {
				// With no area, the coordinates are cleared and hidden.
				axisX.text = string.Empty;
				axisY.text = string.Empty;
                coordinateObject.SetActive(false);
			}
		}
		// Saved on every call, including the null case, which stores empty keys.
		lastAreaLocKey = _tmpAreaLocKey;
		lastSubAreaLocKey = _tmpSubAreaLocKey;
    }
}
