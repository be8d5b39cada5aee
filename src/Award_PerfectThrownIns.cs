/*
 * AR award checked only when an InitStage state event arrives. It unlocks once the PerfectThrowIns
 * statistic reaches 10, the count also shown in the description.
 */
using UnityEngine;

public class Award_PerfectThrownIns : Award {
	
	private float thrownIns = 10;
	

	public override void Awake ()
	{
		base.Awake ();
		
		type = AwardType.PerfectThrowIns;
		
		gameMode = GameMode.AR;
		
		key = "perfect_throwins";
		
		descriptionReplacementValue = thrownIns.ToString();
		
		// Subscribe to events
		EventManager.EventSetGameState += HandleEventSetGameState;
	}

	void HandleEventSetGameState (GameState pstate)
	{
		if (unlocked) return;
		
		// Check for amount of throw ins
		if (pstate == GameState.InitStage && Statistics.Instance.GetInt(StatsType.PerfectThrowIns) >= thrownIns) {
			Unlock();
		}
	}
}
