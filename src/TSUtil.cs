using System;
using System.Collections;
using System.Globalization;
using System.Net.NetworkInformation;
using UnityEngine;

/// <summary>
/// Shared helpers: network check, colour parsing, instantiation under a parent and coroutines
/// that run a callback after a wait.
/// </summary>
public static class TSUtil
{
    /// <summary>
    /// True when the machine has a network connection that is up.
    /// </summary>
    public static bool CheckInternet()
    {
        return NetworkInterface.GetIsNetworkAvailable();
    }

    /// <summary>
    /// Parses "RRGGBB" or "RRGGBBAA", with or without a leading '#'; alpha is 1 when not given.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        hex = hex.TrimStart('#');
        byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        byte a = hex.Length >= 8 ? byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) : (byte)255;
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    /// <summary>
    /// Clones the prefab under parent (null for the scene root). With instantiateInWorldSpace the
    /// clone keeps the prefab's world pose, otherwise its local pose under parent. The clone is then
    /// set active or inactive.
    /// </summary>
    public static GameObject Instantiate(GameObject prefab, Transform parent, bool instantiateInWorldSpace, bool active = true)
    {
        GameObject clone = UnityEngine.Object.Instantiate(prefab, parent, instantiateInWorldSpace);
        clone.SetActive(active);
        return clone;
    }

    /// <summary>
    /// Clones a UI prefab under parent keeping its local layout (anchors, position and scale) under
    /// the new parent.
    /// </summary>
    public static GameObject InstantiateForUGUI(GameObject prefab, Transform parent)
    {
        return UnityEngine.Object.Instantiate(prefab, parent, false);
    }

    public static IEnumerator WaitForEndOfFrame(Action callback)
    {
        yield return new WaitForEndOfFrame();
        if (null != callback)
        {
            callback();
        }
    }

    public static IEnumerator WaitForNextFrame(Action callback)
    {
        yield return null;
        if (null != callback)
        {
            callback();
        }
    }

    public static IEnumerator WaitForSeconds(float seconds, Action callback)
    {
        yield return new WaitForSeconds(seconds);
        if (null != callback)
        {
            callback();
        }
    }
}
