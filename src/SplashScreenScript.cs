using UnityEngine;

public class SplashScreenScript : MonoBehaviour {

	public float holdTime;
	public float holdTimer;
	public bool transitioning;

	// Use this for initialization
	void Start () {
		holdTimer = 0.0f;
		transitioning = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!transitioning)
		{
			// Once transitioning is set, LoadLevel is never called again while the fade runs.
			if(holdTimer > holdTime)
			{
				transitioning = true;
				AutoFade.LoadLevel("MainMenu", 3.0f, 1.0f, Color.black);
			}
			holdTimer += Time.deltaTime;
		}
	}
}
