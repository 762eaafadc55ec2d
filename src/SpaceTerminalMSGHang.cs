/*
 * Switches the assigned HangDialogue object on or off through two public methods.
 */
using UnityEngine;

public class SpaceTerminalMSGHang : MonoBehaviour
{
    public GameObject HangDialogue;

    public void turnMSGHangOn()
    {
        HangDialogue.SetActive(true);
    }

    public void turnMSGHangOff()
    {
        HangDialogue.SetActive(false);
    }
}
