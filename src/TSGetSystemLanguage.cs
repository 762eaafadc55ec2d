using UnityEngine;

/// <summary>
/// The game language that matches the device's system language, read once and kept.
/// </summary>
public class TSGetSystemLanguage : Singleton<TSGetSystemLanguage>
{
    private bool isGot;
    private EnumLanguage systemLanguage;

    /// <summary>
    /// Reads the system language ahead of the first GetSystemLanguage.
    /// </summary>
    public void PreGetSystemLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.Chinese:
                systemLanguage = EnumLanguage.CHT;
                break;
            case SystemLanguage.ChineseSimplified:
                systemLanguage = EnumLanguage.CHS;
                break;
            case SystemLanguage.Japanese:
                systemLanguage = EnumLanguage.JP;
                break;
            case SystemLanguage.French:
                systemLanguage = EnumLanguage.FR;
                break;
            case SystemLanguage.Spanish:
                systemLanguage = EnumLanguage.ES;
                break;
            case SystemLanguage.Portuguese:
                systemLanguage = EnumLanguage.PT;
                break;
            // Every other language falls back to English.
            default:
                systemLanguage = EnumLanguage.EN;
                break;
        }
        isGot = true;
    }

    public EnumLanguage GetSystemLanguage()
    {
        if (!isGot)
        {
            PreGetSystemLanguage();
        }
        return systemLanguage;
    }
}
