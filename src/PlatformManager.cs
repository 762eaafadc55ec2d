using UnityEngine;

public static class PlatformManager
{
    public static EnumPlatform nowPlatform
    {
        get
        {
            return
#if UNITY_ANDROID
                EnumPlatform.MOBILE;
#else
                EnumPlatform.PC;
#endif
        }
    }
}
