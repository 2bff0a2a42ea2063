using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game through the start's scene builder and commands, with saves of its own.
/// </summary>
public abstract class GameTest {

	protected GameTest() {
		Application.persistentDataPath = Directory.CreateTempSubdirectory("joust-test").FullName;
		UnityEngine.Random.InitState(7);
	}

	/// <summary>
	/// Runs the start's commands and returns what they printed.
	/// </summary>
	protected static string Run(params string[] lines) {
		TextWriter console = System.Console.Out;
		StringWriter printed = new StringWriter();
		System.Console.SetOut(printed);
		try {
			foreach(string line in lines) Program.Run(line);
		} finally {
			System.Console.SetOut(console);
		}
		return printed.ToString();
	}

	protected static int Count(string printed, string line) {
		return printed.Split('\n').Count(l => l.TrimEnd() == line);
	}

	protected static T Find<T>() where T : Component {
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	/// <summary>
	/// Starts the tutorial and presses through it up to the given state.
	/// </summary>
	protected static JoustTutorialManager TutorialAt(int state) {
		Program.Start("Tutorial");
		Run("wait 0.05");
		for(int i = 0; i < state; i++) Run("click ButtonPress", "wait 0.02");
		return Find<JoustTutorialManager>();
	}

	/// <summary>
	/// Drags the marker to the target's centre plus offset and lets one frame measure it.
	/// </summary>
	protected static void Aim(JoustTutorialManager tutorial, float offset) {
		float value = ((tutorial.targetArea.localPosition.x + offset) / 360 + 0.5f) * 100;
		Run("slider indicatorSlider " + value.ToString(System.Globalization.CultureInfo.InvariantCulture), "wait 0.02");
	}

	/// <summary>
	/// Drags the marker to the end of the bar away from the target.
	/// </summary>
	protected static void AimOff(JoustTutorialManager tutorial) {
		Run("slider indicatorSlider " + (tutorial.targetArea.localPosition.x > 0 ? 0 : 100), "wait 0.02");
	}
}
