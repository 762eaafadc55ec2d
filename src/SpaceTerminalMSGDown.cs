/*
 * Switches the assigned DownDialogue object on or off through two public methods.
 */
using UnityEngine;

public class SpaceTerminalMSGDown : MonoBehaviour
{

    public GameObject DownDialogue;

    public void turnMSGDownOn()
    {
        DownDialogue.SetActive(true);
    }

    public void turnMSGDownOff()
    {
        DownDialogue.SetActive(false);
    }

}
