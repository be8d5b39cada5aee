/*
 * ZH stage award reached at stage 4, stored as award_stage_zh.
 */
using UnityEngine;

public class Award_StageZH : Award_Stage {
	
	public override void Awake () {
		stage = 4;
		
		type = AwardType.StageZH;
		
		gameMode = GameMode.ZH;
		
		base.Awake();
	}
	
}
