/*
 * Intro screen that waits after being shown and then switches to the start screen. The wait is 2
 * seconds in the editor and 5 seconds on a device.
 */
using UnityEngine;
using System.Collections;

public class IntroUI : BaseUI
{
    #region Init

    public override void Awake()
    {
        base.Awake();
        type = UIType.Intro;
    }
    
    public override void OnShow()
    {
        base.OnShow();
        StartCoroutine(ShowHeadphones()); 
    }
    
    #endregion
    #region Member Methods

    IEnumerator ShowHeadphones()
	{
		if(Application.isEditor)
		{
			yield return new WaitForSeconds(1.0f);
		}
		else
		{
			yield return new WaitForSeconds(4.0f);
		}
		yield return new WaitForSeconds(1.0f);
		UIController.ShowUI(UIType.Start);
	}
	
	#endregion
}
