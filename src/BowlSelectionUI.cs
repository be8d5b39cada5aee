/*
 * Bowl picker screen built on a grid of ShowroomBowl children. Start picks a grid for the current
 * game mode or the global one, and OnShow scrolls it to the selected bowl. Update watches for
 * index changes to show or hide the locked placeholder and label. Select tries the bowl under the
 * grid index: on success it returns to Start, otherwise it turns the locked visuals red, and
 * Update fades them back to white.
 */
using System;
using UnityEngine;

public class BowlSelectionUI : BaseUI
{
	public UIGridController 	gridController;
	
	public ShowroomBowl[] 		bowls;
	
	public UISprite				placeholderSprite;
	public UILabel 				isLockedLabel;
	
	private ShowroomBowl		currentBowl;
	
	public override void Awake()
	{
		base.Awake();
		
		type = UIType.BowlSelection;
		showBlackboard = true;
		
		bowls = GetComponentsInChildren<ShowroomBowl>();
	}
	
	public override void Start ()
	{
		base.Start ();
		
		foreach(UIGridController con in gridControllers)
		{		
			// If several grids match, the last one in child order stays selected.
			if(con.Mode == gameController.GameMode || con.Mode == GameMode.Global)
			{				
				gridController = con;		
				gridController.GotoIndex(0);
			}		
		}
		
		placeholderSprite.gameObject.SetActiveRecursively(false);		
		isLockedLabel.gameObject.SetActiveRecursively(false);
	}
	
	public override void OnShow ()
	{
		base.OnShow ();
		
		Bowl tempBowl = BowlController.Instance.GetSelectedBowl();
		
		foreach(ShowroomBowl bowl in bowls)
		{
			if(tempBowl.Type == bowl.Type)
			{
				gridController.GotoIndex(bowl.Index);
			}
		}
	}
	
	public override void Update ()
	{
		base.Update ();
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			UIController.ShowUI(UIType.Start);
		}
		
		// when moved to a new bowl, display it
		if(gridController && gridController.IndexChanged)
		{	
			Debug.Log("INDEX ACHA");
			
			GetShowroomBowl();
			
			CheckUnlocked();
		}
		
		// Lerping by 4 times deltaTime closes about 4 times deltaTime of the gap each frame, about
		// 7% at 60 fps, so a red flash fades back over roughly a second.
		placeholderSprite.color = Color.Lerp(placeholderSprite.color, Color.white, 4f * Time.deltaTime);		
		isLockedLabel.color = Color.Lerp(isLockedLabel.color, Color.white, 4f * Time.deltaTime);		

	}
	
	private void GetShowroomBowl()
	{
		// Bowls are matched by index. If no bowl has the grid's index, currentBowl keeps its
		// previous value.
		foreach(ShowroomBowl bowl in bowls)
		{
			if(bowl && bowl.Index == gridController.Index)	
			{
				currentBowl = bowl;
			}
		}	
	}
	
	private void CheckUnlocked()
	{
		if(currentBowl)
		{
			placeholderSprite.gameObject.SetActiveRecursively(!currentBowl.Bowl.Unlocked);
			isLockedLabel.gameObject.SetActiveRecursively(!currentBowl.Bowl.Unlocked);
		}
	}
	
	public void Select()
	{	
		GetShowroomBowl();
		
		if(currentBowl)
		{
			bool selected = BowlController.Instance.SelectBowl(currentBowl.Bowl.Type);		
			if(selected)
			{
				UIController.ShowUI(UIType.Start);
			}
			else
			{
				isLockedLabel.color = Color.red;				
				placeholderSprite.color = Color.red;
			}
		}
	}
}
