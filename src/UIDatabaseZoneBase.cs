/*
 * Builds one series block of the database. Init fetches all entries of the series, sorts them by
 * index, spreads item cells over the grid columns and counts how many already have save info;
 * UpdateItemBases later refreshes each cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDatabaseZoneBase : MonoBehaviour
{
    public Transform[] gridColumns = new Transform[2];

    public Text titleText;

    public GameObject itemPrefab;

    [HideInInspector]
    public List<UIDatabaseItemBase> itemBases = new List<UIDatabaseItemBase>();

    [HideInInspector]
    public int completeMissionCnt;

    public int Init(string series, Action<GameObject> selectCallback)
    {
        var colleDatas = GoogleDataManager.Instance.collectionDataView.GetCollectionDatasBySeries(series);
        if (colleDatas == null)
        {
            Debug.LogError("UIDatabaseZoneBase collectionDatas null: " + series);
            return completeMissionCnt;
        }

        titleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(series);
        colleDatas.Sort((a, b) => { return a.index.CompareTo(b.index); });

        for (var i = 0; i < colleDatas.Count; i++)
        {
            // Items go round-robin: with two columns, indices 0, 2 and 4 land in column 0 and
            // indices 1 and 3 in column 1.
            var column = i % gridColumns.Length;
            if (null == gridColumns[column])
            {
                Debug.LogError("UIDatabaseZoneBase gridColumns null: " + column);
                continue;
            }
            var colleObj = TSUtil.InstantiateForUGUI(itemPrefab, gridColumns[column]);
            var colleBase = colleObj.GetComponent<UIDatabaseItemBase>();
            if (null == colleBase)
            {
                Debug.LogError("UIDatabaseZoneBase itemBase null: " + i);
                continue;
            }
            colleBase.Init(colleDatas[i], selectCallback);
            var colleInfo = Singleton<SaveInfoManager>.Instance.GetCollectionInfo(colleDatas[i].id);
            if (colleInfo == null) colleInfo = Singleton<SaveInfoManager>.Instance.GetMemoryInfo(colleDatas[i].id);        
            if (colleInfo != null)
            {
                completeMissionCnt++;
            }
            itemBases.Add(colleBase);
        }
        return completeMissionCnt;
    }

    /// <summary>
    /// Every item is updated even after one reports new, since each call also refreshes its cell
    /// and clears its flag.
    /// </summary>
    public bool UpdateItemBases(bool isEntry)
    {
        var isNew = false;
        for (var i = 0; i < itemBases.Count; i++)
        {
            if (itemBases[i].UpdateData(isEntry)) isNew = true;
        }

        return isNew;
    }
}
