/*
 * AR award for total play time, checked each frame during InitScene or Running.
 */
using UnityEngine;
using System;

public class Award_PlayTimeTotal : Award {
	
	private float playTimeTotalHours = 1;

	public override void Awake ()
	{
		base.Awake ();
		
		type = AwardType.PlayTimeTotal;
		
		gameMode = GameMode.AR;
		
		key = "playtime_total";
		
		descriptionReplacementValue = playTimeTotalHours.ToString();
	}

	// Update is called once per frame
	public override void Update () {
		base.Update ();
		
		if (unlocked) return;
		
		// Get playtime
		if (gameController.State == GameState.InitScene || gameController.State == GameState.Running) {
			float seconds = gameController.PlayTimeTotalSeconds;
			// Converts seconds to hours: 3600 seconds gives 1.0, which meets the one-hour
			// threshold.
			double hours = TimeSpan.FromSeconds(seconds).TotalHours;
			
			if (hours >= playTimeTotalHours) {
				Unlock();
			}
		}
	}
}
