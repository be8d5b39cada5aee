using UnityEngine;

/// <summary>
/// This script spilts up the game in AR or Classic for script originally based on ScreenSwitcher
/// </summary>
[AddComponentMenu("NGUI/Dradelix/Internal/UI Game Mode")]
public class UIGameMode : MonoBehaviour {
	
	// Editor public variables
	public GameMode gameMode = GameMode.AR;
	
	// Getter and setter
	public GameMode GameMode { get { return gameMode; } }
}
