/*
 * Tells the parent's RepositionBrokenCiver to explode when an object named "player" enters.
 */
using UnityEngine;

public class ExplosionPointEnter : MonoBehaviour
{
	private void OnTriggerEnter(Collider coll)
	{
		if (coll.name == "player")
		{
			transform.parent.GetComponent<RepositionBrokenCiver>().Exploid ();
		}
	}
}
