/*
 * Shared base for score awards. Subclasses set highscore, type and gameMode before base.Awake,
 * because the key is built from gameMode there. Update unlocks once the running score in that mode
 * exceeds the threshold.
 */
using UnityEngine;

public class Award_Highscore : Award {
		
	protected float highscore;
			
	// Set key
	public override void Awake ()
	{
		base.Awake ();
		key = "highscore_" + gameMode.ToString().ToLower();
	}

	// Set description
	public override void Start ()
	{
		base.Start ();
		
		descriptionReplacementValue = UIController.Instance.InsertApostrophe(highscore.ToString(), 3);
	}

	// Update is called once per frame
	public override void Update () {
		base.Update ();
		
		if (unlocked) return;
		
		// Check highscore
		if (gameController.State == GameState.Running && gameController.GameMode == gameMode && ScoreController.Instance.Score > highscore) {
			Unlock();
		}
	}
}
