using UnityEngine;

/// <summary>
/// Only holds a seconds value. Update does nothing yet.
/// </summary>
public class OffsetAnimationScript : MonoBehaviour {

	
	public float seconds;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
