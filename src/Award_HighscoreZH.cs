/*
 * ZH score award with a threshold of 240000, stored under award_highscore_zh.
 */
using UnityEngine;

public class Award_HighscoreZH : Award_Highscore {

	// Use this for initialization
	public override void Awake () {
		highscore = 240000f;
		
		type = AwardType.HighscoreZH;
		
		gameMode = GameMode.ZH;
		
		base.Awake();
	}
	
}
