/*
 * Cycles a Text colour through a loop of colours, blending between them.
 */
using UnityEngine;
using UnityEngine.UI;
public class RainbowScript : MonoBehaviour {

	Text text;
	
	public float rainbowTime = 0.3f;
	
	public float rainbowTimer;

	Color colorFrom;
	Color colorTo;
	
	
	
	// Use this for initialization
	void Start () {
		text = GetComponent<Text>();
	
		text.color = Color.red;
		colorFrom = Color.red;
		colorTo = Color.green;
	}
	
	// Update is called once per frame
	void Update () {
		// The timer gains 1 / rainbowTime per second, so each blend lasts rainbowTime seconds (0.3
		// by default) before the colour reaches its target.
		rainbowTimer += Time.deltaTime / rainbowTime;
		text.color = Color.Lerp (colorFrom, colorTo, rainbowTimer);
		
		// Reaching a key colour starts the next leg: red to green at first, then green, cyan,
		// magenta, red, yellow, cyan and on around.
		if(text.color == Color.red) {
			colorFrom = Color.red;
			colorTo = Color.yellow;
			rainbowTimer = 0;
		}
		
		if(text.color == Color.yellow) {
			colorFrom = Color.yellow;
			colorTo = Color.cyan;
			rainbowTimer = 0;
		}
		
		if(text.color == Color.green) {
			colorFrom = Color.green;
			colorTo = Color.cyan;
			rainbowTimer = 0;
		}
		
		if(text.color == Color.cyan) {
			colorFrom = Color.cyan;
			colorTo = Color.magenta;
			rainbowTimer = 0;
		}
		if(text.color == Color.magenta) {
			colorFrom = Color.magenta;
			colorTo = Color.red;
			rainbowTimer = 0;
		}
		
	}
}
