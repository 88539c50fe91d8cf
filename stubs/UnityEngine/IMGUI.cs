// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUISkin, TextAnchor): records what each OnGUI pass draws and answers queued clicks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        LowerCenter = 7
    }

    [Serializable]
    public class GUIStyle
    {
        public string name = string.Empty;

        // As in Unity: a style name stands for that style of the current skin (here: a style of that name).
        public static implicit operator GUIStyle(string str)
        {
            return GUI.skin.FindStyle(str) ?? new GUIStyle { name = str };
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle { name = "button" };

        internal GUIStyle FindStyle(string styleName)
        {
            return button != null && button.name == styleName ? button : null;
        }
    }

    public static class GUI
    {
        private static GUISkin s_Skin;
        private static readonly List<string> s_QueuedClicks = new List<string>();

        // Labels and buttons ("[label]") drawn in the last OnGUI pass.
        public static readonly List<string> DrawnLabels = new List<string>();

        public static int depth;

        public static GUISkin skin
        {
            get
            {
                if (s_Skin == null)
                    s_Skin = new GUISkin { name = "default" };
                return s_Skin;
            }
            set { s_Skin = value; }
        }

        // The engine calls this before each frame's OnGUI pass.
        public static void BeginFrame()
        {
            DrawnLabels.Clear();
        }

        // The next button drawn whose label, style name or texture name is labelOrStyle returns true once.
        public static void QueueClick(string labelOrStyle)
        {
            s_QueuedClicks.Add(labelOrStyle.Trim().TrimStart('[').TrimEnd(']'));
        }

        public static bool Button(Rect position, string text)
        {
            return DoButton(text, null);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return DoButton(text, style != null ? style.name : null);
        }

        public static bool Button(Rect position, Texture image)
        {
            return DoButton(image != null ? image.name : null, null);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            DrawnLabels.Add(text ?? string.Empty);
        }

        // Pictures are not recorded: only labels and buttons can be read or clicked.
        public static void DrawTexture(Rect position, Texture image)
        {
        }

        private static bool DoButton(string label, string styleName)
        {
            DrawnLabels.Add("[" + (string.IsNullOrEmpty(label) ? styleName ?? string.Empty : label) + "]");
            for (int i = 0; i < s_QueuedClicks.Count; i++)
            {
                string q = s_QueuedClicks[i];
                if ((!string.IsNullOrEmpty(label) && q == label) || (!string.IsNullOrEmpty(styleName) && q == styleName))
                {
                    s_QueuedClicks.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }
    }
}
