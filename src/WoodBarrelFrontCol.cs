using UnityEngine;

public class WoodBarrelFrontCol : MonoBehaviour {
    WoodBarrel woodBarrelRef;
    public GameObject woodBarrel;
    
	// Use this for initialization
	void Start () {
        woodBarrelRef = woodBarrel.GetComponent<WoodBarrel>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// From now on the barrel slides every unpaused frame.
    /// </summary>
    void OnTriggerEnter(Collider col) {
        if(col.tag.Equals("Player")) {
            woodBarrelRef._frontCol = true;
        }
    }
}
