/*
 * Sub-UI whose only setup is registering its type as ImpressumSub.
 */
using UnityEngine;
using Holoville.HOTween;

public class ImpressumSubUI : BaseUI
{
    #region Init

    public override void Awake()
    {
        base.Awake();
        
        type = UIType.ImpressumSub;
    }
    
    #endregion
}
