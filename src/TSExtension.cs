using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers and extension methods shared by the game's scripts.
/// </summary>
public static class TSExtension
{
    /// <summary>
    /// Parses the exact name of a value of TEnum. An empty string, a number or an unknown name gives
    /// false and the enum's default.
    /// </summary>
    public static bool TryEnum<TEnum>(string value, out TEnum result) where TEnum : struct
    {
        if (!string.IsNullOrEmpty(value) && Enum.IsDefined(typeof(TEnum), value))
        {
            result = (TEnum)Enum.Parse(typeof(TEnum), value);
            return true;
        }
        result = default(TEnum);
        return false;
    }

    /// <summary>
    /// Breaks the text into lines of at most charOfLine characters at the spaces between words, so
    /// text typed out one letter at a time does not jump to the next line mid-word. Existing line
    /// breaks are kept; a word longer than a line gets a line of its own. A width of zero or less
    /// leaves the text as it is.
    /// </summary>
    public static string AddChangeLineSymbol(this string text, int charOfLine)
    {
        if (charOfLine <= 0)
        {
            return text;
        }
        StringBuilder result = new StringBuilder();
        string[] lines = text.Split('\n');
        for (int l = 0; l < lines.Length; l++)
        {
            if (l > 0)
            {
                result.Append('\n');
            }
            int lineLength = 0;
            string[] words = lines[l].Split(' ');
            for (int w = 0; w < words.Length; w++)
            {
                if (lineLength > 0 && lineLength + 1 + words[w].Length > charOfLine)
                {
                    result.Append('\n');
                    lineLength = 0;
                }
                else if (w > 0)
                {
                    result.Append(' ');
                    lineLength++;
                }
                result.Append(words[w]);
                lineLength += words[w].Length;
            }
        }
        return result.ToString();
    }

    /// <summary>
    /// Shows the text of the localization key in the current language.
    /// </summary>
    public static void SetLocalText(this Text text, string locKey)
    {
        text.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(locKey);
    }

    /// <summary>
    /// The first descendant with this name, at any depth (depth first), or null.
    /// </summary>
    public static Transform FindGrandChild(this Transform trans, string childName)
    {
        foreach (Transform child in trans)
        {
            if (child.name.Equals(childName))
            {
                return child;
            }
            Transform found = child.FindGrandChild(childName);
            if (null != found)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Switches the group off and on again, which makes its renderers sort again.
    /// </summary>
    public static void ForceResetRenderingOrder(this SortingGroup group)
    {
        group.enabled = false;
        group.enabled = true;
    }
}
