/*
 * Base for achievements. Each subclass sets its type, mode and key in Awake, checks its own
 * condition, and then calls Unlock. Unlock stores the award in PlayerPrefs and reports it to
 * AwardController, the audio, the exhibition server and analytics. Start turns the key into its
 * stored form and restores the unlocked flag from PlayerPrefs.
 */
using UnityEngine;

public class Award : MonoBehaviour {
	
	protected GameController gameController;
	protected Statistics statistics;
	
	public bool unlockDebug;
	
	public bool unlocked;
	public AwardType type;
	public GameMode gameMode;
	public string key = "award_nokey";
	
	protected string descriptionReplacementValue = string.Empty;


	public bool Unlocked {
		get { return unlocked; }
	}

	public AwardType Type {
		get { return type; }
	}
	
	public GameMode GameMode {
		get { return gameMode; }
	}

	public string Description {
		get {
			if (unlocked) {
				return LanguageManager.lcl(key + "_description_unlocked").Replace("[value]", descriptionReplacementValue);
			} else {
				return LanguageManager.lcl(key + "_description_requirement").Replace("[value]", descriptionReplacementValue);	
			}
		}
	}


	// Use this for initialization
	public virtual void Awake () {
		gameController = GameController.Instance;
		statistics = Statistics.Instance;
	}
	
	// Use this for initialization
	public virtual void Start () {
		// Runs in Start, after subclasses have set key in Awake. Description relies on this
		// prefixed key, so "games_played" becomes "award_games_played".
		key = "award_" + key;
		
		if (GameController.Instance.ResetAwards) {
			PlayerPrefs.DeleteKey(key);
		} 
			
		// Only the key's presence counts, not the stored value.
		if (PlayerPrefs.HasKey(key)) {
			unlocked = true;
		}
		
		
		
		if (GameController.Instance.DebugMode) {
			Unlock();
		}
	}
	
	public virtual bool Unlock() {
		if (unlocked == true) {
			if (Debug.isDebugBuild) {
				Debug.LogWarning(this.name + " : Award [" + type + "] already unlocked");
			}
			
			return false;
		}
		
		
		if (Debug.isDebugBuild) {
			Debug.Log(this.name + " : Award [" + type + "] unlocked");
		}
		
		
		// Must come before the controller call. AwardController.Unlock calls Unlock again, and the
		// false return from this already-unlocked award is what makes the controller record it and
		// check bowl unlocks.
		unlocked = true;
		
		PlayerPrefs.SetString(key, unlocked.ToString());
		
		AwardController.Instance.Unlock(type);
		
		// Play sound
		AudioController.Instance.PlayRandomAudioClip("juchzer");
		
		// Post to exhibition server
		if (GameController.Instance.ForExhibition) {
			ExhibitionServer.Instance.PostAward(this);
		}
		
		// Tracking unlocking
		GoogleAnalytics.Client.SendEventHit("Unlocks", "Awards", type.ToString(), 1);
		
		return true;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if (Application.isEditor && unlockDebug == true) {
			unlockDebug = false;
			Unlock();
		}
	
		if (unlocked) return;
	}
	
	

}
