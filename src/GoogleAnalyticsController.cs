/*
 * Starts Google Analytics tracking in Awake and offers a scene instance found on first use. It
 * subscribes to game-state changes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class GoogleAnalyticsController : MonoBehaviour
{	
	private static GoogleAnalyticsController instance;
	
	private const string CAT_GAME_OVER = "Game Over Stats";
		
	public static GoogleAnalyticsController Instance {
		get {
			// The scene is searched only while no instance is cached, so this returns null if none
			// exists.
			if (instance == null) {
				instance = FindObjectOfType<GoogleAnalyticsController>();
			}
			return instance;
		}
	}
	
	private void Awake ()
	{
		GoogleAnalytics.StartTracking();
	}		
	
	private void Start ()
	{
		EventManager.EventSetGameState += HandleEventSetGameState;
	}
	
	private void OnDestroy ()
	{
		EventManager.EventSetGameState -= HandleEventSetGameState;
	}

	private void HandleEventSetGameState (GameState gameState)
	{
	}
}
