using UnityEngine;

namespace Sytatro
{
    public class TapArea
    {
        private static void StartMovePlayer()
        {
            TapAreaAim.CreateNew(Scene.Instance.MouseWorldPosition);
            // Only the x coordinate is passed as the move target.
            Player.Instance.SetTapAreaPoint(Scene.Instance.MouseWorldPosition.x);
        }

        /// <summary>
        /// Starts a tap move unless the camera just moved or the player isn't standing on a
        /// collider. Flying up, aiming a cannon, or being able to launch also block it.
        /// </summary>
        internal static void DetermineTap()
        {
            // If camera just moved Exit
            if (GameCamera.Instance.ZoomRoll.HasMinimalMove) return;

            var currentPlayer = Player.Instance;
            if (currentPlayer.StayOnCollider == null) return;

            switch (currentPlayer.State)
            {
                case States.Targeting:
                    // If we can grab Anchor then return without any actions
                    if (currentPlayer.CanLaunchPlayer()) return;
                    break;
                    // Return when Player flies up or aims the cannon.
                case States.FlyUp:
                case States.CannonAiming:
                    return;
            }

            StartMovePlayer();
        }
    }
}
