/*
 * Info screen shown over the blackboard that opens the help sub-UI whenever it is shown and
 * returns to the previous UI on the Back key.
 */
using UnityEngine;

public class InfoUI : BaseUI
{
    #region Init

    public override void Awake()
    {
        base.Awake();
        type = UIType.Info;
		showBlackboard = true;
    }
    
    public override void Show ()
    {
        base.Show ();
        ShowSubUI(UIType.Help);
    }
    
    public override void Update()
    {
        base.Update();
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            uiController.ShowLastUI();
        }
    }
    #endregion
}
