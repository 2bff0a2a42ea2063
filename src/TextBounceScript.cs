/*
 * Pulses a UI element's scale between its starting size and that size times bounceScale, each half
 * taking bounceTime seconds; with the defaults it doubles over two seconds, then shrinks back over
 * two.
 */
using UnityEngine;

public class TextBounceScript : MonoBehaviour {

	RectTransform rt;	
	public float bounceTime = 2.0f;
	public float bounceScale = 2.0f;
	public float bounceTimer;
	public Vector3 originalScale;
	public Vector3 scaleFrom;
	public Vector3 scaleTo;
	bool growing;

	// Use this for initialization
	void Start () {
		rt = GetComponent<RectTransform> ();
		originalScale = rt.localScale;
		scaleFrom = rt.localScale;
		scaleTo = scaleFrom * bounceScale;
		growing = true;
	}
	
	// Update is called once per frame
	void Update () {
		bounceTimer += Time.deltaTime / bounceTime;
		rt.localScale = Vector3.Lerp (scaleFrom, scaleTo, bounceTimer);
		
		if (bounceTimer >= 1.0f) {
			if (growing) {
				scaleTo = originalScale; //switch to shrink
				// Vector3.Lerp clamps its factor to 1, so this equals the old target.
				scaleFrom = rt.localScale;
				growing = false;
			}
			else
			{
				scaleTo = originalScale * bounceScale; //switch to grow
				scaleFrom = rt.localScale;
				growing=true;
			}
			bounceTimer = 0.0f;
		}
	}
}
