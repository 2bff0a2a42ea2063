using UnityEngine;

/// <summary>
/// Plays the looped track of the current speed band at the saved music volume. Asking again for
/// the band that plays leaves it playing.
/// </summary>
public class JoustMusicManager : MonoBehaviour {

	public AudioClip trot;
	public AudioClip gallop;
	public AudioClip sprint;
	public AudioClip fullspeed;
	public AudioClip tension;

	public string currentStatus;

	AudioSource music;

	void Start () {
		music = GetComponent<AudioSource>();
		music.loop = true;
	}

	public void SetMusicStatus(string status) {
		if(status == currentStatus) {
			return;
		}
		currentStatus = status;
		switch(status) {
			case "trot": music.clip = trot;
				break;
			case "gallop": music.clip = gallop;
				break;
			case "sprint": music.clip = sprint;
				break;
			case "fullspeed": music.clip = fullspeed;
				break;
			case "tension": music.clip = tension;
				break;
		}
		music.volume = PlayerPrefs.GetFloat("MusicVolume", 1);
		music.Play();
	}
}
