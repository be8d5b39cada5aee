using UnityEngine;

public class Award_MultiplierHold : Award {
	
	private float timer;
	
	private float holdTimeSeconds = 20;
	

	public override void Awake ()
	{
		base.Awake ();
		
		type = AwardType.MultiplierHold;
		
		key = "multiplier_hold";
		
		gameMode = GameMode.AR;
		
		descriptionReplacementValue = holdTimeSeconds.ToString();
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update ();
		
		if (unlocked) return;
		
		// Unlock award depending on score multiplier maxed and time elapsed
		if (gameController.State == GameState.Running) {
			if (ScoreController.Instance.MultiplierMaxed && gameController.GameMode == gameMode) {
				timer += Time.deltaTime;
				
				if (timer > holdTimeSeconds) {
					Unlock();
				}
			} else {
				timer = 0;
			}
		}
	}
}
