using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIController : GameObjectX {

	private static UIController instance;
	public static UIController Instance {
		get {
			
			if (instance == null) instance = GameObject.FindObjectOfType(typeof(UIController)) as UIController;
			
			return instance;
		}
	}
	
	private bool initialized = false;
	public bool Initialized { get { return initialized; } }
	
	
	#region variables ##################################################
	
	public List<UIContainer> activeUIs = new List<UIContainer>();
	
	private BaseUI activeUI;
	private BaseUI lastUI;
	
	private float delayDefault = 0.2f;
	
	/// <summary>
	/// Color sheet for hightlight text replacement
	/// </summary>
	private string[,] colors = new string[,] {
		{ "color", "ffffff"},
		{ "color_red", "e20613" },
		{ "color_blue", "40a0ff" },
		{ "color_yellow", "fbcc17" },
		{ "color_green", "6c9e36" } 
	};
	#endregion
	
	#region general functions ###########################################
	
	private void Initialize () {
		initialized = true;
	}
	
	public override void Awake () {
		
		base.Awake();
		DontDestroyOnLoad(this);
	}
	
	private void Start () {
		
		ShowUI(UIType.Background);
		ShowUI(UIType.Intro);
	}
	
	private void Update () {
		
		if (!initialized) Initialize();
	}
	
	
	public override void HandleEventSetGameState (GameState pstate) {
		
		base.HandleEventSetGameState(pstate);
		
		// show the blackboard when resetting
		if (pstate == GameState.ResetScene && GameController.Instance.PlatformType == PlatformType.Mobile) LoadUI(UIType.Blackboard);
		
		if (pstate == GameState.InitScene) ShowUI(UIType.Game);
		if (pstate == GameState.GameOver) ShowUI(UIType.GameOver);
	}
	
	#endregion #################################################
	#region show functions ############################################
	
	/// <summary>
	/// Shows the ui.
	/// </summary>
	/// <param name="ptype">Ptype.</param>
	public static void ShowUI (UIType ptype) {
		
		ShowUI(ptype, Instance.delayDefault, true);
	}
	
	/// <summary>
	/// Gets the UI container.
	/// </summary>
	/// <returns>The UI container.</returns>
	/// <param name="ptype">Ptype.</param>
	private UIContainer GetUIContainer (UIType ptype) {
		
		foreach (UIContainer ui in activeUIs) {
			if (ui.Type == ptype) return ui;
		}
		
		return null;
	}
	
	
	/// <summary>
	/// Shows the ui.
	/// </summary>
	/// <param name="ptype">Ptype.</param>
	/// <param name="pdelay">Fade duration of 'hide other'.</param>
	/// <param name="phideOther">If set to <c>true</c>, 'hide other' will be called.</param>
	public static void ShowUI (UIType ptype, float pdelay, bool phideOther) {
		
		// cancel the display of the game over ui if there is new things to unlock
		if (ptype == UIType.GameOver && !instance.CheckGameOver()) return;
		
		UIContainer container = instance.CreateNewUIContainer(ptype);
		
		if (container != null) {
			if (phideOther) instance.HideActiveUIs();
			
			instance.StartCoroutine(instance.LoadUIDelay(container, pdelay, true));
		}
	}
	
	
	/// <summary>
	/// Checks the game over.
	/// </summary>
	/// <returns><c>true</c>, if over was checked, <c>false</c> otherwise.</returns>
	private bool CheckGameOver () {
		
		if (AwardController.Instance.RecentUnlockedAwards.Count > 0) {
			
			UIController.ShowUI(UIType.AwardsUnlocked);
			return false;
		}
		
		if (BowlController.Instance.RecentUnlockedBowls.Count > 0) {
			
			UIController.ShowUI(UIType.BowlsUnlocked);
			return false;
		}
		
		if (!PlayerPrefs.HasKey(PlayerPrefsKeys.SendPlayerName)) {
			
			PlayerPrefs.SetString(PlayerPrefsKeys.SendPlayerName, "true");
			
			UIController.ShowUI(UIType.Legal);
			return false;
		}
		
		
		return true;
	}
	
	
	/// <summary>
	/// Cleanups all active ui instances.
	/// </summary>
	private void HideActiveUIs () {
		
		for (int i=0; i<activeUIs.Count; i++) {
			
			UIContainer ui = activeUIs[i];
			
			if (ui.UI != null) {
				
				if (!ui.UI.AvoidHide) ui.UI.Hide();
				if (!ui.UI.AvoidDestroyOnHide) {
					
					activeUIs.RemoveAt(i);
					i--;
				}
			}
		}
		
		GameController.Instance.MemoryCleanup();
	}
	
	private bool CheckActiveUI (UIType ptype) {
		
		foreach (UIContainer ui in activeUIs) {
			if (ui.Type == ptype) {
				return false;
			}
		}
		
		return true;
	}
	
	public void ShowLastUI () {
		// The last UI is destroyed once hidden; its type still names it
		if ((object)lastUI != null) ShowUI(lastUI.Type);
	}
	
	/// <summary>
	/// Instanciates the ui without fading.
	/// </summary>
	/// <param name="ptype">Ptype.</param>
	public static void ShowUIInstantly (UIType ptype) {
		ShowUI(ptype, 0, true);
	}
	
	#endregion #######################################################
	#region load functions #############################################
	
	/// <summary>
	/// Loads the ui, but do not show it.
	/// </summary>
	/// <param name="ptype">Ptype.</param>
	public static void LoadUI (UIType ptype) {
		
		UIContainer container = instance.CreateNewUIContainer(ptype);
		
		if (container != null) {
			
			instance.StartCoroutine(instance.LoadUIDelay(container, instance.delayDefault, false));
		}
	}
	
	/// <summary>
	/// Creates the new UIContainer.
	/// </summary>
	/// <returns>The new UIContainer.</returns>
	/// <param name="ptype">Ptype.</param>
	private UIContainer CreateNewUIContainer (UIType ptype) {
		
		if (CheckActiveUI(ptype)) {
			
			if (Debug.isDebugBuild) Debug.Log("!*** UI ["+ptype+"] is NOT ACTIVE");
			
			UIContainer container = new UIContainer();
			container.Type = ptype;
			activeUIs.Add(container);
			
			return container;
		}
		
		else Debug.LogWarning("!*** UI ["+ptype+"] is already active, cancel operation"); 
		
		return null;
	}
	
	/// <summary>
	/// Loads the UI async with fadings.
	/// </summary>
	/// <param name="pcontainer">Pcontainer.</param>
	/// <param name="pdelay">Pdelay.</param>
	private IEnumerator LoadUIDelay (UIContainer pcontainer, float pdelay, bool pautoShow) {
		
		if (Debug.isDebugBuild) Debug.Log("!*** Show ui : " + pcontainer.Type);
		
		
		if (activeUI) {
			pdelay += activeUI.DestroyDelay;
			
			if (activeUI) lastUI = activeUI;
		}
		
		yield return new WaitForSeconds(pdelay);
		
		string path = "UI/Roots/" + GameController.Instance.PlatformType.ToString() + "/" + pcontainer.Type.ToString() + "_" + GameController.Instance.PlatformType.ToString() + "_UIRoot";
		Object prefab = Resources.Load(path);
		
		
		if (Debug.isDebugBuild) Debug.Log("!* Load ui : " + pcontainer.Type + "\nfrom : " + path);
		
		yield return new WaitForSeconds(0.2f);
		
		if (prefab) {
			
			GameObject instanceUI = Instantiate(prefab, instance.transform.position, Quaternion.identity) as GameObject;
			instanceUI.transform.parent = instance.transform;
			
			yield return new WaitForSeconds(0.2f);
			
			activeUI = instanceUI.GetComponent<BaseUI>();
			
			if (pautoShow) activeUI.Show();
			
			pcontainer.UI = activeUI;
			
			EventManager.DoEventShowUI(pcontainer.Type);
		}
		
		
		else {
			activeUIs.Remove(pcontainer);
			if (Debug.isDebugBuild) Debug.LogError(this.name + " : Cannot find the ui root prefab for " + pcontainer.Type.ToString()); 
		}
	}
	
	/// <summary>
	/// Returns the specific active UI.
	/// </summary>
	/// <returns>The active U.</returns>
	/// <param name="ptype">Ptype.</param>
	public BaseUI GetActiveUI (UIType ptype) {
		
		foreach (UIContainer ui in activeUIs) {
			if (ui.Type == ptype) return ui.UI;
		}
		
		return null;
	}
	
	
	/// <summary>
	/// Hide the specified pui.
	/// </summary>
	/// <param name="pui">Pui.</param>
	public static void HideUI (BaseUI pui) {
		pui.Hide();
	}
	
	#endregion #################################################
	
	
	#region text and format functions ########################
	
	public Color ColorHighlight {
		get {
			
			if (GameController.Instance.GameMode == GameMode.AR) return new Color32(231, 37, 34, 255);
			else return new Color32(64, 160, 255, 255);
		}		
	}
	
	/// <summary>
	/// Highlights the specified text.
	/// </summary>
	/// <param name="ptext">Ptext.</param>
	public static string Highlight (string ptext) {
		return "[" + instance.GetColor("color") + "]" + ptext + "[-]";
	}
	
	/// <summary>
	/// Highlights the specified text in the specifed color.
	/// </summary>
	/// <param name="ptext">Ptext.</param>
	/// <param name="pcolorKey">Pcolor key.</param>
	public static string Highlight (string ptext, string pcolorKey) {
		return "[" + instance.GetColor(pcolorKey) + "]" + ptext + "[-]";
	}
	
	/// <summary>
	/// Replaces all color tags with the current color of the game.
	/// </summary>
	/// <param name="pstring">Pstring.</param>
	public static string ReplaceColorTag (string pstring) {
		
		string s = pstring;
		for (int i=0; i<(instance.colors.Length/2); i++) {
			
			string tag = instance.colors[i, 0];
			
			string color = instance.GetColor(tag);
			s = s.Replace("["+tag+"]", "["+color+"]");
		}
		
		return s;
	}
	
	/// <summary>
	/// Returns the color code depending on the current game and the given color string.
	/// </summary>
	/// <returns>The color.</returns>
	/// <param name="ptag">Ptag.</param>
	private string GetColor (string ptag) {
		
		// normal color is game specific
		if (ptag == "color") {
			
			if (GameController.Instance.GameMode == GameMode.AR) return GetColor("color_red");
			else return GetColor("color_blue");
		}
		
		// else returns specific color
		else {
			
			for (int i=0; i<(colors.Length / 2); i++) {
				if (colors[i, 0] == ptag) return colors[i, 1];
			}
		}
		
		return ptag;
	}
	
	/// <summary>
	/// Inserts a apostrophe into the specified floating point number, and converts it to string.
	/// </summary>
	/// <returns>The apostrophe.</returns>
	/// <param name="pstring">Pstring.</param>
	/// <param name="psteps">Psteps.</param>
	public string InsertApostrophe (string pstring, int psteps) {
		
		string s = string.Empty;
		
		for (int i=0; i<pstring.Length; i++) {
			string n = pstring.Substring(pstring.Length - (i+1), 1);
			
			if (i != 0 && (i % psteps == 0)) n = n + "'";
			
			s = n + s;
		}
		
		return s;
	}
	
	#endregion #########################################
	#region controller functions ########################
	
	/// <summary>
	/// Starts the game.
	/// </summary>
	public void StartGame () {
		GameController.Instance.StartGame();
	}
	
	
	public void RestartGame () {
		
		if (!GameController.Instance.ForExhibition) GameController.Instance.State = GameState.InitScene;
	}
	
	public void ExitGame () {
		
		StartCoroutine(ExitGameDelay());
	}
	
	private IEnumerator ExitGameDelay () {
		
		ShowUI(UIType.Background);
		yield return new WaitForSeconds(2);
		
		GameController.Instance.State = GameState.Undefined;
		
		ShowUI(UIType.Start);
	}
	
	public void SwitchDifficulty () {
		HideActiveUIs();
		
		StartCoroutine(SwitchDifficultyDelay());
	}
	
	private IEnumerator SwitchDifficultyDelay () {
		
		yield return new WaitForSeconds(0.2f);
		
		GameController.Instance.MemoryCleanup();
		
		GameController.Instance.SwitchGameMode();
		
		ShowUI(UIType.Start);
		
	}
	
	public void OpenURL (string purl) {
		
		Application.OpenURL(purl);
	}
	
	public void OpenURLIxvovex () {
		
		OpenURL("http://www.brand.example");
	}
	
	public void OpenURLDradelix () {
		
		OpenURL("http://www.studio.example");
	}
	
	public void MailtoIxvovex () {
		
		OpenURL("mailto:info@brand.example");
	}
	
	public void OpenFacebook () {
		
		OpenURL("http://www.facebook.com/examplebrand");
	}
	
	public void OpenTwitter () {
		
		OpenURL("https://twitter.com/examplebrand");
	}
	
	public void ShowYoutubeHelp () {
		
		OpenURL("http://static.studio.example/talerschwingen_movie?type=" + GameController.Instance.PlatformType.ToString());
	}
	
	#endregion #################################################
}
