/*
 * Places a pooled coin at each child marker, activates it, and tags it by the parity of
 * GameData.blockCount; for example, a blockCount of 3 gives the tag coin_1.
 */
using UnityEngine;

public class Coins : MonoBehaviour
{
    private CoinPool coinPoolRef;
    public GameObject coinPool;
    private Transform[] temp;

    public void CoinStart()
    {
        coinPoolRef = coinPool.GetComponent<CoinPool>();
        temp = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            temp[i] = coinPoolRef.GetCoin().transform;
            temp[i].gameObject.SetActive(true);
            temp[i].gameObject.tag = "coin_" + (GameData.blockCount % 2);
            temp[i].position = transform.GetChild(i).position;
        }
    }
}
