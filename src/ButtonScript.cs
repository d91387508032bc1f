/*
 * Handles scene buttons and a pause toggle. A left-button release reloads the level or quits only
 * when its ray hits the same collider as the press, matched by object name.
 */
using UnityEngine;
using System.Collections.Generic;

// For each raycast hit that touch the collider of game object, this script find it and perform the action according to matched name
public class ButtonScript : MonoBehaviour {
	RaycastHit hit;
	RaycastHit hit2;
	
	public GUITexture playButton;
	public GUITexture pauseButton;
	public GUIStyle pauseButtonGUI;
	
	private bool _gamePause;
	private int gamePauseCount;
	
	
	private static Dictionary<string,int> bp;
	
	void  Start (){
		Time.timeScale = 1;
		gamePauseCount = 0;
	}
	
	void  Update (){
		if  (Input.GetMouseButtonUp(0)){
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			if(Physics.Raycast (ray,out hit2,30)){
				if(hit.collider == hit2.collider){
					switch(hit2.collider.name){
						case "Reload": Application.LoadLevel(Application.loadedLevel);break;
						case "Quit": Application.Quit();break;
						default:break;
					}
				}
			}
			
		}
		if  (Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// Stores the pressed collider for the release check above. Rays reach 30 units.
			if(Physics.Raycast (ray,out hit,30)){
				
			}
		}
		
		// Each tap of the pause button adds one, so odd counts freeze time: one tap gives 1 and
		// pauses, a second gives 2 and resumes.
		if(gamePauseCount % 2 == 0){
			Time.timeScale = 1;
		}
		else{
			Time.timeScale = 0;
		}
	}
	
	void OnGUI(){
		if(GUI.Button(new Rect(0,0,Screen.width / 14, Screen.width / 14),string.Empty, pauseButtonGUI)){
			gamePauseCount ++;	
		}
	}
}
