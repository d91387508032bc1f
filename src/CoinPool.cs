/*
 * Creates noOfCoin inactive coin instances under this object, each turned a further 10 degrees
 * about Y. GetCoin hands them out in rotation.
 */
using UnityEngine;

public class CoinPool : MonoBehaviour {

	public GameObject coin;
	public int noOfCoin ;

	int coinAngleY = 0;
	

	int p = 0;

	void Awake(){
		for(int i=0;i<noOfCoin;i++){
			GameObject instanceCoin = Instantiate(coin,Vector3.zero,Quaternion.Euler(0,coinAngleY,0)) as GameObject;
			instanceCoin.SetActive(false);
			instanceCoin.transform.parent = gameObject.transform;
			coinAngleY = coinAngleY + 10;
		}
	}

	/// <summary>
	/// Scans the children from the index where the previous call stopped, wrapping at childCount.
	/// It returns the first inactive coin without activating it, so the caller must activate it.
	/// </summary>
	public GameObject GetCoin(){
		while(true){
			if(!transform.GetChild(p).gameObject.activeInHierarchy){
				break;
			}
			p = p + 1;
			p = p % transform.childCount;
		}
		return transform.GetChild(p).gameObject;
	}
}
