/*
 * Drives a coin shop with five purchase rows. EnableButtons compares the player's coin count with
 * a fixed threshold for each row, then turns that row's collider on or off and tints each direct
 * child UISprite and UILabel with activeColor or inactiveColor. It runs when the component is
 * enabled and again on every left mouse release, so the rows are re-evaluated after each click.
 * The Row_ methods take coins from playerController, add weapons, and play a tap sound through the
 * GameManager fetched in Start.
 */
using UnityEngine;

public class BuyManager : MonoBehaviour {
	public PlayerController playerController;
	/// <summary>
	/// Each row object needs a Collider, because EnableButtons reads it without a null check. Only
	/// a row's direct children are tinted, not deeper descendants.
	/// </summary>
	public GameObject row_0,row_1,row_2,row_3,row_4;

	/// <summary>
	/// activeColor is used when the player has enough coins for the row, inactiveColor otherwise.
	/// </summary>
	public Color activeColor,inactiveColor;

	/// <summary>
	/// Fetched from the main camera in Start and used only by the Row_ methods for the tap sound.
	/// </summary>
	GameManager gameManager;
	// Use this for initialization
	void Start () {
		gameManager = Camera.main.GetComponent<GameManager>();
	}
	
	/// <summary>
	/// Refreshes the rows each time the shop is shown, so they match the current coin count before
	/// any click.
	/// </summary>
	void OnEnable(){
		EnableButtons();
	}

	// Update is called once per frame
	void Update () {
		// Re-evaluating on button release, rather than every frame, still updates the rows after
		// each click, for example one that has just spent coins.
		if(Input.GetMouseButtonUp(0)){
			EnableButtons();
		}
	}

	/// <summary>
	/// Every row uses the same block. If coins are above the threshold, the collider is enabled so
	/// the row can be clicked, and its children get the active tint; otherwise both are reversed.
	/// Example with 130 coins: 130 &gt; 24, 130 &gt; 59 and 130 &gt; 119, so rows 0 to 2 are
	/// enabled; 130 is not above 159 or 199, so rows 3 and 4 go inactive.
	/// </summary>
	void EnableButtons(){
		// Greater than 24 means at least 25 coins, the amount Row_0 deducts.
		if(playerController.GetCoinCount() > 24){
			row_0.GetComponent<Collider>().enabled = true;
			for(int i=0;i<row_0.transform.childCount ;i++){
				if(row_0.transform.GetChild(i).GetComponent<UISprite>() != null){
					row_0.transform.GetChild(i).GetComponent<UISprite>().color = activeColor;
					Debug.Log("Sprite");
				}
				if(row_0.transform.GetChild(i).GetComponent<UILabel>() != null){
					row_0.transform.GetChild(i).GetComponent<UILabel>().color = activeColor;
					Debug.Log("Lable");
				}
			}
		} else {
			row_0.GetComponent<Collider>().enabled = false;
			for(int i=0;i<row_0.transform.childCount ;i++){
				if(row_0.transform.GetChild(i).gameObject.GetComponent<UISprite>() != null){
					row_0.transform.GetChild(i).gameObject.GetComponent<UISprite>().color = inactiveColor;
				}
				if(row_0.transform.GetChild(i).gameObject.GetComponent<UILabel>() != null){
					row_0.transform.GetChild(i).gameObject.GetComponent<UILabel>().color = inactiveColor;
				}
			}
		}
		// Needs at least 60 coins, the amount Row_1 deducts.
		if(playerController.GetCoinCount() > 59){
			row_1.GetComponent<Collider>().enabled = true;
			for(int i=0;i<row_1.transform.childCount ;i++){
				if(row_1.transform.GetChild(i).GetComponent<UISprite>() != null){
					row_1.transform.GetChild(i).GetComponent<UISprite>().color = activeColor;
					Debug.Log("Sprite");
				}
				if(row_1.transform.GetChild(i).GetComponent<UILabel>() != null){
					row_1.transform.GetChild(i).GetComponent<UILabel>().color = activeColor;
					Debug.Log("Lable");
				}
			}
		} else {
			row_1.GetComponent<Collider>().enabled = false;
			for(int i=0;i<row_1.transform.childCount ;i++){
				if(row_1.transform.GetChild(i).gameObject.GetComponent<UISprite>() != null){
					row_1.transform.GetChild(i).gameObject.GetComponent<UISprite>().color = inactiveColor;
				}
				if(row_1.transform.GetChild(i).gameObject.GetComponent<UILabel>() != null){
					row_1.transform.GetChild(i).gameObject.GetComponent<UILabel>().color = inactiveColor;
				}
			}
		}
		// Needs at least 120 coins, the amount Row_2 deducts.
		if(playerController.GetCoinCount() > 119){
			row_2.GetComponent<Collider>().enabled = true;
			for(int i=0;i<row_2.transform.childCount ;i++){
				if(row_2.transform.GetChild(i).GetComponent<UISprite>() != null){
					row_2.transform.GetChild(i).GetComponent<UISprite>().color = activeColor;
					Debug.Log("Sprite");
				}
				if(row_2.transform.GetChild(i).GetComponent<UILabel>() != null){
					row_2.transform.GetChild(i).GetComponent<UILabel>().color = activeColor;
					Debug.Log("Lable");
				}
			}
		} else {
			row_2.GetComponent<Collider>().enabled = false;
			for(int i=0;i<row_2.transform.childCount ;i++){
				if(row_2.transform.GetChild(i).gameObject.GetComponent<UISprite>() != null){
					row_2.transform.GetChild(i).gameObject.GetComponent<UISprite>().color = inactiveColor;
				}
				if(row_2.transform.GetChild(i).gameObject.GetComponent<UILabel>() != null){
					row_2.transform.GetChild(i).gameObject.GetComponent<UILabel>().color = inactiveColor;
				}
			}
		}
		// Row 3 needs at least 160 coins to be enabled.
		if(playerController.GetCoinCount() > 159){
			row_3.GetComponent<Collider>().enabled = true;
			for(int i=0;i<row_3.transform.childCount ;i++){
				if(row_3.transform.GetChild(i).GetComponent<UISprite>() != null){
					row_3.transform.GetChild(i).GetComponent<UISprite>().color = activeColor;
					Debug.Log("Sprite");
				}
				if(row_3.transform.GetChild(i).GetComponent<UILabel>() != null){
					row_3.transform.GetChild(i).GetComponent<UILabel>().color = activeColor;
					Debug.Log("Lable");
				}
			}
		} else {
			row_3.GetComponent<Collider>().enabled = false;
			for(int i=0;i<row_3.transform.childCount ;i++){
				if(row_3.transform.GetChild(i).gameObject.GetComponent<UISprite>() != null){
					row_3.transform.GetChild(i).gameObject.GetComponent<UISprite>().color = inactiveColor;
				}
				if(row_3.transform.GetChild(i).gameObject.GetComponent<UILabel>() != null){
					row_3.transform.GetChild(i).gameObject.GetComponent<UILabel>().color = inactiveColor;
				}
			}
		}
		// Needs at least 200 coins, the amount Row_4 deducts.
		if(playerController.GetCoinCount() > 199){
			row_4.GetComponent<Collider>().enabled = true;
			for(int i=0;i<row_4.transform.childCount ;i++){
				if(row_4.transform.GetChild(i).GetComponent<UISprite>() != null){
					row_4.transform.GetChild(i).GetComponent<UISprite>().color = activeColor;
					Debug.Log("Sprite");
				}
				if(row_4.transform.GetChild(i).GetComponent<UILabel>() != null){
					row_4.transform.GetChild(i).GetComponent<UILabel>().color = activeColor;
					Debug.Log("Lable");
				}
			}
		} else {
			row_4.GetComponent<Collider>().enabled = false;
			for(int i=0;i<row_4.transform.childCount ;i++){
				if(row_4.transform.GetChild(i).gameObject.GetComponent<UISprite>() != null){
					row_4.transform.GetChild(i).gameObject.GetComponent<UISprite>().color = inactiveColor;
				}
				if(row_4.transform.GetChild(i).gameObject.GetComponent<UILabel>() != null){
					row_4.transform.GetChild(i).gameObject.GetComponent<UILabel>().color = inactiveColor;
				}
			}
		}
	}

	/// <summary>
	/// Each Row_ method subtracts its price and adds its weapon bundle. Whether a row can be
	/// clicked depends on the collider state EnableButtons sets. Example: Row_2 at 130 coins leaves
	/// 10 coins and adds 50 weapons. The next refresh then disables every row, since 10 is not
	/// above 24.
	/// </summary>
	public void Row_0(){
		playerController.SetCoinCount(playerController.GetCoinCount() - 25);
		playerController.SetWeaponCount(playerController.GetWeaponCount() + 10);
		gameManager.ButtonTapSound();
	}

	public void Row_1(){
		playerController.SetCoinCount(playerController.GetCoinCount() - 60);
		playerController.SetWeaponCount(playerController.GetWeaponCount() + 25);
		gameManager.ButtonTapSound();
	}

	public void Row_2(){
		playerController.SetCoinCount(playerController.GetCoinCount() - 120);
		playerController.SetWeaponCount(playerController.GetWeaponCount() + 50);
		gameManager.ButtonTapSound();
	}

	public void Row_3(){
		playerController.SetCoinCount(playerController.GetCoinCount() - 140);
		playerController.SetWeaponCount(playerController.GetWeaponCount() + 75);
		gameManager.ButtonTapSound();
	}

	public void Row_4(){
		playerController.SetCoinCount(playerController.GetCoinCount() - 200);
		playerController.SetWeaponCount(playerController.GetWeaponCount() + 100);
		gameManager.ButtonTapSound();
	}
}
