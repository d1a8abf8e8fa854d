/*
 * Holds and launches the player: CannonBarrel calls Charge when the player lands in the barrel,
 * and MouseDown, MouseMove and MouseUp take mouse input. In ByHand mode the player drags the
 * aiming arrows and the barrel pivot copies their rotation. In Automatic mode, or
 * AutomaticWaitPlayer once charged, Update sweeps the pivot between _minAngle and _maxAngle with
 * the arrows parented to it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sytatro
{
    public class Cannon : XBehaviour
    {
        #region Inspector

        [SerializeField]
        private Modes _mode;

        [SerializeField]
        private float _impulse = 10;

        [SerializeField]
        private float _minAngle = -45;

        [SerializeField]
        private float _maxAngle = 45;

        [SerializeField]
        private float _angleIncrement = 40;
        #endregion
        List<CannonToggle> _toggles;

        internal Transform LinkPoint { get; private set; }

        internal Transform BarrelPivot { get; private set; }

        private CannonAimingArrows _aimingArrows;
        private CannonBarrel _barrel;
        private float _arrowsDistance;
        bool _isCharged;
        bool _arrowIsAttachedToBarrelPivot;

        float _angleIncrementSign = 1;

        #region Cache
        void Awake()
        {
            _aimingArrows = GetComponentInChildren<CannonAimingArrows>();
            _barrel = GetComponentInChildren<CannonBarrel>();
            // BarrelLinkPoint sits under BarrelPivot, so it turns with the barrel, and the line
            // from pivot to link point is the firing direction.
            LinkPoint = transform.Find("BarrelPivot/BarrelLinkPoint");
            BarrelPivot = transform.Find("BarrelPivot");

            if (_mode != Modes.ByHand)
            {
                _aimingArrows.transform.parent = BarrelPivot;
                _arrowIsAttachedToBarrelPivot = true;
                // Automatic modes start centered, e.g. limits -45 and 45 give 0 degrees.
                BarrelPivot.rotation = Quaternion.AngleAxis((_maxAngle + _minAngle) / 2, Vector3.forward);
            }

            // Measured once here so UpdateArrowsPosition can keep the arrows at this fixed
            // distance from the pivot.
            _arrowsDistance = (BarrelPivot.position - _aimingArrows.CachedTransform.position).magnitude;
        }
        #endregion

        #region Actions
        internal void Charge()
        {
            Player.Instance.ChargeToCannon(this);
            _isCharged = true;
            if (_mode == Modes.ByHand)
            {
                _aimingArrows.IsActive = true;
            }
        }

        private void Fire()
        {
            Vector2 forceDirection = (LinkPoint.position - BarrelPivot.position).normalized;

            // Example: impulse 10 and a 0.02 s fixed step scale the unit direction to length 500.
            forceDirection = forceDirection * (_impulse / Time.fixedDeltaTime);
            Player.Instance.FireFromCannon(forceDirection);

            _aimingArrows.IsActive = false;
            _isCharged = false;
        }
        #endregion

        #region Mouse handling
        internal bool InAiming
        {
            get { return _aimingArrows.InDrag; }
        }

        internal void MouseDown()
        {
            if (_mode == Modes.ByHand)
                _aimingArrows.MouseDown();
        }

        internal void MouseMove()
        {
            if (_aimingArrows.InDrag)
            {
                UpdateArrowsPosition();
            }
        }

        internal void MouseUp()
        {
            // The arrows' MouseUp runs first and ends any drag. In ByHand mode a finished drag
            // only updates the arrows; every other release fires if the mouse is over the barrel
            // collider.
            if (_aimingArrows.MouseUp() && _mode == Modes.ByHand)
            {
                UpdateArrowsPosition();
            }
            else
            {
                if (_barrel.OverlapPoint(Scene.Instance.MouseWorldPosition))
                {
                    Fire();
                }
            }
        }
        #endregion

        #region Update Barrel and Arrows
        enum Modes
        {
            ByHand,
            Automatic,
            AutomaticWaitPlayer,
        }

        void UpdateArrowsPosition()
        {
            var deltaDrag = Scene.Instance.MouseWorldPosition - _aimingArrows.DragPoint;
            // The arrows follow the mouse's movement since MouseDown. The next lines project that
            // point onto a circle of radius _arrowsDistance around the pivot, facing it.
            var arrowCandidatePosition = _aimingArrows.DragBeginPosition + (Vector3)deltaDrag;

            // correct the arrow forward dir and and the arrows distance to the barrel
            Vector3 forwardDir = (BarrelPivot.position - arrowCandidatePosition).normalized;
            arrowCandidatePosition = BarrelPivot.position - forwardDir * _arrowsDistance;

            _aimingArrows.UpdateTransform(arrowCandidatePosition, forwardDir);

            BarrelPivot.rotation = _aimingArrows.CachedTransform.rotation;
        }

        void Update()
        {
            if (_mode == Modes.Automatic || (_mode == Modes.AutomaticWaitPlayer && _isCharged))
            {
                // Parenting the arrows to the pivot makes them sweep with the barrel; the else
                // branch puts them back under the cannon so a hand drag moves them alone.
                if (!_arrowIsAttachedToBarrelPivot)
                {
                    _aimingArrows.transform.parent = BarrelPivot;
                    _arrowIsAttachedToBarrelPivot = true;
                }
                IncrementAngle();
            }
            else
            {
                if (_arrowIsAttachedToBarrelPivot)
                {
                    _aimingArrows.transform.parent = transform;
                    _arrowIsAttachedToBarrelPivot = false;
                }
            }
        }

        void IncrementAngle()
        {
            var z = BarrelPivot.eulerAngles.z;
            // eulerAngles.z runs from 0 to 360; mapping 350 to -10 lets it be compared with
            // negative limits.
            if (z > 180) z -= 360;

            var previous = z;
            z += _angleIncrementSign * _angleIncrement * Time.deltaTime;
            // Example: at z 44 with increment 40 and 0.05 s frames, z becomes 46, so it clamps to
            // 45 and turns back. The previous-value checks flip only when moving outward, so a
            // barrel sweeping inward from outside the range is not snapped.
            if (z > _maxAngle && previous < z)
            {
                _angleIncrementSign = -1;
                z = _maxAngle;
            }

            if (z < _minAngle && previous > z)
            {
                _angleIncrementSign = 1;
                z = _minAngle;
            }

            BarrelPivot.rotation = Quaternion.AngleAxis(z, Vector3.forward);
        }
        #endregion

        public void AttachToggle(CannonToggle cannonToggle)
        {
            // Created on the first AttachToggle, so it stays null for a cannon with no toggles.
            if (_toggles == null)
            {
                _toggles = new List<CannonToggle>();
            }

            _toggles.Add(cannonToggle);
        }

        public void SetByHandMode()
        {
            _mode = Modes.ByHand;
        }

        public void SetAutomaticMode()
        {
            _mode = Modes.Automatic;
        }
    }
}
