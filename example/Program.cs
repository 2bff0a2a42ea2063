// The start: a console host that does the engine's part for the game's scripts on the engine
// stand-in (stubs/). It builds each scene when the game loads it, runs frames of 1/60 s and reads
// commands from standard input, one a line, until the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Program {

	/// <summary>
	/// One frame is 1/60 s, so wait turns seconds into a whole number of these frames.
	/// </summary>
	const float frameTime = 1 / 60f;

	/// <summary>
	/// The scene's buttons by the method that their OnClick calls.
	/// </summary>
	static Dictionary<string, Button> buttons = new Dictionary<string, Button>();

	public static void Main(string[] args) {
		// PlayerPrefs keeps its playerprefs.txt in this JoustSaves folder under local application
		// data, so saved values carry over from one run to the next.
		Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JoustSaves");
		// The first argument names the starting scene; with none the game starts at Splash.
		Start(args.Length > 0 ? args[0] : "Splash");
		string line;
		// Quit is checked before each read, so a command that quits the game ends the host without
		// reading another line; the end of input ends it too.
		while(!Engine.quit && (line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	/// <summary>
	/// Starts afresh in the named scene.
	/// </summary>
	public static void Start(string scene) {
		// Clear removes every object, DontDestroyOnLoad ones too, and resets a pending level load
		// and the quit flag, so Start can be called again mid-run.
		Engine.Clear();
		// A level asked for through Application.LoadLevel reaches Build through this hook at the
		// end of a frame.
		Engine.sceneBuilder = Build;
		// A 1080 by 1920 portrait screen; the canvas and gameplay button widths below take
		// Screen.width.
		Screen.width = 1080;
		Screen.height = 1920;
		Application.loadedLevelName = scene;
		// Build only adds objects: Awake runs inside each AddComponent, before Build sets the
		// fields that follow it, while Start waits for the first frame, by which time those fields
		// are set.
		Build(scene);
	}

	public static void Run(string line) {
		// Runs of spaces count as one; a blank line gives no words, so FirstOrDefault yields null
		// and the help text prints. A command missing its argument throws IndexOutOfRangeException
		// out of Run.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch(words.FirstOrDefault()) {
			case "wait":
				// Seconds round to whole frames: wait 0.5 runs Round(0.5 / (1/60)) = 30 frames,
				// and wait 0.01 runs 1. The loop stops early once the game quits.
				for(int i = (int)Math.Round(Number(words[1]) / frameTime); i > 0 && !Engine.quit; i--) {
					Engine.Frame(frameTime);
				}
				break;
			case "click":
				// Takes the first behaviour, in object creation order, whose type has a public
				// parameterless method of that name, whichever object it sits on.
				MonoBehaviour target = Engine.objects.SelectMany(go => go.GetComponents<MonoBehaviour>()).FirstOrDefault(b => b.GetType().GetMethod(words[1], Type.EmptyTypes) != null);
				// Only names registered in buttons are checked against a button's interactable;
				// any other method is called regardless. The call runs between frames, and
				// DoNotWrapExceptions lets an exception from it surface as itself.
				if(target == null) Console.WriteLine("nothing here to click: " + words[1]);
				else if(buttons.TryGetValue(words[1], out Button button) && !button.interactable) Console.WriteLine("the button is not interactable: " + words[1]);
				else target.GetType().GetMethod(words[1], Type.EmptyTypes).Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
				break;
			case "key":
				// Enum.Parse throws for a name that KeyCode lacks. The key is down for just the
				// one frame run next, so that frame's Update sees it and the press is then
				// cleared.
				Engine.Press(Enum.Parse<KeyCode>(words[1]));
				Engine.Frame(frameTime);
				break;
			case "slider":
				// Only the first object with that name is looked at; if it has no Slider, none is
				// reported even when a later object of that name has one. Setting value clamps it
				// to the slider's range and runs no frame.
				Slider slider = Engine.objects.FirstOrDefault(go => go.name == words[1])?.GetComponent<Slider>();
				if(slider == null) Console.WriteLine("no slider named " + words[1]);
				else slider.value = Number(words[2]);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("commands: wait SECONDS, click NAME, key NAME, slider NAME VALUE, show");
				break;
		}
	}

	static float Number(string text) {
		// Invariant culture, so 0.5 parses the same in every locale; text that is not a number
		// throws FormatException.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Prints what a player would see of each object.
	/// </summary>
	static void Show() {
		Console.WriteLine("level: " + Application.loadedLevelName);
		foreach(GameObject go in Engine.objects) {
			// Objects print in creation order and components in the order they were added; a type
			// not matched below gives null and prints nothing.
			foreach(Component c in go.GetComponents<Component>()) {
				// Newlines in a text print as backslash n so each component stays on one line; an
				// image is hidden when disabled or fully transparent, and slider values show up to
				// two decimals, 0.333 as 0.33.
				string seen = c switch {
					Text text => text.enabled ? "\"" + text.text?.Replace("\n", "\\n") + "\" " + text.color : "text hidden",
					Image image => image.enabled && image.color.a > 0 ? "image " + image.color : "image hidden",
					SpriteRenderer sprite => sprite.enabled ? "sprite shown" : "sprite hidden",
					Slider slider => "slider at " + slider.value.ToString("0.##", CultureInfo.InvariantCulture),
					CanvasGroup group => "alpha " + group.alpha,
					AutoFade fade => "fade " + fade.color + " at " + fade.alpha.ToString("0.##", CultureInfo.InvariantCulture),
					_ => null
				};
				if(seen != null) Console.WriteLine("  " + go.name + ": " + seen);
			}
		}
	}

	/// <summary>
	/// Builds the scene as the game's scene holds it: its objects, their components and the fields
	/// that the scene sets.
	/// </summary>
	static void Build(string level) {
		// The previous scene's buttons go with its objects, so their entries are dropped before
		// the new scene registers its own.
		buttons.Clear();
		switch(level) {
			case "Splash":
				Make("SplashScreen").AddComponent<SplashScreenScript>().holdTime = 0.5f;
				break;
			case "MainMenu":
				MainCamera();
				Make("MainMenu").AddComponent<MainMenuScript>().select = Select();
				GameObject title = UI("Title", null, 800);
				title.AddComponent<Text>().text = "JOUST";
				title.AddComponent<TextBounceScript>();
				break;
			case "Settings":
				MainCamera();
				SettingsManager settings = Make("Settings").AddComponent<SettingsManager>();
				settings.select = Select();
				settings.music = new AudioClip("music", 2);
				settings.sfxSlider = Slider("sfxSlider", null, 1, 300);
				settings.musicSlider = Slider("musicSlider", null, 1, 300);
				break;
			case "HighScore":
				MainCamera();
				HighScoreScreenScript highScores = Make("HighScores").AddComponent<HighScoreScreenScript>();
				// The InterstitialAd in stubs/GoogleMobileAds.cs fails to load only for a null or
				// empty id, so this one loads.
				highScores.advertising = Make("Advertising").AddComponent<AdManagerClass>();
				highScores.advertising.adUnitId = "highscore-interstitial";
				// Ten texts named HighScore1 to HighScore10; rank 1 sits at index 0.
				highScores.highScoreTexts = Enumerable.Range(1, 10).Select(rank => UI("HighScore" + rank, null, 300).AddComponent<Text>()).ToArray();
				highScores.select = Select();
				break;
			case "Tutorial":
				Tutorial();
				break;
			default:
				// The level name is still set, so show reports it over an empty object list.
				Console.WriteLine(level + ": this scene's own script is not among the game's sources; the scene stays empty");
				break;
		}
	}

	static void Tutorial() {
		GameObject camera = MainCamera();
		// ScreenShake finds its Camera in Awake, which runs inside AddComponent, so MainCamera has
		// to add the Camera first.
		camera.AddComponent<ScreenShake>();
		camera.AddComponent<ScreenZoom>();
		camera.AddComponent<MotionBlur>();
		camera.transform.localPosition = new Vector3(0, 0, -10);

		JoustTutorialManager tutorial = Make("TutorialManager").AddComponent<JoustTutorialManager>();
		tutorial.gameObject.AddComponent<AudioSource>();
		tutorial.HorseSpeedIncrement = 0.5f;
		tutorial.DisableJoustLength = 10;
		tutorial.maxPitch = 1.5f;
		tutorial.goodClip = new AudioClip("good", 0.3f);
		tutorial.badClip = new AudioClip("bad", 0.3f);
		tutorial.missedAudio = new AudioClip("missed", 1);
		tutorial.opponentHitSFX = new AudioClip("opponentHit", 1);
		tutorial.playerHitSFX = new AudioClip("playerHit", 1);

		// The canvas has no parent and spans the screen width, 1080.
		Transform canvas = UI("Canvas", null, Screen.width).transform;
		tutorial.tutorialText = UI("TutorialText", canvas, 900).AddComponent<Text>();
		tutorial.scoreText = UI("ScoreText", canvas, 400).AddComponent<Text>();
		tutorial.popupText = UI("PopupText", canvas, 400).AddComponent<Text>();
		tutorial.popupText.gameObject.AddComponent<popupTextScript>();

		tutorial.playerIndicatorCG = UI("PlayerIndicator", canvas, 600).AddComponent<CanvasGroup>();
		tutorial.playerListIndicator = Slider("PlayerListIndicator", tutorial.playerIndicatorCG.transform, 100, 600);
		tutorial.opponentIndicatorCG = UI("OpponentIndicator", canvas, 600).AddComponent<CanvasGroup>();
		tutorial.opponentListIndicator = Slider("OpponentListIndicator", tutorial.opponentIndicatorCG.transform, 100, 600);
		tutorial.playerHealthCG = UI("PlayerHealth", canvas, 300).AddComponent<CanvasGroup>();
		tutorial.playerHealthManager = Shields("PlayerShield", tutorial.playerHealthCG.transform);
		tutorial.opponentHealthCG = UI("OpponentHealth", canvas, 300).AddComponent<CanvasGroup>();
		tutorial.opponentHealthManager = Shields("OpponentShield", tutorial.opponentHealthCG.transform);

		tutorial.movementIndicatorCG = UI("MovementIndicator", canvas, 360).AddComponent<CanvasGroup>();
		// Values 0 to 100 over 360 units: once handleRect is set, value 25 puts Indicator at (25 /
		// 100 - 0.5) * 360 = -90.
		tutorial.indicatorSlider = Slider("indicatorSlider", tutorial.movementIndicatorCG.transform, 100, 360);
		tutorial.indicatorRect = (RectTransform)UI("Indicator", tutorial.indicatorSlider.transform, 20).transform;
		// A value set before this line leaves the handle where it was.
		tutorial.indicatorSlider.handleRect = tutorial.indicatorRect;
		Image target = UI("TargetArea", tutorial.indicatorSlider.transform, 100).AddComponent<Image>();
		// Set before the first frame, when FlashScript's Start reads the image's colour, so a
		// flash fades back to green.
		target.color = Color.green;
		tutorial.targetArea = target.rectTransform;
		tutorial.sliderFlashScript = target.gameObject.AddComponent<FlashScript>();

		tutorial.gameplayButton = UI("GameplayButton", canvas, Screen.width).AddComponent<Button>();
		tutorial.gameplayButton.gameObject.AddComponent<Image>();
		// Registered so that click ButtonPress is refused while this button is not interactable.
		buttons["ButtonPress"] = tutorial.gameplayButton;
		UI("GameplayButtonText", tutorial.gameplayButton.transform, 300).AddComponent<Text>().text = "TAP";

		tutorial.backgroundImage = Make("Background").transform;
		tutorial.actualPlayerSR = Make("Player").AddComponent<SpriteRenderer>();
		tutorial.actualPlayerSR.gameObject.AddComponent<Animator>();
		tutorial.playerAnim = tutorial.actualPlayerSR.gameObject.AddComponent<PlayerAnimationScript>();
		tutorial.playerImage = tutorial.actualPlayerSR.transform;
		tutorial.opponent = Make("Opponent").AddComponent<OpponentScript>();
		tutorial.opponent.gameObject.AddComponent<SpriteRenderer>();
		tutorial.opponentImage = tutorial.opponent.transform;
		// The opponent starts 150 units right of the player, who stays at the origin.
		tutorial.opponentImage.localPosition = new Vector3(150, 0, 0);

		tutorial.playerSparks = Burst("PlayerSparks");
		tutorial.opponentSparks = Burst("OpponentSparks");
		tutorial.playerLanceShatter = Burst("PlayerLanceShatter");

		tutorial.musicManager = Make("Music").AddComponent<JoustMusicManager>();
		tutorial.musicManager.gameObject.AddComponent<AudioSource>();
		tutorial.musicManager.trot = new AudioClip("trot", 30);
		tutorial.musicManager.gallop = new AudioClip("gallop", 30);
		tutorial.musicManager.sprint = new AudioClip("sprint", 30);
		tutorial.musicManager.fullspeed = new AudioClip("fullspeed", 30);
		tutorial.musicManager.tension = new AudioClip("tension", 30);
	}

	/// <summary>
	/// A null parent leaves the object at the root, and with worldPositionStays false its
	/// localPosition stays zero.
	/// </summary>
	static GameObject Make(string name, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>
	/// A UI object: its transform is a RectTransform of the given width.
	/// </summary>
	static GameObject UI(string name, Transform parent, float width) {
		GameObject go = new GameObject(name);
		// The RectTransform replaces the object's default Transform, so the parent is set
		// afterwards on the new one; done first, the parent's children would hold the discarded
		// Transform.
		RectTransform rect = go.AddComponent<RectTransform>();
		rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
		rect.SetParent(parent, false);
		return go;
	}

	/// <summary>
	/// minValue stays 0, so value starts at 0 within 0 to maxValue.
	/// </summary>
	static Slider Slider(string name, Transform parent, float maxValue, float width) {
		Slider slider = UI(name, parent, width).AddComponent<Slider>();
		slider.maxValue = maxValue;
		return slider;
	}

	static GameObject MainCamera() {
		GameObject camera = Make("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		return camera;
	}

	/// <summary>
	/// A new 0.3 second clip named select on each call.
	/// </summary>
	static AudioClip Select() {
		return new AudioClip("select", 0.3f);
	}

	static PlayerHealthManager Shields(string name, Transform parent) {
		// Shields("PlayerShield", parent) gives a 300-wide PlayerShields holding PlayerShield1 to
		// PlayerShield3, each 100 wide, in shield1 to shield3.
		PlayerHealthManager health = UI(name + "s", parent, 300).AddComponent<PlayerHealthManager>();
		health.shield1 = UI(name + "1", health.transform, 100).AddComponent<Image>();
		health.shield2 = UI(name + "2", health.transform, 100).AddComponent<Image>();
		health.shield3 = UI(name + "3", health.transform, 100).AddComponent<Image>();
		return health;
	}

	/// <summary>
	/// BangFX.Trigger looks up the ParticleSystem on this object each time it fires.
	/// </summary>
	static GameObject Burst(string name) {
		GameObject burst = Make(name);
		burst.AddComponent<ParticleSystem>();
		burst.AddComponent<BangFX>();
		return burst;
	}
}
