/*
 * These tests check single game rules by calling members directly or by running one short stretch
 * of the tutorial, each with its own save folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest {

	[Fact]
	public void TheHighScoreFileRefusesAnyOtherType() {
		using(FileStream file = File.Create(Application.persistentDataPath + "/highscores.dat")) {
			// A file holding a List<int> in place of the expected type makes LoadHighScores throw
			// a SerializationException.
			new BinaryFormatter().Serialize(file, new List<int> { 1, 2, 3 });
		}
		Program.Start("HighScore");
		Assert.Throws<SerializationException>(() => Find<HighScoreScreenScript>().LoadHighScores());
	}

	[Fact]
	public void AMarkerOnTheTargetsEdgeMisses() {
		JoustTutorialManager tutorial = TutorialAt(0);
		Rect target = new Rect(-50, -10, 100, 20);
		Vector3 centre = new Vector3(200, 0, 0);
		// The rect is 100 wide around centre 200, so it spans 150 to 250. 249.9 hits, and both
		// edges, 150 and 250, miss.
		Assert.True(tutorial.isIndicatorInArea(target, new Vector3(249.9f, 0, 0), centre));
		Assert.False(tutorial.isIndicatorInArea(target, new Vector3(250, 0, 0), centre));
		Assert.False(tutorial.isIndicatorInArea(target, new Vector3(150, 0, 0), centre));
	}

	[Fact]
	public void TheMarkerTurnsBackAtTheEndOfTheBar() {
		JoustTutorialManager tutorial = TutorialAt(6);
		// After 2.5 seconds, the marker has reached the end of the bar and is moving back, with
		// its value between 70 and 80.
		Run("wait 2.5");
		Assert.Equal(-1, tutorial.sliderDirection);
		Assert.InRange(tutorial.indicatorSlider.value, 70, 80);
	}

	[Fact]
	public void TheTargetNarrowsDownToItsMinimumWidth() {
		PlayerPrefs.SetInt("CurrentDifficultyLevel", 1);
		JoustTutorialManager tutorial = TutorialAt(11);
		Run("wait 8");
		Assert.False(tutorial.atImpact);
		// Eight seconds without presses, at level 1, shrink the target to its 49–50 width floor
		// without reaching the impact.
		Assert.InRange(tutorial.targetArea.rect.width, 49, 50);
	}

	[Fact]
	public void ABadPressNeverTakesTheSpeedBelowZero() {
		JoustTutorialManager tutorial = TutorialAt(11);
		AimOff(tutorial);
		// A bad press at speed 0 leaves the speed at 0 and the rider idle.
		Run("click ButtonPress", "wait 0.02");
		Assert.Equal(0, tutorial.currentHorseSpeed);
		Assert.True(tutorial.playerAnim.anim.GetBool("isIdle"));
	}
}
