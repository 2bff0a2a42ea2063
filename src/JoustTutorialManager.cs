/*
 * Runs the joust tutorial. Each screen press raises tutorialState, and ButtonPress shows one piece
 * of the HUD per step until later steps start the slider, forward movement and the opponent.
 * Update reads tutorialState every frame to choose what animates, and otherwise falls through to
 * the full joust loop: the target area shrinks, the indicator bounces, and presses in ButtonPress
 * score points, build a combo and change horse speed. When the opponent image comes within
 * DisableJoustLength of the player image, Update resolves the hit from the two speeds and
 * closeToHitTimer, shows a popup, and fades back to the main menu.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

using UnityEngine.UI;

public class JoustTutorialManager : MonoBehaviour {

	/// <summary>
	/// Counts button presses. Values 1 to 11 are scripted tutorial steps; any other value runs
	/// normal gameplay in both Update and ButtonPress.
	/// </summary>
	public int tutorialState;

	public CanvasGroup opponentIndicatorCG;
	public CanvasGroup playerIndicatorCG;
	public CanvasGroup movementIndicatorCG;
	public CanvasGroup playerHealthCG;
	public CanvasGroup opponentHealthCG;

	public SpriteRenderer actualPlayerSR;

	public Text tutorialText;

	public Slider playerListIndicator;
	public Slider opponentListIndicator;
	public FlashScript sliderFlashScript;
	public float tempNumber;


	/// <summary>
	/// Base points for a GOOD press. GREAT gives twice this and PERFECT five times, and each is
	/// multiplied by currentCombo + 1.
	/// </summary>
	public int scoreIncrement = 50;
	
	
	public int score;
	public Text scoreText;
	public Text popupText;


	int screenHeight;
	int screenWidth;
	
	public Transform backgroundImage;
	public Transform opponentImage;
	public Transform playerImage;

	/// <summary>
	/// Added to currentHorseSpeed once for GOOD, twice for GREAT and four times for PERFECT; a BAD
	/// press subtracts it twice.
	/// </summary>
	public float HorseSpeedIncrement = 0.01f;
	/// <summary>
	/// World-x gap between the opponent and player images below which Update treats the joust as
	/// having reached impact.
	/// </summary>
	public float DisableJoustLength;

	public Button gameplayButton;
	/// <summary>
	/// Stays true until tutorial step 9 starts movement. While it is true, Update skips both the
	/// impact check and the target logic.
	/// </summary>
	public bool idleStartPhase;
	
	public PlayerAnimationScript playerAnim;
	public GameObject playerSparks;
	public GameObject opponentSparks;

	public GameObject playerLanceShatter;

	public AudioClip opponentHitSFX;
	public AudioClip playerHitSFX;

	ScreenShake shaker;
	ScreenZoom zoomer;

	public int currentCombo;
	public int maxCombo;
	
	public float currentHorseSpeed;
	
	/// <summary>
	/// Set when the impact is resolved. After that, Update only slows the horse and leaves for the
	/// main menu.
	/// </summary>
	public bool atImpact;

	public int badPressCount;
	public int goodPressCount;
	public int greatPressCount;
	public int perfectPressCount;

	public string currentState;
	
	public int playerHealth;
	public int opponentHealth;

	public PlayerHealthManager playerHealthManager;
	public PlayerHealthManager opponentHealthManager;

	public JoustMusicManager musicManager;
	
	AudioSource audio;
	public AudioClip goodClip;

	public float maxPitch;
	public float goodPitch = 1f;
	
	public AudioClip missedAudio;
	public AudioClip badClip;

	
	public RectTransform targetArea;
	public float currentTargetChange;
	
	public float maxTargetChange;
	public float targetChangeSpeed;
	
	public float minTargetWidth;
	
	public float targetXMin;
	public float targetXMax;
	public float targetCenter;
	
	public bool inArea;
	
	public float distanceFromCenter;

	public float mintargetStartPosition;
	public float maxtargetStartPosition;

	public float mintargetStartWidth;
	public float maxtargetStartWidth;
	
	public Slider indicatorSlider;
	public int sliderDirection;
	public float sliderSpeed;
	
	public RectTransform indicatorRect;
	public float indicatorXPos;
	public float indicatorYPos;
	public float indicatorZPos;
	
	/// <summary>
	/// Set to 1.5 seconds by each in-area press and lowered every gameplay frame. An impact counts
	/// as a landed hit only while it is still above zero.
	/// </summary>
	public float closeToHitTimer;
	
	public bool hittingOpponent;
	public bool gettingHit;

	public bool playerDehorsed;
	public bool opponentDehorsed;
	
	public OpponentScript opponent;
	public EndScoreScript endScript;

	public AdManagerClass adManager;

	// Use this for initialization
	void Start () {


		// All HUD groups start hidden; ButtonPress reveals them one step at a time.
		opponentIndicatorCG.alpha = 0f;
		playerIndicatorCG.alpha = 0f;
		movementIndicatorCG.alpha = 0f;
		playerHealthCG.alpha = 0f;
		opponentHealthCG.alpha = 0f;


		actualPlayerSR.enabled = false;

		tutorialText.text = "Welcome to Joust Legend! \n\n This is the Tutorial \n\n Press anywhere to begin";

		screenHeight = Screen.height;
		screenWidth = Screen.width;

		audio = GetComponent<AudioSource>();
		audio.volume = PlayerPrefs.GetFloat("SFXVolume", 1);
		
		sliderDirection = 1;
		indicatorSlider.value = 0;
		sliderSpeed = 50f;
		
		// These keys are written by the main menu's play button (score 0, both healths 2); this
		// scene only reads them.
		score = PlayerPrefs.GetInt("CurrentHighScore");
		playerHealth = PlayerPrefs.GetInt("CurrentPlayerHealth");
		opponentHealth = PlayerPrefs.GetInt("CurrentOpponentHealth");
		
		scoreText.text = "SCORE: " + score;
		
		
		
		currentCombo = 0;
		
		currentHorseSpeed = 0f;
		
		targetChangeSpeed = 50f;
		
		minTargetWidth = 50f;
		currentTargetChange = indicatorRect.rect.width;
		// For example, a screen width of 1200 gives -800.
		maxTargetChange = -1 * (screenWidth / 1.5f);

		idleStartPhase = true;
		
		atImpact = false;
		
		shaker = (ScreenShake)Camera.main.GetComponent("ScreenShake");
		zoomer = (ScreenZoom)Camera.main.GetComponent("ScreenZoom");
		
		updateHealthIndicator();
		
		updateLevelIndicator();
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("MainMenu");
		}


		switch (tutorialState) {
			// Step 1 returns before any movement, so the newly shown player sprite sits on a still
			// scene.
			case 1: return;

			// Steps 6 to 8 only bounce the indicator. There is no scrolling and no target
			// shrinking yet.
			case 6: HandleSlider();
			break;

			case 7: HandleSlider();
			break;

			case 8: HandleSlider();
			break;

			// Steps 9 and 10 scroll the scene at the horse speed but run no target or impact
			// logic.
			case 9: HandleImageMovement();
			break;

			case 10: HandleImageMovement();
			break;

			default:
				// After impact, the button is hidden and the horse slows. Above 0.2 the speed
				// loses 80% of itself per second, so at 60 fps a speed of 1 drops to about 0.987
				// in one frame; at 0.2 or below it snaps to 0.
				if(atImpact) {
					gameplayButton.GetComponentInChildren<Text>().enabled = false;
					gameplayButton.GetComponent<Image>().enabled = false;
					if(currentHorseSpeed > 0.2) {
						currentHorseSpeed = currentHorseSpeed - (currentHorseSpeed * 0.8f) * Time.deltaTime;
					}
					else {
						currentHorseSpeed = 0;
					}
					AutoFade.LoadLevel("MainMenu", 2, 1, Color.black);
				} else {
					if(!idleStartPhase) {
						// The player image is never moved in this file, so the gap shrinks only
						// through the opponent's own motion and the scrolling in
						// HandleImageMovement.
						if(opponentImage.position.x - playerImage.position.x < DisableJoustLength) {
							gameplayButton.interactable = false;
							atImpact = true;
							float tempCheckOpponentMoveSpeed = opponentImage.GetComponent<OpponentScript>().currentMoveSpeed;
							// Equal speeds give neither a hit nor a landing. For example, player 3
							// and opponent 2.5 with closeToHitTimer 0.4 gives LANDED and no player
							// hit; player 2 and opponent 2.5 gives MISSED plus a player hit.
							gettingHit = tempCheckOpponentMoveSpeed > currentHorseSpeed;
							hittingOpponent = closeToHitTimer > 0 && currentHorseSpeed > tempCheckOpponentMoveSpeed;
							
							if(currentHorseSpeed > tempCheckOpponentMoveSpeed && hittingOpponent) {
								shaker.Shake(.5f);
							}
							
							if(currentHorseSpeed < tempCheckOpponentMoveSpeed && gettingHit) {
								shaker.Shake(.5f);
							} else {
								
								
							}
							
							
							Text popupTextClone = Instantiate(popupText) as Text;
							if(hittingOpponent) {
								popupTextClone.text = "LANDED!";
								opponentHitFX();
								playerAnim.setState("cheer");
								zoomer.Zoom(.5f);
							} else {
								popupTextClone.text = "MISSED!";
								audio.PlayOneShot(missedAudio);
							}
							
							
							
							
							if(gettingHit) {
								playerHitFX();
							} else {
								
							}
							
							
							popupTextClone.color = Color.white;
							
							popupTextClone.transform.SetParent(popupText.transform.parent, false);
							popupTextClone.GetComponent<popupTextScript>().dieTime = 1.2f;
							popupTextClone.GetComponent<popupTextScript>().speed = 10f;
							
							
							// The impact popup is moved 200 units below where it was cloned and
							// drawn at triple size.
							popupTextClone.transform.position = new Vector3(popupTextClone.transform.position.x, popupTextClone.transform.position.y - 200f, popupTextClone.transform.position.z);
							popupTextClone.rectTransform.localScale = new Vector3(3, 3, 1);
							
						} else {
							Vector3 indicatorPoint = indicatorRect.transform.position;
							Rect goodFillArea = targetArea.rect;
							Vector3 rectPoint = targetArea.transform.position;
							// Only the horizontal distance counts; ButtonPress uses it to grade
							// PERFECT (<5), GREAT (<15) or GOOD.
							distanceFromCenter = Mathf.Abs(indicatorPoint.x - rectPoint.x);
							
							inArea = isIndicatorInArea(goodFillArea, indicatorPoint, rectPoint);
							// The target shrinks by targetChangeSpeed per second (50 units with
							// the Start value) until its width is at or below minTargetWidth.
							if(targetArea.rect.width>minTargetWidth) {
								
								float tempChange = targetChangeSpeed * Time.deltaTime;
								targetArea.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,targetArea.rect.width-tempChange);
							} else {
								
							}
							
							
							
							HandleSlider();
						}
	
					}
				}
				// Runs in every default step, including before movement starts, when a speed of 0
				// leaves the images in place.
				HandleImageMovement();

				closeToHitTimer -= Time.deltaTime;
			break;
		}

	}
	
	
	/// <summary>
	/// The scene moves left by the player's speed instead of the player moving right. The opponent
	/// is shifted by the same amount, on top of its own movement.
	/// </summary>
	void HandleImageMovement() {
		backgroundImage.position = new Vector3(backgroundImage.position.x - (currentHorseSpeed) * Time.deltaTime, backgroundImage.position.y, backgroundImage.position.z);
		opponentImage.position = new Vector3(opponentImage.position.x - (currentHorseSpeed) * Time.deltaTime, opponentImage.position.y, opponentImage.position.z);
		
		SetPositionIndicator();
	}
	
	/// <summary>
	/// Moves the slider value by sliderSpeed per second in sliderDirection, and reverses direction
	/// when the next step would pass either end.
	/// </summary>
	void HandleSlider() {
		
		float change = Time.deltaTime * (sliderDirection * sliderSpeed);
		
		if(indicatorSlider.value + change  > indicatorSlider.maxValue) {
			indicatorSlider.value = indicatorSlider.maxValue - (indicatorSlider.maxValue - (indicatorSlider.value + change));
			sliderDirection *= -1;
		} else if (indicatorSlider.value + change  < indicatorSlider.minValue) {
			indicatorSlider.value = indicatorSlider.minValue - (indicatorSlider.minValue - (indicatorSlider.value + change));
			sliderDirection *= -1;
		} else {
			indicatorSlider.value += change;
		}
	}
	
	public void SetPositionIndicator() {
		// The player bar runs from the background offset; for example, a background x of -75 gives
		// 50.
		playerListIndicator.value = (backgroundImage.transform.position.x/150) * (-100);
		// Both images shift by the same scroll amount, so this value changes only through the
		// opponent's own movement in OpponentScript.
		opponentListIndicator.value = ((opponentImage.transform.position.x - backgroundImage.transform.position.x) / 150) * 100;
	}

	/// <summary>
	/// Each press advances the tutorial one step. The step text and the part of the HUD it reveals
	/// are set here, and from step 12 on a press is graded as a gameplay hit.
	/// </summary>
	public void ButtonPress() {
		tutorialState++;
		switch(tutorialState) {
			case 1: tutorialText.text = "This is you \n\n The most heroic knight of the realm";
					actualPlayerSR.enabled = true;
				break;
			case 2: tutorialText.text = "This bar here shows your current position in the lists";
					playerIndicatorCG.alpha = 1;
				break;

			case 3: tutorialText.text = "This indicator shows your current opponent's position";
					opponentIndicatorCG.alpha = 1;
				break;

			case 4: tutorialText.text = "These shields show your health and your opponent's health respectively";
					opponentHealthCG.alpha = 1;
					playerHealthCG.alpha = 1;
				break;

			case 5: tutorialText.text = "This bar is how you manage your aim and timing";
					movementIndicatorCG.alpha = 1;
				break;

			case 6: 
					tutorialText.text = "The indicator will move back and forth as follows";
				break;

			// Steps 7 and 8 re-roll the indicator value and the target placement, so each step
			// shows a fresh target.
			case 7: resetIndicatorRandom();
					randomizeGoodFill();
					tutorialText.text = "The green area is the target area \n\n Tap the screen when the indicator is in the target area.";

				break;
			case 8: resetIndicatorRandom();
					randomizeGoodFill();
					tutorialText.text = "The closer to the center of the target area \n\n The better your score, and the faster you will go";
				break;

			// Movement starts here, which also ends idleStartPhase, so the Update default branch
			// later runs its full logic.
			case 9: idleStartPhase = false;
					currentHorseSpeed = 0.5f;
					playerAnim.setState("gallop");
					playerAnim.anim.SetFloat("currentHorseSpeed", currentHorseSpeed);
					playerAnim.anim.speed = 1f;

					tutorialText.text = "As you move forward, your indicator will move forward too";

				break;

			// The extra 0.5 is added on top of the ramp that OpponentScript applies while it is
			// active.
			case 10: opponent.active = true;
					 opponent.currentMoveSpeed += 0.5f;

					tutorialText.text = "In order to hit your opponent, you must land a successful press within 1 second of intersecting your opponent \n\n So keep an eye on the indicators";
				break;

			case 11: tutorialText.text = "Lets try it out";
				break;




			// Each press makes two popups: one with the points and one with the grade.
			default: if(!idleStartPhase) {
						Text popupTextClone = Instantiate(popupText) as Text;
						Text pressTextClone = Instantiate(popupText) as Text;
						if(inArea){
							// Opens the 1.5 second window in which an impact counts as landing a
							// hit, then gives a new target for the next press.
							closeToHitTimer = 1.5f;
							
							resetIndicatorRandom();
							randomizeGoodFill();
							
							
							
							audio.pitch = goodPitch;
							audio.PlayOneShot(goodClip);
							// Pitch climbs 0.05 for each consecutive good press while it is below
							// maxPitch; a bad press resets it to 1.
							if(goodPitch < maxPitch) {
								goodPitch += .05f;
							}
							
							int pressScore;
							// For example, with scoreIncrement 50, combo 2 and distance 10, the
							// press is GREAT for 50 × 2 × 3 = 300 points, and speed rises by twice
							// HorseSpeedIncrement.
							if(distanceFromCenter < 5) {
								pressScore = scoreIncrement * 5 * (currentCombo+1);
								score += pressScore;
								popupTextClone.text = pressScore.ToString();
								pressTextClone.text = "!PERFECT!";
								pressTextClone.color = Color.white;
								perfectPressCount++;
								currentHorseSpeed += HorseSpeedIncrement * 4;
							} else if (distanceFromCenter < 15) {
								pressScore = scoreIncrement * 2 * (currentCombo+1);
								score += pressScore;
								popupTextClone.text = pressScore.ToString();
								pressTextClone.text = "GREAT";
								pressTextClone.color = Color.cyan;
								greatPressCount++;
								currentHorseSpeed += HorseSpeedIncrement * 2;
							} else {
								pressScore = scoreIncrement * (currentCombo+1);
								score += pressScore;
								popupTextClone.text = pressScore.ToString();
								pressTextClone.text = "GOOD";
								pressTextClone.color = Color.yellow;
								goodPressCount++;
								currentHorseSpeed += HorseSpeedIncrement;
							}
							
							sliderFlashScript.Flash();
							zoomer.Zoom(.5f);
							
							
							
							
							
							scoreText.text = "SCORE: " + score;
							
							currentCombo++;
							if(currentCombo > maxCombo) {
								maxCombo = currentCombo;
							}
							
						} else {
							
							// A press outside the area costs speed (never below 0), the combo and
							// 50 points.
							currentHorseSpeed -= HorseSpeedIncrement * 2;
							if(currentHorseSpeed < 0) {
								currentHorseSpeed = 0;
							}
							
							currentCombo = 0;
							goodPitch = 1;
							
							audio.pitch = goodPitch;
							audio.PlayOneShot(badClip);
							
							score += -50;
							popupTextClone.text = (-50).ToString();
							pressTextClone.text = "BAD";
							pressTextClone.color = Color.red;
							
							scoreText.text = "SCORE: " + score;
							
							badPressCount++;
							
							shaker.Shake(.5f);
						}
						popupTextClone.transform.SetParent(popupText.transform.parent, false);
						popupTextClone.GetComponent<popupTextScript>().dieTime = 1.5f;
						popupTextClone.GetComponent<popupTextScript>().speed = 30f;
						
						
						// The y value is an integer between a quarter and three quarters of the
						// screen height; for a height of 1000 that is 250 to 749.
						popupTextClone.transform.position = new Vector3(indicatorRect.transform.position.x, Random.Range(screenHeight/2 - (screenHeight/4), screenHeight/2 + (screenHeight/4)), popupTextClone.transform.position.z);
						popupTextClone.transform.localScale = new Vector3(1.1f, 1.1f, 1);
						
						
						pressTextClone.transform.SetParent(popupText.transform.parent, false);
						pressTextClone.GetComponent<popupTextScript>().dieTime = 1.2f;
						pressTextClone.GetComponent<popupTextScript>().speed = 10f;
						pressTextClone.transform.position = new Vector3(pressTextClone.transform.position.x, screenHeight/2, pressTextClone.transform.position.z);
						pressTextClone.transform.localScale = new Vector3(1.5f, 1.5f, 1);
					} else {
						idleStartPhase = false;
						opponentImage.GetComponent<OpponentScript>().active = true;
					}
					
					
					
					// Speed bands are checked in order. For example, a speed of 2.5 falls in the
					// gallop band with animation speed 1 + (2.5 - 3) = 0.5. At speeds above 3,
					// motion blur grows with speed.
					if(currentHorseSpeed <= 0) {
						playerAnim.setState("idle");
						playerAnim.anim.speed = 1f;
						
					} else if(currentHorseSpeed <= 2) {
						playerAnim.setState("trot");
						playerAnim.anim.speed = currentHorseSpeed;
						
						musicManager.SetMusicStatus("trot");
					} else if(currentHorseSpeed <= 3) {
						playerAnim.setState("gallop");
						playerAnim.anim.speed = 1 + (currentHorseSpeed - 3);
						
						musicManager.SetMusicStatus("gallop");
					} else if(currentHorseSpeed <= 5) {
						playerAnim.setState("charge");
						playerAnim.anim.speed = 1f;
						Camera.main.GetComponent<MotionBlur>().blurAmount = currentHorseSpeed/50;
						
						musicManager.SetMusicStatus("sprint");
					} else if(currentHorseSpeed <= 6) {
						musicManager.SetMusicStatus("fullspeed");
						
						Camera.main.GetComponent<MotionBlur>().blurAmount = currentHorseSpeed/20;
					} else if(currentHorseSpeed > 6) {
						musicManager.SetMusicStatus("tension");
						Camera.main.GetComponent<MotionBlur>().blurAmount = currentHorseSpeed/10;
					}
					
					playerAnim.anim.SetFloat("currentHorseSpeed", currentHorseSpeed);




				break;
		}
	}


	


	/// <summary>
	/// Also stores the bounds it computes in public fields so they can be inspected.
	/// </summary>
	public bool isIndicatorInArea(Rect GoodFillArea, Vector3 indicatorPoint, Vector3 rectPoint) {
		
		indicatorXPos = indicatorPoint.x;
		indicatorYPos = indicatorPoint.y;
		indicatorZPos = indicatorPoint.z;
		
		float rectCenter = rectPoint.x;
		targetCenter = rectCenter;
		
		// The rect's xMin and xMax are offsets from its pivot. For example, a center of 400 with
		// xMin -60 and xMax 60 accepts 340 < x < 460; a point exactly on an edge is outside.
		float rectXMin = (rectCenter + GoodFillArea.xMin);
		targetXMin = rectXMin;
		float rectXMax = (rectCenter + GoodFillArea.xMax);
		targetXMax = rectXMax;
		
		return indicatorXPos < rectXMax && indicatorXPos > rectXMin;
	}
	
	public void resetIndicatorRandom() {
		indicatorSlider.value = Random.Range(indicatorSlider.minValue, indicatorSlider.maxValue);
	}
	
	public void randomizeGoodFill() {
		mintargetStartPosition = -150f;
		maxtargetStartPosition = 150f;
		
		
		// Center x is a random local position in [-150, 150].
		targetArea.transform.localPosition = new Vector3(Random.Range(mintargetStartPosition, maxtargetStartPosition), targetArea.transform.localPosition.y);
		
		Vector3 localPos = targetArea.localPosition;
		localPos.Set(Random.Range(mintargetStartPosition, maxtargetStartPosition), targetArea.position.y, 1);
		
		float minPos = Mathf.Abs(targetArea.localPosition.x);
		float minStart = minTargetWidth;
		// The width is capped so the target stays within 360 units around the center. For example,
		// x = 100 allows widths from 50 to 160, and x = ±150 allows 50 to 60.
		float maxStart = 360 - (minPos*2);
		
		targetArea.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Random.Range(minStart, maxStart));
	}


	public void playerHitFX() {
		playerSparks.GetComponent<BangFX>().Trigger();
		audio.PlayOneShot(playerHitSFX);
	}


	public void opponentHitFX() {
		opponentSparks.GetComponent<BangFX>().Trigger();
		playerLanceShatter.GetComponent<BangFX>().Trigger();

		audio.PlayOneShot(opponentHitSFX);
	}

	/// <summary>
	/// Pushes the healths read in Start to both shield displays.
	/// </summary>
	public void updateHealthIndicator() {
		playerHealthManager.SetHealth(playerHealth);
		opponentHealthManager.SetHealth(opponentHealth);
	}



	public void updateLevelIndicator() {
		
	}

	public void resetJoust() {


	}
}
