/*
 * On enable, hides every child, shows one chosen child and looks up the GameManager on the main
 * camera. When a collider named "explosion_point" enters its trigger, it switches on gravity for
 * every nearby rigidbody, pushes them outward and plays a stone fall sound.
 */
using UnityEngine;

public class PipeExplosion : MonoBehaviour
{
	public float radius;
	public float force;
	public float upWardModifier;

	GameManager gm;
	
	void OnEnable()
	{
		for(int i=0; i < transform.childCount; i++) 
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
		
		ActiveOne ();
		gm = Camera.main.GetComponent<GameManager>();
	}
	
	void ActiveOne()
	{
		// Taking the scaled random value modulo 2 leaves index 0 or 1, so only the first two
		// children can be chosen; for example 1.2345 * 1000 gives 1234, and 1234 % 2 is 0.
		int index = (int) (Random.Range(0f, transform.childCount+0.9f) * 1000f) % 2;
		transform.GetChild (index).gameObject.SetActive(true);
	}

	private void Update()
	{
		
	}
	
	private void OnTriggerEnter(Collider coll)
	{
		if(coll.name == "explosion_point")
		{
			Vector3 explosionPos = transform.position;

			Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
			foreach ( Collider hit in colliders )
			{
        			if (hit.GetComponent<Rigidbody>() != null)
				{
					// Gravity is switched on so the pushed pieces fall after the blast.
					hit.GetComponent<Rigidbody>().useGravity = true;
            					hit.GetComponent<Rigidbody>().AddExplosionForce(force, transform.position, radius, upWardModifier);
				}
			}
			gm.StoneFallSound();
		}
	}
}
