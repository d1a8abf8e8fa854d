/*
 * Destroys a non-null Unity object immediately whenever running in the editor, even in play mode,
 * and otherwise deferred through Destroy.
 */
using UnityEngine;

namespace Sytatro
{
    internal static class Utils
    {
        internal static void DestroyObject(UnityEngine.Object obj)
        {
            if (obj != null)
            {
                if (UnityEngine.Application.isEditor)
                    UnityEngine.Object.DestroyImmediate(obj);
                else
                    UnityEngine.Object.Destroy(obj);
            }
        }
    }
}
