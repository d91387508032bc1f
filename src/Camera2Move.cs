using UnityEngine;

public class Camera2Move : MonoBehaviour {
	public GameObject player;
	private Vector3 offset;
	// Use this for initialization
	void Start () {
		offset = transform.position - player.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = offset + new Vector3(0,0,player.transform.position.z);
	}
}
