using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game from the start (example/) as a fresh app, with its own PlayerPrefs file, and
/// captures what it prints.
/// </summary>
public sealed class Harness : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	public readonly string Prefs;

	public Harness(string prefs = null)
	{
		Prefs = prefs ?? Path.GetTempFileName();
		if (prefs == null)
			File.Delete(Prefs);
		Console.SetOut(output);
		Reset();
	}

	/// <summary>Starts afresh as a new run of the app would, keeping the PlayerPrefs file.</summary>
	public Harness Restart()
	{
		Reset();
		return Welcome();
	}

	void Reset()
	{
		foreach (string field in new[] { "CUDLR_tiltSpeed", "CUDLR_mass", "CUDLR_drag", "CUDLR_angularDrag", "CUDLR_gravityScale" })
			typeof(ChickController).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, float.NaN);
		typeof(ScoreManager).GetField("scoreLoaded", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		typeof(ScoreManager).GetProperty("LastScore").SetValue(null, 0f);
		Scenes.Register(Prefs);
	}

	/// <summary>Loads scene 0 and waits until the welcome screen is up.</summary>
	public Harness Welcome()
	{
		Program.Start();
		Type("wait 7");
		return this;
	}

	public void Type(params string[] lines)
	{
		foreach (string line in lines)
			Program.Command(line);
	}

	/// <summary>What was printed since the last call.</summary>
	public string Take()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	public string Look()
	{
		Take();
		Type("look");
		return Take();
	}

	public Zenrorel.Model.GameModel Model { get { return PogoChickManager.Instance.model; } }

	public UIStateManager.UIState State { get { return UIStateManager.Instance.currentState; } }

	public ChickController Chick { get { return UnityEngine.Object.FindObjectOfType<ChickController>(); } }

	public static T Get<T>(object target, string field)
	{
		return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	/// <summary>Tips the chick over until its body hits the ground, then waits for the welcome screen.</summary>
	public void Crash(bool thenWelcome = true)
	{
		ChickController chick = Chick;
		chick.autoStabilize = false;
		chick.rBody.rotation = -100;
		for (int i = 0; i < 500 && !Get<bool>(chick, "exploded"); i++)
			Engine.Frame();
		if (thenWelcome)
			Type("wait 2");
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(Prefs);
	}
}
