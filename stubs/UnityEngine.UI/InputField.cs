// Stand-in for UnityEngine.UI.InputField: holds its text; a pointer down selects and focuses it, and the
// terminal's `type` command fills it and ends the edit, which raises onEndEdit as the engine does.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerDownHandler
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        private string m_Text = string.Empty;
        private Graphic m_Placeholder;
        private SubmitEvent m_OnEndEdit = new SubmitEvent();
        private bool m_AllowInput;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        // A blank field still has its "Placeholder" child text, as a field made in the editor has.
        public Graphic placeholder
        {
            get
            {
                if (m_Placeholder == null)
                {
                    var go = new GameObject("Placeholder");
                    go.transform.SetParent(transform);
                    m_Placeholder = go.AddComponent<Text>();
                }
                return m_Placeholder;
            }
            set { m_Placeholder = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public bool isFocused
        {
            get { return m_AllowInput; }
        }

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable())
                return;
            m_AllowInput = true;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
                return;
            if (EventSystem.current != null)
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            ActivateInputField();
        }

        public void DeactivateInputField()
        {
            if (!m_AllowInput)
                return;
            m_AllowInput = false;
            m_OnEndEdit.Invoke(m_Text);
        }
    }
}
