// Stand-in for the Unity engine (UnityEngine.dll): Input as a touch screen with mouse emulation (or a mouse, as in the
// editor), Screen and an orthographic Camera. The host sets the touches, the mouse and the screen size (stand-in-only
// members marked so).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly List<Touch> current = new List<Touch>();
        static TouchPhase? mouse;   // the left button of a mouse: Began, Stationary, Ended (one frame each end); null when up

        public static bool simulateMouseWithTouches { get; set; } = true;
        public static int touchCount { get { return current.Count; } }
        public static Touch[] touches { get { return current.ToArray(); } }
        public static Touch GetTouch(int index) { return current[index]; }

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) { return button == 0 && (simulateMouseWithTouches && current.Count > 0 || mouse != null && mouse != TouchPhase.Ended); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && (simulateMouseWithTouches && current.Count > 0 && current[0].phase == TouchPhase.Began || mouse == TouchPhase.Began); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && (simulateMouseWithTouches && current.Count > 0 && (current[0].phase == TouchPhase.Ended || current[0].phase == TouchPhase.Canceled) || mouse == TouchPhase.Ended); }

        /// <summary>Stand-in only: a mouse (no touch) moves to a point (pixels) and presses or releases its left button.</summary>
        public static void Mouse(Vector2 position, bool? press = null)
        {
            mousePosition = position;
            if (press == true) mouse = TouchPhase.Began;
            else if (press == false && mouse != null) mouse = TouchPhase.Ended;
        }

        /// <summary>Stand-in only: a finger touches the screen at a point (pixels) for the next frame.</summary>
        public static void TouchDown(int fingerId, Vector2 position)
        {
            current.RemoveAll(t => t.fingerId == fingerId);
            current.Add(new Touch { fingerId = fingerId, position = position, phase = TouchPhase.Began, tapCount = 1, deltaTime = Time.deltaTime });
            mousePosition = current[0].position;
        }

        /// <summary>Stand-in only: a finger on the screen moves to a point.</summary>
        public static void TouchMove(int fingerId, Vector2 position)
        {
            int i = current.FindIndex(t => t.fingerId == fingerId);
            if (i < 0) return;
            var t0 = current[i];
            current[i] = new Touch { fingerId = fingerId, position = position, deltaPosition = position - t0.position, phase = TouchPhase.Moved, tapCount = t0.tapCount, deltaTime = Time.deltaTime };
            mousePosition = current[0].position;
        }

        /// <summary>Stand-in only: a finger leaves the screen; the touch is seen as Ended for one frame.</summary>
        public static void TouchUp(int fingerId)
        {
            int i = current.FindIndex(t => t.fingerId == fingerId);
            if (i < 0) return;
            var t0 = current[i];
            t0.phase = TouchPhase.Ended; t0.deltaPosition = Vector2.zero;
            current[i] = t0;
        }

        internal static void FrameEnded()
        {
            current.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            if (mouse != null) mouse = mouse == TouchPhase.Ended ? (TouchPhase?)null : TouchPhase.Stationary;
            for (int i = 0; i < current.Count; i++)
            {
                var t = current[i];
                if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved) { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; }
                current[i] = t;
            }
        }

        internal static void Clear() { current.Clear(); mouse = null; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        internal static int w = 1280, h = 720;
        public static int width { get { return w; } }
        public static int height { get { return h; } }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.isEnabled && c.gameObject.CompareTag("MainCamera"));
            }
        }

        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }
        public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
        public Color backgroundColor { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        Matrix4x4? projection;

        public Matrix4x4 projectionMatrix
        {
            get { return projection ?? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, 0.3f, 1000f); }
            set { projection = value; }
        }

        public void ResetProjectionMatrix() { projection = null; }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var local = new Vector3((p.x / pixelWidth * 2f - 1f) * orthographicSize * aspect, (p.y / pixelHeight * 2f - 1f) * orthographicSize, p.z);
            return transform.TransformPoint(local);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var local = transform.InverseTransformPoint(p);
            return new Vector3((local.x / (orthographicSize * aspect) + 1f) / 2f * pixelWidth, (local.y / orthographicSize + 1f) / 2f * pixelHeight, local.z);
        }
    }
}
