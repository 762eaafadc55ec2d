// Stand-in for Simple Waypoint System's PathManager (namespace SWS): a path given by its waypoint
// transforms.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;

        public Vector3[] GetPathPoints(bool local = false)
        {
            var points = new Vector3[waypoints.Length];
            for (int i = 0; i < waypoints.Length; i++)
            {
                points[i] = local ? waypoints[i].localPosition : waypoints[i].position;
            }
            return points;
        }
    }
}
