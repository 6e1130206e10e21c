// Stand-ins for small plug-ins the game calls: the CUDLR remote debug console (its command runner
// included), the OneSignal push service (tags are kept and printed), the Google2u table interfaces
// and the localization plug-in's Language (texts read from the game's strings file).
// Not the plug-ins themselves: own code written from what the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace CUDLR
{
	[AttributeUsage(AttributeTargets.Method)]
	public class CommandAttribute : Attribute
	{
		public string m_command, m_help;
		public bool m_runOnMainThread;

		public CommandAttribute(string cmd, string help, bool runOnMainThread = true)
		{
			m_command = cmd;
			m_help = help;
			m_runOnMainThread = runOnMainThread;
		}
	}

	public static class Console
	{
		static Dictionary<string, MethodInfo> commands;

		public static void Log(string str) { System.Console.WriteLine("[CUDLR] " + str); }

		/// <summary>Runs a typed line: the [Command] method of its first word, with the other words.</summary>
		public static void Run(string commandStr)
		{
			if (commands == null)
				commands = AppDomain.CurrentDomain.GetAssemblies()
					.Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(Console).Assembly.GetName().Name))
					.SelectMany(a => a.GetTypes())
					.SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					.Where(m => m.IsDefined(typeof(CommandAttribute)))
					.ToDictionary(m => m.GetCustomAttribute<CommandAttribute>().m_command);
			string[] words = commandStr.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			MethodInfo command;
			if (words.Length == 0)
				return;
			if (!commands.TryGetValue(words[0], out command))
			{
				Log("unknown command: " + words[0]);
				return;
			}
			try
			{
				command.Invoke(null, new object[] { words.Skip(1).ToArray() });
			}
			catch (TargetInvocationException e)
			{
				Log(words[0] + " failed: " + e.InnerException.Message);
			}
		}
	}
}

public static class OneSignal
{
	static readonly Dictionary<string, string> tags = new Dictionary<string, string>();

	public static void SendTag(string tagName, string tagValue)
	{
		tags[tagName] = tagValue;
		Debug.Log("[OneSignal] tag " + tagName + "=" + tagValue);
	}
}

namespace Google2u
{
	public interface IGoogle2uRow { }

	public interface IGoogle2uDB { }
}

public static class Language
{
	static Dictionary<string, string> texts;

	/// <summary>The text for a key from Languages/en.txt (KEY=text lines); the key itself when missing.</summary>
	public static string Get(string key)
	{
		if (texts == null)
			texts = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Languages", "en.txt"))
				.Where(l => l.Contains('='))
				.ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
