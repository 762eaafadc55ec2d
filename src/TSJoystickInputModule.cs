using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Input module of the joystick mode: while the event system sends navigation events, the Submit
/// button submits the selected object.
/// </summary>
public class TSJoystickInputModule : BaseInputModule
{
    private const string submitButton = "Submit";

    void Update()
    {
        EventSystem eventSystem = EventSystem.current;
        if (null == eventSystem || !eventSystem.sendNavigationEvents)
        {
            return;
        }
        GameObject selected = eventSystem.currentSelectedGameObject;
        if (null != selected && Input.GetButtonDown(submitButton))
        {
            ExecuteEvents.Execute(selected, new BaseEventData(eventSystem), ExecuteEvents.submitHandler);
        }
    }
}
