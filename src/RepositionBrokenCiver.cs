/*
 * Holds three pieces of a breakable structure. Exploid drops the first piece once with a downward
 * impulse. Reposition snaps all three pieces back to fixed local poses, clears the GameManager's
 * static reposition and pipe-breaking flags, and re-arms the explosion. The reset runs twice:
 * first with the bodies kinematic while they are placed, then after 0.1 seconds as non-kinematic
 * bodies in the same poses.
 */
using UnityEngine;
using System.Collections;

public class RepositionBrokenCiver : MonoBehaviour
{
	public GameObject player;
	public GameObject [] reposition;
	/// <summary>
	/// Set by Exploid and cleared by Reposition, so the drop happens at most once per reset.
	/// </summary>
	bool _exploided;
	
	public void Exploid()
	{
		if(!_exploided)
		{
			reposition[0].GetComponent<Rigidbody>().useGravity = true;
			
			// A 320-unit impulse straight down, applied only once because the flag is set right
			// after.
			reposition[0].GetComponent<Rigidbody>().AddForce(Vector3.down * 320, ForceMode.Impulse);
			_exploided = true;
		}
	}
	
	public void Reposition()
	{
		reposition[0].GetComponent<Rigidbody>().useGravity = false;
		reposition[1].GetComponent<Rigidbody>().useGravity = false;
		reposition[2].GetComponent<Rigidbody>().useGravity = false;
		reposition[0].GetComponent<Rigidbody>().velocity = Vector3.zero;
		reposition[1].GetComponent<Rigidbody>().velocity = Vector3.zero;
		reposition[2].GetComponent<Rigidbody>().velocity = Vector3.zero;
		// Kinematic bodies are not moved by physics, so the placement below is not disturbed.
		reposition[0].GetComponent<Rigidbody>().isKinematic = true;
		reposition[1].GetComponent<Rigidbody>().isKinematic = true;
		reposition[2].GetComponent<Rigidbody>().isKinematic = true;
		reposition[0].transform.localPosition = new Vector3(3f, 0, -0.125f);
		reposition[1].transform.localPosition = Vector3.zero;
		reposition[2].transform.localPosition = Vector3.zero;
		reposition[0].transform.localEulerAngles = new Vector3(0f, 0f, -90f);
		reposition[1].transform.localEulerAngles = Vector3.zero;
		reposition[2].transform.localEulerAngles = Vector3.zero;
		
		GameManager._playReposition = false;
		GameManager._startPipeBreaking = false;
		_exploided = false;
		
		// The coroutine applies the same poses again and turns physics back on.
		StartCoroutine ("Repositioning");
	}
	
	IEnumerator Repositioning()
	{
		yield return new WaitForSeconds(0.1f);
		reposition[0].GetComponent<Rigidbody>().useGravity = false;
		reposition[1].GetComponent<Rigidbody>().useGravity = false;
		reposition[2].GetComponent<Rigidbody>().useGravity = false;
		reposition[0].GetComponent<Rigidbody>().velocity = Vector3.zero;
		reposition[1].GetComponent<Rigidbody>().velocity = Vector3.zero;
		reposition[2].GetComponent<Rigidbody>().velocity = Vector3.zero;
		// Physics comes back on with gravity still off, so the pieces stay in place until Exploid
		// turns on gravity for the first piece.
		reposition[0].GetComponent<Rigidbody>().isKinematic = false;
		reposition[1].GetComponent<Rigidbody>().isKinematic = false;
		reposition[2].GetComponent<Rigidbody>().isKinematic = false;
		reposition[0].transform.localPosition = new Vector3(3f, 0, -0.125f);
		reposition[1].transform.localPosition = Vector3.zero;
		reposition[2].transform.localPosition = Vector3.zero;
		reposition[0].transform.localEulerAngles = new Vector3(0f, 0f, -90f);
		reposition[1].transform.localEulerAngles = Vector3.zero;
		reposition[2].transform.localEulerAngles = Vector3.zero;
	}
}
