// Stand-in for Unity's static services that the game scripts call: Time, Input (fed by the host
// through EngineHost.SetInput), Screen, PlayerPrefs, Debug (written to the console), GUI.Button,
// Application, Resources, SceneManager; and the enums KeyCode, TouchPhase and LoadSceneMode.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>One frame is 1/60 s of unscaled time; deltaTime is that times timeScale.</summary>
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float frame)
		{
			unscaledDeltaTime = frame;
			deltaTime = frame * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = 0f;
			timeScale = 1f;
		}
	}

	public enum KeyCode
	{
		None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod, KeypadPlus, KeypadMinus, KeypadMultiply, KeypadDivide,
		Semicolon, Colon, Comma, Period, Space, LeftBracket, RightBracket,
		LeftAlt, RightAlt, LeftControl, RightControl, LeftShift, RightShift,
		UpArrow, DownArrow, LeftArrow, RightArrow, F12
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	/// <summary>Keys by Unity's key names ("z", "up", "left shift", "[1]"), buttons "Fire0".."Fire10", axes by name.</summary>
	public static class Input
	{
		static HashSet<string> next = new HashSet<string>();
		static HashSet<string> held = new HashSet<string>();
		static HashSet<string> before = new HashSet<string>();
		static Dictionary<string, float> nextAxes = new Dictionary<string, float>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		internal static void SetNext(IEnumerable<string> keys, IDictionary<string, float> axisValues)
		{
			next = new HashSet<string>(keys ?? new string[0]);
			nextAxes = axisValues == null ? new Dictionary<string, float>() : new Dictionary<string, float>(axisValues);
		}

		internal static void BeginFrame()
		{
			before = held;
			held = new HashSet<string>(next);
			axes = new Dictionary<string, float>(nextAxes);
		}

		internal static void Reset()
		{
			next = new HashSet<string>();
			held = new HashSet<string>();
			before = new HashSet<string>();
			nextAxes = new Dictionary<string, float>();
			axes = new Dictionary<string, float>();
		}

		/// <summary>Unity's name for a key code, the same name GetKey(string) takes.</summary>
		public static string KeyName(KeyCode key)
		{
			string n = key.ToString();
			if (n.Length == 1) return n.ToLowerInvariant();
			if (n.StartsWith("Alpha")) return n.Substring(5);
			switch (key)
			{
				case KeyCode.KeypadPeriod: return "[.]";
				case KeyCode.KeypadPlus: return "[+]";
				case KeyCode.KeypadMinus: return "[-]";
				case KeyCode.KeypadMultiply: return "[*]";
				case KeyCode.KeypadDivide: return "[/]";
				case KeyCode.Semicolon: return ";";
				case KeyCode.Colon: return ":";
				case KeyCode.Comma: return ",";
				case KeyCode.Period: return ".";
				case KeyCode.LeftBracket: return "[";
				case KeyCode.RightBracket: return "]";
				case KeyCode.LeftControl: return "left ctrl";
				case KeyCode.RightControl: return "right ctrl";
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.LeftArrow: return "left";
				case KeyCode.RightArrow: return "right";
			}
			if (n.StartsWith("Keypad")) return "[" + n.Substring(6) + "]";
			if (n.StartsWith("Left") || n.StartsWith("Right"))
			{
				int split = n.StartsWith("Left") ? 4 : 5;
				return (n.Substring(0, split) + " " + n.Substring(split)).ToLowerInvariant();
			}
			return n.ToLowerInvariant();
		}

		/// <summary>
		/// An unknown name gives false here, where Unity throws for a key name it does not know;
		/// GetButton and GetAxisRaw likewise give false and 0 for a name Unity would report as not
		/// set up.
		/// </summary>
		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(KeyName(key)); }
		public static bool GetKeyDown(KeyCode key) { string n = KeyName(key); return held.Contains(n) && !before.Contains(n); }
		public static bool GetKeyUp(KeyCode key) { string n = KeyName(key); return !held.Contains(n) && before.Contains(n); }
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return held.Contains(name) && !before.Contains(name); }

		public static float GetAxisRaw(string name)
		{
			float v;
			return axes.TryGetValue(name, out v) ? v : 0f;
		}

		/// <summary>
		/// Fixed values in this stub: the mouse always reads as the origin and there are never
		/// touches, while Unity reports the real pointer and touches.
		/// </summary>
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; set; }

		static readonly int[,] monitor = { { 640, 480, 60 }, { 800, 600, 60 }, { 1024, 768, 60 }, { 1280, 720, 50 }, { 1280, 720, 60 }, { 1920, 1080, 60 } };
		internal static int[,] modes = monitor;

		/// <summary>The monitor's modes; by default one is below 59 Hz.</summary>
		public static Resolution[] resolutions
		{
			get
			{
				Resolution[] list = new Resolution[modes.GetLength(0)];
				for (int i = 0; i < list.Length; i++) list[i] = new Resolution { width = modes[i, 0], height = modes[i, 1], refreshRate = modes[i, 2] };
				return list;
			}
		}

		public static void SetResolution(int w, int h, bool full)
		{
			// The new size shows at once here; Unity applies a resolution change only when the
			// current frame ends.
			width = w;
			height = h;
			fullScreen = full;
		}

		internal static void Reset() { SetResolution(1024, 768, false); modes = monitor; }

		static Screen() { Reset(); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Only ints, held in memory: nothing reaches disk, unlike Unity, which keeps the values
		/// between runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
		internal static void Reset() { ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Output(Convert.ToString(message)); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		/// <summary>
		/// Warnings go out as plain log lines, with no warning level as Unity gives them.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
	}

	/// <summary>Button is true in the frame in which the host clicks its label.</summary>
	public static class GUI
	{
		static HashSet<string> next = new HashSet<string>();
		static HashSet<string> clicks = new HashSet<string>();

		internal static void SetNext(IEnumerable<string> labels) { next = new HashSet<string>(labels ?? new string[0]); }
		internal static void BeginFrame() { clicks = next; next = new HashSet<string>(); }

		/// <summary>
		/// The rectangle is ignored and nothing is drawn, unlike Unity, which draws the button
		/// there and reports a mouse click inside it.
		/// </summary>
		public static bool Button(Rect position, string text) { return clicks.Contains(text); }
	}

	public static class Application
	{
		public static void LoadLevel(int index) { EngineHost.QueueLoad(index); }
		public static void LoadLevel(string name) { EngineHost.QueueLoad(name, LoadSceneMode.Single); }
		public static void Quit() { EngineHost.RequestQuit(); }
	}

	public static class Resources
	{
		/// <summary>A registered asset, else a blank placeholder for a Sprite, else null.</summary>
		public static Object Load(string path, Type systemTypeInstance) { return EngineHost.LoadResource(path, systemTypeInstance); }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		readonly string sceneName;
		internal Scene(string name) { sceneName = name; }
		public bool isLoaded { get { return EngineHost.IsLoaded(sceneName); } }
	}

	/// <summary>Loads happen at the end of the frame; UnloadScene removes the scene's objects then.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { EngineHost.QueueLoad(sceneName, mode); }
		public static bool UnloadScene(string sceneName) { return EngineHost.Unload(sceneName); }
		public static Scene GetSceneByName(string name) { return new Scene(name); }
	}
}

namespace UnityEngine.UI
{
	/// <summary>The scripts import this namespace but call nothing in it.</summary>
	public abstract class Graphic : Behaviour { }
}
