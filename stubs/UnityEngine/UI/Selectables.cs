// Stand-in for UnityEngine.UI's selectables: Selectable with Navigation, Button, Toggle/ToggleGroup, Slider, Scrollbar, Dropdown and ScrollRect, keeping their values and firing their events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct Navigation
    {
        [Flags] public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
        public Mode mode { get; set; }
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
        public Selectable selectOnLeft { get; set; }
        public Selectable selectOnRight { get; set; }
        public static Navigation defaultNavigation { get { return new Navigation { mode = Mode.Automatic }; } }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour, IPointerDownHandler, ISelectHandler, IDeselectHandler
    {
        [SerializeField] Navigation m_Navigation = Navigation.defaultNavigation;
        [SerializeField] bool m_Interactable = true;

        public Navigation navigation { get { return m_Navigation; } set { m_Navigation = value; } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        /// <summary>
        /// Only the interactable flag counts here. Unity's also answers false when an enclosing
        /// CanvasGroup disallows interaction.
        /// </summary>
        public virtual bool IsInteractable() { return m_Interactable; }

        /// <summary>Makes this the EventSystem's selection (OnDeselect/OnSelect are sent).</summary>
        public virtual void Select()
        {
            var es = EventSystem.current;
            if (es == null || es.alreadySelecting) return;
            es.SetSelectedGameObject(gameObject);
        }

        public Selectable FindSelectableOnLeft() { return Find(m_Navigation.selectOnLeft, Navigation.Mode.Horizontal, -1, 0); }
        public Selectable FindSelectableOnRight() { return Find(m_Navigation.selectOnRight, Navigation.Mode.Horizontal, 1, 0); }
        public Selectable FindSelectableOnUp() { return Find(m_Navigation.selectOnUp, Navigation.Mode.Vertical, 0, 1); }
        public Selectable FindSelectableOnDown() { return Find(m_Navigation.selectOnDown, Navigation.Mode.Vertical, 0, -1); }

        // Explicit: the set target. Automatic/Horizontal/Vertical: the nearest active, interactable selectable lying that way (by world position).
        Selectable Find(Selectable explicitTarget, Navigation.Mode axis, float dx, float dy)
        {
            if (m_Navigation.mode == Navigation.Mode.Explicit) return explicitTarget;
            if ((m_Navigation.mode & axis) == 0) return null;
            // Direction and distance are measured between object positions along world axes. Unity
            // measures from the edge of this rect that faces the move, and turns the direction by
            // the object's rotation.
            Vector3 here = transform.position;
            Selectable best = null;
            float bestScore = 0;
            foreach (var s in Engine.Live<Selectable>())
            {
                if (s == this || !s.IsActive() || !s.IsInteractable() || s.navigation.mode == Navigation.Mode.None) continue;
                Vector3 p = s.transform.position;
                float vx = p.x - here.x, vy = p.y - here.y;
                float dot = vx * dx + vy * dy;
                if (dot <= 0) continue;
                float score = dot / (vx * vx + vy * vy);
                if (score > bestScore) { bestScore = score; best = s; }
            }
            return best;
        }

        /// <summary>A left press selects this (when interactable and navigable), as Unity does.</summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (IsInteractable() && m_Navigation.mode != Navigation.Mode.None && EventSystem.current != null)
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
        }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        [NonSerialized] ButtonClickedEvent m_OnClick;
        /// <summary>Runtime listeners (a clone starts with none, as AddListener's are not serialized).</summary>
        public ButtonClickedEvent onClick { get { return m_OnClick ?? (m_OnClick = new ButtonClickedEvent()); } set { m_OnClick = value; } }

        void Press() { if (IsActive() && IsInteractable()) onClick.Invoke(); }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) Press(); }
        public virtual void OnSubmit(BaseEventData eventData) { Press(); }
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        [NonSerialized] ToggleEvent m_OnValueChanged;
        public ToggleEvent onValueChanged { get { return m_OnValueChanged ?? (m_OnValueChanged = new ToggleEvent()); } set { m_OnValueChanged = value; } }
        public ToggleGroup group { get { return m_Group; } set { m_Group = value; if (value != null && m_IsOn && IsActive() && value.IsActive()) value.NotifyToggleOn(this, true); } }

        /// <summary>A change fires onValueChanged; turning on switches the rest of an active group off.</summary>
        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }

        internal void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && m_Group.IsActive() && IsActive() && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
            {
                m_IsOn = true;
                m_Group.NotifyToggleOn(this, sendCallback);
            }
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        void Flip() { if (IsActive() && IsInteractable()) isOn = !isOn; }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) Flip(); }
        public virtual void OnSubmit(BaseEventData eventData) { Flip(); }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;
        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }
        IEnumerable<Toggle> Toggles { get { return Engine.Live<Toggle>().Where(t => t.group == this && t.IsActive()); } }
        public bool AnyTogglesOn() { return Toggles.Any(t => t.isOn); }
        /// <summary>
        /// There is no check here that toggle belongs to this group. Unity's throws an
        /// ArgumentException for a toggle that is not registered with the group.
        /// </summary>
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (var t in Toggles.ToList()) if (t != toggle) t.Set(false, sendCallback);
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_MinValue = 0f, m_MaxValue = 1f, m_Value;
        [NonSerialized] SliderEvent m_OnValueChanged;
        public SliderEvent onValueChanged { get { return m_OnValueChanged ?? (m_OnValueChanged = new SliderEvent()); } set { m_OnValueChanged = value; } }
        public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
        /// <summary>Clamped to [minValue, maxValue]; a change fires onValueChanged.</summary>
        public float value { get { return m_Value; } set { Set(value); } }
        void Set(float v)
        {
            v = Math.Min(Math.Max(v, m_MinValue), m_MaxValue);
            if (m_Value == v) return;
            m_Value = v;
            onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        [SerializeField] float m_Value, m_Size = 0.2f;
        [NonSerialized] ScrollEvent m_OnValueChanged;
        public ScrollEvent onValueChanged { get { return m_OnValueChanged ?? (m_OnValueChanged = new ScrollEvent()); } set { m_OnValueChanged = value; } }
        /// <summary>Clamped to 0..1; a change fires onValueChanged.</summary>
        public float value
        {
            get { return m_Value; }
            set { float v = Math.Min(Math.Max(value, 0f), 1f); if (m_Value == v) return; m_Value = v; onValueChanged.Invoke(v); }
        }
        public float size { get { return m_Size; } set { m_Size = Math.Min(Math.Max(value, 0f), 1f); } }
    }

    public class Dropdown : Selectable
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
        [SerializeField] Text m_CaptionText;
        [NonSerialized] DropdownEvent m_OnValueChanged;
        public DropdownEvent onValueChanged { get { return m_OnValueChanged ?? (m_OnValueChanged = new DropdownEvent()); } set { m_OnValueChanged = value; } }
        public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }
        public Text captionText { get { return m_CaptionText; } set { m_CaptionText = value; RefreshShownValue(); } }

        /// <summary>Clamped to the options; a change fires onValueChanged (no change while there are no options).</summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                if (m_Options.Count == 0) return;
                int v = Math.Min(Math.Max(value, 0), m_Options.Count - 1);
                // The clamped value is compared here, while Unity compares the requested one. With
                // 3 options and value 2, setting 5 gives no callback here, whereas Unity stores 2
                // again and invokes onValueChanged(2).
                if (v == m_Value) return;
                m_Value = v;
                RefreshShownValue();
                onValueChanged.Invoke(v);
            }
        }

        public void AddOptions(List<OptionData> options) { m_Options.AddRange(options); RefreshShownValue(); }
        public void ClearOptions() { m_Options.Clear(); m_Value = 0; RefreshShownValue(); }
        /// <summary>Shows the chosen option's text in captionText.</summary>
        public void RefreshShownValue()
        {
            if (m_CaptionText != null)
                m_CaptionText.text = m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value].text ?? "" : "";
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] RectTransform m_Content;
        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
    }
}
