// Stand-in for UnityEngine.EventSystems.EventSystem: the current selection, with OnDeselect/OnSelect sent
// when it changes and OnUpdateSelected sent to it every frame. Pointer clicks and button presses come from
// the terminal (UnityEngine.Terminal), not from a raycast.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// SetSelectedGameObject sends OnDeselect to the old selection and then OnSelect to the new
    /// one. Only the current system sends OnUpdateSelected each frame.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;
        private bool m_sendNavigationEvents = true;

        // The most recently enabled event system.
        public static EventSystem current
        {
            // Here the latest enabled system is current. Unity instead returns the first entry of
            // its list, and its OnEnable appends to that list.
            get
            {
                m_EventSystems.RemoveAll(es => es == null);
                return m_EventSystems.Count > 0 ? m_EventSystems[m_EventSystems.Count - 1] : null;
            }
            set
            {
                m_EventSystems.Remove(value);
                if (value != null)
                    m_EventSystems.Add(value);
            }
        }

        public bool sendNavigationEvents
        {
            get { return m_sendNavigationEvents; }
            set { m_sendNavigationEvents = value; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_CurrentSelected; }
        }

        public bool alreadySelecting
        {
            get { return m_SelectionGuard; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }

            m_SelectionGuard = true;
            if (selected == m_CurrentSelected)
            {
                m_SelectionGuard = false;
                return;
            }

            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
            m_CurrentSelected = selected;
            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            m_SelectionGuard = false;
        }

        void OnEnable()
        {
            current = this;
        }

        void OnDisable()
        {
            m_EventSystems.Remove(this);
        }

        void Update()
        {
            if (current != this)
                return;
            ExecuteEvents.Execute(m_CurrentSelected, new BaseEventData(this), ExecuteEvents.updateSelectedHandler);
        }
    }
}
