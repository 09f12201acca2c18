// Stand-in for TextMeshPro (namespace TMPro): TMP_Text/TextMeshProUGUI keep text, fontSize and alignment; TMP_Dropdown keeps options and value; TMP_InputValidator is the validator base.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft, Top, Left, Center, Midline }

    public class TMP_Text : Graphic
    {
        [SerializeField] string m_text = "";
        [SerializeField] float m_fontSize = 36f;
        [SerializeField] TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;
        /// <summary>Null is kept as "".</summary>
        public virtual string text { get { return m_text; } set { m_text = value ?? ""; } }
        public float fontSize { get { return m_fontSize; } set { m_fontSize = value; } }
        public TextAlignmentOptions alignment { get { return m_textAlignment; } set { m_textAlignment = value; } }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }
        public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;
        [SerializeField] TMP_Text m_CaptionText;
        [SerializeField] Graphic m_Placeholder;
        [NonSerialized] DropdownEvent m_OnValueChanged;
        public DropdownEvent onValueChanged { get { return m_OnValueChanged ?? (m_OnValueChanged = new DropdownEvent()); } set { m_OnValueChanged = value; } }
        public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }
        public TMP_Text captionText { get { return m_CaptionText; } set { m_CaptionText = value; RefreshShownValue(); } }
        /// <summary>With a placeholder, value -1 means nothing is picked (the placeholder shows).</summary>
        public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value; RefreshShownValue(); } }

        /// <summary>Clamped to the options (from -1 with a placeholder); a change fires onValueChanged (no change while there are no options).</summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                if (m_Options.Count == 0) return;
                int v = Math.Min(Math.Max(value, m_Placeholder != null ? -1 : 0), m_Options.Count - 1);
                if (v == m_Value) return;
                m_Value = v;
                RefreshShownValue();
                onValueChanged.Invoke(v);
            }
        }

        public void AddOptions(List<OptionData> options) { m_Options.AddRange(options); RefreshShownValue(); }
        public void ClearOptions() { m_Options.Clear(); m_Value = 0; RefreshShownValue(); }
        /// <summary>Shows the chosen option's text in captionText; the placeholder is enabled only while value is -1.</summary>
        public void RefreshShownValue()
        {
            if (m_CaptionText != null)
                m_CaptionText.text = m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value].text ?? "" : "";
            if (m_Placeholder != null) m_Placeholder.enabled = m_Value == -1;
        }
    }

    /// <summary>Validates each typed character of a TMP_InputField: returns the character to insert, or (char)0 to reject it.</summary>
    [Serializable]
    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
