// Unity 4: http://docs.unity3d.com/Documentation/ScriptReference/Camera-projectionMatrix.html
using UnityEngine;
public class Scissor : MonoBehaviour
{
    public Rect scissorRect = new Rect(0, 0, 1, 1);
    /// <summary>
    /// Limits the camera's drawing to r, given in normalized viewport coordinates, while keeping
    /// the full-screen projection, so the area outside r is cut off instead of squashed. r is first
    /// clamped into 0..1, so x -0.2 with width 0.5 becomes x 0 with width 0.3.
    /// </summary>
    public static void SetScissorRect(Camera cam, Rect r)
	{
	    if (r.x < 0) { r.width += r.x; r.x = 0; }
	    if (r.y < 0) { r.height += r.y; r.y = 0; }
	    r.width = Mathf.Min(1 - r.x, r.width);
	    r.height = Mathf.Min(1 - r.y, r.height);
	
	    // The full-screen projection p1 must be captured before cam.rect is narrowed. s then
	    // scales it by 1/width and 1/height, and t shifts it so the visible part lines up with r's
	    // position.
	    cam.rect = new Rect(0, 0, 1, 1);
	    cam.ResetProjectionMatrix();
	    Matrix4x4 p1 = cam.projectionMatrix;
	
	    cam.rect = r;
	    Matrix4x4 s = Matrix4x4.TRS(
	        new Vector3(1/r.width - 1, 1/r.height - 1, 0),
	        Quaternion.identity, new Vector3(1/r.width, 1/r.height, 1));
	    Matrix4x4 t = Matrix4x4.TRS(
	        new Vector3(-r.x*2/r.width, -r.y*2/r.height, 0), Quaternion.identity, Vector3.one);
	
	    cam.projectionMatrix = t * s * p1;
	}
    void OnPreRender()
	{
	    // Applied before every render, so Inspector edits to scissorRect take effect while
	    // playing.
	    SetScissorRect(camera, scissorRect);
	}
}
