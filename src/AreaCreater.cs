using UnityEngine;

/// <summary>
/// Editor helper referenced by SpaceEditor for laying out coordinate areas; it has no behaviour at
/// run time.
/// </summary>
public class AreaCreater : MonoBehaviour
{
}
