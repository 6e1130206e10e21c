// The start: runs the game's scripts on the engine stand-in, doing Unity's part. It loads scene 0,
// then reads typed lines (see README) and turns them into frames and input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		// Scenes must be registered before Start loads the first one. args[0] names the
		// PlayerPrefs file, and "PlayerPrefs.txt" is used when no argument is given.
		Scenes.Register(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
		Start();
		Console.WriteLine("Type: wait SECONDS, hold KEY, release KEY, tap KEY, touch X..., axis V, click BUTTON, scroll X, network off|on, scene N, look, pause, resume, quit, or a console command.");
		string line;
		// The loop ends at end of input, when ReadLine returns null, or once Engine.QuitRequested
		// is set. The flag is checked before each read.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Start()
	{
		Console.WriteLine(VersionNumber.getVersion());
		// Engine.Frame then runs one frame, so the loaded scene's objects have run before the
		// first typed command.
		UnityEngine.SceneManagement.SceneManager.LoadScene((int)SceneManager.Scenes.preloading);
		Engine.Frame();
	}

	public static void Command(string line)
	{
		// Empty entries are dropped, so "wait   2" still splits into two words. A blank line does
		// nothing.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words[0])
		{
			case "wait":
				// The invariant culture makes "0.5" parse the same on any locale.
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "hold":
				Engine.Hold(Key(words[1]));
				break;
			case "release":
				Engine.Release(Key(words[1]));
				break;
			// A frame runs after the press and another after the release, so scripts see the key
			// go down and then come up.
			case "tap":
				Engine.Hold(Key(words[1]));
				Engine.Frame();
				Engine.Release(Key(words[1]));
				Engine.Frame();
				break;
			case "touch":
				// Each number after "touch" becomes one touch at that x, with y at 0. "touch"
				// alone sets an empty array.
				Engine.SetTouches(words.Skip(1).Select(x => new Vector2(float.Parse(x, CultureInfo.InvariantCulture), 0)).ToArray());
				break;
			case "axis":
				Engine.SetAxis("Horizontal", float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "network":
				// Only the word "off" cuts the network. Any other word makes it reachable over the
				// local network.
				Engine.Reachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
				break;
			case "scene":
				UnityEngine.SceneManagement.SceneManager.LoadScene(int.Parse(words[1]));
				Engine.Frame();
				break;
			case "click":
				GameObject target = GameObject.Find(words[1]);
				Button button = target == null ? null : target.GetComponent<Button>();
				// A button is pressed only when Shown accepts it. A frame runs whether or not it
				// was pressed.
				if (button != null && Shown(button))
					button.onClick.Invoke();
				else
					Console.WriteLine("no button " + words[1] + " to click");
				Engine.Frame();
				break;
			case "scroll":
				// The first ScrollRect found gets onValueChanged raised with (X, 0). With no
				// ScrollRect, only the frame runs.
				ScrollRect scroll = UnityEngine.Object.FindObjectOfType<ScrollRect>();
				if (scroll != null)
					scroll.onValueChanged.Invoke(new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), 0));
				Engine.Frame();
				break;
			case "look":
				Look();
				break;
			case "pause":
			case "resume":
				Engine.ApplicationPause(words[0] == "pause");
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				// Any other first word hands the whole line, unchanged, to CUDLR.Console.
				CUDLR.Console.Run(line);
				break;
		}
	}

	static KeyCode Key(string name)
	{
		// "left", "right" and "back" map to the arrow keys and Escape. Any other name is parsed as
		// a KeyCode ignoring case, so "space" gives KeyCode.Space, and an unknown name makes
		// Enum.Parse throw.
		switch (name.ToLowerInvariant())
		{
			case "left": return KeyCode.LeftArrow;
			case "right": return KeyCode.RightArrow;
			case "back": return KeyCode.Escape;
			default: return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		}
	}

	/// <summary>Interactable and not scaled away, so a player could press it.</summary>
	static bool Shown(Button button)
	{
		// Walks from the button up through every parent. A zero x scale on any of them hides the
		// button, as with the transition logo, which starts scaled to zero.
		for (Transform t = button.transform; t != null; t = t.parent)
			if (t.localScale.x == 0)
				return false;
		return button.IsInteractable();
	}

	static void Look()
	{
		Console.WriteLine("state: " + UIStateManager.Instance.currentState);
		// Only objects active in the hierarchy are listed.
		foreach (GameObject go in Engine.Live().Where(g => g.activeInHierarchy))
		{
			Text text = go.GetComponent<Text>();
			// Labels with empty text are skipped.
			if (text != null && text.text != string.Empty)
				Console.WriteLine("  text " + go.name + ": " + text.text);
			Button button = go.GetComponent<Button>();
			if (button != null && Shown(button))
				Console.WriteLine("  button " + go.name);
		}
		UserProfileVO profile = PogoChickManager.Instance.model.profile;
		Console.WriteLine("coins: " + profile.Hardcurrency + "  best: " + profile.BestScore.ToString("F2", CultureInfo.InvariantCulture) + "  tries: " + profile.TotalTries);
		ChickController chick = UnityEngine.Object.FindObjectOfType<ChickController>();
		if (chick != null && chick.rBody != null)
			Console.WriteLine("chick: " + chick.transform.position + " angle " + chick.rBody.rotation.ToString("F1", CultureInfo.InvariantCulture));
		if (Camera.main != null)
			Console.WriteLine("camera x: " + Camera.main.transform.position.x.ToString("F2", CultureInfo.InvariantCulture));
	}
}
