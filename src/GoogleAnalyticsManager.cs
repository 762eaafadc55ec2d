/*
 * Keeps one instance, destroys any later duplicate GameObject, and creates a child from
 * defaultPrefab whose GoogleAnalyticsV4 component it exposes.
 */
using UnityEngine;

public class GoogleAnalyticsManager : MonoBehaviour
{
    public static GoogleAnalyticsManager instance = null;

    public GameObject defaultPrefab;
    public GameObject amazonUGPrefab;

    [HideInInspector]
    public GoogleAnalyticsV4 googleAnalytics = null;

    private void Awake()
    {
        // The first Awake wins; any later copy destroys its whole GameObject before setting
        // anything up.
        if (null != instance)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;

        GameObject originalPrefab = this.defaultPrefab;

        GameObject newInstance = TSUtil.Instantiate(originalPrefab, transform, true, true);//當爸爸

        // Gives the child the prefab's own name.
        newInstance.name = originalPrefab.name;

        this.googleAnalytics = newInstance.GetComponent<GoogleAnalyticsV4>();
    }
}
