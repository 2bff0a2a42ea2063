using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the screen out to a colour, loads a level and fades back in. Its object is kept through
/// the load and removes itself once the fade in is done.
/// </summary>
public class AutoFade : MonoBehaviour {

	static AutoFade fading;

	public Color color;
	public float alpha;

	public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color) {
		// Calls made while a fade out runs are ignored, so the level loads once.
		if(fading != null) {
			return;
		}
		GameObject fadeObject = new GameObject("AutoFade");
		DontDestroyOnLoad(fadeObject);
		fading = fadeObject.AddComponent<AutoFade>();
		fading.color = color;
		fading.StartCoroutine(fading.Fade(level, fadeOutTime, fadeInTime));
	}

	IEnumerator Fade(string level, float fadeOutTime, float fadeInTime) {
		while(alpha < 1) {
			alpha = Mathf.Clamp01(alpha + Time.deltaTime / fadeOutTime);
			yield return null;
		}
		// The new level may start a fade of its own while this one fades in.
		fading = null;
		Application.LoadLevel(level);
		while(alpha > 0) {
			yield return null;
			alpha = Mathf.Clamp01(alpha - Time.deltaTime / fadeInTime);
		}
		Destroy(gameObject);
	}

	void OnGUI () {
		GUI.color = new Color(color.r, color.g, color.b, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
	}
}
