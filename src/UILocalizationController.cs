/*
 * Keeps a Text component's content equal to the localized string for stringKey, and refreshes it
 * whenever the language changes.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UILocalizationController : MonoBehaviour {

    public string stringKey;
    public string welsaNoKey = string.Empty;

    private void Awake()
    {
        UpdateLocalization();

        // Subscribing after the first update keeps the text current through later language
        // switches.
        TSSingleton<LocalizationManager>.Instance.UpdateLanguageCallback += UpdateLocalization;
    }

    private void OnDestroy()
    {
        // Skipped while the application quits, so the manager is not touched during shutdown.
        if (!TSSingleton<LocalizationManager>.applicationIsQuitting && null != TSSingleton<LocalizationManager>.Instance)
        {
            TSSingleton<LocalizationManager>.Instance.UpdateLanguageCallback -= UpdateLocalization;
        }
    }

    [ContextMenu("UpdateLocalization")]
    public void UpdateLocalization()
    {
        string localizaStr = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(stringKey);
        GetComponent<Text>().text = localizaStr;
    }
}
