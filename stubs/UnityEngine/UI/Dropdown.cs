// Stand-in for UnityEngine.UI.Dropdown: its option list and the caption Text.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
        }

        private List<OptionData> m_Options = new List<OptionData>();
        private Text m_CaptionText;

        public List<OptionData> options
        {
            get { return m_Options; }
            set { m_Options = value; }
        }

        // The caption Text (a child "Label" object, made on first use).
        public Text captionText
        {
            get
            {
                if (m_CaptionText == null)
                {
                    GameObject label = new GameObject("Label");
                    label.transform.SetParent(transform, false);
                    m_CaptionText = label.AddComponent<Text>();
                }
                return m_CaptionText;
            }
            set { m_CaptionText = value; }
        }
    }
}
