/*
 * Pushes the player along this object's up axis while it is inside a rectangle _width wide and
 * _length long, scaled by the local scale. Update refreshes the squared half-diagonal as a cheap
 * distance check for FixedUpdate. FixedUpdate then tests the offset against both half-sizes and,
 * when the player is inside, adds the force and sets the player to Fly.
 */
using UnityEngine;

namespace Sytatro
{
    public class Flow : MonoBehaviour
    {
        #region Inspector

        [SerializeField] 
        internal float _length = 4;

        [SerializeField] 
        internal float _width = 1;

        [SerializeField] 
        internal float _speed = 1;
        #endregion

        private float _activeRadiusSQ;
        private float _scaledWidth;
        private float _scaledLength;

        void Update()
        {
            _scaledWidth = _width*transform.localScale.x;
            _scaledLength = _length*transform.localScale.y;
            // Example: length 4, width 1 and scale 1 give 0.25 + 4 = 4.25. Until the first Update
            // this is 0, so nothing is pushed.
            _activeRadiusSQ = _scaledWidth*_scaledWidth/4f + _scaledLength*_scaledLength/4f;
        }

        void FixedUpdate()
        {
            // убираем потенциальный лишний апдейт - размер и дистанция
            float scaledWidth = _width*transform.localScale.x;
            float scaledLength = _length*transform.localScale.y;

            Vector2 tangent = Player.Instance.transform.position - transform.position;
            if (tangent.sqrMagnitude < _activeRadiusSQ)
                //if flow hits by direction
            {
                float projectionToward = Vector2.Dot(transform.up, tangent);
                float deltaLength = scaledLength/2;
                float projectionAside = Vector2.Dot(transform.right, tangent);

                // The offset's projections on up and right must each fall within half the length
                // and half the width.
                if (Mathf.Abs(projectionToward) < deltaLength &&
                    Mathf.Abs(projectionAside) < scaledWidth/2)
                {
                    // и у нас тут высоченный тангенциальный эффект! - вводим постоянное ускорение с учетом того, что vrelative - постоянно
                    Vector3 accelerationA = transform.up*_speed;
                    Player.Instance.rigidbody2D.AddForce(accelerationA);

                    // изменение состояния - в полет!
                    Player.Instance.State = States.Fly;
                }
            }
        }
    }
}
