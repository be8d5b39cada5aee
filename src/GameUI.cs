/*
 * In-game HUD that shows the score, the multiplier and a stage-change banner, and reacts to
 * game-state and camera-state events. Awake picks the multiplier shield for the game mode, and
 * Start reads the two colours that the score flash later blends between. The navigation panel is
 * shown only in InitCoin and the stage banner fades in only in InitStage. Update reapplies both
 * rules every frame, so they stay hidden in other states. All spring panels hide in FreeLook and
 * are shown again when the camera becomes Unlocked.
 */
using UnityEngine;

public class GameUI : BaseUI
{
	#region Members

	CameraController cameraController;
	ScoreController scoreController;
	
	public CustomSpringPanel navigationPanel;
	
	public UILabel 	scoreLabel;
	public UILabel 	multiplierLabel;
	public GameObject multiplierShieldAR;
	public GameObject multiplierShieldZH;
	
	/// <summary>
	/// Chosen once in Awake from the AR or other shield.
	/// </summary>
	GameObject multiplierShield;
	
	Color colorStart = Color.white;
	Color colorEnd = Color.red;
	/// <summary>
	/// Length in seconds of one half of the score flash cycle.
	/// </summary>
	float duration = 0.2f;
	
	public UIPanelFader levelChangeFader;
	CustomSpringPanel levelChangeSpring;
	
	public UILabel stageNumber;
	
	#endregion
	#region Init

	public override void Awake()
	{
		base.Awake();
		type = UIType.Game;
		
		cameraController = CameraController.Instance;
		scoreController = ScoreController.Instance;
		
		if(gameController.GameMode == GameMode.AR)
		{
			multiplierShield = multiplierShieldAR;
		}
		else
		{
			multiplierShield = multiplierShieldZH;
		}
		levelChangeFader.Managed = false;
	}
	
	public override void Start()
	{
		base.Start();
		
		// The banner starts fully transparent, and the FadeOut call also sets its fade target to
		// zero.
		levelChangeFader.Alpha = 0.0f;
		levelChangeFader.FadeOut();
		
		// The flash runs from the label's own colour to the UI highlight colour.
		colorStart = scoreLabel.color;
		colorEnd = uiController.ColorHighlight;
	}
	
	protected override void EventManager_EventSetGameState (GameState pstate)
	{
		base.EventManager_EventSetGameState (pstate);
		
		if(pstate == GameState.InitCoin)
		{
			navigationPanel.Show();
		}
		
		if(pstate == GameState.InitStage)
		{
			// The banner fades in after 0.8 seconds and shows the new stage number.
			levelChangeFader.FadeIn(0.8f);
			stageNumber.text = StageController.Instance.Stage.ToString();
		}
		else
		{
			levelChangeFader.FadeOut();
		}
	}
	
	#endregion
	#region Callbacks

	protected override void EventManager_EventCoinTaken(Coin pcoin)
	{
		base.EventManager_EventCoinTaken (pcoin);
		
		navigationPanel.Hide();
	}
	
	protected override void EventManager_EventSetCameraState (CameraState pstate)
	{
		base.EventManager_EventSetCameraState (pstate);
		
		if(pstate == CameraState.FreeLook)
		{
			foreach(CustomSpringPanel panel in springPanels)
			{
				panel.Hide();
			}
		}
		if(pstate == CameraState.Unlocked)
		{
			foreach(CustomSpringPanel panel in springPanels)
			{
				panel.Show();
			}
		}
	}
	
	#endregion
	#region Update

	public override void Update()
	{
		base.Update();
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// The Back key exits only while waiting for the first coin.
			if(gameController.State == GameState.InitCoin)
			{
				uiController.ExitGame();
			}
		}
		
		if(cameraController != null && cameraController.State == CameraState.FreeLook)
		{
			foreach(CustomSpringPanel panel in springPanels)
			{
				panel.Hide();
			}
		}
		
		if(gameController.State != GameState.InitCoin)
		{
			navigationPanel.Hide();
		}	
		
		if(gameController.State != GameState.InitStage)
		{
			levelChangeFader.FadeOut();
		}		
		
		if(scoreController != null)
		{
			string scoreLabelString = scoreController.Score.ToString();
			if(gameSettings.apostropheInIngameScore)
			{
				scoreLabelString = uiController.InsertApostrophe(scoreLabelString, 3);
			}
			
			if(scoreController.MultiplierMaxed)
			{
				if(gameSettings.flashingScore)
				{
					// PingPong yields 0..duration, so lerp swings between 0 and 1. With duration
					// 0.2, the colour goes to the highlight and back every 0.4 seconds.
					float lerp = Mathf.PingPong(Time.time, duration) / duration;
					scoreLabel.color = Color.Lerp(colorStart, colorEnd, lerp);
				}	
			}
			else if(gameSettings.flashingScore)
			{
				// When the multiplier is not maxed, the colour eases back toward the start colour,
				// closing 2*deltaTime of the gap each frame.
				scoreLabel.color = Color.Lerp(scoreLabel.color, colorStart, 2 * Time.deltaTime);
			}
			
			
			scoreLabel.text = scoreLabelString;		
			multiplierLabel.text = "Multiplikator x" + scoreController.Multiplier.ToString();
			
			// The shield turns up to 90 degrees. Each level adds 90/MultiplierLevelMax degrees,
			// and MultiplierTimeToNextPercent scales one extra step. For example, a max of 4 at
			// level 2 with no progress gives -45 degrees.
			float multiplierStep = 90.0f / scoreController.MultiplierLevelMax;
			Quaternion quaternion = Quaternion.Euler(new Vector3(0, 0, -(multiplierStep * scoreController.MultiplierLevel + multiplierStep * scoreController.MultiplierTimeToNextPercent)));
			// The rotation eases toward its target at 4*deltaTime per frame instead of snapping.
			multiplierShield.transform.rotation = Quaternion.Lerp(multiplierShield.transform.rotation, quaternion, Time.deltaTime * 4);
		}
	}
	
	#endregion
}
