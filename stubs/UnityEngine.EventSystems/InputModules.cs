// Stand-in for the UnityEngine.EventSystems input modules and PhysicsRaycaster. The pointer is the
// terminal's (UnityEngine.Terminal); the standalone module sends the Submit and Cancel buttons to the
// selected object while its event system sends navigation events, as the engine's module does.
namespace UnityEngine.EventSystems
{
    public abstract class BaseInputModule : UIBehaviour
    {
    }

    public class StandaloneInputModule : BaseInputModule
    {
        void Update()
        {
            var eventSystem = EventSystem.current;
            if (eventSystem == null || eventSystem.gameObject != gameObject || !eventSystem.sendNavigationEvents)
                return;
            GameObject selected = eventSystem.currentSelectedGameObject;
            if (selected == null)
                return;
            if (Input.GetButtonDown("Submit"))
                ExecuteEvents.Execute(selected, new BaseEventData(eventSystem), ExecuteEvents.submitHandler);
            if (Input.GetButtonDown("Cancel"))
                ExecuteEvents.Execute(selected, new BaseEventData(eventSystem), ExecuteEvents.cancelHandler);
        }
    }

    public class PhysicsRaycaster : UIBehaviour
    {
    }
}
