/*
 * These tests drive whole scenes through the start's commands and check what they leave in
 * PlayerPrefs, in scene objects and in the printed log. Each test starts the scenes it needs,
 * waits or clicks, and then reads the results back. Scores, healths and difficulty pass between
 * scenes only through PlayerPrefs, so a test sets those keys before it starts the scene that reads
 * them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests : GameTest {

	[Fact]
	public void SplashHoldsThenFadesToTheMainMenuOnce() {
		Program.Start("Splash");
		// The splash is still showing at 3.4 seconds. By 4.4 seconds it has moved to the menu, and
		// the level load is logged exactly once.
		string printed = Run("wait 3.4");
		Assert.Equal("Splash", Application.loadedLevelName);
		printed += Run("wait 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, Count(printed, "Application.LoadLevel: MainMenu"));
	}

	[Fact]
	public void PlayStartsAFreshRunAndIgnoresOtherButtons() {
		PlayerPrefs.SetInt("CurrentHighScore", 900);
		Program.Start("MainMenu");
		// SettingsButton is clicked after PlayButton, and the test expects no "Settings" text in
		// the log. So once Play is chosen, the menu takes no further button presses.
		string printed = Run("wait 0.1", "click PlayButton", "click SettingsButton", "wait 1.5");
		// Play clears the run's score to 0, even though 900 was saved before, and sets both
		// healths to 2 and the difficulty to 1.
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentHighScore"));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentPlayerHealth"));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentOpponentHealth"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentDifficultyLevel"));
		Assert.Equal(1, Count(printed, "PlayOneShot: select (volume 1, pitch 1)"));
		Assert.Equal("Joust", Application.loadedLevelName);
		Assert.DoesNotContain("Settings", printed);

		Program.Start("MainMenu");
		// A fresh menu is started so that Escape is the only input, and it sets Engine.quit.
		Run("wait 0.1", "key Escape", "wait 1");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SettingsSaveTheVolumesAndResetTheHighScores() {
		PlayerPrefs.SetFloat("SFXVolume", 0.25f);
		PlayerPrefs.SetFloat("MusicVolume", 0.75f);
		PlayerPrefs.SetInt("CurrentHighScore", 300);
		// The HighScore scene is visited once, so that the later reset has a saved list to clear.
		Program.Start("HighScore");
		Run("wait 0.1");

		Program.Start("Settings");
		Run("wait 0.1");
		SettingsManager settings = Find<SettingsManager>();
		Assert.Equal(0.25f, settings.sfxSlider.value);
		Assert.Equal(0.75f, settings.musicSlider.value);
		// ResetButton zeroes the saved top ten, which the second visit below checks: only the new
		// run's 7 appears, followed by nine zeros.
		Run("slider musicSlider 0.5", "click ResetButton", "click BackButton", "wait 1.5");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal("MainMenu", Application.loadedLevelName);

		PlayerPrefs.SetInt("CurrentHighScore", 7);
		Program.Start("HighScore");
		Run("wait 0.1");
		Assert.Equal(new[] { "7", "0", "0", "0", "0", "0", "0", "0", "0", "0" }, Find<HighScoreScreenScript>().highScoreTexts.Select(t => t.text));
	}

	[Fact]
	public void HighScoresMergeTheRunIntoTheSavedTopTen() {
		// Twelve runs pass through the screen, and each one is merged into the saved list. Only
		// the ten largest survive, so 100 and 200 drop out, and 550 lands at index 6.
		foreach(int score in new[] { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 550 }) {
			PlayerPrefs.SetInt("CurrentHighScore", score);
			Program.Start("HighScore");
			Run("wait 0.05");
		}
		Text[] texts = Find<HighScoreScreenScript>().highScoreTexts;
		Assert.Equal(new[] { "1100", "1000", "900", "800", "700", "600", "550", "500", "400", "300" }, texts.Select(t => t.text));
		// Only the entry for the latest run (550 at index 6) carries a RainbowScript, which marks
		// it among the saved scores.
		Assert.Equal(new[] { 6 }, Enumerable.Range(0, 10).Where(i => texts[i].GetComponent<RainbowScript>() != null));

		Program.Start("HighScore");
		// The first Back click shows the interstitial and keeps the screen: three seconds later,
		// the list is still shown with 550 at index 6. The second click goes to the menu.
		Assert.Equal("Interstitial ad shown: highscore-interstitial\n", Run("click BackToMainMenu", "wait 3"));
		Assert.Equal("550", Find<HighScoreScreenScript>().highScoreTexts[6].text);
		Run("click BackToMainMenu", "wait 2.5");
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Program.Start("HighScore");
		Find<AdManagerClass>().adUnitId = "";
		// With the ad unit id cleared, the first Back click prints only the level load, with no
		// ad.
		Assert.Equal("Application.LoadLevel: MainMenu\n", Run("wait 0.1", "click BackToMainMenu", "wait 2.5"));
	}

	[Fact]
	public void TutorialStepsSetTheirTextAndRevealTheirElement() {
		// State 0 is the first screen, before any step; each later click reveals one element and
		// changes the text.
		JoustTutorialManager tutorial = TutorialAt(0);
		Assert.False(tutorial.actualPlayerSR.enabled);
		Run("click ButtonPress");
		Assert.True(tutorial.actualPlayerSR.enabled);
		Assert.StartsWith("This is you", tutorial.tutorialText.text);
		Run("click ButtonPress");
		Assert.Equal(1, tutorial.playerIndicatorCG.alpha);
		Assert.StartsWith("This bar here shows your current position", tutorial.tutorialText.text);
		Run("click ButtonPress");
		Assert.Equal(1, tutorial.opponentIndicatorCG.alpha);
		Assert.StartsWith("This indicator shows", tutorial.tutorialText.text);
		Assert.Equal(0, tutorial.playerHealthCG.alpha);
		Run("click ButtonPress");
		Assert.Equal(1, tutorial.playerHealthCG.alpha);
		Assert.Equal(1, tutorial.opponentHealthCG.alpha);
		Assert.StartsWith("These shields", tutorial.tutorialText.text);
		Assert.Equal(0, tutorial.movementIndicatorCG.alpha);
		Run("click ButtonPress");
		Assert.Equal(1, tutorial.movementIndicatorCG.alpha);
		Assert.StartsWith("This bar is how you manage", tutorial.tutorialText.text);
	}

	[Fact]
	public void PressesScoreByDistanceTimesTheCombo() {
		JoustTutorialManager tutorial = TutorialAt(11);
		// Aiming with offset 0 puts the marker on the target's centre, the best distance. The
		// first press scores 250 at combo 1, and the second adds 500 at combo 2, giving 750. A
		// press at the far end is BAD: it takes 50 off, to 700, and resets the combo to 0.
		Aim(tutorial, 0);
		Run("click ButtonPress");
		Assert.Equal("SCORE: 250", tutorial.scoreText.text);
		Image target = tutorial.targetArea.GetComponent<Image>();
		// The target is white just after a press and turns green again within 0.4 seconds.
		Assert.Equal(Color.white, target.color);
		Run("wait 0.4");
		Assert.Equal(Color.green, target.color);
		Aim(tutorial, 0);
		Run("click ButtonPress");
		Assert.Equal("SCORE: 750", tutorial.scoreText.text);
		Assert.Equal(2, tutorial.currentCombo);
		AimOff(tutorial);
		string printed = Run("click ButtonPress", "show");
		Assert.Equal("SCORE: 700", tutorial.scoreText.text);
		Assert.Equal(0, tutorial.currentCombo);
		Assert.Contains("\"BAD\" RGBA(1, 0, 0, 1)", printed);
	}

	[Fact]
	public void TheImpactLandsOnlyAfterAGoodPressWhileFaster() {
		PlayerPrefs.SetInt("CurrentDifficultyLevel", 1);
		JoustTutorialManager tutorial = TutorialAt(11);
		string printed = "";
		// Good presses repeat every 0.3 seconds, at most 40 times, until atImpact turns true.
		// Landing then shatters the lance and loads the menu once.
		for(int i = 0; i < 40 && !tutorial.atImpact; i++) {
			Aim(tutorial, 0);
			printed += Run("click ButtonPress", "wait 0.3");
		}
		printed += Run("show", "wait 4");
		Assert.Contains("\"LANDED!\"", printed);
		Assert.Contains("ParticleSystem.Play: PlayerLanceShatter", printed);
		Assert.Equal(1, Count(printed, "Application.LoadLevel: MainMenu"));
		Assert.Equal("MainMenu", Application.loadedLevelName);

		PlayerPrefs.SetInt("CurrentDifficultyLevel", 4);
		TutorialAt(11);
		// At level 4, with no presses at all, the rider misses. The player's sparks play, and the
		// opponent's never do.
		printed = Run("wait 20");
		Assert.Contains("PlayOneShot: missed (volume 1, pitch 1)", printed);
		Assert.Contains("ParticleSystem.Play: PlayerSparks", printed);
		Assert.DoesNotContain("OpponentSparks", printed);
	}

	[Fact]
	public void TheOpponentSpeedsUpByItsLevelsStepAndInterval() {
		PlayerPrefs.SetInt("CurrentDifficultyLevel", 2);
		OpponentScript opponent = TutorialAt(10).opponent;
		// At level 2 the opponent starts at 0.5 and reaches 1 by 1.1 seconds. It is still 1 at 1.9
		// seconds, so the step is not taken every frame, and it has reached 8.5 after another 20
		// seconds.
		Assert.Equal(0.5f, opponent.currentMoveSpeed);
		Run("wait 1.1");
		Assert.Equal(1f, opponent.currentMoveSpeed);
		Run("wait 0.8");
		Assert.Equal(1f, opponent.currentMoveSpeed);
		Run("wait 20");
		Assert.Equal(8.5f, opponent.currentMoveSpeed);
	}

	[Fact]
	public void ARiderStateSetsItsOneAnimatorBool() {
		Animator animator = TutorialAt(9).playerAnim.anim;
		Run("wait 0.02");
		string[] states = { "isIdle", "isTrot", "isGallop", "isCharge", "isCheering" };
		// Exactly one of the five state bools is true, here isGallop at tutorial state 9.
		Assert.Equal(new[] { "isGallop" }, states.Where(animator.GetBool));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void HealthShowsThatManyShields(int health) {
		PlayerPrefs.SetInt("CurrentPlayerHealth", health);
		PlayerHealthManager shields = TutorialAt(0).playerHealthManager;
		// A shield counts as shown when its alpha is above zero. So health 0 through 3 shows that
		// many shields.
		Assert.Equal(health, new[] { shields.shield1, shields.shield2, shields.shield3 }.Count(s => s.color.a > 0));
	}

	[Fact]
	public void TextEffectsRiseFadeChangeColourAndBounce() {
		Text popup = Object.Instantiate(TutorialAt(0).popupText);
		// With dieTime 1 and speed 10, the popup has risen 10 × 0.5 = 5 units at half its life and
		// is half faded. It has been destroyed by 1.1 seconds; Unity's == compares destroyed
		// objects as equal to null.
		popup.GetComponent<popupTextScript>().dieTime = 1;
		popup.GetComponent<popupTextScript>().speed = 10;
		float startY = popup.transform.position.y;
		Run("wait 0.5");
		Assert.InRange(popup.transform.position.y - startY, 4.9f, 5.1f);
		Assert.InRange(popup.color.a, 0.49f, 0.51f);
		Run("wait 0.6");
		Assert.True(popup == null);

		PlayerPrefs.SetInt("CurrentHighScore", 5);
		Program.Start("HighScore");
		Run("wait 0.35");
		// At 0.35 seconds, the first score's colour has red 0, green 1 and blue between 0.1 and
		// 0.3.
		Color color = Find<HighScoreScreenScript>().highScoreTexts[0].color;
		Assert.Equal(0, color.r);
		Assert.Equal(1, color.g);
		Assert.InRange(color.b, 0.1f, 0.3f);

		Program.Start("MainMenu");
		Run("wait 5");
		Assert.InRange(Find<TextBounceScript>().transform.localScale.x, 1.45f, 1.55f);
	}

	[Fact]
	public void ZoomAndShakeLeaveTheCameraAtRest() {
		TutorialAt(0);
		Vector3 rest = Camera.main.transform.position;
		Find<ScreenZoom>().Zoom(0.5f);
		Run("wait 0.2");
		Assert.NotEqual(rest, Camera.main.transform.position);
		// Zoom moves the camera forward by at most 0.125 on z, and both zoom and shake return it
		// exactly to rest within 0.6 seconds.
		Assert.InRange(Camera.main.transform.position.z - rest.z, 0, 0.125f);
		Run("wait 0.4");
		Assert.Equal(rest, Camera.main.transform.position);
		Find<ScreenShake>().Shake(0.5f);
		Run("wait 0.2");
		Assert.NotEqual(rest, Camera.main.transform.position);
		Run("wait 0.4");
		Assert.Equal(rest, Camera.main.transform.position);
	}

	[Fact]
	public void MusicSwitchesOnlyWithTheSpeedBand() {
		PlayerPrefs.SetFloat("MusicVolume", 0.4f);
		JoustTutorialManager tutorial = TutorialAt(11);
		string printed = "";
		Aim(tutorial, 0);
		printed += Run("click ButtonPress");
		Aim(tutorial, 0);
		printed += Run("click ButtonPress");
		AimOff(tutorial);
		printed += Run("click ButtonPress");
		// Two good presses and one bad press leave the horse at 3.5. Across the three presses, the
		// gallop loop and the sprint loop each start once, at the saved 0.4 volume.
		Assert.Equal(3.5f, tutorial.currentHorseSpeed);
		Assert.Equal(1, Count(printed, "Play: gallop looped (volume 0.4, pitch 1)"));
		Assert.Equal(1, Count(printed, "Play: sprint looped (volume 0.4, pitch 1)"));
	}
}
