using UnityEngine;

public class Award_FreeLook : Award {
	
	private float freeLookTimeZH; // Time already elapsed with free look (ZH)
	private float freeLookTimeAR; // Time already elapsed with free look (AR)
	
	private float freeLookTime = 15; // Time that needs to be in freelook to unlock the award

	public override void Awake ()
	{
		base.Awake ();
		
		type = AwardType.FreeLook;
		
		key = "freelook";
		
		gameMode = GameMode.ZH;
		
		// Subscribe to event
		EventManager.EventSetCameraState += HandleEventSetCameraState;
	}
	
	public override void Start ()
	{
		base.Start ();
		
		// Load the stored free look time, which each camera state but free look saves
		freeLookTimeZH = PlayerPrefs.GetFloat(key + "_time_zh", 0);
		freeLookTimeAR = PlayerPrefs.GetFloat(key + "_time_ar", 0);
	}
	
	void HandleEventSetCameraState (CameraState pstate)
	{
		if (unlocked) return;
		
		// Handling camera freelook state
		if (pstate == CameraState.FreeLook) {
			// Load current free look time
			freeLookTimeZH = PlayerPrefs.GetFloat(key + "_time_zh", 0);
			freeLookTimeAR = PlayerPrefs.GetFloat(key + "_time_ar", 0);
		} else {
			// Save current free look time
			PlayerPrefs.SetFloat(key + "_time_zh", freeLookTimeZH);
			PlayerPrefs.SetFloat(key + "_time_ar", freeLookTimeAR);
		}
	}

	// Update is called once per frame
	public override void Update () {
		base.Update();
		
		if (unlocked) return;
			
		// Get duration
		if (gameController.State == GameState.InitCoin && CameraController.Instance.State == CameraState.FreeLook) {
			
			if (gameController.GameMode == GameMode.ZH) {
				freeLookTimeZH += Time.deltaTime;
			}
			if (gameController.GameMode == GameMode.AR) {
				freeLookTimeAR += Time.deltaTime;
			}
			
			// Unlock award depending on elapse duration
			if (freeLookTimeZH >= freeLookTime && freeLookTimeAR >= freeLookTime) {
				Unlock();
			}
			
		}
	}
}
