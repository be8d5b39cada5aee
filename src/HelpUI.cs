/*
 * Help screen that, when its sub-UI is shown, picks the grid controller for the current game mode
 * or one with mode None and jumps it to the first page. It shows the localized title and
 * description for the current page and refreshes them whenever the grid index changes.
 */
using UnityEngine;

public class HelpUI : BaseUI
{
	#region Members
	
	UIGridController gridController;
	public UILabel helpTitle;
	public UILabel helpDescription;
	
	#endregion
	#region Init

    public override void Awake()
	{
		base.Awake();
		type = UIType.Help;
	}
	
	public override void Start()
    {
		base.Start();
    }
    
	#endregion
	#region Scene

	public override void OnShow()
	{
		base.OnShow();
	}
	
	public override void OnShowSubUI()
	{
		base.OnShowSubUI();
		
		foreach(UIGridController controller in gridControllers)
		{
			// If several controllers match, each one is reset to index 0, and the last match in
			// gridControllers is kept.
			if(controller.Mode == gameController.GameMode || controller.Mode == GameMode.None)
			{
				gridController = controller;
				gridController.GotoIndex(0);
			}
		}
		
		UpdateText();
	}
	
	#endregion
	#region Update	

	public override void Update()
	{
		base.Update();

		if(gridController && gridController.IndexChanged)
		{
			UpdateText();
		}
	}
	
	private void UpdateText()
	{
		// Keys are one-based, so index 0 reads help1_title and help1_description.
		helpTitle.text = LanguageManager.lcl("help"+(gridController.Index+1)+"_title");
		helpDescription.text = LanguageManager.lcl("help"+(gridController.Index+1)+"_description");
	}

	#endregion
}
