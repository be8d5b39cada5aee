using UnityEngine;

public class Award_Multiplier : Award {


	public override void Awake ()
	{
		base.Awake ();
		
		type = AwardType.Multiplier;
		
		key = "multiplier";
		
		gameMode = GameMode.ZH;
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update ();
		
		if (unlocked) return;
	
		// Unlock awards depending on score multiplier
		if (gameController.State == GameState.Running && ScoreController.Instance.MultiplierMaxed) {
			Unlock();
		}
	}
}
