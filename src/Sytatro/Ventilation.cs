using System.Collections.Generic;
using UnityEngine;

namespace Sytatro
{
    /// <summary>
    /// A fan: its air flow (a Flow on this object or a child) blows only while the fan is on. The
    /// serialized start state is applied in Awake; VentilationToggle switches it later.
    /// </summary>
    public class Ventilation : XBehaviour
    {
        [SerializeField]
        private Flow _flow;

        [SerializeField]
        private bool _isOn = true;

        List<VentilationToggle> _toggles;

        void Awake()
        {
            if (_flow == null)
            {
                _flow = GetComponentInChildren<Flow>();
            }
            SetFlowState(_isOn);
        }

        public void ForceOn()
        {
            SetFlowState(true);
        }

        public void ForceOff()
        {
            SetFlowState(false);
        }

        /// <summary>
        /// Toggles are recorded but this class does not read the list.
        /// </summary>
        public void AttachSwitch(VentilationToggle ventilationToggle)
        {
            if (_toggles == null)
            {
                _toggles = new List<VentilationToggle>();
            }
            _toggles.Add(ventilationToggle);
        }

        // выключенный Flow не получает FixedUpdate и не толкает игрока
        void SetFlowState(bool onState)
        {
            _isOn = onState;
            if (_flow != null)
            {
                _flow.enabled = onState;
            }
        }
    }
}
