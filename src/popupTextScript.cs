/*
 * Moves a text upward at speed units per second while fading its alpha from 1 to 0 over dieTime
 * seconds, then destroys it; a dieTime of zero or less leaves it untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class popupTextScript : MonoBehaviour {

	public float timeAlive;
	public float dieTime;
	public float speed;
	private Text myText;
	// Use this for initialization
	void Start () {
		myText = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		if(dieTime > 0.0f)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y + speed * Time.deltaTime, transform.position.z);
			timeAlive += Time.deltaTime;
			if(timeAlive > dieTime)
			{
				Destroy(gameObject);
			}
			Color tempColor = myText.color;
			tempColor.a = 1.0f - timeAlive / dieTime;
			myText.color = tempColor;
		}
	}
}
