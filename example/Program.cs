// The start: does the engine host's part. It builds the scenes from the game's real classes and
// prefabs (Unity would load them from scene files, which are not written) and runs the engine loop
// on typed commands, one a line from standard input; the game only advances on `wait`.
//
// Options: --screen WIDTHxHEIGHT (default 2048x1536; a height of 720 or less gives the Mobile
// screens), --exhibition (GameController.forExhibition), --prefs FILE (PlayerPrefs, default
// game.prefs). Commands: wait S | tap NAME | touch X Y | touch @NAME | move X Y | release |
// tilt X Y Z | key NAME | type TEXT | enter | screen | quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] pargs)
	{
		int width = 2048, height = 1536;
		bool exhibition = false;
		string prefs = "game.prefs";
		for (int i = 0; i < pargs.Length; i++)
		{
			if (pargs[i] == "--screen")
			{
				string[] size = pargs[++i].Split('x');
				width = int.Parse(size[0]);
				height = int.Parse(size[1]);
			}
			else if (pargs[i] == "--exhibition") exhibition = true;
			else if (pargs[i] == "--prefs") prefs = pargs[++i];
		}
		
		Host.SetScreenSize(width, height);
		Host.SetPrefsFile(Path.GetFullPath(prefs));
		Host.RegisterScene("02_Base_Empty", () => { });
		Host.RegisterScene("Appenzell-New", () => BuildLevelScene("Appenzell-New"));
		Host.RegisterScene("Zuerich-New", () => BuildLevelScene("Zuerich-New"));
		Host.Build(() => BuildStartScene(exhibition));
		
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit")
				break;
			Command(line.Trim());
		}
		if (Host.QuitRequested)
			Console.WriteLine("Application.Quit");
		return 0;
	}
	
	#region Scenes
	
	/// <summary>
	/// The start scene, kept for the whole run: the controllers on one object, UIController on another.
	/// </summary>
	static void BuildStartScene(bool pexhibition)
	{
		GameObject game = new GameObject("Game");
		game.AddComponent<GameController>().forExhibition = pexhibition;
		game.AddComponent<GameSettings>();
		game.AddComponent<EventManager>();
		game.AddComponent<Statistics>();
		game.AddComponent<AwardController>();
		game.AddComponent<HighScoreController>();
		game.AddComponent<SocialController>();
		game.AddComponent<GoogleAnalyticsController>();
		game.AddComponent<SceneController>();
		game.AddComponent<AudioController>();
		game.AddComponent<StageController>();
		game.AddComponent<ScoreController>();
		BowlController bowls = game.AddComponent<BowlController>();
		bowls.talerbecken01 = Prefab<Bowl>("Prefabs/Bowls/Talerbecken1");
		bowls.talerbecken02 = Prefab<Bowl>("Prefabs/Bowls/Talerbecken2");
		bowls.talerbecken03 = Prefab<Bowl>("Prefabs/Bowls/Talerbecken3");
		bowls.salatsieb = Prefab<Bowl>("Prefabs/Bowls/Salatsieb");
		bowls.dinosaurier = Prefab<Bowl>("Prefabs/Bowls/Dinosaurier");
		bowls.keramik = Prefab<Bowl>("Prefabs/Bowls/Keramik");
		
		new GameObject("UI").AddComponent<UIController>();
	}
	
	/// <summary>
	/// A level: camera above the bowl looking down, the coin controller with its reference at the
	/// bowl's centre, the coin dummy above the bowl, the coin board beside it, the ring controller.
	/// Application.LoadLevel runs it as a scene build: Awake comes after it, as in a loaded scene.
	/// </summary>
	static void BuildLevelScene(string pname)
	{
		GameObject scene = new GameObject(pname);
		
		GameObject cameraObject = Child("Main Camera", scene);
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(0f, 10f, 0f);
		cameraObject.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		cameraObject.AddComponent<Camera>().fieldOfView = 32f;
		cameraObject.AddComponent<CameraController>();
		
		GameObject reference = Child("Reference", scene);
		reference.transform.position = new Vector3(0f, 2f, 0f);
		
		CoinDummy dummy = Child("CoinDummy", scene).AddComponent<CoinDummy>();
		dummy.transform.position = new Vector3(0f, 2f, 0f);
		
		CoinBoard board = Child("CoinBoard", scene).AddComponent<CoinBoard>();
		board.transform.position = new Vector3(-3f, 0.5f, -0.6f);
		board.coinPrefab = Resources.Load("Prefabs/Coin") as GameObject;
		board.marblePrefab = Resources.Load("Prefabs/Marble") as GameObject;
		
		CoinController coins = Child("CoinController", scene).AddComponent<CoinController>();
		coins.reference = reference;
		coins.coinDummy = dummy;
		coins.board = board;
		
		RingController rings = Child("RingController", scene).AddComponent<RingController>();
		rings.ringPrefab = Prefab<Ring>("Prefabs/Ring");
		rings.openingRingPrefab = Prefab<OpeningRing>("Prefabs/OpeningRing");
	}
	
	static GameObject Child(string pname, GameObject pparent)
	{
		GameObject gameObject = new GameObject(pname);
		gameObject.transform.parent = pparent.transform;
		return gameObject;
	}
	
	static T Prefab<T>(string ppath) where T : Component
	{
		return Resources.Load(ppath, typeof(T)) as T;
	}
	
	#endregion
	
	#region Commands
	
	static void Command(string pline)
	{
		string[] words = pline.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		string rest = pline.Substring(words[0].Length).Trim();
		
		switch (words[0])
		{
			case "wait":
				Host.Run(Number(words[1]));
				break;
			case "tap":
				GameObject button = Find(rest);
				if (button != null) UICamera.Tap(button);
				break;
			case "touch":
			case "move":
				Vector3 point = rest.StartsWith("@") ? ScreenPoint(rest.Substring(1)) : new Vector3(Number(words[1]), Number(words[2]), 0f);
				Host.SetMousePosition(point.x, point.y);
				if (words[0] == "touch") Host.SetMouseButton(0, true);
				break;
			case "release":
				Host.SetMouseButton(0, false);
				break;
			case "tilt":
				Host.SetAcceleration(new Vector3(Number(words[1]), Number(words[2]), Number(words[3])));
				break;
			case "key":
				Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
				break;
			case "type":
				Host.TypeText(rest);
				break;
			case "enter":
				Host.CloseKeyboard();
				break;
			case "screen":
				PrintScreen();
				break;
			default:
				Console.WriteLine("unknown command: " + pline);
				break;
		}
	}
	
	static float Number(string ptext)
	{
		return float.Parse(ptext, CultureInfo.InvariantCulture);
	}
	
	/// <summary>
	/// The active object of that name, the most recently made one when there are several.
	/// </summary>
	static GameObject Find(string pname)
	{
		GameObject found = Walk().LastOrDefault(g => g.name == pname && g.activeInHierarchy);
		if (found == null)
			Console.WriteLine("no active object " + pname);
		return found;
	}
	
	static Vector3 ScreenPoint(string pname)
	{
		GameObject target = Find(pname);
		return target != null && Camera.main != null ? Camera.main.WorldToScreenPoint(target.transform.position) : Vector3.zero;
	}
	
	static IEnumerable<Transform> Children(GameObject pparent)
	{
		for (int i = 0; i < pparent.transform.childCount; i++)
			yield return pparent.transform.GetChild(i);
	}
	
	static IEnumerable<GameObject> Walk()
	{
		Stack<GameObject> open = new Stack<GameObject>(Host.Roots.Reverse());
		while (open.Count > 0)
		{
			GameObject current = open.Pop();
			yield return current;
			foreach (Transform child in Children(current).Reverse())
				open.Push(child.gameObject);
		}
	}
	
	/// <summary>
	/// Prints the game state, the open UI roots, the text of every active label by object name and
	/// the bowls shown; "--" ends it, on the log too, so a reader knows the log is in up to there.
	/// </summary>
	static void PrintScreen()
	{
		GameController game = GameController.Instance;
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
			"state: {0}  mode: {1}  credits: {2}  score: {3}  multiplier: x{4}  stage: {5}  reputation: {6:0.00}",
			game.State, game.GameMode, game.Credits, ScoreController.Instance.Score, ScoreController.Instance.Multiplier,
			StageController.Instance.Stage, game.Reputation));
		if (SceneController.Instance.bowl)
			Console.WriteLine("level bowl: " + SceneController.Instance.bowl.Type);
		PrintCoin();
		Console.WriteLine("ui: " + string.Join(", ", Children(UIController.Instance.gameObject)
			.Where(t => t.gameObject.activeInHierarchy && t.GetComponent<BaseUI>() != null).Select(t => t.GetComponent<BaseUI>().Type)));
		foreach (GameObject gameObject in Walk().Where(g => g.activeInHierarchy))
		{
			UILabel label = gameObject.GetComponent<UILabel>();
			if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
				Console.WriteLine(gameObject.name + ": " + label.text.Replace("\n", "\\n"));
			ShowroomBowl bowl = gameObject.GetComponent<ShowroomBowl>();
			if (bowl != null)
				Console.WriteLine("bowl: " + bowl.Type);
		}
		Console.WriteLine("--");
		Console.Error.WriteLine("--");
	}
	
	/// <summary>
	/// In a level with a coin in play: its distance from the bowl's axis, the current ring's band and
	/// whether the coin counts as inside it.
	/// </summary>
	static void PrintCoin()
	{
		CoinController coins = CoinController.Instance;
		if (coins == null || !coins.ActiveCoin)
			return;
		Vector3 coin = coins.CoinPosition;
		string ring = "none";
		RingController rings = RingController.Instance;
		if (rings.Ring && rings.Ring.Segments.Count > 0)
		{
			Vector3[] vertices = rings.Ring.Segments[0].GetComponent<MeshCollider>().sharedMesh.vertices;
			IEnumerable<float> radii = vertices.Select(v => new Vector2(v.x, v.z).magnitude);
			ring = string.Format(CultureInfo.InvariantCulture, "{0:0.00}-{1:0.00}", radii.Min(), radii.Max());
		}
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "coin: {0}  radius: {1:0.00}  ring: {2}  inside: {3}",
			coins.ActiveCoin.State, new Vector2(coin.x, coin.z).magnitude, ring, rings.IsCoinInside() ? "yes" : "no"));
	}
	
	#endregion
}
