/*
 * When the player enters this rear trigger, the parent spider stops and is deactivated, so
 * SpiderPool treats it as free again.
 */
using UnityEngine;

public class SpiderBackCol : MonoBehaviour {

    Spider spider;

    // Use this for initialization
    void Start() {
        spider = transform.parent.GetComponent<Spider>();
    }

    void OnTriggerEnter(Collider col) {
        if (col.tag.Equals("Player")) {
            spider._playerEnter = false;
            transform.parent.gameObject.SetActive(false);
        }
    }
}
