// Stand-in for the Unity engine (UnityEngine.dll): UnityEngine.UI controls (Selectable, Button, Toggle, InputField).
// The host presses them through the stand-in-only Press(), as a click on the screen would.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        // Its own flag, and every CanvasGroup above it up to one that ignores its parents.
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g == null) continue;
                if (!g.interactable) return false;
                if (g.ignoreParentGroups) break;
            }
            return true;
        }

        /// <summary>Stand-in only (not Unity's API): whether a click on it now would be taken.</summary>
        public bool CanBePressed() { return IsActive() && IsInteractable(); }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        /// <summary>Stand-in only (not Unity's API): a click; raises onClick when active and interactable.</summary>
        public bool Press()
        {
            if (!CanBePressed()) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();
        public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        // Raises onValueChanged only on a change, whether or not the toggle is active.
        public bool isOn
        {
            get { return m_IsOn; }
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }

        /// <summary>Stand-in only (not Unity's API): a click; flips isOn when active and interactable.</summary>
        public bool Press()
        {
            if (!CanBePressed()) return false;
            isOn = !isOn;
            return true;
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }
}
