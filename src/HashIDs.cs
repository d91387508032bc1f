/*
 * Works out Animator state hashes once and keeps them in static fields, so any script can compare
 * against them without hashing strings again; each field stays 0 until this component's Awake
 * runs.
 */
using UnityEngine;

public class HashIDs : MonoBehaviour 
{
	public static int playerRun = 0;
	public static int playerJump;
	public static int playerInAir;
	public static int playerLand;
	public static int playerSlide;
	public static int playerSlideJump;
	public static int playerLeftSwitch;
	public static int playerRightSwitch;
	public static int playerStabling;
	public static int playerDown;
	
	void Awake()
	{
		// Only this name includes the layer prefix, so it matches a full path hash; the other
		// names are hashed without it.
		playerRun = Animator.StringToHash("Base Layer.player_run_anim");
		playerJump = Animator.StringToHash("player_jump");
		playerInAir = Animator.StringToHash("player_inair_anim");
		playerLand = Animator.StringToHash("player_jump_land");
		playerSlide = Animator.StringToHash("player_slide");
		playerSlideJump = Animator.StringToHash("player_slide_jump");
		playerLeftSwitch = Animator.StringToHash("player_left_switch");
		playerRightSwitch = Animator.StringToHash("player_right_switch");
		playerStabling = Animator.StringToHash("player_stabling");
		playerDown = Animator.StringToHash("player_down");
	}
}
