// Stand-in for UnityEngine.UI selectables (Selectable, Button, Toggle, Slider): state plus the events Unity fires on change.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;

        // The Image on the same object (Unity's target graphic); one is added when missing.
        public Image image
        {
            get
            {
                Image img = GetComponent<Image>();
                if (img == null)
                    img = gameObject.AddComponent<Image>();
                return img;
            }
        }

        // Unity's automatic navigation, simplified: the nearest interactable selectable below this one;
        // where none is lower, the next one after this among the same parent's children.
        public Selectable FindSelectableOnDown()
        {
            Vector3 here = transform.position;
            Selectable below = null;
            Selectable nextSibling = null;
            float bestDistance = float.MaxValue;
            int bestIndex = int.MaxValue;
            int myIndex = transform.GetSiblingIndex();
            foreach (Selectable s in FindObjectsOfType<Selectable>())
            {
                if (s == this || !s.interactable || !s.isActiveAndEnabled)
                    continue;
                Vector3 there = s.transform.position;
                float dx = there.x - here.x, dy = there.y - here.y, dz = there.z - here.z;
                float distance = dx * dx + dy * dy + dz * dz;
                if (dy < 0f && distance < bestDistance)
                {
                    bestDistance = distance;
                    below = s;
                }
                int index = s.transform.GetSiblingIndex();
                if (s.transform.parent == transform.parent && index > myIndex && index < bestIndex)
                {
                    bestIndex = index;
                    nextSibling = s;
                }
            }
            return below != null ? below : nextSibling;
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        private bool m_IsOn;

        // Setting a different value fires onValueChanged, as in Unity.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        private float m_MinValue;
        private float m_MaxValue = 1f;
        private float m_Value;

        public float minValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; Set(m_Value); }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; Set(m_Value); }
        }

        // Clamped to [minValue, maxValue].
        public float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            float v = input < m_MinValue ? m_MinValue : (input > m_MaxValue ? m_MaxValue : input);
            m_Value = v;
        }
    }
}
