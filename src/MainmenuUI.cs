/*
 * Start menu that, when shown, activates only the showroom bowl matching the selected bowl type
 * and plays a random clip from the bells group. Its buttons start the game or open social pages,
 * and the Back key quits the application.
 */
using Holoville.HOTween;
using UnityEngine;

public class MainmenuUI : BaseUI
{	
	#region Members
	
	public ShowroomBowl[] bowls;
	
	#endregion
	#region Init & Update
	
	public override void Awake()
    {
        base.Awake();
        type = UIType.Start;
		
		// Replaces any inspector assignment with the ShowroomBowl components found among the
		// children.
		bowls = GetComponentsInChildren<ShowroomBowl>();
    }
	
	public override void Update()
	{
		base.Update();
		if(Input.GetKeyDown(KeyCode.Escape))
        {
			Application.Quit();
        }
	}
	
	public override void OnShow()
	{
		base.OnShow();
		
		foreach(ShowroomBowl bowl in bowls)
        {
			Bowl hBowl = BowlController.Instance.GetSelectedBowl();
			if(hBowl.Type == bowl.Type)
			{
				// SetActiveRecursively switches each bowl together with all its children.
				bowl.gameObject.SetActiveRecursively(true);
			}
			else 
			{
				bowl.gameObject.SetActiveRecursively(false);
			}
        }
		AudioController.Instance.PlayRandomAudioClip("bells", false, 0.0f, true, true);
	}

	#endregion
	#region Button Callbacks

	public void StartGame()
    {
        gameController.StartGame();
    }
	
	public void Facebook()
	{
		SocialController.Instance.OpenFacebookTalerschwingen();
	}
	
	public void Twitter()
	{
		SocialController.Instance.OpenTwitterTalerschwingen();
	}
	
	#endregion
}
