// Stand-in for UnityEngine.UI.InputField: text with a character limit, and selection on click.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler
    {
        // 0 = no limit.
        public int characterLimit;

        private string m_Text = string.Empty;

        // As in Unity: cut to characterLimit.
        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? string.Empty;
                if (characterLimit > 0 && v.Length > characterLimit)
                    v = v.Substring(0, characterLimit);
                m_Text = v;
            }
        }

        // What the player's `type` verb calls: the user typed s and left the field.
        public void SetTextFromUser(string s)
        {
            text = s;
        }

        // A click selects the field (Unity also puts the caret there).
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            EventSystem.current.SetSelectedGameObject(gameObject, eventData);
        }
    }
}
