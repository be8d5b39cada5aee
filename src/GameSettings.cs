/*
 * Applies frame rate, sleep and quality settings at startup, and holds feature toggles for other
 * code. Start runs after every Awake, so GameController has already detected platform and screen
 * type. A mobile SD device drops to quality 1 without leaf particles or coin shadows.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour
{
	static GameSettings instance;
	public static GameSettings Instance {
		get {
			if (instance == null)
				instance = GameObject.FindObjectOfType<GameSettings>();
			
			return instance;
		}
	}
	
	public bool coinGrindAudio;
	
	public int targetFPS = 60;
	public bool coinShadow = true;
	public bool smoothRing = true;
	public bool fadePanels = true;
	public bool apostropheInIngameScore = true;
	public bool flashingScore = true;
	public bool leafParticles = true;
	public bool playAmbientIngme = true;
	
	
	
	// Standard methods
	void Awake()
	{
		Application.targetFrameRate = targetFPS;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	void Start()
	{
		QualitySettings.SetQualityLevel(2);
		QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
		QualitySettings.antiAliasing = 0;
		// With vertical sync off, the targetFrameRate set in Awake caps frames.
		QualitySettings.vSyncCount = 0;
		if (Application.isEditor)
		{
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
			QualitySettings.antiAliasing = 8;
		}
		
		// Forced off at startup, whatever the inspector holds.
		apostropheInIngameScore = false;
		
		if (GameController.Instance.PlatformType == PlatformType.Mobile && GameController.Instance.ScreenType == ScreenType.SD)
		{
			QualitySettings.SetQualityLevel(1);
			
			leafParticles = false;
			coinShadow = false;
		}
	}
	
}
