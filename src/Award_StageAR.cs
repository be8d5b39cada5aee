/*
 * AR stage award reached at stage 3, stored as award_stage_ar.
 */
using UnityEngine;

public class Award_StageAR : Award_Stage {
	
	public override void Awake () {
		stage = 3;
		
		type = AwardType.StageAR;
		
		gameMode = GameMode.AR;
		
		base.Awake();
	}
	
}
