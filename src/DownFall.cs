/*
 * While GameManager._startPipeBreaking is set, the Rigidbody gets gravity plus a downward force of
 * 800 each frame. Otherwise gravity is off and the rotation is held at 90 degrees about Z.
 */
using UnityEngine;

public class DownFall : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if (GameManager._startPipeBreaking) {
				GetComponent<Rigidbody>().AddForce (new Vector3 (0, -800, 0), ForceMode.Force);
				GetComponent<Rigidbody>().useGravity = true;
		} else {
			GetComponent<Rigidbody>().AddForce (new Vector3 (0, 0, 0), ForceMode.Force);
			GetComponent<Rigidbody>().useGravity = false;
			transform.localEulerAngles = new Vector3 (0, 0, 90);
		}
	}
}
