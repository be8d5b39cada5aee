/*
 * Relays game-wide notifications through static events, each paired with a static Do method that
 * raises it. Because the events are static, subscriptions outlive scene loads whatever happens to
 * this component.
 */
using UnityEngine;

public class EventManager : MonoBehaviour 
{
	public static event EhdlGameState EventSetGameState;
	/// <summary>
	/// Each Do method invokes its event directly, so at least one handler must be subscribed when
	/// it is called.
	/// </summary>
	public static void DoEventSetGameState (GameState pstate) { EventSetGameState(pstate); }
	
	public static event EhdlUIType EventShowUI;
	public static void DoEventShowUI (UIType ptype) { EventShowUI(ptype); }
	
	public static event EhdlCameraState EventSetCameraState;
	public static void DoEventSetCameraState (CameraState pstate) { EventSetCameraState(pstate); }
	
	public static event EhdlCoin EventCoinTaken;
	public static void DoEventCoinTaken (Coin pcoin) { EventCoinTaken(pcoin); }
	
	public static event EhdlCoin EventCoinReleased;
	public static void DoEventCoinReleased (Coin pcoin) { EventCoinReleased(pcoin); }
	
	public static event EhdlAward EventAwardUnlocked;
	public static void DoEventAwardUnlocked (Award paward) { EventAwardUnlocked(paward); }
	
	public static event EhdlBool EventUpdateHighscores;
	public static void DoEventUpdateHighscores (bool pvalue) { EventUpdateHighscores(pvalue); }
	
	
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	
}
