/*
 * Base component that connects its virtual handlers to EventManager's static events in Awake and
 * disconnects them in OnDestroy, so a subclass overrides only the handlers it needs. Subclasses
 * that override Awake or OnDestroy must call the base versions, or the handlers never subscribe or
 * a destroyed object stays on the event lists.
 */
using UnityEngine;
	
public class GameObjectX : MonoBehaviour
{
	// Events
	protected bool receiveEvents = true;
	
	public GameObjectX()
	{
	}
	
	/// <summary>
	/// receiveEvents is read here, so a subclass must set it false before base.Awake runs to opt
	/// out, and keep it unchanged until OnDestroy.
	/// </summary>
	public virtual void Awake()
	{
		// Events
		if (receiveEvents)
		{
			EventManager.EventSetGameState += new EhdlGameState(HandleEventSetGameState);
			EventManager.EventCoinTaken += new EhdlCoin(EventCoinTaken);
			EventManager.EventCoinReleased += new EhdlCoin(EventCoinReleased);
			EventManager.EventAwardUnlocked += new EhdlAward(EventAwardUnlocked);
			EventManager.EventSetCameraState += new EhdlCameraState(EventSetCameraState);
			EventManager.EventUpdateHighscores += new EhdlBool(EventUpdateHighscores);
			EventManager.EventShowUI += new EhdlUIType(EventShowUI);

		}
	}
	
	// eHDL 
	public virtual void HandleEventSetGameState(GameState pstate){}
	public virtual void EventSetGUIState(GUIState pstate){}
	public virtual void EventSetCameraState(CameraState pstate){}
	public virtual void EventAwardUnlocked(Award paward){}
	public virtual void EventCoinTaken(Coin pcoin){}
	public virtual void EventCoinReleased(Coin pcoin){}
	public virtual void EventUpdateHighscores(bool pupdate){}
	public virtual void EventShowUI(UIType ptype){}
	
	public virtual void Destroy(){}

	public virtual void OnDestroy()
	{
		Destroy();
		
		if (receiveEvents)
		{
			// Removal with a new delegate works because delegates compare equal by target and
			// method.
			EventManager.EventSetGameState -= new EhdlGameState(HandleEventSetGameState);
			EventManager.EventCoinTaken -= new EhdlCoin(EventCoinTaken);
			EventManager.EventCoinReleased -= new EhdlCoin(EventCoinReleased);
			EventManager.EventAwardUnlocked -= new EhdlAward(EventAwardUnlocked);
			EventManager.EventSetCameraState -= new EhdlCameraState(EventSetCameraState);
			EventManager.EventUpdateHighscores -= new EhdlBool(EventUpdateHighscores);
			EventManager.EventShowUI -= new EhdlUIType(EventShowUI);

		}
	}
}
