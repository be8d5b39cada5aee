/*
 * Cross-fades two background panels, one for the AR mode and one for the other mode, toward target
 * alphas every frame. Awake sets the starting alphas from the current mode. OnShow and the Intro
 * state set the targets again, and Update swaps panels when the mode changes. Any other state
 * outside Intro fades both panels to zero and then destroys the object.
 */
using UnityEngine;

public class BackgroundUI : BaseUI
{
	public UIPanel						backgroundPanelAR;
	public UIPanel						backgroundPanelZH;
	
	private float 						fadeSpeed = 2f;
	
	private bool						destroy;
	private GameMode					currentGameMode;
	private float						targetAlphaAR = 1f;
	private float						targetAlphaZH = 1f;
	
	public override void Awake()
	{
		base.Awake();
		
		type = UIType.Background;			
		avoidHide = true;

		// Without a game controller, the AR panel is shown by default.
		if(gameController != null)
		{
			if(gameController.GameMode == GameMode.AR)
			{
				backgroundPanelAR.alpha = 1f;
				backgroundPanelZH.alpha = 0f;
			}
			else
			{
				backgroundPanelAR.alpha = 0f;
				backgroundPanelZH.alpha = 1f;
			}
		}
		else
		{
			backgroundPanelAR.alpha = 1f;
			backgroundPanelZH.alpha = 0f;
		}
	}
	
	public override void OnShow ()
	{
		base.OnShow ();
		
		if(gameController.GameMode == GameMode.AR)
		{		
			targetAlphaAR = 1f;
			targetAlphaZH = 0f;
		}
		else
		{
			targetAlphaAR = 0f;		
			targetAlphaZH = 1f;
		}
	}
	
	protected override void EventManager_EventSetGameState (GameState pstate)
	{
		base.EventManager_EventSetGameState (pstate);
		
		switch(pstate)			
		{
			case GameState.Intro:
				if(gameController.GameMode == GameMode.AR)
				{		
					targetAlphaAR = 1f;
					targetAlphaZH = 0f;
				}
				else
				{
					targetAlphaAR = 0f;		
					targetAlphaZH = 1f;
				}
			break;
			
			default:
				// It fades out only when the controller's own state is also not Intro.
				if(gameController.State != GameState.Intro)				
				{
					destroy = true;
					targetAlphaAR = 0f;
					targetAlphaZH = 0f;
				}
			break;
		}
	}
	
	public override void Update ()
	{
		base.Update ();	
		
		if(destroy)
		{
			// Exact zero is reached because MoveTowards lands on its target and the branch without
			// fading assigns the target directly.
			if(backgroundPanelAR.alpha == 0f && backgroundPanelZH.alpha == 0f)
			{
				Destroy(gameObject);
			}
		}	
		else
		{
			//switch
			if(currentGameMode != gameController.GameMode)
			{
				// On a mode switch, the incoming panel restarts from alpha 0 and moves to z 0
				// while the other panel goes to z 1, so the new background fades in in front.
				currentGameMode = gameController.GameMode;	
				
				if(currentGameMode == GameMode.AR)
				{		
					targetAlphaAR = 1f;
					backgroundPanelAR.alpha = 0f;
					backgroundPanelAR.gameObject.transform.localPosition = new Vector3(0, 0, 0);
					backgroundPanelZH.gameObject.transform.localPosition = new Vector3(0, 0, 1);
				}
				else
				{					
					targetAlphaZH = 1f;	
					backgroundPanelZH.alpha = 0f;					
					backgroundPanelAR.gameObject.transform.localPosition = new Vector3(0, 0, 1);
					backgroundPanelZH.gameObject.transform.localPosition = new Vector3(0, 0, 0);
				}
			}
		}
		

		if(gameSettings.fadePanels)
		{
			// MoveTowards steps by at most fadeSpeed times deltaTime. With fadeSpeed 2, a full
			// fade from 0 to 1 takes half a second.
			backgroundPanelAR.alpha = Mathf.MoveTowards(backgroundPanelAR.alpha, targetAlphaAR, fadeSpeed * Time.deltaTime);
			backgroundPanelZH.alpha = Mathf.MoveTowards(backgroundPanelZH.alpha, targetAlphaZH, fadeSpeed * Time.deltaTime);
		}
		else
		{
			backgroundPanelAR.alpha = targetAlphaAR;
			backgroundPanelZH.alpha = targetAlphaZH;
		}
	}
}
