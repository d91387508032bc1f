/*
 * Resets the parent's broken pieces when a collider tagged "Player" enters this trigger.
 */
using UnityEngine;

public class ExplosionPointExit : MonoBehaviour
{
	private void OnTriggerEnter(Collider coll)
	{
		if(coll.tag == "Player")
		{
			transform.parent.GetComponent<RepositionBrokenCiver>().Reposition ();
		}
	}
}
