/*
 * Keeps localizationStringData matched to the current language. Awake fills it from stringKey and
 * subscribes to the language-change callback. OnDestroy unsubscribes only while the manager still
 * exists.
 */
using UnityEngine;
using TypeSafe;

public class CinemaLocalizationController : MonoBehaviour
{
    public string stringKey;
	
    public string localizationStringData;
	
    void Awake()
    {
		UpdateLocalization();
		TSSingleton<LocalizationManager>.Instance.UpdateLanguageCallback += UpdateLocalization;
    }
	
	void OnDestroy()
    {
		if (null != TSSingleton<LocalizationManager>.Instance)
        {
			TSSingleton<LocalizationManager>.Instance.UpdateLanguageCallback -= UpdateLocalization;
		}
    }
	
    [ContextMenu("UpdateLocalization")]
    public void UpdateLocalization()
    {
		localizationStringData = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(stringKey);
    }
}
