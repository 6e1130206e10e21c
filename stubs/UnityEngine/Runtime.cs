// Stand-in for the Unity engine's runtime services (Time, Input, Debug, Screen, Application,
// PlayerPrefs kept in a file, Resources, scene loading, SystemInfo, layers) and its rendering and
// sound components, which draw and play nothing: they keep their values and print what they do.
// Not Unity: a plain replacement that lets the game's scripts run on .NET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;

		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = 0;
			timeScale = 1;
		}
	}

	public enum KeyCode { None, Escape, LeftArrow, RightArrow, JoystickButton4, JoystickButton5 }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }

		public static float GetAxis(string axisName)
		{
			float value;
			// Unlike Unity, which throws for an axis name that is not set up, this stub returns 0
			// for any name it holds no value for.
			return Engine.axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static Touch[] touches { get { return Engine.touches; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
	}

	public static class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability { get { return Engine.Reachability; } }

		public static void Quit()
		{
			Debug.Log("[Application] quit");
			Engine.QuitRequested = true;
		}

		/// <summary>Nothing is rendered, so the file is a blank one-pixel PNG.</summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			// superSize is ignored, so every call writes the same one-pixel file.
			File.WriteAllBytes(filename, Convert.FromBase64String(
				"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
			Debug.Log("[Application] screenshot " + filename);
		}
	}

	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		internal static void Open(string path)
		{
			file = path;
			values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0)
						values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
				}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static string GetString(string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : string.Empty;
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			// A key stored by SetString with text that is not a number makes int.Parse throw here,
			// while Unity keeps int and string prefs apart and returns defaultValue.
			return values.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
			// Each set rewrites the whole file at once, while Unity writes prefs to disk on Save
			// or quit; before Open has set a path, nothing is written.
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value.Replace("\n", "\\n")));
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.Load(path); }
		public static T Load<T>(string path) where T : Object { return Engine.Load(path) as T; }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return ((uint)Environment.MachineName.GetHashCode()).ToString("x8"); }
		}
	}

	public struct LayerMask
	{
		public static int NameToLayer(string layerName) { return Engine.Layers.IndexOf(layerName); }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Live())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && go.tag == "MainCamera" && c.isActiveAndEnabled)
						return c;
				}
				return null;
			}
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(string name) { this.name = name; }

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 offset;
			return offsets.TryGetValue(propertyName, out offset) ? offset : Vector2.zero;
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class ParticleSystem : Component
	{
		public void Play() { Debug.Log("[ParticleSystem] " + name + " plays"); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play() { Debug.Log("[AudioSource] " + name + " plays " + (clip == null ? "nothing" : clip.name)); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene loads at the end of this frame, as in Unity.</summary>
		public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
	}
}
