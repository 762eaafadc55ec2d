/*
 * Draws a rectangle outline with this object's LineRenderer, using child transforms minPoint and
 * maxPoint as opposite corners. Awake finds those children, derives the two remaining corners and
 * traces the outline as five points, the last repeating the first to close it.
 */
using UnityEngine;

public class SectionTracer : MonoBehaviour {

    public float blinkTime;

    LineRenderer secLine;
    Transform secMinPoint;
    Transform secMaxPoint;
    Vector3 secMinXPoint;
    Vector3 secMinYPoint;

	// Use this for initialization
	void Awake () {
        secLine = GetComponent<LineRenderer>();

        secMinPoint = transform.FindChild("minPoint");
        secMaxPoint = transform.FindChild("maxPoint");

        // The two derived corners take z = 0; for example, min (0,0) and max (4,2) give (0,2) and
        // (4,0).
        secMinXPoint = new Vector3(secMinPoint.position.x, secMaxPoint.position.y, 0);
        secMinYPoint = new Vector3(secMaxPoint.position.x, secMinPoint.position.y, 0);
        
        Trace();
    }

    void Trace (){


        if (secMinPoint != null){
            secLine.SetPosition(0, secMinPoint.position);
            secLine.SetPosition(1, secMinXPoint);
            secLine.SetPosition(2, secMaxPoint.position);
            secLine.SetPosition(3, secMinYPoint);
            secLine.SetPosition(4, secMinPoint.position);
        }
    }
}
