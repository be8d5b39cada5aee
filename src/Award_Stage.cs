/*
 * Base for stage awards. Subclasses set stage, type and gameMode before base.Awake, which builds
 * the key and the description value from them.
 */
using UnityEngine;

public class Award_Stage : Award {

	protected int stage;

	public override void Awake ()
	{
		base.Awake ();
		key = "stage_" + gameMode.ToString().ToLower();
		
		descriptionReplacementValue = stage.ToString();
	}

	// Update is called once per frame
	public override void Update () {
		base.Update ();
		
		if (unlocked) return;
		
		// Check in final stage
		if (gameController.State == GameState.Running
			&& gameController.GameMode == gameMode
			&& StageController.Instance.Stage == stage
			) {
			
			// ZH needs only the stage. AR also needs credits one below the default, for example 2
			// when the default is 3.
			if (gameMode == GameMode.ZH || (gameMode == GameMode.AR && gameController.Credits == gameController.CreditsDefault - 1)) {
				Unlock();
			}
		}
	}
}
