using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flashes the image to flashColor and fades it back to its own colour over flashTime.
/// </summary>
public class FlashScript : MonoBehaviour {

	public Color flashColor = Color.white;
	public float flashTime = 0.3f;
	public float flashTimer;

	Image image;
	Color baseColor;

	void Start () {
		image = GetComponent<Image>();
		baseColor = image.color;
	}

	void Update () {
		if(flashTimer > 0) {
			flashTimer -= Time.deltaTime;
			image.color = Color.Lerp(baseColor, flashColor, flashTimer / flashTime);
		}
	}

	public void Flash() {
		flashTimer = flashTime;
		image.color = flashColor;
	}
}
