/*
 * Base for bowls: it holds the game mode, shape bounds and unlock state, and plays the bowl's in
 * and loop sounds when a coin is released. Init reads the unlock flag from PlayerPrefs under the
 * type name, and Unlock writes it there, so both rely on type being set. Start asks
 * AudioController for three audio sources named after the type. OnDestroy destroys them together
 * with the bowl.
 */
using UnityEngine;

public class Bowl : MonoBehaviour {

	public BowlType type;
	public GameMode mode;
	
	private bool unlocked;
	
	
	protected float radiusMax;
	protected float radiusMin;
	protected float heightMax;
	protected float heightMin;
	
	public AudioSourceX clipIn;
	public AudioSourceX clipOut;
	public AudioSourceX clipLoop;
	
	public BowlType Type { 
		get { 
			return type; 
		} 
		set {
			type = value; 
		}
	}

	public GameMode Mode { 
		get { 
			return mode; 
		} 
		set { 
			mode = value; 
		}
	}

	public bool Unlocked { 
		get { 
			return unlocked; 
		}
	}
	
	/// <summary>
	/// Returns false with no side effects when already unlocked. Otherwise it stores 1 under the
	/// type name, sends an analytics event and sets the flag.
	/// </summary>
	public bool Unlock () {
		if (unlocked == true) {
			if (Debug.isDebugBuild) {
				Debug.LogWarning(this.name + " : Bowl (" + type.ToString() + ") already unlocked");
			}
			
			return false;
		}
		
		if (Debug.isDebugBuild) {
			Debug.Log(this.name + " : Bowl (" + type.ToString() + ") unlocked");
		}
		
		// Save unlocked bowl
		PlayerPrefs.SetInt(type.ToString(), 1);
		
		// Tracking
		GoogleAnalytics.Client.SendEventHit("Unlocks", "Bowls", type.ToString(), 1);
		
		// Load unlocked bowl
		unlocked = true;
		
		return true;
	}

	public float RadiusMax {
		get {
			return radiusMax;
		}
		
		set {
			radiusMax = value;
		}
	}

	public float RadiusMin {
		get {
			return radiusMin;
		}
		
		set {
			radiusMin = value;
		}
	}

	public float HeightMax {
		get {
			return heightMax;
		}
		set {
			heightMax = value;
		}
	}

	public float HeightMin {
		get {
			return heightMin;
		}
		set {
			heightMin = value;
		}
	}
	

	// Use this for initialization
	void Awake () {
		EventManager.EventSetGameState += HandleEventSetGameState;
		EventManager.EventCoinReleased += HandleEventCoinReleased;
	}
	
	public virtual void Init () {
		gameObject.tag = "Bowl";
		gameObject.layer = LayerMask.NameToLayer("Bowl");

		if (PlayerPrefs.GetInt(type.ToString(), 0) == 0) {
			unlocked = false;
			
		} else {
			unlocked = true;
		}
	}

	/// <summary>
	/// Radius is height raised to a type-specific exponent. Keramik at height 0.5 uses 1/2.5 = 0.4,
	/// giving about 0.76, and a height of 1 always maps to 1. Other types return height unchanged.
	/// </summary>
	public virtual float GetRadiusForHeight(float height) {
		if (type == BowlType.Salatsieb) {
			return Mathf.Pow(height, 1f / (1.7f + height * 1.5f));
		} else if (type == BowlType.Dinosaurier) {
			return Mathf.Pow(height, 1f / (1.75f + height * 0.2f));
		} else if (type == BowlType.Keramik) {
			return Mathf.Pow(height, 1f / (2f + height));
		} else {
			return height;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Source names combine "bowl_" with the type name, such as bowl_Keramik, plus in, out or
		// loop.
		clipIn = AudioController.Instance.PrepareAudioClip("bowl_" + type.ToString(), "in");
		clipOut = AudioController.Instance.PrepareAudioClip("bowl_" + type.ToString(), "out");
		clipLoop = AudioController.Instance.PrepareAudioClip("bowl_" + type.ToString(), "loop", true);
	}
	
	
	// Event implementation
	void OnDestroy () {
		EventManager.EventSetGameState -= HandleEventSetGameState;
		EventManager.EventCoinReleased -= HandleEventCoinReleased;
		
		// Unity's null check also covers sources that are already destroyed.
		if (clipIn) {
			Destroy(clipIn.gameObject);
		}
		if (clipOut) {
			Destroy(clipOut.gameObject);
		}
		if (clipLoop) {
			Destroy(clipLoop.gameObject);
		}
	}
	
	void HandleEventSetGameState (GameState pstate)
	{
		// Stops the bowl's in and loop sounds when a new coin is set up.
		if (pstate == GameState.InitCoin) {
			// Stop sound
			clipIn.Stop();
			clipLoop.Stop();
		}
	}	
	
	void HandleEventCoinReleased (Coin pcoin) {
		if (clipIn) {
			clipIn.Play();
		}
		
		if (clipIn && clipLoop) {
			// Delays the loop by the in clip's length so that it follows the in clip. A 1.5 s in
			// clip gives Play(1.5), plus the loop source's own Delay minus 0.1 s.
			clipLoop.Play(clipIn.Clip.length);
		}
	}	
}
