using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A data view whose rows are column-name to text maps, read from the text asset
/// Resources/StringDataBaseView, one JSON array of objects. The GoogleDataController on the same
/// object loads it when the view wakes.
/// </summary>
public class GoogleDataBaseDicString : MonoBehaviour, IGoogleDataBase
{
    public List<Dictionary<string, string>> datas = new List<Dictionary<string, string>>();

    public string sheetName
    {
        get { return "StringDataBaseView"; }
    }

    protected virtual void Awake()
    {
        GoogleDataController ctrl = GetComponent<GoogleDataController>();
        if (null != ctrl)
        {
            ctrl.LoadData(this);
        }
    }

    /// <summary>
    /// The remote sheet can't be reached here, so fetching reads the local copy as LoadData does.
    /// </summary>
    public void FetchData(GoogleDataController ctrl, Action callback)
    {
        LoadData(ctrl, callback);
    }

    /// <summary>
    /// A missing or empty sheet leaves the rows as they are.
    /// </summary>
    public void LoadData(GoogleDataController ctrl, Action callback)
    {
        TextAsset sheet = Resources.Load<TextAsset>(sheetName);
        if (null != sheet && !string.IsNullOrEmpty(sheet.text))
        {
            datas = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(sheet.text);
        }
        else
        {
            Debug.LogError("GoogleDataBaseDicString LoadData no sheet: " + sheetName);
        }
        if (null != callback)
        {
            callback();
        }
    }
}
