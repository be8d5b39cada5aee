/*
 * Lists the awards that were unlocked most recently. Awake hides every child entry. Start
 * reactivates the entries whose type is in the controller's recent-unlocked list and destroys the
 * rest.
 */
using UnityEngine;
using System;

public class AwardsUnlockedUI : BaseUI
{
	private AwardEntryUI[] awardEntries;

	public UIGrid grid;
	
	public override void Awake()
	{
		base.Awake();
		type = UIType.AwardsUnlocked;
		showBlackboard = true;
		
		awardEntries = GetComponentsInChildren<AwardEntryUI>();
		
		foreach(AwardEntryUI award in awardEntries)
			award.gameObject.SetActiveRecursively(false);
	}
	
	public override void Start ()
	{
		base.Start ();

		if(awardEntries == null)
			return;	
			
		for(int i = 0; i < awardEntries.Length; i++)
		{
			bool exists = false;
			foreach(Award award in AwardController.Instance.RecentUnlockedAwards)
			{
				if(award.Type == awardEntries[i].AwardType)
				{
					exists = true;
					awardEntries[i].gameObject.SetActiveRecursively(true);
				}
			}
				
			if(!exists)
				Destroy(awardEntries[i].gameObject);
		}
		
		// Clearing the list means the same awards are not listed again the next time this screen
		// starts.
		AwardController.Instance.RecentUnlockedAwards.Clear();
		
		// The grid is asked to lay out again because entries were just destroyed and others
		// re-enabled.
		grid.repositionNow = true;
	}
}
