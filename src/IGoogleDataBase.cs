/*
 * Named sheet source that GoogleDataController fetches and loads via callbacks.
 */
using System;
using UnityEngine;

// 資料接口
public interface IGoogleDataBase
{
	string sheetName { get;}
    void FetchData(GoogleDataController ctrl, Action callback);
    void LoadData(GoogleDataController ctrl, Action callback);
}
