/*
 * Shows health as up to three shield images by setting each one's alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthManager : MonoBehaviour {

	public Image shield1;
	public Image shield2;
	public Image shield3;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Health n shows the first n shields and hides the rest with zero alpha. Values outside 0 to 3
	/// leave the shields as they were.
	/// </summary>
	public void SetHealth(int health) {
		switch(health) {
			case 0: shield1.color = new Color(255f, 255f, 255f, 0f);
				    shield2.color = new Color(255f, 255f, 255f, 0f);
				    shield3.color = new Color(255f, 255f, 255f, 0f); break;
			case 1: shield1.color = new Color(255f, 255f, 255f, 255f);
				    shield2.color = new Color(255f, 255f, 255f, 0f);
					shield3.color = new Color(255f, 255f, 255f, 0f); break;
			case 2: shield1.color = new Color(255f, 255f, 255f, 255f);
				    shield2.color = new Color(255f, 255f, 255f, 255f);
				    shield3.color = new Color(255f, 255f, 255f, 0f); break;
			case 3: shield1.color = new Color(255f, 255f, 255f, 255f);
				    shield2.color = new Color(255f, 255f, 255f, 255f);
				    shield3.color = new Color(255f, 255f, 255f, 255f); break;
		}
	}



}
