/*
 * Drives a settings screen: sliders load saved volumes, preview buttons play a clip at a slider's
 * volume, the back button saves both volumes and goes to the main menu after the select sound, and
 * reset overwrites the high-score file.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class SettingsManager : MonoBehaviour {

	public AudioClip select;
	public AudioClip music;
	private bool LoadingInitiated;
	public Slider sfxSlider;
	public Slider musicSlider;

	// Use this for initialization
	void Start () {
		//Load Saved Info
		Camera.main.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume", 1);
		// Both sliders default to full volume, 1, when nothing has been saved.
		sfxSlider.value = PlayerPrefs.GetFloat ("SFXVolume", 1);
		musicSlider.value = PlayerPrefs.GetFloat ("MusicVolume", 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlaySFXAtSFXVolume() {
		Camera.main.GetComponent<AudioSource>().volume = sfxSlider.value;
		Camera.main.GetComponent<AudioSource> ().PlayOneShot (select);
	}

	public void PlayMusicAtMusicVolume() {
		Camera.main.GetComponent<AudioSource>().volume = musicSlider.value;
		Camera.main.GetComponent<AudioSource> ().PlayOneShot (music);
	}

	public void BackButton() {
		PlayerPrefs.SetFloat ("MusicVolume", musicSlider.value);
		PlayerPrefs.SetFloat ("SFXVolume", sfxSlider.value);

		// The flag stops repeated presses from starting more than one delayed load.
		if (!LoadingInitiated) {
			StartCoroutine (DelayedLoad ("MainMenu"));
			LoadingInitiated = true;
		}
	}

	public void ResetButton() {
		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = File.Create (Application.persistentDataPath + "/highscores.dat");
		HighScoresData data = new HighScoresData ();
	
		// A new int array is all zeros, so the saved table becomes ten empty scores.
		data.scores = new int[10];
		
		bf.Serialize (file, data);
		file.Close ();
	}

	IEnumerator DelayedLoad(string level) {
		Camera.main.GetComponent<AudioSource> ().PlayOneShot (select);
		
		yield return new WaitForSeconds (select.length);
		
		// The name "99" means quit rather than a scene to load.
		if (level != "99") {
			AutoFade.LoadLevel(level,0.5f,0.5f, Color.black);
		} else {
			Application.Quit();
		}
	}
}
