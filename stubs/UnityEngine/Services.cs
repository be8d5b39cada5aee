// Stand-in for the Unity engine: Time, Input, Screen, on-screen keyboard, Application, PlayerPrefs, Debug,
// SystemInfo and QualitySettings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	// One frame is a fixed 1/60 s.
	public static class Time
	{
		public static int frameCount { get; internal set; }
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get { return frameCount / 60f; } }
	}

	public enum KeyCode { Escape = 27 }

	// Set by the host; the Down/Up states last for the frame after the change.
	public static class Input
	{
		static readonly bool[] held = new bool[3], downs = new bool[3], ups = new bool[3];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; } = new Vector3(0f, 0f, -1f);
		public static bool GetMouseButton(int pbutton) { return held[pbutton]; }
		public static bool GetMouseButtonDown(int pbutton) { return downs[pbutton]; }
		public static bool GetMouseButtonUp(int pbutton) { return ups[pbutton]; }
		public static bool GetKeyDown(KeyCode pkey) { return keysDown.Contains(pkey); }

		internal static void SetButton(int pbutton, bool pdown)
		{
			if (held[pbutton] == pdown) return;
			held[pbutton] = pdown;
			(pdown ? downs : ups)[pbutton] = true;
		}

		internal static void PressKey(KeyCode pkey) { keysDown.Add(pkey); }

		internal static void EndFrame()
		{
			Array.Clear(downs);
			Array.Clear(ups);
			keysDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			Array.Clear(held);
			mousePosition = Vector3.zero;
			acceleration = new Vector3(0f, 0f, -1f);
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable }

	// The host types into the keyboard last opened and closes it.
	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard current;
		public static bool hideInput;

		public string text { get; set; }
		public bool active { get; set; }

		/// <summary>
		/// Open keeps only the text here and ignores the keyboard type, autocorrection, multiline,
		/// secure, alert and placeholder arguments.
		/// </summary>
		public static TouchScreenKeyboard Open(string ptext, TouchScreenKeyboardType pkeyboardType = TouchScreenKeyboardType.Default, bool pautocorrection = true,
			bool pmultiline = false, bool psecure = false, bool palert = false, string ptextPlaceholder = "")
		{
			return current = new TouchScreenKeyboard { text = ptext ?? "", active = true };
		}
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		internal static bool quitRequested;

		public static bool isEditor { get { return false; } }
		/// <summary>
		/// The platform is fixed to Android here, while Unity reports the platform the player
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; } = -1;

		// Both load at the end of the frame: every root not kept by DontDestroyOnLoad goes, then the host's builder runs.
		public static void LoadLevel(string pname) { Engine.LoadLevel(pname); }
		public static AsyncOperation LoadLevelAsync(string pname) { return Engine.LoadLevel(pname); }
		/// <summary>
		/// OpenURL only prints the URL to standard output, while Unity hands it to the system to
		/// open.
		/// </summary>
		public static void OpenURL(string purl) { Console.WriteLine("OpenURL: " + purl); }
		/// <summary>
		/// Quit only sets a flag here, while Unity's Quit shuts down the running player.
		/// </summary>
		public static void Quit() { quitRequested = true; }
	}

	// Values kept with their type, saved as JSON to the host's file on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		internal static string file;

		internal static void Open(string ppath)
		{
			file = ppath;
			values = ppath != null && File.Exists(ppath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(ppath)) : new Dictionary<string, string>();
		}

		static string Get(string pkey, char ptype) { return values.TryGetValue(pkey, out string v) && v[0] == ptype ? v.Substring(2) : null; }

		static void Set(string pkey, char ptype, string pvalue)
		{
			values[pkey] = ptype + ":" + pvalue;
			Save();
		}

		public static string GetString(string pkey, string pdefaultValue = "") { return Get(pkey, 's') ?? pdefaultValue; }
		public static int GetInt(string pkey, int pdefaultValue = 0) { string v = Get(pkey, 'i'); return v == null ? pdefaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string pkey, float pdefaultValue = 0f) { string v = Get(pkey, 'f'); return v == null ? pdefaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetString(string pkey, string pvalue) { Set(pkey, 's', pvalue ?? ""); }
		public static void SetInt(string pkey, int pvalue) { Set(pkey, 'i', pvalue.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string pkey, float pvalue) { Set(pkey, 'f', pvalue.ToString("R", CultureInfo.InvariantCulture)); }
		public static bool HasKey(string pkey) { return values.ContainsKey(pkey); }

		public static void DeleteKey(string pkey)
		{
			if (values.Remove(pkey)) Save();
		}

		public static void Save()
		{
			if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
		}
	}

	// Logs go to stderr; nothing is drawn.
	public static class Debug
	{
		/// <summary>
		/// isDebugBuild is always true here, while Unity gives true only in the editor and
		/// development builds.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object pmessage) { Console.Error.WriteLine(pmessage); }
		public static void LogWarning(object pmessage) { Console.Error.WriteLine("Warning: " + pmessage); }
		public static void LogError(object pmessage) { Console.Error.WriteLine("Error: " + pmessage); }
		public static void LogException(Exception pexception) { Console.Error.WriteLine("Exception: " + pexception); }
		public static void DrawRay(Vector3 pstart, Vector3 pdir, Color pcolor = default, float pduration = 0f) { }
		public static void DrawLine(Vector3 pstart, Vector3 pend, Color pcolor = default, float pduration = 0f) { }
	}

	public static class SystemInfo
	{
		// Derived from the prefs file's full path, so it stays the same for that file.
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Path.GetFullPath(PlayerPrefs.file ?? "PlayerPrefs")))).ToLowerInvariant(); }
		}
	}

	public static class QualitySettings
	{
		static int level;
		public static AnisotropicFiltering anisotropicFiltering { get; set; }
		public static int antiAliasing { get; set; }
		public static int vSyncCount { get; set; }
		/// <summary>
		/// SetQualityLevel only stores the index here and applies nothing, unlike Unity, which
		/// switches to that quality level's settings.
		/// </summary>
		public static void SetQualityLevel(int pindex, bool papplyExpensiveChanges = true) { level = pindex; }
	}
}
