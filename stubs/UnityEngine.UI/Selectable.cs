// Stands in for the engine's uGUI package (UnityEngine.UI): the input components Selectable, Button,
// Toggle, Slider. Clicks arrive through UnityEngine.EventSystems.EventSystem's pointer driver.
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }

        /// <summary>Its own flag, and no enabled CanvasGroup on it or a parent turns interaction off.</summary>
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return true;
        }

        protected bool F_CanPress(PointerEventData e) =>
            e.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable();
    }

    // The events live beside the component rather than in a field: runtime listeners are not part of
    // what Instantiate copies, so a copy starts without the original's listeners, as in the engine.
    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        static readonly ConditionalWeakTable<Button, ButtonClickedEvent> _events = new ConditionalWeakTable<Button, ButtonClickedEvent>();
        public ButtonClickedEvent onClick { get => _events.GetValue(this, _ => new ButtonClickedEvent()); set => _events.AddOrUpdate(this, value); }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (F_CanPress(eventData)) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        static readonly ConditionalWeakTable<Toggle, ToggleEvent> _events = new ConditionalWeakTable<Toggle, ToggleEvent>();
        public ToggleEvent onValueChanged { get => _events.GetValue(this, _ => new ToggleEvent()); set => _events.AddOrUpdate(this, value); }

        [SerializeField] bool m_IsOn;
        /// <summary>Setting a different value raises onValueChanged.</summary>
        public bool isOn { get => m_IsOn; set => F_Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => F_Set(value, false);

        void F_Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (notify) onValueChanged.Invoke(value);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (F_CanPress(eventData)) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        static readonly ConditionalWeakTable<Slider, SliderEvent> _events = new ConditionalWeakTable<Slider, SliderEvent>();
        public SliderEvent onValueChanged { get => _events.GetValue(this, _ => new SliderEvent()); set => _events.AddOrUpdate(this, value); }

        [SerializeField] float m_MinValue = 0;
        [SerializeField] float m_MaxValue = 1;
        [SerializeField] protected float m_Value;
        public float minValue { get => m_MinValue; set { m_MinValue = value; F_Set(m_Value, true); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; F_Set(m_Value, true); } }
        /// <summary>Clamped to minValue..maxValue; a change raises onValueChanged.</summary>
        public virtual float value { get => m_Value; set => F_Set(value, true); }
        public virtual void SetValueWithoutNotify(float input) => F_Set(input, false);

        protected virtual void F_Set(float input, bool notify)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_Value == v) return;
            m_Value = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }
}
