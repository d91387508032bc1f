/*
 * When the player enters this front trigger, it sets the parent spider's entry flag, which starts
 * the spider moving.
 */
using UnityEngine;

public class SpiderFrontCol : MonoBehaviour {

    Spider spider;
    
    // Use this for initialization
    void Start () {
        spider = transform.parent.GetComponent<Spider>();
	}
	
    void OnTriggerEnter(Collider col) {
        if(col.tag.Equals("Player")) {
            spider._playerEnter = true;
        }
    }

}
