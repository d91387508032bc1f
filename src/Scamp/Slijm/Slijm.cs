using UnityEngine;

namespace Scamp.Slijm
{
    /// <summary>
    /// SLIJM makes stuff bloody easy. Its back at you! (YAHAHAHA YOU ARE MAD AGAIN)
    /// </summary>
    public static class Slijm
    {
        public static float Lerp(float origin, float target, float speed)
        {


            return origin - ((origin - target) * speed);
        }



    }
}
