/*
 * Steps through a first-run tutorial. Start hides every entry of objects except the first, shows
 * the first hint, and starts NextButtonIE, which reveals next_button after one second. Each
 * NextButtonTap advances the counter i, swaps the visible object, and replaces and moves the help
 * label. It then hides the button and restarts the delay, so taps come at least a second apart. At
 * step 7 the tutorial deactivates itself, asks gameManager to hide help and clears
 * GameManager._inputDetect.
 */
using UnityEngine;
using System.Collections;

public class FirstTimeButton : MonoBehaviour {
	/// <summary>
	/// Needs at least six entries, because steps 1 to 5 index up to objects[5].
	/// </summary>
	public GameObject[] objects;
	public GameObject next_button;
	public GameObject help_text;

	/// <summary>
	/// The step counter starts at 0, and the first tap makes it 1.
	/// </summary>
	int i;
	UILabel buttonLable;
	UILabel helpText;

	public GameManager gameManager;
	// Use this for initialization
	void Start () {
		buttonLable = next_button.GetComponentInChildren<UILabel>();
		helpText = help_text.GetComponent<UILabel>();
		helpText.text = string.Empty;
		buttonLable.text = "Next";
		for(int i=0;i<objects.Length;i++){
			objects[i].SetActive(false);
		}
		objects[0].SetActive(true);
		next_button.SetActive(false);
		StartCoroutine("NextButtonIE");	
		helpText.text = "Swipe Right to turn or move right";
		help_text.transform.localPosition = new Vector3(-230,0,0);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void NextButtonTap(){
		i++;
			switch(i){
			case 0:
				helpText.text = "Swipe Right to turn or move right";
				help_text.transform.localPosition = new Vector3(-200,0,0);
				
					break;
			case 1:
				objects[0].SetActive(false);
				objects[1].SetActive(true);
				helpText.text = "Swipe Left to turn or move Left";
				help_text.transform.localPosition = new Vector3(200,0,0);
				break;	
			case 2:
				objects[1].SetActive(false);
				objects[2].SetActive(true);
				helpText.text = "Swipe Up to Jump";
				help_text.transform.localPosition = new Vector3(0,-120,0);
				break;
				
			case 3:
				objects[2].SetActive(false);
				objects[3].SetActive(true);
				helpText.text = "Swipe Down to slide";
				help_text.transform.localPosition = new Vector3(0,120,0);
				break;
			case 4:
				objects[3].SetActive(false);
				objects[4].SetActive(true);
				helpText.text = "Add 10 weapon when it goes less\nusing 30 coins";
				help_text.transform.localPosition = new Vector3(150,120,0);
				break;
			case 5:
				objects[4].SetActive(false);
				objects[5].SetActive(true);
				helpText.text = "tap anywhere to use weapon";
				help_text.transform.localPosition = new Vector3(0,-120,0);
				break;
			case 6:
				objects[5].SetActive(false);
				buttonLable.text = "Go";
				helpText.text = "all set \n let's go..";
				help_text.transform.localPosition = new Vector3(0,0,0);
				break;
				case 7:
				gameObject.SetActive(false);
				buttonLable.text = "Go";
				gameManager.HideHelp();
				GameManager._inputDetect = false;
				break;
				default:
				break;
			}
		// Because the button is hidden before the coroutine restarts, each step waits one second.
		// Once i reaches 7, no coroutine starts and the button stays hidden.
		next_button.SetActive(false);
		if(i<7){
			StartCoroutine("NextButtonIE");	
		}
	}

	IEnumerator NextButtonIE(){
		yield return new WaitForSeconds(1);
		next_button.SetActive(true);
	}
}
