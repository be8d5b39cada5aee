/*
 * Sets the Dinosaurier type, ZH mode and shape bounds after base.Init.
 */
using UnityEngine;

public class BWL_Dinosaurier : Bowl {

	public override void Init ()
	{
		base.Init ();
		
		type = BowlType.Dinosaurier;
		mode = GameMode.ZH;
		
		radiusMax = 1.76f;
		radiusMin = 0.84f;
		heightMax = 1.18f;
		heightMin = 0.13f;
	}
}
