using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneController : MonoBehaviour
{
	//	F I E L D S	  
	static SceneController instance;
	bool loading = false;
	AsyncOperation async = null;
	// Public
	public Bowl bowl;
	
	//	S  I  N  G  L  E  T  O  N   Static instantiating	  
	public static SceneController Instance {
		get {
			if (instance == null)
				instance = GameObject.FindObjectOfType<SceneController>();
			
			return instance;
		}
	}
	
	
	//	G E T  &  S E T	  P U B L I C	   P R O P E R T I E S
	public bool Loading { get { return loading; } }
	
	public float LoadProgress {
		get {
			if (async != null)
				return async.progress;
			
			return 0f;
		}
	}
	
	
	// M E T H O D S
	public bool LoadScene(GameState pgameState)
	{
		string levelName = string.Empty;
		float loaddelay;
		
		loaddelay = 1;
		if (GameController.Instance.GameMode == GameMode.AR)
			levelName = "Appenzell-New";
		else
			levelName = "Zuerich-New";
		
		
		if (levelName != string.Empty)
		{
			if (!loading)
			{
				loading = true;
				StartCoroutine(LoadLevelAsync(levelName, loaddelay, pgameState));
				return true;
			}
			else
				Debug.Log("Already loading a scene...");
		}
		else
			Debug.Log("Unknown level name, cannot load level " + levelName);
		
		return false;
	}
	
	
	IEnumerator LoadLevelAsync(string plevelName, float pdelay, GameState pgameState)
	{
		loading = true;
		yield return new WaitForSeconds(pdelay);
		async = Application.LoadLevelAsync(plevelName);
		yield return async;
		
		
		yield return new WaitForSeconds(2f);
		GameController.Instance.MemoryCleanup();
		
		Debug.Log("Loading complete : " + plevelName);
		
		bowl = BowlController.Instance.InstantiateBowl();
		
		yield return new WaitForSeconds(1f);
		GameController.Instance.State = pgameState;
		
		
		loading = false;
		async = null;
	}
	
}
