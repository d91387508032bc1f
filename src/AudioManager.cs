/*
 * Plays sound effects and music through three AudioSource components on this object: the first
 * plays effect clips one-shot, the second plays music and the third plays the coin sound. Effects
 * play private copies of the public clips, and SetAudio switches those copies between the clips
 * and null.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public AudioClip swipe,weaponHit,playerDown,rockSlide,stoneFall,buttonTap;
	private AudioClip swipe_,weaponHit_,playerDown_,rockSlide_,stoneFall_,buttonTap_;
	private AudioSource[] audioSources;
	private AudioSource musicAudio,coinAudio,audioSource;
	private int clickCount;
	private AudioListener al;
	
	/// <summary>
	/// The listener stays off until Start. Sources are taken in component order, so the object
	/// needs at least three AudioSources in that order.
	/// </summary>
	void Awake(){
		al = GetComponent<AudioListener> ();
		al.enabled = false;
		audioSources = GetComponents<AudioSource> ();
		audioSource = audioSources [0];
		musicAudio = audioSources [1];
		coinAudio = audioSources [2];
		swipe_ = swipe;
		weaponHit_ = weaponHit;
		playerDown_ = playerDown;
		rockSlide_ = rockSlide;
		stoneFall_ = stoneFall;
		buttonTap_ = buttonTap;
	}
	// Use this for initialization
	void Start () {
		al.enabled = true;
	}

	// Update is called once per frame
	void Update () {
	}

	public void SwipeClip()
	{
		// Each effect sets pitch first because the shared source keeps the last value; otherwise a
		// hit after a throw would play at pitch 3.
		audioSource.pitch = 1;
		audioSource.PlayOneShot (swipe_);
	}

	public void SwipeUpClip()
	{
		// The swipe clip is reused at pitch 1, 2 and 3 for swipe, swipe-up and weapon throw.
		audioSource.pitch = 2;
		audioSource.PlayOneShot (swipe_);
	}

	public void CoinCollectClip()
	{
		coinAudio.Play ();
	}
	public void WeaponThrowClip()
	{
		audioSource.pitch = 3;
		audioSource.PlayOneShot (swipe_);
	}

	public void WeaponHitClip()
	{
		audioSource.pitch = 1;
		audioSource.PlayOneShot (weaponHit_);
	}

	public void PlayerDownClip()
	{
		audioSource.pitch = 1;
		audioSource.PlayOneShot (playerDown_);
	}

	public void RockSlideClip()
	{
		audioSource.pitch = 1;
		audioSource.PlayOneShot (rockSlide_);
	}

	public void StoneFallClip()
	{
		audioSource.pitch = 1;
		audioSource.PlayOneShot (stoneFall_);
	}

	public void ButtonTapClip()
	{
		audioSource.pitch = 1;
		audioSource.PlayOneShot (buttonTap_);
	}


	public void PlayMusic()
	{
		musicAudio.Play ();
	}

	public void PauseMusic()
	{
		// Stop rather than Pause, so PlayMusic starts the track over.
		musicAudio.Stop ();
	}

	/// <summary>
	/// Only the effect copies change; coin sound and music use their own sources and are not
	/// affected.
	/// </summary>
	public void SetAudio(bool _audio)
	{
		if(_audio)
		{
			swipe_ = swipe;
			weaponHit_ = weaponHit;
			playerDown_ = playerDown;
			rockSlide_ = rockSlide;
			stoneFall_ = stoneFall;
			buttonTap_ = buttonTap;
		}
		else
		{
			swipe_ = null;
			weaponHit_ = null;
			playerDown_ = null;
			rockSlide_ = null;
			stoneFall_ = null;
			buttonTap_ = null;
		}
	}
}
