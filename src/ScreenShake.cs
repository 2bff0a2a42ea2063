using UnityEngine;

public class ScreenShake : MonoBehaviour {

	private Camera camera;
	private Vector3 cameraPos;
	private float shake;

	public float ShakeAmount = 0.25f;
	public float DecreaseFactor = 1.0f;

	void Awake () {
		camera = GetComponent<Camera>();
	}

	void Update () {
		if(shake > 0.0f) {
			camera.transform.localPosition = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0.0f) * (ShakeAmount * shake) + cameraPos;
			// Shake(0.5) with DecreaseFactor 1 dies away after half a second.
			shake -= Time.deltaTime * DecreaseFactor;
			if(shake <= 0.0f) {
				shake = 0.0f;
				camera.transform.localPosition = cameraPos;
			}
		}
	}

	public void Shake(float amount) {
		if(shake <= 0.0f) {
			// The rest position is taken only when idle, as ScreenZoom does.
			cameraPos = camera.transform.position;
		}
		shake = amount;
	}
}
