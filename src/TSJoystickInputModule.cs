using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Input module of the joystick mode: while the event system sends navigation events, the Horizontal
/// and Vertical axes move the selection, and the Submit and Cancel buttons go to the selected object.
/// </summary>
public class TSJoystickInputModule : BaseInputModule
{
    private const string submitButton = "Submit";
    private const string cancelButton = "Cancel";
    private const string horizontalAxis = "Horizontal";
    private const string verticalAxis = "Vertical";
    /// <summary>A held axis moves the selection again after this many seconds.</summary>
    private const float moveRepeatDelay = 0.5f;

    private float nextMoveTime;

    void Update()
    {
        EventSystem eventSystem = EventSystem.current;
        if (null == eventSystem || !eventSystem.sendNavigationEvents)
        {
            return;
        }
        GameObject selected = eventSystem.currentSelectedGameObject;
        if (null == selected)
        {
            return;
        }
        if (Input.GetButtonDown(submitButton))
        {
            ExecuteEvents.Execute(selected, new BaseEventData(eventSystem), ExecuteEvents.submitHandler);
        }
        if (Input.GetButtonDown(cancelButton))
        {
            ExecuteEvents.Execute(selected, new BaseEventData(eventSystem), ExecuteEvents.cancelHandler);
        }
        SendMove(eventSystem, selected);
    }

    private void SendMove(EventSystem eventSystem, GameObject selected)
    {
        Vector2 move = new Vector2(Input.GetAxisRaw(horizontalAxis), Input.GetAxisRaw(verticalAxis));
        if (move == Vector2.zero)
        {
            nextMoveTime = 0f;
            return;
        }
        if (Time.time < nextMoveTime)
        {
            return;
        }
        nextMoveTime = Time.time + moveRepeatDelay;

        AxisEventData axisEventData = new AxisEventData(eventSystem);
        axisEventData.moveVector = move;
        if (Mathf.Abs(move.x) > Mathf.Abs(move.y))
        {
            axisEventData.moveDir = move.x > 0 ? MoveDirection.Right : MoveDirection.Left;
        }
        else
        {
            axisEventData.moveDir = move.y > 0 ? MoveDirection.Up : MoveDirection.Down;
        }
        ExecuteEvents.Execute(selected, axisEventData, ExecuteEvents.moveHandler);
    }
}
