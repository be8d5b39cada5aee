/*
 * Sets the Salatsieb type, ZH mode and shape bounds after base.Init.
 */
using UnityEngine;

public class BWL_Salad : Bowl {

	public override void Init ()
	{
		base.Init ();
		
		type = BowlType.Salatsieb;
		mode = GameMode.ZH;
		
		radiusMax = 1.85f;
		radiusMin = 0.40f;
		heightMax = 1.37f;
		heightMin = 0.05f;
	}
}
