/*
 * Legal screen shown over the blackboard, opened from the game-over send-name checkbox. The Back
 * key returns to the game-over screen.
 */
using UnityEngine;

public class LegalUI : BaseUI
{
    #region Init

    public override void Awake()
    {
        base.Awake();
        type = UIType.Legal;
		showBlackboard = true;
    }
    
    #endregion
	#region Update

    public override void Update()
    {
        base.Update();
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            UIController.ShowUI(UIType.GameOver);
        }
    }
    
	#endregion
}
