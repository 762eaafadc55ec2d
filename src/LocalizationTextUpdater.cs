/*
 * Keeps the font of this object's Text in step with the current language. It sets the font once on
 * Awake and again on each font notification, and unsubscribes when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationTextUpdater : MonoBehaviour
{
    private void Awake()
    {
        UpdateFontReference();
        LocalizationManager.Instance.UpdateFontReferenceCallback += UpdateFontReference;
    }

    private void OnDestroy()
    {
        // Skips unsubscribing while the application is quitting or once the manager is gone.
        if(!LocalizationManager.applicationIsQuitting && null != LocalizationManager.Instance)
        {
            LocalizationManager.Instance.UpdateFontReferenceCallback -= UpdateFontReference;
        }
    }

    public void UpdateFontReference()
    {
        // Objects without a Text component are left as they are.
        Text thisText = GetComponent<Text>();
        if (null != thisText)
        {
            thisText.font = LocalizationManager.Instance.GetFontReference();
        }
    }
}
