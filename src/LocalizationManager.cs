/*
 * Holds the current language and serves localized strings from one language column of the loaded
 * sheet data, cached after the first lookup. Setting the language clears that cache, unloads the
 * fonts, and notifies text listeners before font listeners, so each reload sees the new language.
 * Each language maps to one font.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class LocalizationManager : TSSingleton<LocalizationManager>
{
    const string lockey = "LocKey";

    const string errorKey = "ERROR Localization Key";

    EnumLanguage _NowLanguage;

    public EnumLanguage nowLanguage
    {
        get
        {
            return _NowLanguage;
        }
        set
        {
            // The cache is cleared before the callbacks run, so listeners that fetch strings get
            // the new language.
            _NowLanguage = value;
            stringDataBase = null;

            SRResources.Fonts.UnloadAll();

            if (UpdateLanguageCallback != null)
            {
                UpdateLanguageCallback();
            }
            if (UpdateFontReferenceCallback != null)
            {
                UpdateFontReferenceCallback();
            }
        }
    }

    public event Action UpdateLanguageCallback;
    public event Action UpdateFontReferenceCallback;

    private Dictionary<string, string> stringDataBase;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Each entry in datas is the string table of one language, named by its LocKey value as an
    /// EnumLanguage name. Names that cannot be parsed are logged and skipped, and the first match
    /// wins. Outside play mode no view is fetched, so the method returns null.
    /// </summary>
    private Dictionary<string, string> GetStringDataBase()
    {
        StringDataBaseView stringDataBaseView = null;
        if (Application.isPlaying)
        {
            stringDataBaseView = Singleton<GoogleDataManager>.Instance.stringDataBaseView;
        }
        else
        {
            if(stringDataBaseView == null)
            {
                Debug.LogWarning("GetLocalizationString Editor no find StringDataBaseView");
                return null;
            }
        }

        for (int i = 0; i < stringDataBaseView.datas.Count; i++)
        {
            string langString = string.Empty;
            if (stringDataBaseView.datas[i].TryGetValue(lockey, out langString))
            {
                try
                {
                    EnumLanguage langEnum = (EnumLanguage)Enum.Parse(typeof(EnumLanguage), langString);
                    if (nowLanguage == langEnum)
                    {
                        return stringDataBaseView.datas[i];
                    }
                }
                catch
                {
                    Debug.LogError("Localization Goolge LocKey Error: " + langString);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// On a missing table or key it returns the error text rather than null. While no table is
    /// found, the search runs again on every call.
    /// </summary>
    public string GetLocalizationString(string locKey)
    {
        if (stringDataBase == null)
        {
            stringDataBase = GetStringDataBase();
        }
        if (stringDataBase == null)
        {
            Debug.LogError("no Find StringDataBase");
            return errorKey;
        }
        string sentence = string.Empty;

        if (!stringDataBase.TryGetValue(locKey, out sentence))
        {
            Debug.LogError("GetLocalizationString no find key:" + locKey);
            return errorKey;
        }
        return sentence;
    }

    /// <summary>
    /// Returns false only for CHT, CHS and JP.
    /// </summary>
    public bool CheckRoman()
    {
        switch (nowLanguage)
        {
            case EnumLanguage.CHT:
            case EnumLanguage.CHS:
            case EnumLanguage.JP:
                return false;
            default:
                return true;
        }
    }

    /// <summary>
    /// FR, BR and any language not listed share the default font.
    /// </summary>
    public Font GetFontReference()
    {
        switch (nowLanguage)
        {
            case EnumLanguage.CHS:
                return SRResources.Fonts.NotoSansSC_Regular.Load();
            case EnumLanguage.CHT:
                return SRResources.Fonts.NotoSansTC_Regular.Load();
            case EnumLanguage.JP:
                return SRResources.Fonts.NotoSansJP_Regular.Load();
            case EnumLanguage.FR:
            case EnumLanguage.BR:
            default:
                return SRResources.Fonts.Envy_Coder_Pro.Load();
        }
    }
}
