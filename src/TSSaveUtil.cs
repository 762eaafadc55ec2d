using System;
using Newtonsoft.Json;
using UnityEngine;
using Opus.Encodings;

/// <summary>
/// Saves kept in PlayerPrefs under their key: objects as JSON, every value passed through the save
/// encoder given to Initialize, which must come before the first save or load.
/// </summary>
public class TSSaveUtil : Singleton<TSSaveUtil>
{
    private SaveEncoder saveEncoder;

    public void Initialize(SaveEncoder encoder)
    {
        saveEncoder = encoder;
    }

    public void SaveFile<T>(T data, string key)
    {
        SaveStringToFile(JsonConvert.SerializeObject(data), key);
    }

    /// <summary>
    /// A missing or unreadable save gives default (null for a class), so the caller starts afresh.
    /// </summary>
    public T LoadFile<T>(string key)
    {
        string json = LoadStringFromFile(key);
        if (string.IsNullOrEmpty(json))
        {
            return default(T);
        }
        try
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
        catch (JsonException)
        {
            Debug.LogWarning("TSSaveUtil LoadFile corrupt save: " + key);
            return default(T);
        }
    }

    public void SaveStringToFile(string data, string key)
    {
        PlayerPrefs.SetString(key, saveEncoder.Encode(data));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A missing or undecodable value gives null.
    /// </summary>
    public string LoadStringFromFile(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return null;
        }
        try
        {
            return saveEncoder.Decode(PlayerPrefs.GetString(key));
        }
        catch (FormatException)
        {
            Debug.LogWarning("TSSaveUtil LoadStringFromFile corrupt save: " + key);
            return null;
        }
    }
}
