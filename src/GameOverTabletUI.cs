/*
 * Tablet variant of the game-over screen that moves a single spring panel while the name keyboard
 * is open. Hide gets the panel's start position raised by keyboardHeight, and Show is called when
 * the keyboard closes.
 */
using UnityEngine;

public class GameOverTabletUI : GameOverUI 
{
	#region Members

	public CustomSpringPanel springPanelForKeyboard;
	
	#endregion
	#region Keyboard
	
	public override void ShowKeyboard()
	{
		base.ShowKeyboard();
		
		Vector3 hidePosition = springPanelForKeyboard.StartPosition;
		hidePosition.y += keyboardHeight;
		
		springPanelForKeyboard.Hide(hidePosition);
	}
	
	public override void HideKeyboard()
	{
		base.HideKeyboard();
		
		springPanelForKeyboard.Show();
	}
	
	#endregion
}
