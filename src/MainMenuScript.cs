/*
 * Main menu buttons: each plays the select sound, waits for the clip to finish, then loads a scene
 * or quits. Play first resets score, both healths and difficulty in PlayerPrefs for the Joust
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;


using GoogleMobileAds;
using GoogleMobileAds.Api;

public class MainMenuScript : MonoBehaviour {
	
	public AudioClip select;
	/// <summary>
	/// Once any button has started loading, further presses are ignored.
	/// </summary>
	bool LoadingInitiated;
	
	// Use this for initialization
	void Start () {
		
		Camera.main.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume", 1);

	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			EndApplication();
		}
	}
	
	public void PlayButton () {
		// The joust scenes read these keys in their Start methods.
		PlayerPrefs.SetInt("CurrentHighScore", 0);
		PlayerPrefs.SetInt("CurrentPlayerHealth", 2);
		PlayerPrefs.SetInt("CurrentOpponentHealth", 2);
		PlayerPrefs.SetInt("CurrentDifficultyLevel", (1));
		if(!LoadingInitiated) {
			StartCoroutine(DelayedLoad("Joust"));
			LoadingInitiated = true;
		}
		
		
	}
	
	public void TutorialButton () {
		if(!LoadingInitiated) {
			StartCoroutine(DelayedLoad("Tutorial"));
			LoadingInitiated = true;
		}
	}
	
	public void SettingsButton () {
		if(!LoadingInitiated) {
			StartCoroutine(DelayedLoad("Settings"));
			LoadingInitiated = true;
		}
	}
	
	public void EndApplication () {
		if(!LoadingInitiated) {
			// The integer overload treats 99 as the quit signal, so Escape ends the application
			// after the select sound.
			StartCoroutine(DelayedLoad(99));
			LoadingInitiated = true;
		}
	}
	
	
	private IEnumerator DelayedLoad(int level) {
		Camera.main.GetComponent<AudioSource>().PlayOneShot(select);
		// Waiting for the clip's length lets the select sound finish before the scene changes.
		yield return new WaitForSeconds(select.length);
		if(level != 99) {
			Application.LoadLevel(level);
		} else {
			Application.Quit();
		}
	}
	
	
	private IEnumerator DelayedLoad(string level) {
		Camera.main.GetComponent<AudioSource>().PlayOneShot(select);
		yield return new WaitForSeconds(select.length);
		if(level != "99") {
			AutoFade.LoadLevel(level, .5f, .5f, Color.black);
		} else {
			Application.Quit();
		}
	}


	private void RequestBanner() {

	}
}
