// Stand-in for UnityEngine.UI's controls: Selectable, Button, Toggle, ToggleGroup, Slider, InputField, Dropdown (the Unity engine is not available here).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        Image imageField;

        public bool interactable { get; set; } = true;

        // The button's own Image, as a prefab's target graphic usually is.
        public Image image
        {
            get
            {
                if (imageField == null)
                {
                    // Unity returns targetGraphic cast to Image. This stub has no targetGraphic,
                    // so it caches the first Image on the same object.
                    imageField = GetComponent<Image>();
                }
                return imageField;
            }
        }

        public virtual bool IsInteractable()
        {
            // Unity also refuses interaction when an enclosing CanvasGroup turns interactable off;
            // this stub reads only the flag.
            return interactable;
        }

        // Selection only changes how a control looks; nothing is drawn here.
        public virtual void Select()
        {
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        // What a tap does: fires onClick when the button is active, enabled and interactable.
        public bool Press()
        {
            if (!IsActive() || !IsInteractable())
            {
                return false;
            }
            onClick.Invoke();
            return true;
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool isOnField;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group;

        public bool isOn
        {
            get { return isOnField; }
            set
            {
                if (isOnField == value)
                {
                    return;
                }
                isOnField = value;
                // Turned on in an active group, it first turns off the group's other toggles.
                if (value && group != null && group.isActiveAndEnabled)
                {
                    // Unity's ToggleGroup tracks its registered toggles and enforces
                    // allowSwitchOff. This stub scans the group's children instead, so the last
                    // toggle that is on can still be turned off.
                    foreach (Toggle other in group.GetComponentsInChildren<Toggle>())
                    {
                        if (other != this && other.group == group)
                        {
                            other.isOn = false;
                        }
                    }
                }
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        float valueField;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        // Clamped to [0, 1]; onValueChanged fires when it changes.
        public virtual float value
        {
            get { return valueField; }
            set
            {
                // Unity clamps to minValue and maxValue, which are 0 and 1 by default, and can
                // round to whole numbers; here the range is fixed at 0 to 1.
                float v = Mathf.Clamp01(value);
                if (v == valueField)
                {
                    return;
                }
                valueField = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        string textField = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public string text
        {
            get { return textField; }
            set
            {
                string v = value ?? "";
                if (v == textField)
                {
                    return;
                }
                textField = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int>
        {
        }

        public class OptionData
        {
            public OptionData(string text)
            {
                this.text = text;
            }

            public string text { get; set; }
        }

        Text caption;
        int valueField;

        readonly List<OptionData> options = new List<OptionData>();

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        // The Text that shows the chosen option: the child "Label", made if missing.
        public Text captionText
        {
            get
            {
                if (caption == null)
                {
                    Transform label = transform.Find("Label");
                    if (label == null)
                    {
                        label = new GameObject("Label", typeof(Text)).transform;
                        label.SetParent(transform, false);
                    }
                    caption = label.GetComponent<Text>();
                }
                return caption;
            }
        }

        // Clamped to the option indices; onValueChanged fires when it changes.
        public int value
        {
            get { return valueField; }
            set
            {
                if (value == valueField || options.Count == 0)
                {
                    return;
                }
                valueField = Mathf.Clamp(value, 0, options.Count - 1);
                RefreshShownValue();
                onValueChanged.Invoke(valueField);
            }
        }

        void RefreshShownValue()
        {
            captionText.text = options.Count > 0 ? options[Mathf.Clamp(valueField, 0, options.Count - 1)].text : "";
        }

        public void AddOptions(List<OptionData> options)
        {
            this.options.AddRange(options);
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            options.Clear();
            valueField = 0;
            RefreshShownValue();
        }
    }
}
