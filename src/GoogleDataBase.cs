using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A data view: the rows of the sheet named after the row type (sheetName), read from the text
/// asset Resources/&lt;sheetName&gt;, one JSON array of rows. The GoogleDataController on the same
/// object loads it when the view wakes.
/// </summary>
public class GoogleDataBase<T> : MonoBehaviour, IGoogleDataBase
{
    public List<T> datas = new List<T>();

    public virtual string sheetName
    {
        get { return typeof(T).Name; }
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
            datas = JsonConvert.DeserializeObject<List<T>>(sheet.text);
        }
        else
        {
            Debug.LogError("GoogleDataBase LoadData no sheet: " + sheetName);
        }
        if (null != callback)
        {
            callback();
        }
    }
}
