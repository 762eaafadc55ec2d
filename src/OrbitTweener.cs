/*
 * At Start, copies each waypoint's local position into wayPointsV3, then tweens this object along
 * a Catmull-Rom path through them, looping endlessly.
 */
using UnityEngine;
using DG.Tweening;

public class OrbitTweener : MonoBehaviour 
{

	public float orbitTime;
	public GameObject[] wayPoints;
	public Vector3[] wayPointsV3;

	void Start () {

		for (int i = 0; i < wayPoints.Length; i++){
			
			// wayPointsV3 must already hold at least as many entries as wayPoints.
			wayPointsV3[i] = wayPoints[i].transform.localPosition;

			Debug.Log (string.Format("wayPointsV3: [{0}][{1}]",i, wayPointsV3[i]));
		}

		transform.DOLocalPath (wayPointsV3, orbitTime, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.red).SetLoops (-1);

	}
}
