using UnityEngine;

/// <summary>
/// Asks every CoordinateBase area below it where a point lies. The areas sit on the space tiles and
/// move with their layer, so the view centre (the world origin) changes area as the player moves.
/// </summary>
public class CoordinateController : MonoBehaviour
{
    private CoordinateBase[] coordinateBases;

    /// <summary>
    /// Collected on first use, inactive tiles included, so an area counts whether or not its tile is
    /// shown.
    /// </summary>
    private CoordinateBase[] areas
    {
        get
        {
            if (null == coordinateBases)
            {
                coordinateBases = GetComponentsInChildren<CoordinateBase>(true);
            }
            return coordinateBases;
        }
    }

    /// <summary>
    /// The areas under the centre of the view; null when no area covers it.
    /// </summary>
    public CoordinateInfo GetCoordinateInfoForSpace()
    {
        CoordinateInfo info = null;
        for (int i = 0; i < areas.Length; i++)
        {
            areas[i].GetCoordinateInfoForSpace(ref info);
        }
        return info;
    }

    /// <summary>
    /// The areas under a world position; null when no area covers it.
    /// </summary>
    public CoordinateInfo GetCoordinateInfoForMissionHint(Vector3 checkPos)
    {
        CoordinateInfo info = null;
        for (int i = 0; i < areas.Length; i++)
        {
            areas[i].GetCoordinateInfo(checkPos, ref info);
        }
        return info;
    }
}
