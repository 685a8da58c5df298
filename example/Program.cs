// The start, doing Unity's part: lays out the scene and turns typed lines into presses and clock steps.
using System;
using System.Reflection;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Every clock step advances time by 0.02 seconds, so "wait 1" runs about 50 steps.
	/// </summary>
	const float Frame = 0.02f;
	static RateUsScript rateUs;
	static ErrorScreenHandler error;
	static GameObject player;

	public static void Main(string[] args) {
		// The first argument must name a RuntimePlatform member, such as IPhonePlayer, or
		// Enum.Parse throws. With no argument the platform is Android.
		Application.platform = args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0]) : RuntimePlatform.Android;
		StartScene();
		// Reads commands until the end of input, when ReadLine gives null, and prints the state
		// after each one.
		for (string line; (line = Console.ReadLine()) != null;) {
			Run(line);
			Console.WriteLine(State());
		}
	}

	public static string State() {
		var rain = EffectsManager.GetInstance().Rain;
		// The ?. on the sheet and the light prints an empty value when no such component is found
		// under the player.
		return $"coins {Constants.getPlayerCoins()}, rated {PreferenceManager.HasRatedUs}, "
			+ $"menu ignores input {GameObject.FindObjectOfType<MainMenu>().IgnoreInput}, rate-us {rateUs.transform.position}, "
			+ $"error {error.transform.position} '{error.GetComponent<TextMesh>().text}', rain on {rain.gameObject.activeSelf} {rain.position}, "
			+ $"sheet {player.GetComponentInChildren<tk2dSprite>()?.color.a}, light {player.GetComponentInChildren<Light>()?.intensity}";
	}

	public static void StartScene() {
		GameObject.ClearScene();
		// Resets the cached managers, so GetInstance searches the new scene instead of returning a
		// component from an earlier one.
		EffectsManager.INSTANCE = null;
		SoundManager.INSTANCE = null;
		// The rate-us dialog is up, so the menu ignores input.
		new GameObject("MainMenu").AddComponent<MainMenu>().SetIgnoreInput(true);
		// The rate-us dialog starts at position 0 (on screen) and the error screen at position 1
		// (off screen).
		rateUs = Screen<RateUsScript>(0);
		rateUs.self = rateUs.GetComponent<AnimateTweenUsingPositionArray>();
		error = Screen<ErrorScreenHandler>(1);
		// errorTxt is not public, so reflection sets it. If the field is renamed, GetField gives
		// null and this line throws.
		typeof(ErrorScreenHandler).GetField("errorTxt", BindingFlags.NonPublic | BindingFlags.Instance)
			.SetValue(error, error.gameObject.AddComponent<TextMesh>());
		var sound = new GameObject("Sound").AddComponent<AudioSource>().gameObject;
		// The clip at index 0 lines up with Sound.THUNDER.
		sound.AddComponent<SoundManager>().Clips = new[] { new AudioClip { name = "thunder" } };
		new GameObject("Tapjoy").AddComponent<CustomTapJoyScript>();

		player = new GameObject("Player") { tag = "Player" };
		var camera = new GameObject("Camera").AddComponent<Camera>().transform;
		camera.parent = player.transform;
		camera.position = player.transform.position = new Vector3(5, 0, 3);
		var effects = new GameObject("Effects").AddComponent<EffectsManager>();
		effects.Rain = new GameObject("Rain").transform;
		effects.Rain.position = new Vector3(0, 20, 0);
		effects.Rain.gameObject.SetActive(false);
		effects.Lightnings = new[] { new GameObject("Lightning").transform, new GameObject("Lightning").transform };
		effects.SheetReference = new GameObject("Sheet").AddComponent<tk2dSprite>().gameObject;
		effects.LightReference = new GameObject("Light").AddComponent<Light>().gameObject;
		// This one step calls Start on every behaviour added above before any command runs.
		MonoBehaviour.Step(Frame);
	}

	/// <summary>
	/// Builds a tween object with two positions and places it at index at. T is added after the
	/// tween, so T can find the tween through GetComponent.
	/// </summary>
	static T Screen<T>(int at) where T : Component, new() {
		var tween = new GameObject(typeof(T).Name).AddComponent<AnimateTweenUsingPositionArray>();
		tween.positions = new[] { new Vector3(0, 0, 0), new Vector3(0, 10, 0) };
		tween.transform.position = tween.positions[at];
		return tween.gameObject.AddComponent<T>();
	}

	public static void Run(string line) {
		// Split with a limit of 2 keeps the rest of the line whole. For example, "error Server
		// down" gives the command "error" and the text "Server down".
		string[] words = line.Trim().Split(' ', 2);
		string text = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
			case "yes": rateUs.OnYes(); break;
			case "maybe": rateUs.OnMayBe(); break;
			case "never": rateUs.OnDontShow(); break;
			case "error": error.ShowErrorScreen(text, () => Console.WriteLine("Retrying " + text)); break;
			case "retry": error.gameObject.SendMessage("ErrorRetryPressed"); break;
			case "hide": error.HideErrorScreen(); break;
			case "storm": EffectsManager.GetInstance().AnimateEffects(); break;
			case "wait":
				// If parsing fails, seconds stays 0 and the loop runs no steps, so a bare "wait"
				// does nothing.
				float.TryParse(text, out float seconds);
				for (float time = 0f; time < seconds; time += Frame) MonoBehaviour.Step(Frame);
				break;
			default: Console.WriteLine("Unknown: " + line); break;
		}
	}
}
