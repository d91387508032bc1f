using UnityEngine;

public class NinjaWeapon : MonoBehaviour
{
	public GameObject player;								// Object of player
	
	public GameObject spiderDead;							// Game Object of Spider Dead
	ParticleSystem ps;										// Particle System ( Component of Dead Spider )
	
	GameManager gm;											// Script of GameManager for playing some sound
	
	private void Start()
	{
		ps = spiderDead.GetComponent<ParticleSystem>();								// Grab Object of particle System
		gm = Camera.main.GetComponent<GameManager>();
	}
	
	private void OnEnable()
	{
		GetComponent<Collider>().enabled = true;									// When it's enabled set all the collider is enalbled
	}
	
	private void Update()
	{
		transform.localRotation = Quaternion.Euler (270f, transform.localEulerAngles.y+20f, 0f);						// Default Rotation
		
		if( Vector3.Distance(transform.position, player.transform.position) > 60f )
		{
			transform.position = Vector3.zero;								// Reset the position
			transform.rotation = Quaternion.Euler (270f, 0f, 0f);			// Reset the rotation
			gameObject.SetActive (false);									// Set Inactive this object
		}
	}
	
	private void OnCollisionEnter(Collision collision)									// Collison Detecing 
	{
		if(collision.collider.tag == "spider_collider")									// When weapon is touch to spider
		{
			gameObject.SetActive(false);
			spiderDead.SetActive(true);
			spiderDead.transform.position = new Vector3(collision.transform.position.x, collision.transform.position.y - .9f, collision.transform.position.z);
			ps.Play ();																	// Play particle System
			collision.transform.parent.gameObject.GetComponent<Spider>()._playerEnter = false;			// Spider Stops ShotWeapon
			collision.transform.parent.gameObject.SetActive(false);					// Set Spider inactive
			gm.WeaponHitSound ();														// Play The Sound For Weapon Hit
		}
	}
	
	private void OnTriggerEnter(Collider col)
	{
		if(col.tag == "wood_barrel")
		{
			gameObject.SetActive(false);
			gm.WeaponHitSound ();
		}
	}
}
