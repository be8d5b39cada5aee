using UnityEngine;
using System.Collections.Generic;

public class AwardController : GameObjectX
{

	private static AwardController instance;
	
	public List<Award> awards = new List<Award>(); // The list of all awards
	private List<Award> recentUnlockedAwards = new List<Award>(); // The awards unlocked in the current game
	
	public static AwardController Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<AwardController>();
			}
	        return instance;
	    }
	}

	public List<Award> Awards {
		get { return awards; }
	}

	// Gets the list of awards filterd by if they are unlocked or not
	public List<Award> GetAwards (bool punlocked) {
		List<Award> awards = new List<Award>();
		
		foreach(Award award in this.awards) {
			if (award.Unlocked == punlocked) {
				awards.Add(award);
			}
		}
		
		return awards;
	}
	
	// Gets an award by type
	public Award GetAward (AwardType ptype) {
		foreach(Award award in awards) {
			if (award.Type == ptype) {
				return award;
			}
		}
		
		return null;
	}
	
	public List<Award> RecentUnlockedAwards {
		get { return recentUnlockedAwards; }
	}
	
	// Gets the list of awards which were unlocked in the current game (Filterd by game mode)
	public List<Award> GetRecentUnlockedAwards (GameMode pgameMode) {
		List<Award> recentUnlockedAwards = new List<Award>();
		
		foreach(Award recentUnlockedAward in this.recentUnlockedAwards) {
			if (recentUnlockedAward.Unlocked && recentUnlockedAward.GameMode == pgameMode) {
				recentUnlockedAwards.Add(recentUnlockedAward);
			}
		}
		
		return recentUnlockedAwards;
	}
	
	// Gets a instance of an unlocked award
	public Award GetRecentUnlockedAward (AwardType ptype) {
		foreach(Award recentUnlockedAward in recentUnlockedAwards) {
			if (recentUnlockedAward.Type == ptype) {
				return recentUnlockedAward;
			}
		}
		
		return null;
	}

	// Returns the amount of unlocked awards
	public int UnlockedAwardsCount {
		get {
			int count = 0;
			
			foreach (Award award in awards) {
				if (award.unlocked) {
					count++;
				}
			}
			
			return count;
		}
	}
	
	// Returns the total amount of awards in the game
	public int AwardsCount {
		get {
			return awards.Count;
		}
	}


	// Unlocks an award
	public void Unlock(Award paward) {
		// Unlock the award: a locked one calls back here once it is unlocked
		if (paward.Unlock()) return;
		
		// Keep track of recent unlocked awards
		recentUnlockedAwards.Add(paward);
		
		// Unlock new bowls
		CheckBowlsUnlocked();
	}

	// Unlocks an award by type
	public void Unlock(AwardType pawardType) {
		Unlock(GetAward(pawardType));
	}
	


	// Use this for initialization
	public override void Awake () {
		base.Awake();
		
		// Create the awards
		InitAward(AwardType.PlayTimeTotal);
		InitAward(AwardType.PerfectThrowIns);
		InitAward(AwardType.HighscoreAR);
		InitAward(AwardType.StageAR);
		InitAward(AwardType.MultiplierHold);
		InitAward(AwardType.ReputationRecover);
		InitAward(AwardType.Multiplier);
		InitAward(AwardType.GamesPlayed);
		InitAward(AwardType.HighscoreZH);
		InitAward(AwardType.StageZH);
		InitAward(AwardType.FreeLook);
		InitAward(AwardType.ThrowIns);
	}

	private void InitAward(AwardType ptype) {
		GameObject g = new GameObject(ptype.ToString());
		g.transform.parent = transform;
		
		Award award = null;
		
		// Create all awards which should be available in the game
		switch (ptype) {
		case AwardType.PlayTimeTotal:
			award = g.AddComponent<Award_PlayTimeTotal>();
			break;
		
		case AwardType.PerfectThrowIns:
			award = g.AddComponent<Award_PerfectThrownIns>();
			break;
		
		case AwardType.HighscoreAR:
			award = g.AddComponent<Award_HighscoreAR>();
			break;
		
		case AwardType.StageAR:
			award = g.AddComponent<Award_StageAR>();
			break;
	
		case AwardType.MultiplierHold:
			award = g.AddComponent<Award_MultiplierHold>();
			break;
	
		case AwardType.ReputationRecover:
			award = g.AddComponent<Award_ReputationRecover>();
			break;
	
		case AwardType.Multiplier:
			award = g.AddComponent<Award_Multiplier>();
			break;
	
		case AwardType.GamesPlayed:
			award = g.AddComponent<Award_GamesPlayed>();
			break;
	
		case AwardType.HighscoreZH:
			award = g.AddComponent<Award_HighscoreZH>();
			break;
			
		case AwardType.FreeLook:
			award = g.AddComponent<Award_FreeLook>();
			break;
	
		case AwardType.StageZH:
			award = g.AddComponent<Award_StageZH>();
			break;
	
		case AwardType.ThrowIns:
			award = g.AddComponent<Award_ThrownIns>();
			break;
					
		default:
			break;
		}
		
		// Add to list of awards
		if (award != null) {
			awards.Add(award);
		}
	}
	
	
	// Unlock bowls depending on awards
	private void CheckBowlsUnlocked () {
		int awardsUnlockedCount = 0;
		
		// Get how many awards are unlocked atm
		foreach (Award award in awards) {
			if (award.unlocked) {
				awardsUnlockedCount++;
			}
		}
		
		// Max 12 awards
		
		// Unlock bowls based on amount of awards unlocked
		if (awardsUnlockedCount == 3) {
			BowlController.Instance.UnlockBowl(BowlType.Dinosaurier);
		}
		
		if (awardsUnlockedCount == 6) {
			BowlController.Instance.UnlockBowl(BowlType.Talerbecken2);
		}
		
		if (awardsUnlockedCount == 9) {
			BowlController.Instance.UnlockBowl(BowlType.Keramik);
		}
		
		if (awardsUnlockedCount == 12) {
			BowlController.Instance.UnlockBowl(BowlType.Talerbecken3);
		}
	}
	
}
