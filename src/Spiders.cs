/*
 * Places one pooled spider at each child marker, copying the marker's position and rotation. Each
 * spider is activated and tagged spider_front_0 or spider_front_1, depending on whether
 * GameData.blockCount is even or odd.
 */
using UnityEngine;

public class Spiders : MonoBehaviour {

    Transform[] temp;
    SpiderPool spiderPoolRef;
    public GameObject spiderPool;

    public void SpiderStart() {
        spiderPoolRef = spiderPool.GetComponent<SpiderPool>();
        temp = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++) {
            temp[i] = spiderPoolRef.GetSpider().transform;
            temp[i].gameObject.SetActive(true);
            temp[i].gameObject.tag = "spider_front_" + GameData.blockCount % 2;
            temp[i].position = transform.GetChild(i).position;
            temp[i].rotation = transform.GetChild(i).rotation;
        }
    }
}
