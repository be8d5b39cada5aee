/*
 * Shows newly unlocked bowls one at a time from BowlController's queue. Each pass fades the panel
 * out, takes the front bowl, fills the localized texts, shows only the matching showroom bowl and
 * fades back in. Once the queue is empty, it switches to the game-over UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BowlsUnlockedUI : BaseUI {
	
	public ShowroomBowl[] showrooomBowls;
	
	public UILabel title;
	public UILabel description;
	
	public UIPanelFader panelFader;
	
	public override void Awake () {
		
		base.Awake();
		type = UIType.BowlsUnlocked;
		showBlackboard = true;
		
		title.text = string.Empty;
		description.text = string.Empty;
		
		CheckRecentUnlockedBowls();
		
		// This runs after the coroutine has started, but the coroutine reads this array only after
		// its half-second wait, so the array is filled by then.
		showrooomBowls = GetComponentsInChildren<ShowroomBowl>();
	}
	
	public override void OnShow () {
		base.OnShow();
	}
	
	
	public void Close () {
		// Each close consumes one queued bowl, so closing after the last one leads to the
		// game-over UI.
		CheckRecentUnlockedBowls();
	}
	
	private void CheckRecentUnlockedBowls () {
		
		StartCoroutine(CheckRecentUnlockedBowlsDelay());
	}
	
	
	private IEnumerator CheckRecentUnlockedBowlsDelay () {
		
		panelFader.FadeOut();
		yield return new WaitForSeconds(0.5f);
		
		if (GetRecentUnlockedBowl() == null) {
			
			UIController.ShowUI(UIType.GameOver);
		}
		
		else panelFader.FadeIn(0.5f);
	}
	
	
	private Bowl GetRecentUnlockedBowl () {
		
		Bowl recentBowl = null;
		if (BowlController.Instance.RecentUnlockedBowls.Count > 0) {
			
			recentBowl = BowlController.Instance.RecentUnlockedBowls[0];
			if (recentBowl) {
				
				title.text = LanguageManager.lcl("bowls_unlocked_" + recentBowl.Mode.ToString().ToLower() + "_title");
				description.text = LanguageManager.lcl("bowl_unlocked_" + recentBowl.Mode.ToString().ToLower());
				
				
				foreach (ShowroomBowl showroomBowl in showrooomBowls) {
					
					if ( showroomBowl.Bowl.Type == recentBowl.Type ) showroomBowl.gameObject.SetActiveRecursively(true);
					else showroomBowl.gameObject.SetActiveRecursively(false);
				}			
				
				BowlController.Instance.RecentUnlockedBowls.RemoveAt(0);
			}
		}
		
		return recentBowl;
	}
	
	
	void Start () {
		
		base.Start();
		
		if (showrooomBowls == null) return;
	}
}
