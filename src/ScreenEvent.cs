/*
 * Polls every frame for a change in screen size or in the main camera's orthographic size, and
 * raises the matching static event. Listeners hear changes raised by any instance. Awake records
 * the starting values, so nothing is raised for the initial state.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class ScreenEvent : MonoBehaviour
{
    public static event Action ResolutionChange;
    public static event Action<float> OrthographicSizeAction;

    private float width;
    private float height;
    private float orthographicSize;

    private void Awake()
    {
        width = Screen.width;
        height = Screen.height;
        orthographicSize = Camera.main.orthographicSize;
    }

    void Update()
    {
        if (Screen.width != width || Screen.height != height)
        {
            width = Screen.width;
            height = Screen.height;
            if (ResolutionChange != null)
                ResolutionChange();
        }
        if (orthographicSize != Camera.main.orthographicSize)
        {
            orthographicSize = Camera.main.orthographicSize;
            // Listeners receive the new orthographic size.
            if (OrthographicSizeAction != null)
                OrthographicSizeAction(orthographicSize);
        }
    }

}
