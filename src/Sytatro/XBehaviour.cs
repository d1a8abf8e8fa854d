/*
 * Base component whose CachedTransform reads transform once, then returns the stored reference
 * until that compares equal to null.
 */
using UnityEngine;

namespace Sytatro
{
    /// <summary>
    /// Быстродействующий аналог MonoBehaviour
    /// </summary>
    public class XBehaviour : MonoBehaviour
    {
        private Transform _cachedTransform;

        public Transform CachedTransform
        {
            get
            {
                if (_cachedTransform == null)
                    _cachedTransform = transform;
                return _cachedTransform;
            }
        }
    }
}
