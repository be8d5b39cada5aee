/*
 * Sets the Keramik type, ZH mode and shape bounds after base.Init.
 */
using UnityEngine;

public class BWL_Keramik : Bowl {

	public override void Init ()
	{
		base.Init ();
		
		type = BowlType.Keramik;
		mode = GameMode.ZH;
		
		radiusMax = 1.72f;
		radiusMin = 0.77f;
		heightMax = 1.48f;
		heightMin = 0.13f;
	}
}
