/*
 * Mobile scoreboard shown over the blackboard. Its online view shifts the table clip y by 57 and
 * reduces the clip height by 114.
 */
using UnityEngine;

public class ScoreboardMobileUI : ScoreboardUI 
{
	#region Init

	public override void Awake()
	{
		base.Awake();
		
		showBlackboard = true;
		
		clipRangeOffset = new Vector4(0, 57, 0, 114);
	}
	
	#endregion
}
