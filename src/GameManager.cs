/*
 * Runs the game's flow and its NGUI screens: first-launch setup, the opening camera move, play,
 * pause with a countdown, game over with an optional paid extra life, quit, settings and shop
 * panels. Handlers and coroutines never move panels directly; they only set target positions, and
 * Update slides every panel toward its target each frame with SmoothDamp. The string gameState
 * records the current phase, which decides what the Escape key does and what QuitNo restores.
 * Music and sound on/off are kept as counters whose parity (even means on) gates every audio call.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
	

	public static bool _startPipeBreaking;



	public UILabel coin, weapon, timerLable, distanceLable, weaponAddedLable, coinCountLable, weaponCountLable;
	public TweenAlpha weapon_alpha;
	/// <summary>
	/// Static flags outlive a scene reload, so Start resets some of them on each load (for example
	/// after ReplayButtonTap).
	/// </summary>
	public static bool _recordReposition;
	public static bool _playReposition;
	public static bool _cameraForward;
	public static bool _cameraBehind;
	public static bool _spiderPlay;
	public static bool _spiderPause;
	public static bool _checkPoint;
	public static bool _newLife;
	/// <summary>
	/// Even means on and odd means off; each toggle adds one, and PlayButtonTap stores the value
	/// modulo 2, so a count of 3 is saved as 1 (off).
	/// </summary>
	private int musicCount;
	private int soundCount;
	private int adCount;
	
	private PlayerController playerController;
	private AudioManager audioManager;
	private SpiderFollowingPlayer spiderFollowingPlayer;

	public GameObject new_life, game_over, branch, help_demo, player, spider, pause_button, resume_button, landing_buttons, menu_buttons;
	public GameObject timer, game_over_buttons, quit_text, quit_buttons, setting_popup, buynow_popup, info_popup;
	public GameObject game_score, best_score, music_on, music_off, sound_on, sound_off;
	
	/// <summary>
	/// _once lets the new-life timeout start GameOverIE only one time; _showLife lets GameOver
	/// offer a new life only one time until ShowButtonsAgain sets it again.
	/// </summary>
	private bool _gameOver, _cameraMove, _once, _showLife, _firstTime;
	private float newLifeValue;
	private UISlider newLifeSlider;
	private UILabel gameScore, bestScore;
	/// <summary>
	/// World position that Update moves the main camera toward while _cameraMove is true.
	/// </summary>
	private Vector3 cameraNextPosition;
	/// <summary>
	/// Target local positions for each panel; a value near ±900, ±1000 or -400 puts the panel off
	/// screen, and Update eases the panel toward whatever is stored here.
	/// </summary>
	private Vector3 landingButtonPos;
	private Vector3 menuButtonPos;
	private Vector3 gameOverPos;
	private Vector3 gameOverButtonPos;
	private Vector3 quitTextPos;
	private Vector3 quitButtonPos;
	private Vector3 settingPopupPos;
	private Vector3 buynowPopupPos;
	private Vector3 infoPopupPos;
	private Vector3 newLifePos;
	private Vector3 gameScorePos;
	private Vector3 bestScorePos;

	/// <summary>
	/// Per-panel velocity state that SmoothDamp reads and writes through ref; each panel needs its
	/// own, or their movements would disturb one another.
	/// </summary>
	private Vector3 menuButtonsVelocity, landingButtonsVelocity, gameOverVelocity, gameOverButtonsVelocity, quitTextVelocity, quitButtonsVelocity, settingPopupVelocity, buynowPopupVelocity, infoPopupVelocity, newLifeVelocity, gameScoreVelocity, bestScoreVelocity;

	private Animator anim;
	private SmoothFollow2 sf2;
	/// <summary>
	/// One of "BeforeCamAnim", "CamAnimating", "AfterCamAnim", "GamePause", "GameOver" or empty;
	/// the empty value makes Escape do nothing while the new-life offer is open.
	/// </summary>
	private string gameState;
	private Color addWeaponColor;
	/// <summary>
	/// Set true on a tap only during live play, and cleared while paused, on game over and after
	/// buying weapons.
	/// </summary>
	public static bool _inputDetect;


	/// <summary>
	/// On first launch the stored marker differs from the value written below, so every pref is
	/// wiped and seeded with 0 coins and 10 weapons; later launches keep them and skip the help
	/// demo.
	/// </summary>
	void Awake( ) {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if (PlayerPrefs.GetInt ("firstTime") == 11) {
			_firstTime = false;
		} else {
			_firstTime = true;
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetInt ("firstTime",11);
			PlayerPrefs.SetInt ("CoinCount",0);
			PlayerPrefs.SetInt ("WeaponCount",10);
		}
	}
	void Start()
	{
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.orientation = ScreenOrientation.AutoRotation;


		addWeaponColor = weaponAddedLable.color;
		weaponAddedLable.gameObject.SetActive (false);
		audioManager = GetComponent<AudioManager> ();
		_once = true;
		_startPipeBreaking = false;
		_playReposition = false;
		_recordReposition = false;
		
		
		playerController = player.GetComponent<PlayerController>();
		spiderFollowingPlayer = spider.GetComponent<SpiderFollowingPlayer>();
		
		// Needed because pause sets the time scale to 0, and that value outlasts a scene reload.
		Time.timeScale = 1.0f;
		playerController.SetWeaponCount (10);
		weapon_alpha.enabled = false;
		
		new_life.SetActive (false);
		timer.SetActive (true);
		newLifeSlider = new_life.transform.GetChild (0).GetComponent<UISlider> ();
		_cameraMove = true;
		StartCoroutine ("CameraMove");
		// The resting camera position; CameraMove briefly moves this target closer and then back.
		cameraNextPosition = new Vector3 (0f, 11.3f, -191.6f);
		quit_text.SetActive (false);

		// Every panel starts off screen, below or to the left, and is slid in later by setting
		// these targets.
		menuButtonPos = new Vector3 (0f, -400f, 0f);
		landingButtonPos = new Vector3 (0f, -400f, 0f);
		gameOverPos = new Vector3 (-900f, 200f, 0f);
		gameScorePos = new Vector3 (-900f, -20f, 0f);
		bestScorePos = new Vector3 (-900f, -90f, 0f);
		gameOverButtonPos = new Vector3 (0f, -400f, 0f);
		quitTextPos = new Vector3 (-900f, -200f, 0f);
		quitButtonPos = new Vector3 (0f, -400f, 0f);
		settingPopupPos = new Vector3 (-900f, 110f, 0f);
		buynowPopupPos = new Vector3 (-900f, 110f, 0f);
		infoPopupPos = new Vector3 (-900f, 110f, 0f);
		newLifePos = Vector3.zero;

		anim = GetComponent<Animator>();
		sf2 = GetComponent<SmoothFollow2> ();
		gameScore = game_score.GetComponent<UILabel>();
		bestScore = best_score.GetComponent<UILabel>();
		
		sf2.enabled = false;
		gameState = "BeforeCamAnim";
		_inputDetect = false;
		_showLife = true;

		// Restores the saved toggles; a missing key reads as 0, which is even, so music and sound
		// both start on.
		musicCount = PlayerPrefs.GetInt ("MusicCount");
		soundCount = PlayerPrefs.GetInt ("SoundCount");
		if (musicCount % 2 == 0) {
			music_on.SetActive(true);
			music_off.SetActive(false);
		} else {
			music_on.SetActive(false);
			music_off.SetActive(true);
		}
		if (soundCount % 2 == 0) {
			sound_on.SetActive(true);
			sound_off.SetActive(false);
			audioManager.SetAudio(true);
		} else {
			sound_on.SetActive(false);
			sound_off.SetActive(true);
			audioManager.SetAudio(false);
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Keeps the player still and moves the camera 1% of the remaining distance each frame, so
		// it slows down as it gets near.
		if (_cameraMove) {
			playerController.speed = 0.0f;
			Camera.main.transform.position = Vector3.Lerp (Camera.main.transform.position, cameraNextPosition,0.01f);
		}

		// Escape acts by phase: before play it opens the quit panel and stops the camera
		// coroutines, during play it pauses, on game over it opens the quit panel, and in every
		// other phase it does nothing.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			switch (gameState) {
				case "BeforeCamAnim":
				QuitButtonTap();
				StopCoroutine("CameraAnim");
				StopCoroutine("CameraMove");
				landingButtonPos = new Vector3(0f, -400f, 0f);
				settingPopupPos = new Vector3(900f, 0f, 0f);
				buynowPopupPos = new Vector3(900f, 0f, 0f);
				infoPopupPos = new Vector3(900f, 0f, 0f);
				break;
			case "CamAnimating":
				break;
			case "AfterCamAnim":

				PauseButtonTap();
				break;
			case "GamePause":
				break;
			case "GameOver":
				QuitButtonTap();
				break;
			}

		}
		
		
		
		coin.text = "Coins : " + playerController.GetCoinCount();
		weapon.text = "Weapon : " + playerController.GetWeaponCount();
		
		// Raw distance divided by 2.5 and truncated, so 100 units shows as 40.
		distanceLable.text = "Distance\n" + (int)(playerController.GetDistaceTravelled () / 2.5f);
		
		// The weapon label tween runs only while 0 to 5 weapons are left.
		if (playerController.GetWeaponCount () < 6) {
			weapon_alpha.enabled = true;
		} else {
			weapon_alpha.enabled = false;
		}
		
		// Fills the new-life slider by 1 every 3 seconds of scaled time; GameOver resets it to 0,
		// so if the offer is not taken, GameOverIE starts about 3 seconds later, one time only
		// because _once is cleared.
		newLifeValue += (Time.deltaTime / 3);
		newLifeSlider.value = newLifeValue;
		if (_gameOver && newLifeValue > 1.0f && _once ) {
			_once = false;
			new_life.SetActive(false);
			StartCoroutine ("GameOverIE");
			gameState = "GameOver";
		}else if (_gameOver && _once){
			gameState = "";
		}

		// Eases the branch toward a fixed local point at 0.2% of the remaining distance per frame.
		branch.transform.localPosition = Vector3.Lerp (branch.transform.localPosition, new Vector3 (0f, 2f, 2.8f),0.002f);
	
		// Each panel closes in on its target with a smoothing time of 0.1 s; this runs even for
		// inactive panels, so a target that is reset while a panel is hidden moves it off screen,
		// ready to slide in from there next time.
		menu_buttons.transform.localPosition = Vector3.SmoothDamp (menu_buttons.transform.localPosition, menuButtonPos, ref menuButtonsVelocity, 0.1f);
		landing_buttons.transform.localPosition = Vector3.SmoothDamp (landing_buttons.transform.localPosition, landingButtonPos, ref landingButtonsVelocity, 0.1f);
		game_over.transform.localPosition = Vector3.SmoothDamp (game_over.transform.localPosition, gameOverPos, ref gameOverVelocity, 0.1f);
		game_over_buttons.transform.localPosition = Vector3.SmoothDamp (game_over_buttons.transform.localPosition, gameOverButtonPos, ref gameOverButtonsVelocity, 0.1f);
		quit_text.transform.localPosition = Vector3.SmoothDamp (quit_text.transform.localPosition, quitTextPos, ref quitTextVelocity, 0.1f);
		quit_buttons.transform.localPosition = Vector3.SmoothDamp (quit_buttons.transform.localPosition, quitButtonPos, ref quitButtonsVelocity, 0.1f);
		setting_popup.transform.localPosition = Vector3.SmoothDamp (setting_popup.transform.localPosition, settingPopupPos, ref settingPopupVelocity, 0.1f);
		buynow_popup.transform.localPosition = Vector3.SmoothDamp (buynow_popup.transform.localPosition, buynowPopupPos, ref buynowPopupVelocity, 0.1f);
		info_popup.transform.localPosition = Vector3.SmoothDamp (info_popup.transform.localPosition, infoPopupPos, ref infoPopupVelocity, 0.1f);
		new_life.transform.localPosition = Vector3.SmoothDamp (new_life.transform.localPosition, newLifePos, ref newLifeVelocity, 0.1f);
		game_score.transform.localPosition = Vector3.SmoothDamp (game_score.transform.localPosition, gameScorePos, ref gameScoreVelocity, 0.1f);
		best_score.transform.localPosition = Vector3.SmoothDamp (best_score.transform.localPosition, bestScorePos, ref bestScoreVelocity, 0.1f);

		// Counts a tap as game input only while the follow camera is on and the pause button is
		// showing, which keeps menu taps out.
		if (Input.GetMouseButtonDown (0) && sf2.enabled == true && pause_button.activeInHierarchy == true) {
			_inputDetect = true;
		}

	}

	/// <summary>
	/// Saves the toggles reduced to 0 or 1 so the stored counters cannot keep growing.
	/// </summary>
	public void PlayButtonTap() {
		StartCoroutine ("PlayButtonIE");
		PlayerPrefs.SetInt ("MusicCount", musicCount % 2);
		PlayerPrefs.SetInt ("SoundCount", soundCount % 2);
		ButtonTapSound ();
	}
	public void MenuButtonTap() {
		StartCoroutine ("MenuButtonIE");
		ButtonTapSound ();
	}
	/// <summary>
	/// Reloads the current scene, so Start runs again and resets the static flags and the time
	/// scale.
	/// </summary>
	public void ReplayButtonTap() {
		Application.LoadLevel (Application.loadedLevel);
		System.GC.Collect ();
		ButtonTapSound ();
	}
	public void RateItTap() {
		Application.OpenURL ("http://www.kongregate.com/games/examplestudio/");
		ButtonTapSound ();
	}
	public void MoreGamesTap() {
		Application.OpenURL ("http://www.kongregate.com/games/examplestudio/");
		ButtonTapSound ();
	}
	public void SettingPopupTap() {
		coinCountLable.text = "Coin Count : " + playerController.GetCoinCount ();
		weaponCountLable.text = "Weapon Count : " + playerController.GetWeaponCount();
		StartCoroutine ("SettingPopupIE");
		ButtonTapSound ();
	}
	public void BuynowPopupTap() {
		StartCoroutine ("BuynowPopupIE");
		ButtonTapSound ();
	}
	public void InfoPopupTap() {
		StartCoroutine ("InfoPopupIE");
		ButtonTapSound ();
	}
	/// <summary>
	/// Removing all prefs also removes the first-launch marker, so the next Awake seeds the
	/// defaults again.
	/// </summary>
	public void ResetButtonTap() {
		PlayerPrefs.DeleteAll ();
		Application.LoadLevel (0);
	}
	/// <summary>
	/// Only the icons change here; music itself is started or paused later by MusicPlay and
	/// MusicPause, which check the parity.
	/// </summary>
	public void MusicButtonTap() {
		musicCount ++;
		if (musicCount % 2 == 0) {
			music_on.SetActive(true);
			music_off.SetActive(false);
		} else {
			music_on.SetActive(false);
			music_off.SetActive(true);
		}
		ButtonTapSound ();
	}
	public void SoundButtonTap() {
		soundCount ++;
		if (soundCount % 2 == 0) {
			sound_on.SetActive(true);
			sound_off.SetActive(false);
			audioManager.SetAudio(true);
		} else {
			sound_on.SetActive(false);
			sound_off.SetActive(true);
			audioManager.SetAudio(false);
		}
		ButtonTapSound ();
	}
	/// <summary>
	/// Trades 30 coins for 10 weapons; for example, 45 coins and 12 weapons become 15 coins and 22
	/// weapons, while 29 coins only show the insufficient-coin message.
	/// </summary>
	public void AddWeapon() {
		if (playerController.GetCoinCount () >= 30) {
			playerController.SetWeaponCount (playerController.GetWeaponCount () + 10);
			playerController.SetCoinCount (playerController.GetCoinCount () - 30);
			StartCoroutine ("WeaponAddedIE");
		} else {
			StartCoroutine("InsufficientCoinIE");
		}

		_inputDetect = false;
		ButtonTapSound ();
	}

	public static int gameOverCount;

	/// <summary>
	/// With at least 500 coins (more than 499), the first call opens the new-life offer and starts
	/// its timer in Update; with fewer coins it goes straight to GameOverIE. Clearing _showLife
	/// makes later calls skip the offer until ShowButtonsAgain sets it again.
	/// </summary>
	public void GameOver() {
		gameOverCount ++;
		if (_showLife) {
			if (playerController.GetCoinCount () > 499) {
				pause_button.SetActive(false);
				newLifeValue = 0f;
				newLifeSlider.value = 0f;
				new_life.SetActive (true);
				_gameOver = true;
				_inputDetect = false;
			} else {
				
				StartCoroutine("GameOverIE");
			}
			_showLife = false;
			gameState = "";
		}
		pause_button.SetActive(false);
		MusicPause ();
		audioManager.PlayerDownClip ();
	}
	
	/// <summary>
	/// Takes exactly the 500 coins that GameOver required and revives the player and the spider;
	/// the panel slides down, and ShowButtonsAgain restores play after about 3 seconds.
	/// </summary>
	public void LifeButtonTap() {
		playerController.NewLife ();
		spiderFollowingPlayer.NewLife ();
		StartCoroutine ("ShowButtonsAgain");
		playerController.SetCoinCount (playerController.GetCoinCount () - 500);
		pause_button.SetActive (false);
		_gameOver = false;
		newLifePos = new Vector3(0f, -1000f, 0f);
		ButtonTapSound ();
	}
	/// <summary>
	/// A time scale of 0 freezes physics and WaitForSeconds, so ResumeButtonIE must set it back to
	/// 1 before it starts counting down.
	/// </summary>
	public void PauseButtonTap() {
		Time.timeScale = 0f;
		_inputDetect = false;
		pause_button.SetActive (false);
		resume_button.SetActive (true);
		PlayerController._playerPause = true;
		GetComponent<SmoothFollow2> ().enabled = false;
		playerController.PlayerPause ();
		gameState = "GamePause";
		MusicPause ();
		ButtonTapSound ();
	}
	public void ResumeButtonTap() {
		ButtonTapSound ();
		StartCoroutine ("ResumeButtonIE");
	}
	public void QuitButtonTap() {
		ButtonTapSound ();
		StartCoroutine ("QuitButtonIE");
	}
	public void QuitYes() {
		Application.Quit ();
		ButtonTapSound ();
	}
	/// <summary>
	/// Reopens whatever the quit panel covered, decided by gameState; the game-over screen is
	/// rebuilt with GameOverIE.
	/// </summary>
	public void QuitNo() {
		if (gameState.Equals ("GameOver")) {
			StartCoroutine ("GameOverIE");
		}
		if (gameState.Equals ("BeforeCamAnim")) {
			StartCoroutine ("CameraMove");
		}
		if (gameState.Equals ("GamePause")) {
			StartCoroutine ("CameraMove");
		}
		ButtonTapSound ();
	}
	/// <summary>
	/// Both messages share one label and hide it after 3 seconds; the success message is white and
	/// the failure message uses the label's first color, saved in Start.
	/// </summary>
	IEnumerator WeaponAddedIE(){
		weaponAddedLable.text = "10 weapon added !";
		weaponAddedLable.gameObject.SetActive (true);
		weaponAddedLable.color = Color.white;
		yield return new WaitForSeconds (3f);
		weaponAddedLable.gameObject.SetActive (false);
	}
	IEnumerator InsufficientCoinIE(){
		weaponAddedLable.text = "Insufficient coin !";
		weaponAddedLable.gameObject.SetActive (true);
		weaponAddedLable.color = addWeaponColor;
		yield return new WaitForSeconds (3f);
		weaponAddedLable.gameObject.SetActive (false);
	}
	/// <summary>
	/// Slides the landing buttons down and the popups right, waits 1 s, then starts music, the
	/// camera animation and the spider's descent; the pause button appears 5 s after that, once the
	/// camera animation is almost done.
	/// </summary>
	IEnumerator PlayButtonIE() {
		landingButtonPos = new Vector3 (0f, -400f, 0f);
		settingPopupPos = new Vector3 (900f, 110f, 0f);
		buynowPopupPos = new Vector3 (900f, 110f, 0f);
		infoPopupPos = new Vector3 (900f, 110f, 0f);
		menu_buttons.SetActive (false);
		
		StopCoroutine ("CameraMove");
		yield return new WaitForSeconds (1f);
		MusicPlay ();
		Time.timeScale = 1.0f;
		PlayerController._playerPause = false;
		_cameraMove = false;
		StartCoroutine ("CameraAnim");
		spiderFollowingPlayer.StartCoroutine ("goDown");
		yield return new WaitForSeconds (5f);
		pause_button.SetActive (true);
	}
	/// <summary>
	/// Counts down 3, 2, 1 over three seconds with the player speed held at -4, then hands the
	/// camera back to SmoothFollow2 and resumes running input and the "AfterCamAnim" phase.
	/// </summary>
	IEnumerator ResumeButtonIE(){
		Time.timeScale = 1f;
		playerController.speed = -4f;
		resume_button.SetActive (false);
		timerLable.enabled = true;
		timerLable.text = "3";
		yield return new WaitForSeconds (1f);
		playerController.speed = -4f;
		timerLable.text = "2";
		yield return new WaitForSeconds (1f);
		timerLable.text = "1";
		playerController.speed = -4f;
		MusicPlay ();
		yield return new WaitForSeconds (1f);
		playerController.PlayerRun ();
		GetComponent<SmoothFollow2> ().enabled = true;
		_inputDetect = true;
		gameState = "AfterCamAnim";
		timerLable.enabled = false;
		PlayerController._playerPause = false;
		pause_button.SetActive (true);
	}
	IEnumerator MenuButtonIE() {
		
		landingButtonPos = new Vector3 (0f, -400f, 0f);
		yield return new WaitForSeconds(0.5f);
		menu_buttons.SetActive(true);
		menuButtonPos = new Vector3(0f, 0f, 0f);
	}

	/// <summary>
	/// Waits about 3.1 s so the revived player settles, then restores the HUD and input, and after
	/// another 0.1 s the music and the new-life offer.
	/// </summary>
	IEnumerator ShowButtonsAgain () {
		yield return new WaitForSeconds (0.1f);
		yield return new WaitForSeconds (3f);
		newLifePos = Vector3.zero;
		new_life.SetActive(false);
		pause_button.SetActive (true);
		_inputDetect = true;
		yield return new WaitForSeconds (0.1f);
		MusicPlay();
		gameState = "AfterCamAnim";
		_showLife = true;
	}
	

	
	/// <summary>
	/// Pushes the camera target closer for 1 s and then back, slides the quit panel right and then
	/// parks its target on the left, and finally slides the landing buttons up.
	/// </summary>
	IEnumerator CameraMove() {
		quitTextPos = new Vector3 (1000f, -200f, 0f);
		quitButtonPos = new Vector3 (0f, -400f, 0f);

		yield return new WaitForSeconds (0f);
		cameraNextPosition = new Vector3 (0f, 11.2f, -190.2f);	//closer
		
		yield return new WaitForSeconds (0.1f);
		quit_text.SetActive(false);
		quit_buttons.SetActive(false);
		quitTextPos = new Vector3 (-1000f, -200f, 0f);
		quitButtonPos = new Vector3 (0f, -400f, 0f);
		yield return new WaitForSeconds (0.9f);
		cameraNextPosition = new Vector3 (0f, 11.3f, -191.6f);	//initial
					
		landing_buttons.SetActive(true);
		
		landingButtonPos = new Vector3(0f, 0f, 0f);
		menuButtonPos = new Vector3 (0f, -400f, 0f);
	}
	
	/// <summary>
	/// Fills the final and best scores with the same divide-by-2.5 scaling as the HUD, hides the
	/// HUD, then slides in the title, the score, the best score and the buttons 0.2 s apart. Only
	/// at the end is gameState set to "GameOver", so Escape opens the quit panel.
	/// </summary>
	IEnumerator GameOverIE() {
		
		gameScore.text = (int)(playerController.GetDistaceTravelled () / 2.5f) + " m";
		bestScore.text = "Longest run : " + (int)(playerController.GetHighestDistace () / 2.5f) + " m";
		distanceLable.gameObject.SetActive(false);
		coin.gameObject.SetActive(false);
		weapon.gameObject.SetActive(false);
		game_over.SetActive(true);
		quitTextPos = new Vector3 (1000f, -200f, 0f);
		quitButtonPos = new Vector3 (0f, -400f, 0f);
		yield return new WaitForSeconds (0.2f);
		gameOverPos = new Vector3(0f, 200f, 0f);
		quit_text.SetActive(false);
		yield return new WaitForSeconds (0.2f);
		game_score.SetActive(true);
		gameScorePos = new Vector3(0f, -20f, 0f);
		yield return new WaitForSeconds (0.2f);
		best_score.SetActive(true);
		bestScorePos = new Vector3(0f, -90f, 0f);
		yield return new WaitForSeconds (0.2f);
		quitTextPos = new Vector3 (-1000f, -200f, 0f);
		gameOverButtonPos = new Vector3(0f, 0f, 0f);
		sf2.enabled = false;
		playerController.gameObject.SetActive (false);
		gameState = "GameOver";
	}
	
	/// <summary>
	/// Slides the game-over pieces right, then hides them and parks their targets on the left so
	/// the next game over slides in from there again; after that it brings in the quit text and
	/// then its buttons.
	/// </summary>
	IEnumerator QuitButtonIE() {	
		
		gameOverPos = new Vector3(900f, 200f, 0f);
		
		yield return new WaitForSeconds (0.05f);
		
		gameScorePos = new Vector3(900f, -20f, 0f);
		bestScorePos = new Vector3(900f, -90f, 0f);
		gameOverButtonPos = new Vector3(0f, -400f, 0f);
		menuButtonPos = new Vector3 (0f, -400f, 0f);
		quit_text.SetActive(true);
		
		yield return new WaitForSeconds (0.1f);
		
		game_over.SetActive (false);
		game_score.SetActive (false);
		best_score.SetActive (false);
		gameOverPos = new Vector3(-900f, 200f, 0f);
		gameScorePos = new Vector3(-900f, -20f, 0f);
		bestScorePos = new Vector3(-900f, -90f, 0f);
		
		quitTextPos = new Vector3(0f, -180f, 0f);
		
		yield return new WaitForSeconds (0.2f);
		
		quit_buttons.SetActive (true);
		
		quitButtonPos = new Vector3 (0f, -65f, 0f);

	}

	/// <summary>
	/// All three popup coroutines follow one pattern: show the chosen popup, push the other two
	/// right, hide them after 0.1 s, centre the chosen one and park the others on the left.
	/// </summary>
	IEnumerator SettingPopupIE() {
		
		setting_popup.SetActive (true);
		buynowPopupPos = new Vector3 (900f, 110f, 0f);
		infoPopupPos = new Vector3 (900f, 110f, 0f);
		yield return new WaitForSeconds (0.1f);
		buynow_popup.SetActive (false);
		info_popup.SetActive (false);
		settingPopupPos = new Vector3 (0f, 110f, 0f);
		buynowPopupPos = new Vector3 (-900f, 110f, 0f);
		infoPopupPos = new Vector3 (-900f, 110f, 0f);
	}

	IEnumerator BuynowPopupIE() {
		
		buynow_popup.SetActive (true);
		settingPopupPos = new Vector3 (900f, 110f, 0f);
		infoPopupPos = new Vector3 (900f, 110f, 0f);
		
		yield return new WaitForSeconds (0.1f);
		
		setting_popup.SetActive (false);
		info_popup.SetActive (false);
		buynowPopupPos = new Vector3 (0f, 110f, 0f);
		settingPopupPos = new Vector3 (-900f, 110f, 0f);
		infoPopupPos = new Vector3 (-900f, 110f, 0f);
	}

	IEnumerator InfoPopupIE() {
		
		info_popup.SetActive (true);
		settingPopupPos = new Vector3 (900f, 110f, 0f);
		buynowPopupPos = new Vector3 (900f, 110f, 0f);
		
		yield return new WaitForSeconds (0.1f);
		
		setting_popup.SetActive (false);
		buynow_popup.SetActive (false);
		infoPopupPos = new Vector3 (0f, 110f, 0f);
		settingPopupPos = new Vector3 (-900f, 110f, 0f);
		buynowPopupPos = new Vector3 (-900f, 110f, 0f);
	}


	
	IEnumerator QuitPopupBeforeAnim() {
		
		yield return new WaitForSeconds (0f);
		StopCoroutine ("CameraAnim");		
	}
	
	/// <summary>
	/// Runs the scripted intro: the player starts moving, the animator is switched on after 0.9 s,
	/// and 4.2 s later the HUD appears. On first launch the help demo is shown and the player
	/// paused; otherwise HideHelp starts play right away.
	/// </summary>
	public IEnumerator CameraAnim() {
		
		gameState = "CamAnimating";
		
		playerController.speed = 4.3f;
		
		yield return new WaitForSeconds (0.9f);
		anim.enabled = true;
		
		yield return new WaitForSeconds (4.2f);
		
		distanceLable.gameObject.SetActive(true);
		coin.gameObject.SetActive(true);
		weapon.gameObject.SetActive(true);
		if (_firstTime) {
			help_demo.SetActive (true);
			pause_button.SetActive (false);
			playerController.PlayerPause ();
		} else {
			HideHelp ();
		}
	}
	/// <summary>
	/// Hands control from the intro animator to the follow camera and starts the run.
	/// </summary>
	public void HideHelp() {
		anim.enabled = false;
		sf2.enabled = true;
		_inputDetect = true;
		_checkPoint = true;
		gameState = "AfterCamAnim";
		playerController.PlayerRun ();
		pause_button.SetActive (true);
	}
	/// <summary>
	/// Both music helpers do nothing while music is toggled off (odd count).
	/// </summary>
	void MusicPlay() {
		if (musicCount % 2 == 0) {
			audioManager.PlayMusic ();
		}
	}
	void MusicPause() {
		if (musicCount % 2 == 0) {
			audioManager.PauseMusic ();
		}
	}
	/// <summary>
	/// Every sound helper below plays its clip only when the sound count is even.
	/// </summary>
	public void SwipeSound(){
		if (soundCount % 2 == 0) {
			audioManager.SwipeClip ();
		}
	}
	public void SwipeUpSound(){
		if (soundCount % 2 == 0) {
			audioManager.SwipeUpClip ();
		}
	}
	public void CoinSound(){
		if (soundCount % 2 == 0) {
			audioManager.CoinCollectClip ();
		}
	}
	public void WeaponThrowSound(){
		if (soundCount % 2 == 0) {
			audioManager.WeaponThrowClip ();
		}
	}
	public void WeaponHitSound(){
		if (soundCount % 2 == 0) {
			audioManager.WeaponHitClip ();
		}
	}
	public void PlayerDownSound(){
		if (soundCount % 2 == 0) {
			audioManager.PlayerDownClip ();
		}
	}
	public void RockSlideSound(){
		if (soundCount % 2 == 0) {
			audioManager.RockSlideClip ();
		}
	}
	public void StoneFallSound(){
		if (soundCount % 2 == 0) {
			audioManager.StoneFallClip ();
		}
	}
	public void ButtonTapSound(){
		if (soundCount % 2 == 0) {
			audioManager.ButtonTapClip ();
		}
	}

	
	
}
