using UnityEngine;

namespace Sytatro
{
    /// <summary>
    /// Marks a camera driven by something other than GameCamera: with this component beside it,
    /// GameCamera sets up its instance but does not move or zoom the camera.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class CameraController : XBehaviour
    {
    }
}
