/*
 * Awards screen. It shows the blackboard, opens its AwardsSub sub-screen when shown, and returns
 * to the Start screen when Escape is pressed.
 */
using UnityEngine;

public class AwardsUI : BaseUI
{
	public override void Awake()
	{
		base.Awake();
		
		type = UIType.Awards;
		showBlackboard = true;
	}
	
	public override void Show ()
	{
		base.Show ();
		
		ShowSubUI(UIType.AwardsSub);
	}
	
	public override void Update ()
	{
		base.Update ();

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			UIController.ShowUI(UIType.Start);
		}
	}
}
