/*
 * AR bowl bounds; the type is not set here and keeps the component's value.
 */
using UnityEngine;

public class BWL_Talerbecken : Bowl {

	public override void Init ()
	{
		base.Init ();
		
		mode = GameMode.AR;
		
		radiusMax = 1.9f;
		radiusMin = 0.84f;
		heightMax = 1.5f;
		heightMin = 0.12f;
	}
}
