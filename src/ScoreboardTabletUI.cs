/*
 * Tablet scoreboard whose online view shifts the table clip y by 85 and reduces the clip height by
 * 170.
 */
using UnityEngine;

public class ScoreboardTabletUI : ScoreboardUI 
{
	#region Init

	public override void Awake()
	{
		base.Awake();
		
		clipRangeOffset = new Vector4(0, 85, 0, 170);
	}
	
	#endregion
}
