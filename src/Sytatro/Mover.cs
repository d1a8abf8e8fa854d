/*
 * Moves a body along a looping Catmull-Rom path through serialized points, driven only by time
 * since the level loaded, so the position at any moment follows from the clock. Each point has a
 * wait time spent standing at it and a reach time taken to arrive at it from the previous point.
 * Start fixes the total cycle length, and FixedUpdate reduces the clock to a moment in that cycle
 * and samples the curve.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sytatro
{
    [ExecuteInEditMode]
    public class Mover :XBehaviour
    {
        internal enum Trajectory
        {
            None,
            Ellipse,
            Curve
        }

        public Rigidbody2D Body;
        [SerializeField]
        Trajectory _trajectory;
        [SerializeField]
        List<MoverCurvePoint> _curvePoints = new List<MoverCurvePoint>();
        [SerializeField]
        bool _loop = true;

        Vector3 _curveStartPosition;
        float _fullFlyTime;

        public float FullFlyTime
        {
            get { return _fullFlyTime; }
        }

        float CalculateWaitTime()
        {
            float time = 0;
            for (int i = 0; i < _curvePoints.Count; i++)
            {
                time += _curvePoints[i].WaitTime;
            }
            return time;
        }

        /// <summary>
        /// Sums every point's reach and wait times; FixedUpdate divides by this total, so it must
        /// be positive.
        /// </summary>
        float CalculateFullTime()
        {
            float time = 0;
            for (int i = 0; i < _curvePoints.Count; i++)
            {
                time += _curvePoints[i].ReachTime + _curvePoints[i].WaitTime;
            }
            return time;
        }

        // Use this for initialization
        void Start()
        {
            _curveStartPosition = CachedTransform.position;
            _fullFlyTime = CalculateFullTime();
        }

        public float percent;
        public float time;
        public float loopsCount;
        public float reachTime;
        public bool wait;

        public Vector3 newPosition;
        // Update is called once per frame
        void Update()
        {
        }

        void FixedUpdate()
        {
            // ExecuteInEditMode also runs this in the editor, so movement is limited to play mode.
            if (Application.isPlaying)
            {
                if (_curvePoints.Count > 1)
                {
                    // For example, points A (reach 1, wait 0.5) and B (reach 2, wait 0) give a 3.5
                    // s cycle, and 5 s since load reduces to 1.5 s into it.
                    time = Time.timeSinceLevelLoad;
                    loopsCount = Mathf.Floor(time / _fullFlyTime);
                    time -= loopsCount * _fullFlyTime;

                    reachTime = time;
                    int j = 0;
                    wait = false;
                    // Continuing the example: 1.5 is past A's wait, leaving 1.0, which is under
                    // B's reach of 2, so j stays 0 and percent becomes 0.5, halfway from A to B.
                    for (; j < _curvePoints.Count; j++)
                    {
                        // timespan in wait at point
                        if (time < _curvePoints[j].WaitTime)
                        {
                            wait = true;
                            Body.velocity = Vector2.zero;
                            break;
                        }
                        time -= _curvePoints[j].WaitTime;

                        // Wrapping makes the first point's reach time the leg from the last point
                        // back to the first.
                        int next = (j + 1) % _curvePoints.Count;
                        reachTime = _curvePoints[next].ReachTime;
                        // timespan of move between points
                        if (time < _curvePoints[next].ReachTime)
                        {
                            break;
                        }
                        else
                        {
                            time -= reachTime;
                        }
                    }
                    if (!wait)
                    {
                        percent = time / reachTime;
                        newPosition = CatmullRom.Subdivide(_curveStartPosition, _curvePoints, MoverCurvePoint.GetPosition, j, percent, _loop);
                        Body.MovePosition(newPosition);
                    }
                }
            }
        }
    }

    [System.Serializable]
    public class MoverCurvePoint
    {
        [SerializeField]
        float _reachTime = 1f;
        [SerializeField]
        float _waitTime;
        [SerializeField]
        Vector2 _position = Vector2.zero;

        public MoverCurvePoint()
        { }

        public MoverCurvePoint(Vector2 position)
        {
            _position = position;
        }

        public float ReachTime
        {
            get { return this._reachTime; }
        }

        public float WaitTime
        {
            get { return this._waitTime; }
        }

        /// <summary>
        /// Static accessor passed to the curve sampler to read each point's position.
        /// </summary>
        public static Vector2 GetPosition(MoverCurvePoint curvePoint)
        {
            return curvePoint._position;
        }
    }
}
