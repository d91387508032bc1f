using UnityEngine;

public class NinjaWeaponPool : MonoBehaviour
{
	public GameObject ninjaWeapon;															// This GameObject is the Weapon that Player is Shoot
	
	private void Awake()
	{
		for(int i=0; i<10; i++)																// Object pool of Weapon	
		{
			GameObject obj = Instantiate (ninjaWeapon, Vector3.zero, Quaternion.Euler(ninjaWeapon.transform.localEulerAngles)) as GameObject;
			obj.SetActive(false);															// Set In Active
			obj.transform.parent = transform;												// Set This As Parent
		}
	}
	
	private void Update()
	{
	}
}
