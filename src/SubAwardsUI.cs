/*
 * Awards sub-screen that, on Start, gives every AwardEntryUI child the game controller and
 * initializes it. It then fills the overview label by replacing the [awards_unlocked] and
 * [awards_total] placeholders with AwardController's counts.
 */
using UnityEngine;
using Holoville.HOTween;

public class SubAwardsUI : BaseUI
{
	#region Members

	public UILabel awardsUnlockedLabel;
	public AwardEntryUI[] awards;
	
	#endregion
    #region Init

    public override void Awake()
    {
        base.Awake();
        
        type = UIType.AwardsSub;
    }
    public override void Start()
    {
		base.Start();
		
		foreach(AwardEntryUI award in GetComponentsInChildren<AwardEntryUI>())
		{
			award.GameController = gameController;
			award.Init();
		}
		
		string text = LanguageManager.lcl("awards_unlocked_overview");
		text = text.Replace("[awards_unlocked]", AwardController.Instance.UnlockedAwardsCount.ToString());
		text = text.Replace("[awards_total]", AwardController.Instance.AwardsCount.ToString());
		
		awardsUnlockedLabel.text = text;
    }
    
	#endregion
}
