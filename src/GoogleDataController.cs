using UnityEngine;

/// <summary>
/// Loads the data views (IGoogleDataBase) on its object. The sheets are not kept in the prefab
/// here: each view asks for its sheet when it wakes, and the controller has it read.
/// </summary>
public class GoogleDataController : MonoBehaviour
{
    public void LoadData(IGoogleDataBase view)
    {
        view.LoadData(this, null);
    }
}
