using System.Collections;
using UnityEngine;

/// <summary>
/// Fills the glyph textures of the listed fonts with the characters the game is about to show, one
/// font a frame, so text does not stall the first time it appears.
/// </summary>
public class FontCacheManager : MonoBehaviour
{
    public CacheFont[] preLoadFonts;

    public void StartPreLoadFonts(string characters)
    {
        for (int i = 0; i < preLoadFonts.Length; ++i)
        {
            preLoadFonts[i].isPreLoadDone = false;
        }
        StartCoroutine(PreLoadFonts(characters));
    }

    IEnumerator PreLoadFonts(string characters)
    {
        for (int i = 0; i < preLoadFonts.Length; ++i)
        {
            if (null != preLoadFonts[i].theFont)
            {
                preLoadFonts[i].theFont.RequestCharactersInTexture(characters, preLoadFonts[i].size, preLoadFonts[i].style);
            }
            preLoadFonts[i].isPreLoadDone = true;
            yield return null;
        }
    }

    public bool CheckPreLoadDone()
    {
        for (int i = 0; i < preLoadFonts.Length; ++i)
        {
            if (!preLoadFonts[i].isPreLoadDone)
            {
                return false;
            }
        }
        return true;
    }
}
