/*
 * Holds a vector that input pushes toward limits of -1 and 1 per axis and that each Update call
 * decays toward zero. SpeedUp scales input by axiss per component and then clamps. Update applies
 * Slijm.Lerp with target 0, so each call keeps (1 - speed) of the value: with speed 0.2, a value
 * of 1 becomes 0.8 and then 0.64.
 */
using UnityEngine;

namespace Scamp.Slijm
{
    /// <summary>
    /// It unmodifully smooths any vector. For now just an exponential smoother from 0 to 1 that gradationally slows down over 1 second. Good for controllers.
    /// </summary>

    [System.Serializable]
    public class SlijmSmoother
    {
        [HideInInspector]
        public string Description = "It unmodifully smooths any vector. For now just an exponential smoother from 0 to 1 that gradationally slows down over 1 second. Good for controllers.";

        [SerializeField]
        Vector3 vector;

        /// <summary>
        /// Per-axis input multiplier; a zero component ignores input on that axis.
        /// </summary>
        public Vector3 axiss;
        public float speed;


        public SlijmSmoother(Vector3 _axiss, float _speed)
        {
            axiss = _axiss;
            speed = _speed;

            vector = Vector3.zero;

        }

        public virtual void SpeedUp(Vector3 input)
        {
            Vector3 maxVelocity = input;

            vector.x += maxVelocity.x * axiss.x;
            vector.y += maxVelocity.y * axiss.y;
            vector.z += maxVelocity.z * axiss.z;


            vector.x = Mathf.Clamp(vector.x, -1, 1);
            vector.y = Mathf.Clamp(vector.y, -1, 1);
            vector.z = Mathf.Clamp(vector.z, -1, 1);
        }


        public virtual Vector3 Update()
        {
            vector.x = Slijm.Lerp(vector.x, 0, speed);
            vector.y = Slijm.Lerp(vector.y, 0, speed);
            vector.z = Slijm.Lerp(vector.z, 0, speed);

            return vector;
        }
    }
}
