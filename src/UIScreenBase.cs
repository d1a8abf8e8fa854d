/*
 * Base MonoBehaviour whose empty enable and disable hooks subclasses may override.
 */
using UnityEngine;

public class UIScreenBase : MonoBehaviour 
{
    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }
}
