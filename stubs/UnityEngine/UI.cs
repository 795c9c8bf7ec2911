// Stand-in of the Unity engine: UI (UnityEngine.Events, UnityEngine.UI, TMPro, UnityEngine.EventSystems).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase { }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public float fillAmount { get; set; } = 1f;
    }

    public class Selectable : Behaviour
    {
        Image imageValue;
        public bool interactable { get; set; } = true;
        // the Image set by the scene, else the Image on the same GameObject
        public Image image { get => imageValue ?? gameObject?.GetComponent<Image>(); set => imageValue = value; }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        /// <summary>
        /// Nothing in this Button invokes onClick, and interactable is never checked here. Unity's
        /// Button invokes it on a pointer click or submit while it is active and interactable.
        /// </summary>
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool isOnValue;

        public bool isOn
        {
            get => isOnValue;
            set { if (isOnValue == value) return; isOnValue = value; onValueChanged.Invoke(value); }
        }
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.UI;

    public class TextMeshProUGUI : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class TMP_InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public int characterLimit { get; set; }
        public TouchScreenKeyboardType keyboardType { get; set; }
        string textValue = "";

        // fires onValueChanged when the text changes; a characterLimit > 0 cuts it
        public string text
        {
            get => textValue;
            set
            {
                value = (value ?? "").Replace("\0", "");
                if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
                if (value == textValue) return;
                textValue = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class TMP_Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }

        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        List<OptionData> optionsValue = new List<OptionData>();
        int valueValue;
        public TextMeshProUGUI captionText { get; set; }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public List<OptionData> options { get => optionsValue; set { optionsValue = value; RefreshShownValue(); } }

        // kept in the option range; the caption shows the chosen option; onValueChanged when it changes
        public int value
        {
            get => valueValue;
            set
            {
                if (optionsValue.Count == 0) return;
                int v = Mathf.Clamp(value, 0, optionsValue.Count - 1);
                bool changed = v != valueValue;
                valueValue = v;
                RefreshShownValue();
                if (changed) onValueChanged.Invoke(v);
            }
        }

        public void ClearOptions()
        {
            optionsValue.Clear();
            valueValue = 0;
            RefreshShownValue();
        }

        public void RefreshShownValue()
        {
            if (captionText == null) return;
            var data = optionsValue.Count > 0 ? optionsValue[Mathf.Clamp(valueValue, 0, optionsValue.Count - 1)] : null;
            captionText.text = data?.text ?? "";
        }

        void Start() => RefreshShownValue(); // as Unity's dropdown does when it starts
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }

    public class BaseEventData
    {
        /// <summary>
        /// The eventSystem argument is ignored here. Unity's BaseEventData keeps it and exposes the
        /// current input module and selected object from it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public InputButton button { get; set; }
    }

    // always present; the host selects the object a click goes to
    public class EventSystem
    {
        GameObject selected;
        /// <summary>
        /// Unity's EventSystem.current is null when the scene has no EventSystem, while this one
        /// never is.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();

        public GameObject currentSelectedGameObject => selected != null && !selected.destroyed ? selected : null;
        public void SetSelectedGameObject(GameObject selected) => this.selected = selected;
    }

    /// <summary>
    /// This stub has an empty body, unlike Unity's EventTrigger, which holds a list of entries and
    /// calls their callbacks for each pointer or selection event.
    /// </summary>
    public class EventTrigger : MonoBehaviour { }
}
