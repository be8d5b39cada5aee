// Stand-in for the Unity engine: the host's side (the example and the tests drive the engine through Host).
// - SetPrefsFile(path): PlayerPrefs are loaded from and saved to that file. RegisterScene(name, builder): what
//   Application.LoadLevel(name) builds. SetScreenSize(width, height).
// - Build(builder): runs a scene builder; the objects it makes are active, their Awake/OnEnable run after it
//   (as Unity loads a scene), so fields set right after AddComponent are set before Awake. LoadLevel does the same.
// - Run(seconds): that many seconds of frames, stopping when Quit was requested.
// - SetMousePosition(x, y), SetMouseButton(button, down), SetAcceleration(v), PressKey(key): input for the
//   next frames; button Down/Up and key presses last one frame.
// - Keyboard: the open on-screen keyboard or null; TypeText(text) replaces its text (the user clears the field and types); CloseKeyboard() ends it.
// - QuitRequested: Application.Quit was called. Roots: the scene's root objects, inactive ones included.
// - Reset(): an empty scene at time 0 with default input, screen and no prefs file (for tests in one process).
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public static void SetPrefsFile(string ppath) { PlayerPrefs.Open(ppath); }
		public static void RegisterScene(string pname, Action pbuilder) { Engine.builders[pname] = pbuilder; }
		public static void SetScreenSize(int pwidth, int pheight) { Screen.width = pwidth; Screen.height = pheight; }

		public static void Build(Action pbuilder) { Engine.Build(pbuilder); }

		public static void Run(float pseconds)
		{
			for (int i = Mathf.RoundToInt(pseconds * 60f); i > 0 && !QuitRequested; i--) Engine.Frame();
		}

		public static void SetMousePosition(float px, float py) { Input.mousePosition = new Vector3(px, py, 0f); }
		public static void SetMouseButton(int pbutton, bool pdown) { Input.SetButton(pbutton, pdown); }
		public static void SetAcceleration(Vector3 pacceleration) { Input.acceleration = pacceleration; }
		public static void PressKey(KeyCode pkey) { Input.PressKey(pkey); }

		public static TouchScreenKeyboard Keyboard
		{
			get { return TouchScreenKeyboard.current != null && TouchScreenKeyboard.current.active ? TouchScreenKeyboard.current : null; }
		}

		public static void TypeText(string ptext) { if (Keyboard != null) Keyboard.text = ptext; }

		public static void CloseKeyboard()
		{
			TouchScreenKeyboard k = Keyboard;
			if (k == null) return;
			k.active = false;
		}

		public static bool QuitRequested { get { return Application.quitRequested; } }
		public static GameObject[] Roots { get { return Engine.Roots().ToArray(); } }

		public static void Reset()
		{
			Engine.Reset();
			Resources.cache.Clear();
			Input.Reset();
			SetScreenSize(1280, 720);
			PlayerPrefs.Open(null);
			TouchScreenKeyboard.current = null;
			Application.quitRequested = false;
		}
	}
}
