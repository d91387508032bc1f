using UnityEngine;

public class Coins : MonoBehaviour
{
    private CoinPool coinPoolRef;
    public GameObject coinPool;
    private Transform[] temp;

    public Coins()
    {
    }

    public void CoinStart()
    {
        this.coinPoolRef = this.coinPool.GetComponent<CoinPool>();
        this.temp = new Transform[base.transform.childCount];
        for (int i = 0; i < base.transform.childCount; i++)
        {
            this.temp[i] = this.coinPoolRef.GetCoin().transform;
            this.temp[i].gameObject.SetActive(true);
            this.temp[i].gameObject.tag = "coin_" + (GameData.blockCount % 2);
            this.temp[i].position = base.transform.GetChild(i).transform.position;
        }
    }
}
