/*
 * Shows a platform in a frozen or normal look by switching which of two named child objects is
 * active, starting from the serialized state in Awake. Toggles can register through AttachToggle,
 * which creates the list on first use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sytatro
{
    public class IcePlatform :XBehaviour
    {
        enum States
        {
            NotFrozen,
            Frozen
        }

        [SerializeField]
        States _state;

        List<IcePlatformToggle> _toggles;
        Transform _normalStateObj;
        Transform _freezedStateObj;

        void Awake()
        {
            SetConditionByState();
        }

        public void Freeze()
        {
            // Requires both child objects to have been found in Awake.
            _normalStateObj.gameObject.SetActive(false);
            _freezedStateObj.gameObject.SetActive(true);
        }

        public void UnFreeze()
        {
            _normalStateObj.gameObject.SetActive(true);
            _freezedStateObj.gameObject.SetActive(false);
        }

        public void AttachToggle(IcePlatformToggle icePlatformToggle)
        {
            if (_toggles == null)
            {
                _toggles = new List<IcePlatformToggle>();
            }
            _toggles.Add(icePlatformToggle);
        }


        void SetConditionByState()
        {
            // Looks up direct children by these exact names; if either one is missing, the initial
            // state is not applied.
            _normalStateObj = transform.FindChild("NormalState");
            _freezedStateObj = transform.FindChild("FreezedState");

            if (_normalStateObj != null && _freezedStateObj != null)
            {
                switch (_state)
                {
                    case States.Frozen:
                        Freeze();
                        break;

                    case States.NotFrozen:
                        UnFreeze();
                        break;

                    default:
                        break;
                }
            }
        }
    }
}
