/*
 * Writes the section text and the X and Y coordinate strings into their labels, and skips any
 * label that is not assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMissionImageBase : MonoBehaviour {

	public Image image;
	public Text section;
	public Text coordinateX;
	public Text coordinateY;

	public void Init( string sectionStr, string coordiX, string coordiY, Sprite sprite = null ) {
		if ( null != section ) {
			section.text = sectionStr;
		}
		if ( null != coordinateX ) {
			coordinateX.text = coordiX;
		}
		if ( null != coordinateY ) {
			coordinateY.text = coordiY;
		}
	}
}
