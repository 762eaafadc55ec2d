/*
 * Holds references to a horizontal and a vertical line object.
 */
using UnityEngine;

public class UISectionLineController : MonoBehaviour 
{
    public GameObject lineHorizontal;
    public GameObject lineVertical;
}
