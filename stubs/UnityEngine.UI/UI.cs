// Stand-in for Unity's UI components (UnityEngine.UI): Button, Text, Image, Toggle, Dropdown, Scrollbar, Outline.
// Not Unity's code; written for this project. Nothing is drawn: the components only hold their state.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;

        public virtual bool IsInteractable()
        {
            return interactable;
        }
    }

    /// <summary>
    /// A host clicks it with: if (b.IsActive() &amp;&amp; b.IsInteractable()) b.onClick.Invoke();
    /// </summary>
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        // Every GameObject's transform is a RectTransform in this stand-in.
        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    /// <summary>
    /// Toggles register with their group while they are active and enabled.
    /// </summary>
    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        [SerializeField]
        private bool m_IsOn;

        [SerializeField]
        private ToggleGroup m_Group;

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null)
                {
                    m_Group.UnregisterToggle(this);
                }
                m_Group = value;
                if (m_Group != null && IsActive())
                {
                    m_Group.RegisterToggle(this);
                }
            }
        }

        /// <summary>
        /// Turning on a toggle of a group first switches the group's other toggles off (each fires
        /// onValueChanged(false)), then fires its own onValueChanged(true). The last toggle on in a
        /// group that does not allow switching off stays on. Setting the same value fires nothing.
        /// </summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                bool inGroup = m_Group != null && IsActive();
                if (inGroup && !value && !m_Group.allowSwitchOff && !m_Group.AnyOtherOn(this))
                {
                    return;
                }
                m_IsOn = value;
                if (inGroup && value)
                {
                    m_Group.SwitchOthersOff(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        protected virtual void OnEnable()
        {
            if (m_Group != null)
            {
                m_Group.RegisterToggle(this);
            }
        }

        protected virtual void OnDisable()
        {
            if (m_Group != null)
            {
                m_Group.UnregisterToggle(this);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff = false;

        [NonSerialized]
        private List<Toggle> m_Toggles;

        private List<Toggle> Toggles
        {
            get
            {
                if (m_Toggles == null)
                {
                    m_Toggles = new List<Toggle>();
                }
                return m_Toggles;
            }
        }

        internal void RegisterToggle(Toggle toggle)
        {
            if (!Toggles.Contains(toggle))
            {
                Toggles.Add(toggle);
            }
        }

        internal void UnregisterToggle(Toggle toggle)
        {
            Toggles.Remove(toggle);
        }

        internal bool AnyOtherOn(Toggle toggle)
        {
            foreach (Toggle other in Toggles)
            {
                if (other != toggle && other.isOn)
                {
                    return true;
                }
            }
            return false;
        }

        internal void SwitchOthersOff(Toggle toggle)
        {
            foreach (Toggle other in Toggles.ToArray())
            {
                if (other != toggle)
                {
                    other.isOn = false;
                }
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;

            public OptionData(string text, Sprite image)
            {
                this.text = text;
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        public List<OptionData> options = new List<OptionData>();

        public DropdownEvent onValueChanged = new DropdownEvent();

        [SerializeField]
        private int m_Value;

        /// <summary>
        /// Clamped to the options; fires onValueChanged only when it changes.
        /// </summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                if (options.Count == 0)
                {
                    return;
                }
                int clamped = Math.Max(0, Math.Min(value, options.Count - 1));
                if (clamped == m_Value)
                {
                    return;
                }
                m_Value = clamped;
                onValueChanged.Invoke(m_Value);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        public float value;
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
    }

    public class Outline : Shadow
    {
    }
}
