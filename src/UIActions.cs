/*
 * Component with fields for pause, font size and button spacing.
 */
using UnityEngine;

public class UIActions : MonoBehaviour 
{
	public bool paused;
	public int fontSize;
	public int spaceBetweenButtons;


}//UIActions class
