/*
 * When the player leaves this trigger, the linked barrel stops sliding, and the barrel and its
 * pieces are reset to where they started.
 */
using UnityEngine;

public class WoodBarrelBackCol : MonoBehaviour {

    WoodBarrel woodBarrelRef;
    public GameObject woodBarrel;

	// Use this for initialization
	void Start () {
        woodBarrelRef = woodBarrel.GetComponent<WoodBarrel>();
	}

    void OnTriggerExit(Collider col) {
        if(col.tag.Equals("Player")) {
            woodBarrelRef._frontCol = false;
            woodBarrelRef.RepositionBrockenPart();
        }
    }

}
