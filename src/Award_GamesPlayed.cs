/*
 * Unlocks when a GameOver state event arrives and the GamesPlayed statistic is at least 20. The
 * subscription is made in Awake, and the check runs only on that event.
 */
using UnityEngine;

public class Award_GamesPlayed : Award {
	
	private int gamesToPlay = 20;


	public override void Awake ()
	{
		base.Awake ();
		
		type = AwardType.GamesPlayed;
		
		gameMode = GameMode.ZH;
		
		key = "games_played";
		
		descriptionReplacementValue = gamesToPlay.ToString();
		
		// Subscribe to event
		EventManager.EventSetGameState += HandleEventSetGameState;
	}
	
	void HandleEventSetGameState (GameState pstate)
	{
		if (unlocked) return;
		
		// Check if enough games played
		if (pstate == GameState.GameOver && statistics.GetInt(StatsType.GamesPlayed) >= gamesToPlay) {
			Unlock();
		}
	}
}
