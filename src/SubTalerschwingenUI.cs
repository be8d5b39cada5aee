/*
 * Runs the base Awake, then marks this UI as the TalerschwingenSub type.
 */
using UnityEngine;

public class SubTalerschwingenUI : BaseUI
{
#region implementation

    public override void Awake()
    {
        base.Awake();
        type = UIType.TalerschwingenSub;
    }

#endregion implementation
}
