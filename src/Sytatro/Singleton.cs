using UnityEngine;

namespace Sytatro
{
    /// <summary>
    /// Base for a component that one object holds: Instance is the last one awake, null while
    /// none is (and again once it is destroyed).
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            Instance = (T)this;
        }

        protected virtual void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
