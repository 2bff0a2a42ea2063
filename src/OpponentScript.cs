/*
 * Drives the opponent's charge. Start sets its speed ramp from the CurrentDifficultyLevel
 * preference, and while active is true, Update raises its speed in steps and moves it left.
 * JoustTutorialManager turns it on and reads currentMoveSpeed when resolving the impact.
 */
using UnityEngine;

public class OpponentScript : MonoBehaviour {

	public float timer;
	public float currentMoveSpeed;
	public float moveSpeedIncrement;
	public float timeGapBetweenIncrements;
	public float previousTimeIncrement;
	
	public float maxMoveSpeed;
	
	public float opponentChanceToHitPercentage;
	
	public bool active;
	
	// Use this for initialization
	void Start () {
		currentMoveSpeed = 0f;
		timer = 0f;

		previousTimeIncrement = 0f;
		
		opponentChanceToHitPercentage = 10f;
		
		active = false;

		// An unset key reads as 0, which falls to the default case with the level-4 values.
		int tempCheckDifLevel = PlayerPrefs.GetInt("CurrentDifficultyLevel");
		
		PlayerPrefs.SetInt("CurrentDifficultyLevel", tempCheckDifLevel);
		
	
		switch(tempCheckDifLevel) {
			case 1: timeGapBetweenIncrements = 2f;
					moveSpeedIncrement = 0.5f;
					
					maxMoveSpeed = 5f;
					
					opponentChanceToHitPercentage = 50f;
				break;
			
			case 2: timeGapBetweenIncrements = 1f;
					moveSpeedIncrement = 0.5f;
					
					maxMoveSpeed = 8.5f;
					
					opponentChanceToHitPercentage = 60f;
				break;
			
			case 3: timeGapBetweenIncrements = .5f;
					moveSpeedIncrement = 0.5f;
					
					maxMoveSpeed = 10;
					
					opponentChanceToHitPercentage = 80f;
				break;
				
			case 4: timeGapBetweenIncrements = .5f;
					moveSpeedIncrement = 1f;
					
					maxMoveSpeed = 12;
					
					opponentChanceToHitPercentage = 99f;
				break;
				
			default: timeGapBetweenIncrements = .5f;
					moveSpeedIncrement = 1f;
					
					maxMoveSpeed = 12;
					
					opponentChanceToHitPercentage = 99f;
				break;
		}
		
		
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		if(active) {
			timer = timer + Time.deltaTime;
			// Every timeGapBetweenIncrements seconds the speed gains one increment. Level 1
			// reaches its 5 maximum after 10 steps, about 20 seconds. A speed pushed past the
			// maximum, for example by the tutorial's extra 0.5, is pulled back to the maximum at
			// the next step.
			if(timer > (previousTimeIncrement + timeGapBetweenIncrements)) {	
				if(currentMoveSpeed < maxMoveSpeed) {
					currentMoveSpeed = currentMoveSpeed + moveSpeedIncrement;
				} else {
					currentMoveSpeed = maxMoveSpeed;
				}
				
				previousTimeIncrement = timer;
			} else {
				
			}
			
			transform.position = new Vector3(transform.position.x - currentMoveSpeed * Time.deltaTime, transform.position.y, transform.position.z);
		}
	}
}
