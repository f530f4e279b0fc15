// Stands in for the engine's uGUI package (UnityEngine.UI): the input components Selectable, Button,
// Toggle, Slider. Clicks arrive through UnityEngine.EventSystems.EventSystem's pointer driver.
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        /// <summary>Enabled and active.</summary>
        protected bool F_CanPress() => enabled && gameObject.activeInHierarchy;
    }

    // The events live beside the component rather than in a field: runtime listeners are not part of
    // what Instantiate copies, so a copy starts without the original's listeners, as in the engine.
    public class Button : Selectable, IPointerClickHandler
    {
        static readonly ConditionalWeakTable<Button, UnityEvent> _events = new ConditionalWeakTable<Button, UnityEvent>();
        public UnityEvent onClick => _events.GetValue(this, _ => new UnityEvent());
        /// <summary>A call the asset wires to the button (a persistent listener, kept by a copy): GameObject.SetActive(value).</summary>
        internal GameObject m_SetActiveTarget; internal bool m_SetActiveValue;

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!F_CanPress()) return;
            if (m_SetActiveTarget != null) m_SetActiveTarget.SetActive(m_SetActiveValue);
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        static readonly ConditionalWeakTable<Toggle, UnityEvent<bool>> _events = new ConditionalWeakTable<Toggle, UnityEvent<bool>>();
        public UnityEvent<bool> onValueChanged => _events.GetValue(this, _ => new UnityEvent<bool>());

        [SerializeField] bool m_IsOn;
        /// <summary>Setting a different value raises onValueChanged.</summary>
        public bool isOn
        {
            get => m_IsOn;
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (F_CanPress()) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        static readonly ConditionalWeakTable<Slider, UnityEvent<float>> _events = new ConditionalWeakTable<Slider, UnityEvent<float>>();
        public UnityEvent<float> onValueChanged => _events.GetValue(this, _ => new UnityEvent<float>());

        [SerializeField] protected float m_Value;
        /// <summary>Clamped to 0..1; a change raises onValueChanged.</summary>
        public virtual float value
        {
            get => m_Value;
            set { float v = Mathf.Clamp01(value); if (m_Value == v) return; m_Value = v; onValueChanged.Invoke(v); }
        }
    }
}
