/*
 * Spawns a short-lived tap marker from the Resources prefab "TapAim" at a world point, replacing
 * any earlier marker held in the static _currentAim. Each spawned copy sets its own expiry from
 * its serialized lifetime and, once past it, destroys whatever marker is current.
 */
using UnityEngine;

namespace Sytatro
{
    public class TapAreaAim : MonoBehaviour
    {
        private static UnityEngine.Object _aimPrefab;
        private static float TAP_AIM_LIFE_TIME_DEFAULT = 0.32f;
        [SerializeField]
        private float _aimLifeTime = TAP_AIM_LIFE_TIME_DEFAULT;
        private float _aimDestroyTime;
        private static GameObject _currentAim;

        internal static GameObject CreateNew(Vector2 position)
        {
            if (_currentAim != null)
            {
                UnityEngine.Object.DestroyObject(_currentAim);
            }

            if (_aimPrefab == null)
            {
                // Loaded once and cached; if it is missing, CreateNew returns null and no marker
                // exists.
                _aimPrefab = Resources.Load<GameObject>("TapAim");
            }

            if (_aimPrefab != null)
            {
                // Uses the player's z so the marker sits in the player's depth plane.
                Vector3 newPosition = new Vector3(position.x, position.y, Player.Instance.CachedTransform.position.z);
                _currentAim = UnityEngine.Object.Instantiate(_aimPrefab, newPosition, Quaternion.identity) as GameObject;
                TapAreaAim comp = _currentAim.GetComponent<TapAreaAim>();
                comp._aimDestroyTime = Time.time + comp._aimLifeTime;
            }
            else
            {
                _currentAim = null;
            }

            return _currentAim;
        }

        private void Update()
        {
            if (Time.time > _aimDestroyTime)
            {
                UnityEngine.Object.DestroyObject(_currentAim);
                _currentAim = null;
            }
        }
    }
}
