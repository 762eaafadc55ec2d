using UnityEngine;

/// <summary>
/// The room HUD's database button effect: the "new data" look while the database holds new entries,
/// the normal look otherwise.
/// </summary>
public class UI_RoomHUD_DatabaseStatus : MonoBehaviour
{
    public GameObject newStatusObj;
    public GameObject normalStatusObj;

    public void DataNew(bool haveNew)
    {
        newStatusObj.SetActive(haveNew);
        normalStatusObj.SetActive(!haveNew);
    }
}
