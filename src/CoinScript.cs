using UnityEngine;

public class CoinScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0,GameData.coinRotationSpeed,0);
	}
		
}
