// Stand-in for UnityEngine.UI.InputField: text with a character limit, change/end-edit events, and selection on click.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        // 0 = no limit.
        public int characterLimit;

        private string m_Text = string.Empty;

        // As in Unity: cut to characterLimit; a change fires onValueChanged.
        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? string.Empty;
                if (characterLimit > 0 && v.Length > characterLimit)
                    v = v.Substring(0, characterLimit);
                if (v == m_Text)
                    return;
                m_Text = v;
                onValueChanged.Invoke(v);
            }
        }

        // What the player's `type` verb calls: the user typed s and left the field.
        public void SetTextFromUser(string s)
        {
            text = s;
            onEndEdit.Invoke(m_Text);
        }

        // A click selects the field (Unity also puts the caret there).
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            EventSystem.current.SetSelectedGameObject(gameObject, eventData);
        }
    }
}
