/*
 * AR score award with a threshold of 2100000, stored under award_highscore_ar.
 */
using UnityEngine;

public class Award_HighscoreAR : Award_Highscore {

	// Use this for initialization
	public override void Awake () {
		highscore = 2100000f;
		
		type = AwardType.HighscoreAR;
		
		gameMode = GameMode.AR;
		
		base.Awake();
	}
	
}
