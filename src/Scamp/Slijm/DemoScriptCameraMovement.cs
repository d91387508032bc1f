/*
 * Moves the object with W/A/S/D. Each held key pushes the smoother's vector along one axis, and
 * each frame the decayed vector is applied as a velocity in units per second.
 */
using UnityEngine;

namespace Scamp.Slijm
{
    public class DemoScriptCameraMovement : MonoBehaviour
    {
        public SlijmSmoother smoother=new SlijmSmoother(Vector3.one * 1f,.2f);

        void Update () {

            if (Input.GetKey(KeyCode.W))
            {
                smoother.SpeedUp(Vector3.forward);
            }
            if (Input.GetKey(KeyCode.S))
            {
                smoother.SpeedUp(-Vector3.forward);
            }
            if (Input.GetKey(KeyCode.D))
            {
                smoother.SpeedUp(Vector3.right);
            }
            if (Input.GetKey(KeyCode.A))
            {
                smoother.SpeedUp(-Vector3.right);
            }


            transform.position += smoother.Update() * Time.deltaTime;
        }
    }
}
