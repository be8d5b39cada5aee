using UnityEngine;
using System.Collections;

public class UISettings : MonoBehaviour {
	
	#region Editor public settings #################################################################
	
	/// <summary>
	/// Should the script switch atlases?
	/// </summary>
	public bool setAtlasReferences = true;
	
	/// <summary>
	/// The current platform type.
	/// </summary>
	public PlatformType platformType = PlatformType.Tablet;
	
	/// <summary>
	/// The current screen type.
	/// </summary>
	public ScreenType screenType = ScreenType.HD;
	
	#endregion ################################################################################
	
	#region variable and constant declarations ################
	
	/// <summary>
	/// The game.
	/// </summary>
	private GameController game;
	
	/// <summary>
	/// Initialized.
	/// </summary>
	private bool initialized = true;
	public bool Initialized {
		get {
			return initialized;
		}
	}
	
	/// <summary>
	/// The atlas reference path.
	/// </summary>
	private string atlasReferencesPath = string.Empty;
	/// <summary>
	/// The atlas path.
	/// </summary>
	private string atlasPath = string.Empty;
	
	/// <summary>
	/// The init.
	/// </summary>
	private bool init = false;
	/// <summary>
	/// The names of the atlas references.
	/// </summary>
	private string[] atlasReferenceNames;
	/// <summary>
	/// Hardcoded atlas reference names for the tablet.
	/// </summary>
	private string[] atlasReferenceNamesTablet = new string[] {"Awards", "Background_A", "Background_Z", "Bars", "Bowls", "Buttons", "Frame_A", "Frame_Z", "Game", "GameOver", "Help", "Info", "Misc", "Start" };
	/// <summary>
	/// Hardcoded atlas reference names for the mobile.
	/// </summary>
	private string[] atlasReferenceNamesMobile = new string[] { "Awards", "Background", "Bars", "Blackboard", "Bowls", "Buttons", "Decoration", "Game", "GameOver", "Help", "Info", "Misc", "Start" };
 	
	/// <summary>
	/// Is the script currently loading an atlas reference?
	/// </summary>
	public bool loadingAtlasReference;
	/// <summary>
	/// Is the script currently loading an atlas?
	/// </summary>
	public bool loadingAtlas;
	/// <summary>
	/// The index.
	/// </summary>
	private int index = 0;
	
	/// <summary>
	/// The atlas reference.
	/// </summary>
	private UIAtlas atlasReference;
	/// <summary>
	/// The atlas.
	/// </summary>
	private UIAtlas atlas;
	
	#endregion ################################################################
	#region start and update functions #######################################
	
	// Use this for initialization
	void Awake () {
		game = FindObjectOfType(typeof(GameController)) as GameController;
		
		if (Application.isEditor) {
			PlayerPrefs.DeleteKey(PlayerPrefsKeys.ScreenType);
		}
	}
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init () {
		
		// Custom switch method will be executed in build environment
		if (!Application.isEditor) {
			setAtlasReferences = false;
			return;
		}
		
	
		if (!setAtlasReferences) {
			return;
		}
		
		
		string oldScreenType = PlayerPrefs.GetString(PlayerPrefsKeys.ScreenType, string.Empty);
		
		atlasReference = null;
		atlas = null;
		
		atlasPath = "UI/Atlases/" + platformType.ToString();
		atlasReferencesPath = atlasPath + "/_References";
		
		if (platformType == PlatformType.Tablet) atlasReferenceNames = atlasReferenceNamesTablet;
		else atlasReferenceNames = atlasReferenceNamesMobile;
		
		Debug.Log(this.name + " : Loading atlas references from " + atlasReferencesPath);
		Debug.Log(this.name + " : Loading atlases from " + atlasPath);
		initialized = false;
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
		
		if (initialized) return;
		
		
		if (index < atlasReferenceNames.Length) {
			
			if (atlasReference == null) {
				if (!loadingAtlasReference) {
					
					loadingAtlasReference = true;
					
					StartCoroutine(LoadAtlasReference(atlasReferenceNames[index] + "_" + platformType.ToString()));
				}
				
				return;
			}
			else loadingAtlasReference = false;
			
			
			if (atlas == null) {
				if (!loadingAtlas) {
					
					loadingAtlas = true;
					
					StartCoroutine(LoadAtlas(atlasReferenceNames[index]));
				}
				
				return;
			}
			else loadingAtlas = false;
			
			
			if (atlasReference != null && atlas != null) {
				atlasReference.replacement = atlas;
				
				if (screenType == ScreenType.HD) {
					atlasReference.replacement.pixelSize = 1;
				}
				
				else {
					atlasReference.replacement.pixelSize = 2;
				}
				
				
				Debug.Log("Atlas reference [" + atlasReference.name + "] replacement = " + atlas.name + " / Pixel size = " + atlasReference.replacement.pixelSize);
				
				atlasReference = null;
				atlas = null;
				
				game.MemoryCleanup();
				
				index++;
			}
		}
		
		else Save();
	}
	
	#endregion #############################################################
	#region custom functions ################################################
	
	/// <summary>
	/// Loads the atlas reference.
	/// </summary>
	/// <returns>The atlas reference.</returns>
	/// <param name="patlasReferenceName">Patlas reference name.</param>
	private IEnumerator LoadAtlasReference (string patlasReferenceName) {
		
		loadingAtlasReference = true;
		
		string path = atlasReferencesPath + "/" + patlasReferenceName;
		
		Debug.Log("Loading atlas reference [" + patlasReferenceName + "]\nfrom " + path);
		
		GameObject atlasReferenceObj = Resources.Load(path) as GameObject;
		atlasReference = atlasReferenceObj.GetComponent<UIAtlas>();
		
		yield return null;
	}
	
	/// <summary>
	/// Loads the atlas.
	/// </summary>
	/// <returns>The atlas.</returns>
	/// <param name="patlasReferenceName">Patlas reference name.</param>
	private IEnumerator LoadAtlas (string patlasReferenceName) {
		
		loadingAtlas = true;
		
		string atlasName = patlasReferenceName + "_" + platformType.ToString() + "_" + screenType.ToString();
		string path = atlasPath + "/" + atlasName;
		
		Debug.Log("Load atlas [" + atlasName + "]\nfrom " + path);
		
		atlas = Resources.Load(path, typeof(UIAtlas)) as UIAtlas;
		
		yield return null;
	}
	
	/// <summary>
	/// Save this instance.
	/// </summary>
	private void Save () {
		PlayerPrefs.SetString(PlayerPrefsKeys.ScreenType, screenType.ToString());
		initialized = true;
	}
	
	#endregion ####################################################################
}
