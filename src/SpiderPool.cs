/*
 * Creates noOfSpider inactive spider copies under this object in Awake. GetSpider returns the
 * first child that is not active in the hierarchy, after moving it to the pool's origin.
 */
using UnityEngine;

public class SpiderPool : MonoBehaviour {

    public GameObject spider;
    public int noOfSpider;
    int p;
    void Awake() {
        for (int i = 0; i < noOfSpider; i++) {
            GameObject temp = Instantiate(spider, Vector3.zero, Quaternion.identity) as GameObject;
            temp.SetActive(false);
            temp.transform.parent = transform;
        }
    }

    public GameObject GetSpider() {
        for(p=0; p<noOfSpider; p++) {
            if (!transform.GetChild(p).gameObject.activeInHierarchy) {
                transform.GetChild(p).localPosition = new Vector3(0, 0, 0);
                break;
            }
        }
        return transform.GetChild(p).gameObject;
    }
}
