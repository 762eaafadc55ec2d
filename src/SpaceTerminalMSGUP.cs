/*
 * Switches the assigned UpDialogue object on or off through two public methods.
 */
using UnityEngine;

public class SpaceTerminalMSGUP : MonoBehaviour
{


    public GameObject UpDialogue;

    public void turnMSGUpOn()
    {
        UpDialogue.SetActive(true);
    }

    public void turnMSGUpOff()
    {
        UpDialogue.SetActive(false);
    }

  
}
