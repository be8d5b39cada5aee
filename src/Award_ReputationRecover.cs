/*
 * AR award checked every frame while the game runs in AR mode.
 */
using UnityEngine;

public class Award_ReputationRecover : Award {
	
	private float recoverReputationFrom = 0.2f;
	private float recoverReputationTo = 1f;
	

	public override void Awake ()
	{
		base.Awake ();
		
		type = AwardType.ReputationRecover;
		
		gameMode = GameMode.AR;
		
		key = "reputation_recover";
	}

	// Update is called once per frame
	public override void Update () {
		base.Update ();
		
		if (unlocked) return;
		
		// Check reputation
		if (gameController.State == GameState.Running
			&& gameController.GameMode == gameMode
			&& gameController.Reputation == recoverReputationTo
			&& gameController.ReputationMin < recoverReputationFrom
			) {
			// Unlocks when reputation is exactly 1 and the lowest recorded reputation fell below
			// 0.2, for example a minimum of 0.15 followed by a return to full.
			Unlock();
		}
	}
}
