using UnityEngine;

/// <summary>
/// Shows or hides the mouse cursor and remembers whether it is shown, so a screen can hide it while
/// open and put it back as it was when it closes.
/// </summary>
public class CursorController : MonoBehaviour
{
    private bool isCursorActive = true;

    public void SetCursorActive(bool isActive)
    {
        isCursorActive = isActive;
        Cursor.visible = isActive;
    }

    /// <summary>
    /// Hides the cursor and returns whether it was shown before.
    /// </summary>
    public bool GetAndDisableCursorActive()
    {
        bool wasActive = isCursorActive;
        SetCursorActive(false);
        return wasActive;
    }
}
