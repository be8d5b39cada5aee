/*
 * Holds the global game state machine plus device settings, credits, reputation and play time, and
 * persists across scene loads. Once the UI controller reports ready, it waits two seconds and
 * enters Undefined, which loads the empty base level. StartGame loads the mode's level, and
 * SceneController then sets InitScene, which refills credits and moves straight on to InitCoin.
 * Each SetState broadcasts through EventManager. While Running, Update moves reputation toward 1
 * or 0 depending on whether the ring holds the coin.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GameController : MonoBehaviour
{
	static GameController instance;
	private bool initialized;
	public string bundleVersion = string.Empty;
	public bool inDebugMode;
	public bool useAccelerometer;
	public bool autoPlatformType = true;
	public bool autoScreenType = true;
	public PlatformType platformType;
	public ScreenType screenType = ScreenType.HD;
	string deviceAlias = "unknown-device";
	
	public GameMode gameMode = GameMode.AR;
	
	/// <summary>
	/// Refilled from creditsDefault at InitScene; a value of 0 on reaching InitCoin ends the game.
	/// </summary>
	int credits;
	public int CreditsDefault { get { return creditsDefault; } set { creditsDefault = value; } }
	int creditsDefault = 3;
	
	/// <summary>
	/// Stays between 0 and 1, because it is reset to 1 and otherwise moved only by MoveTowards
	/// toward 0 or 1.
	/// </summary>
	float reputation = 1f;
	float reputationMin;
	float reputationFilter = 0.05f;
	
	float deviceMotion;
	float playTimeRoundSeconds;
	float playTimeTotalSeconds;
	
	// Dev functions
	public bool forExhibition;
	public bool resetAwards;
	public bool resetStatistics;
	public bool doMemoryCleanup;
	
	
	
	#region Public getters and setters
	
	public static GameController Instance
	{
		get
		{
			if (instance == null)
				instance = GameObject.FindObjectOfType<GameController>();
			
			return instance;
		}
	}
	
	public bool DebugMode {
		get {
			// Outside the editor the flag is forced off and stays off, whatever the inspector
			// says. ResetAwards and ResetStatistics behave the same way.
			if (!Application.isEditor)
				inDebugMode = false;
			
			return inDebugMode;
		}
	}
	
	public string BundleVersion { get { return bundleVersion; } }
	
	public bool UseAccelerometer { get { return useAccelerometer; } set { useAccelerometer = value; } }
	public PlatformType PlatformType { get { return platformType; } }
	void SetPlatformType(PlatformType ptype) { if (autoPlatformType) platformType = ptype; }
	public ScreenType ScreenType { get { return screenType; } }
	void SetScreenType(ScreenType ptype) { if (autoScreenType) screenType = ptype; }
	public string DeviceAlias { get { return deviceAlias; } }
	/// <summary>
	/// Callable without a live instance. It reruns the screen check before answering, and returns
	/// the same default alias when no instance is cached.
	/// </summary>
	public static string GetDeviceAlias() { if (instance) { instance.InitDeviceSettings(); return instance.deviceAlias; } return "unknown-device"; }
	
	public GameMode GameMode
	{
		get {
			return gameMode;
		}
		set {
			gameMode = value;
			// Language follows the mode: AR selects "ch", and every other mode selects "de".
			if (gameMode == GameMode.AR)	LanguageManager.Language = "ch";
			else							LanguageManager.Language = "de";
		}
	}
	
	public void SwitchGameMode()
	{
		// Goes through the property so the language changes with the mode.
		if (gameMode == GameMode.AR)	GameMode = GameMode.ZH;
		else							GameMode = GameMode.AR;
	}
	
	public string Difficulty
	{
		get {
			if (gameMode == GameMode.AR)	return "hard";
			else							return "easy";
		}
	}
	
	public int Credits { get { return credits; } set { credits = value; } }
	public float Reputation { get { return reputation; } }
	public float ReputationFilter { get { return reputationFilter; } set { reputationFilter = value; } }
	
	public float DeviceMotion { get { return deviceMotion; } set { deviceMotion = value; } }
	/// <summary>
	/// Adds the running round's time to the stored total, which is only brought up to date at
	/// InitCoin.
	/// </summary>
	public float PlayTimeTotalSeconds { get { return playTimeTotalSeconds + playTimeRoundSeconds; } }
	public bool ForExhibition { get { return forExhibition; } }
	
	public bool ResetAwards { get { if (!Application.isEditor) resetAwards = false; return resetAwards; } }
	public bool ResetStatistics { get { if (!Application.isEditor) resetStatistics =  false; return resetStatistics; } }
	
	#endregion
	
	
	
	#region Initialization
	
	// Standard methods
	void Awake()
	{
		DontDestroyOnLoad(this);
		// Caches whichever GameController the scene search returns, not necessarily this one if
		// several exist.
		instance = GameObject.FindObjectOfType(typeof(GameController)) as GameController;
		
		// Device player prefs
		if (!Application.isEditor)
		{
			// On device builds, inspector values are overridden: AR mode, no debug, accelerometer
			// on, automatic detection, no resets.
			this.GameMode = GameMode.AR;
			
			inDebugMode = false;
			useAccelerometer = true;
			
			autoPlatformType = true;
			autoScreenType = true;
		
			resetAwards = false;
			resetStatistics = false;
		}
		InitDeviceSettings();
	}
	
	public GameObject CreateEmpty(string pname, Transform pparent=null)
	{
		// Prefixes the name with "(+) "; with no parent the object stays at the scene root.
		GameObject gameObject = new GameObject("(+) " + pname);
		if (pparent != null)
			gameObject.transform.parent = pparent;
		
		return gameObject;
	}
	
	#endregion
	
	
	
	#region Platform specific input
	
	public void InitDeviceSettings()
	{
		// Chooses by screen height: 1080 gives Tablet and HD, 720 gives Mobile and HD, and 480
		// gives Mobile and SD. The setters ignore the result when automatic detection is off.
		if (Screen.height > 720)
		{
			SetPlatformType(PlatformType.Tablet);
			SetScreenType(ScreenType.HD);
		}
		else
		{
			SetPlatformType(PlatformType.Mobile);
			if (Screen.height > 480)		SetScreenType(ScreenType.HD);
			else							SetScreenType(ScreenType.SD);
		}
		
		// Set to "Android" whatever the platform.
		deviceAlias = "Android";
	}
	
	
	
	#endregion
	
	
	
	#region Coroutines
	
	void Initialize()
	{
		// Set before the coroutine starts so Update triggers initialization only once.
		initialized = true;
		StartCoroutine(InitializeDelay());
	}
	IEnumerator InitializeDelay()
	{
		yield return new WaitForSeconds(2f);
		this.GameMode = GameMode.AR;
		
		SetState(GameState.Undefined);
	}
	
	public void StartGame()
	{
		StartCoroutine(StartGameDelay());
	}
	
	IEnumerator StartGameDelay()
	{
		UIController.ShowUI(UIType.Loader);
		yield return new WaitForSeconds(2f);
		// The scene controller applies InitScene after the level and bowl are ready.
		SceneController.Instance.LoadScene(GameState.InitScene);
	}
	
	
	bool Loading
	{
		get	{ return SceneController.Instance.Loading; }
	}
	
	#endregion
	
	
	
	#region State handling
	
	public GameState State { get { return state; } set { SetState(value); } }
	public GameState state;
	public GameState StateLast { get { return stateLast; } }
	public GameState stateLast;
	
	void SetState(GameState pstate)
	{
		// Nested calls below overwrite stateLast again, so InitScene followed by InitCoin leaves
		// stateLast as InitScene.
		stateLast = state;
		state = pstate;
		
		// Undefined broadcasts and returns early, skipping the final broadcast at the end.
		if (state == GameState.Undefined)
		{
			MemoryCleanup();
			Application.LoadLevel("02_Base_Empty");
			
			EventManager.DoEventSetGameState(state);
			return;
		}
		else if (state == GameState.InitScene)
		{
			MemoryCleanup();
			EventManager.DoEventSetGameState(state);
		
			// Credits refill only here. The State assignment then recurses, so listeners hear
			// InitScene and then InitCoin.
			credits = creditsDefault;
			State = GameState.InitCoin;
			return;
		}
		else if (state == GameState.InitCoin)
		{
			MemoryCleanup();
			
			// Folds the finished round into the stored total and zeroes the round timer. For
			// example, a stored 100 s plus a 30 s round writes 130 s.
			playTimeTotalSeconds = Statistics.Instance.GetFloat(StatsType.PlayTimeTotalSeconds) + playTimeRoundSeconds;
			Statistics.Instance.UpdateStats(StatsType.PlayTimeTotalSeconds, playTimeTotalSeconds);
			playTimeRoundSeconds = 0f;
			
			ResetReputation();
			
			// With no credits left, listeners still get InitCoin, then the recursive call
			// broadcasts GameOver.
			if (credits == 0)
			{
				// Needed to show results
				EventManager.DoEventSetGameState(state);
				
				State = GameState.GameOver;
				return;
			}
		}
		else if (state == GameState.InitStage)
		{
			ResetReputation();
		}
		else if (state == GameState.GameOver)
		{
			// Only AR and ZH have per-mode counters; the overall count rises on every game over.
			if (gameMode == GameMode.AR)	Statistics.Instance.UpdateStats(StatsType.GamesPlayedHard, Statistics.Instance.GetInt(StatsType.GamesPlayedHard) + 1);
			if (gameMode == GameMode.ZH)	Statistics.Instance.UpdateStats(StatsType.GamesPlayedEasy, Statistics.Instance.GetInt(StatsType.GamesPlayedEasy) + 1);
			Statistics.Instance.UpdateStats(StatsType.GamesPlayed, Statistics.Instance.GetInt(StatsType.GamesPlayed) + 1);
		}
		
		
		EventManager.DoEventSetGameState(state);
	}
	
	
	public void ResetReputation()
	{
		reputation = 1f;
		// reputationMin tracks the lowest reputation of the round and resets with it.
		reputationMin = reputation;
	}
	public float ReputationMin { get { return reputationMin; } }
	
	
	void Update()
	{
		// UIController.Instance must exist from the first frame.
		if (!initialized && UIController.Instance.Initialized)
		{
			Initialize();
		}
		
		
		// Developer utils
		if (doMemoryCleanup)
		{
			doMemoryCleanup = false;
			MemoryCleanup();
		}
		
		
		if (state == GameState.InitStage || state == GameState.Running)
		{
			// Round time counts only during InitStage and Running, so pauses and menus are
			// excluded.
			playTimeRoundSeconds += Time.deltaTime;
		}
		
		
		if (state == GameState.Running)
		{
			float reputationLossPerSecond = 0f;
			float reputationGainPerSecond = 0f;
			
			
			//  Bad reaction fade-out
			if (reputation == 0)
			{
				// The exact comparison holds because MoveTowards lands exactly on 0. An active
				// coin must exist here, and it is set Inactive on every frame while reputation
				// stays 0.
				CoinController.Instance.ActiveCoin.State = CoinState.Inactive;
			}
			else
			{
				// Good reaction fade-in
				if (RingController.Instance.IsCoinInside())
				{
					// Recovery is faster in ZH: from 0.5, full reputation takes 5 s in AR and 1.25
					// s in ZH.
					if (gameMode == GameMode.AR)	reputationGainPerSecond = 0.1f;
					if (gameMode == GameMode.ZH)	reputationGainPerSecond = 0.4f;
					reputation = Mathf.MoveTowards(reputation, 1f, reputationGainPerSecond * Time.deltaTime);
				}
				else
				{
					// Loss grows with stage. At AR stage 3 it is 0.9 per second, draining full
					// reputation in about 1.1 s; at ZH stage 3 it is 0.6 per second.
					if (gameMode == GameMode.AR)	reputationLossPerSecond = 0.6f + 0.15f * (StageController.Instance.Stage - 1);
					if (gameMode == GameMode.ZH)	reputationLossPerSecond = 0.4f + 0.1f * (StageController.Instance.Stage - 1);
					
					reputation = Mathf.MoveTowards(reputation, 0f, reputationLossPerSecond * Time.deltaTime);
				}
				
				
				if (reputation < reputationMin)
					reputationMin = reputation;
			}
		}
	}
	
	#endregion
	
	
	
	#region Memory handling
	
	public void MemoryWarningReceived(string message)
	{
		MemoryCleanup();
	}
	
	/// <summary>
	/// Forces a collection, then unloads unreferenced assets through a coroutine that finishes over
	/// later frames.
	/// </summary>
	public void MemoryCleanup()
	{
		GC.Collect();
		StartCoroutine(UnloadAsync());
	}
	
	IEnumerator UnloadAsync()
	{
		yield return Resources.UnloadUnusedAssets();
	}
	
	void ListLoadedTextures()
	{
		UnityEngine.Object[] objects = Resources.FindObjectsOfTypeAll(typeof(Texture));
		
		string list = string.Empty;
		for (int i = 0; i < objects.Length; i++)
		{
			// Unnamed objects are skipped, but indices keep their place in the full array, so the
			// numbering has gaps.
			if (objects[i].name == string.Empty)
				continue;
			
			list += i + ". " + objects[i].name + "\n";
			
			if (i == 500)
				list = string.Empty;
		}
	}
	
	void ListLoadedAudio()
	{
		UnityEngine.Object[] objects = Resources.FindObjectsOfTypeAll(typeof(AudioClip));
		
		string list = string.Empty;
		for (int i = 0; i < objects.Length; i++)
		{
			if (objects[i].name == string.Empty)
				continue;
			
			list += i + ". " + objects[i].name + "\n";
		}
	}
	
	void ListLoadedGameObjects()
	{
		UnityEngine.Object[] objects = Resources.FindObjectsOfTypeAll(typeof(GameObject));
		
		string list = string.Empty;
		for (int i = 0; i < objects.Length; i++)
		{
			if (objects[i].name == string.Empty)
				continue;
			
			list += i + ". " + objects[i].name + "\n";
		}
	}
	
	#endregion
	
	
	public void ToggleMute(object message)
	{
		// Any nonzero volume mutes to 0, and unmuting always restores 1 rather than the previous
		// level.
		if (AudioListener.volume != 0)
			AudioListener.volume = 0;
		else
			AudioListener.volume = 1;
	}
}
