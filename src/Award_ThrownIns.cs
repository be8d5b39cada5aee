/*
 * ZH award checked only when a Running state event arrives. It unlocks once the ThrowIns statistic
 * reaches 90, the count also shown in the description.
 */
using UnityEngine;

public class Award_ThrownIns : Award
{
	private float thrownIns = 90;

	public override void Awake ()
	{
		base.Awake ();
		
		type = AwardType.ThrowIns;
		
		gameMode = GameMode.ZH;
		
		key = "throwins";
		
		descriptionReplacementValue = thrownIns.ToString();
		
		// Subscribe to events
		EventManager.EventSetGameState += HandleEventSetGameState;
	}
	
	void HandleEventSetGameState (GameState pstate)
	{
		if (unlocked) return;
		
		// Check for amount of throw ins
		if (pstate == GameState.Running && Statistics.Instance.GetInt(StatsType.ThrowIns) >= thrownIns) {
			Unlock();
		}
	}
}
