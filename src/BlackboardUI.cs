/*
 * Shared backdrop that Hide does not destroy, so it can be shown again. It hides on Intro and on
 * the Start screen. For any other screen it shows only when the active UI of that type asks for
 * the blackboard.
 */
using UnityEngine;

public class BlackboardUI : BaseUI
{
	public override void Awake ()
	{		
		base.Awake();
		
		type = UIType.Blackboard;			
		avoidHide = true;
		avoidDestroyOnHide = true;
	}
	
	protected override void EventManager_EventSetGameState (GameState pstate)
	{
		base.EventManager_EventSetGameState (pstate);
		
		switch(pstate)			
		{
			case GameState.Intro:
				Hide();
			break;
		}
	}
	
	protected override void EventManager_EventShowUI (UIType ptype)
	{
		
		base.EventManager_EventShowUI (ptype);
		
		if(ptype == UIType.Start)
		{			
			Hide();
		}
		else
		{		
			BaseUI uiTemp = uiController.GetActiveUI(ptype);
			
			if(uiTemp != null)
			{				
				if(uiTemp.ShowBlackboard)
				{					
					Show();
				}
				else
				{					
					Hide();
				}
			}
			else
			{			
				// No active UI of that type was found.
				Hide();	
			}
		}
	}
}
