/*
 * Keeps one of five movement states for the player animation. setState sets exactly one flag and
 * clears the rest, and Update copies the flags into the Animator's bools each frame, so a state
 * change shows on the frame after the call. JoustTutorialManager also sets the Animator speed and
 * parameters directly through anim.
 */
using UnityEngine;

public class PlayerAnimationScript : MonoBehaviour {
	
	public bool isIdle;
	public bool isTrot;
	public bool isGallop;
	public bool isCharge;
	public bool isCheering;
	
	public Animator anim;
	// Use this for initialization
	void Start () {
		 // The Animator is fetched here, so callers that set anim.speed or parameters must run
		 // after Start.
		 anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isIdle) {
			anim.SetBool("isIdle", true);
			anim.SetBool("isTrot", false);
			anim.SetBool("isGallop", false);
			anim.SetBool("isCharge", false);
			anim.SetBool("isCheering", false);
		}
		
		if(isTrot) {
			anim.SetBool("isIdle", false);
			anim.SetBool("isTrot", true);
			anim.SetBool("isGallop", false);
			anim.SetBool("isCharge", false);
			anim.SetBool("isCheering", false);
		}
		
		if(isGallop) {
			anim.SetBool("isIdle", false);
			anim.SetBool("isTrot", false);
			anim.SetBool("isGallop", true);
			anim.SetBool("isCharge", false);
			anim.SetBool("isCheering", false);
		}
		
		
		
		if(isCharge) {
			anim.SetBool("isIdle", false);
			anim.SetBool("isTrot", false);
			anim.SetBool("isGallop", false);
			anim.SetBool("isCharge", true);
			anim.SetBool("isCheering", false);
		}

		if(isCheering) {
			anim.SetBool("isIdle", false);
			anim.SetBool("isTrot", false);
			anim.SetBool("isGallop", false);
			anim.SetBool("isCharge", false);
			anim.SetBool("isCheering", true);
		}

	}
	
	/// <summary>
	/// An unknown state name leaves all flags unchanged.
	/// </summary>
	public void setState(string state) {
		switch(state) {
		case "idle": isIdle = true;
						 isTrot = false;
						 isGallop = false;
						 isCharge = false;
						isCheering = false;
			break;
		case "trot": isIdle = false;
						 isTrot = true;
						 isGallop = false;
						 isCharge = false;
						isCheering = false;
			break;
		case "gallop": isIdle = false;
						 isTrot = false;
						 isGallop = true;
						 isCharge = false;
						isCheering = false;
			break;
		case "charge": isIdle = false;
						 isTrot = false;
						 isGallop = false;
						 isCharge = true;
						isCheering = false;
			break;
		case "cheer": isIdle = false;
				       isTrot = false;
				       isGallop = false;
				       isCharge = false;
			  		   isCheering = true;
	     break;
		}
	}
}
