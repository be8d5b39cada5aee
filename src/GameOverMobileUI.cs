/*
 * Mobile variant of the game-over screen that always uses the blackboard and moves three spring
 * panels while the name keyboard is open. On open it calls Hide on all three, giving the bottom
 * panel a target raised by keyboardHeight; on close it calls Show on all three.
 */
using UnityEngine;

public class GameOverMobileUI : GameOverUI 
{
	#region Members
	
	public CustomSpringPanel springPanelTop;
	public CustomSpringPanel springPanelBottom;
	public CustomSpringPanel springPanelFacebook;
	
	#endregion
	#region Init

	public override void Awake()
	{
		base.Awake();
		
		showBlackboard = true;
	}
	
	#endregion
	#region Keyboard
	
	public override void ShowKeyboard()
	{
		base.ShowKeyboard();
		
		// keyboardHeight is set in base.ShowKeyboard, so the base call must come first. For
		// example, a start y of -200 and a height of 300 give a target y of 100.
		Vector3 hidePosition = springPanelBottom.StartPosition;
		hidePosition.y += keyboardHeight;
		
		springPanelBottom.Hide(hidePosition);
		springPanelFacebook.Hide();
		springPanelTop.Hide();
	}
	
	public override void HideKeyboard()
	{
		base.HideKeyboard();
		
		springPanelBottom.Show();
		springPanelFacebook.Show();
		springPanelTop.Show();
	}
	
	#endregion
}
