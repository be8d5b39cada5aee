/*
 * Base for the UI screens and their sub-screens. Awake caches the singletons and subscribes to
 * EventManager events with empty virtual handlers that subclasses override. It also loads atlases
 * for the screen type and collects child sub-UIs, grids, draggable panels, spring panels and
 * faders. Start removes children meant for other game modes, refreshes labels and layouts, then
 * deactivates the sub-UIs. Show waits 0.2 s before fading in; Hide cancels a pending show, fades
 * out and, unless avoidDestroyOnHide is set, destroys the object after destroyDelay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseUI : MonoBehaviour
{
	protected GameController 			gameController;
	protected GameSettings				gameSettings;
	protected UIController 				uiController;
	
	public UIType 						type;
	public BaseUI						parent;
	public bool 						showBlackboard;
	
	/// <summary>
	/// Holds the BaseUI descendants found in Awake. ShowSubUI activates those of one type and
	/// deactivates the others.
	/// </summary>
	private List<BaseUI> 				subUIs = new List<BaseUI>();
	
	protected CustomSpringPanel[] 		springPanels;
	protected UIPanelFader[] 			panelFaders;
	protected UIGridController[] 		gridControllers;
	protected UIDraggablePanelController[] draggablePanelControllers;
	
	public List<UIAtlas>				atlaseReferences = new List<UIAtlas>();
	
	/// <summary>
	/// Seconds that Hide waits before destroying the object. Awake raises it to the longest
	/// FadeOutDelay among the managed faders.
	/// </summary>
	private float 						destroyDelay = 0.2f;
	
	protected bool 						avoidShow;
	protected bool 						avoidHide;
	protected bool 						avoidDestroyOnHide;
	
	
	public UIType Type{
		get{ return type; }
		set{ type = value; }
	}
	
	public BaseUI Parent{
		get{ return parent; }
		set{ parent = value; }
	}
	
	public bool ShowBlackboard{
		get{ return showBlackboard; }
	}
	
	public float DestroyDelay
	{
		get{ return destroyDelay; }
	}
		
	public bool AvoidShow
	{
		get{ return avoidShow; }
	}
	
	public bool AvoidHide
	{
		get{ return avoidHide; }		
	}
	
	public bool AvoidDestroyOnHide
	{
		get{ return avoidDestroyOnHide; }		
	}
	
	public virtual void Awake ()
	{
		gameController = GameController.Instance;		
		gameSettings = GameSettings.Instance;
		uiController = UIController.Instance;

		// Every += here has a matching -= in OnDestroy. Without that, the static events would keep
		// calling handlers on destroyed objects.
		EventManager.EventSetGameState += EventManager_EventSetGameState;
		EventManager.EventShowUI += EventManager_EventShowUI;
		EventManager.EventSetCameraState += EventManager_EventSetCameraState;
		
		// new events
		EventManager.EventCoinTaken += EventManager_EventCoinTaken;
		
		EventManager.EventUpdateHighscores += EventManager_EventUpdateHighscores;
		
		gameObject.SetActive(true);
		
		SetAtlasReferences();
		
		// get subUIs and set their parent property to this
		foreach(BaseUI ui in GetComponentsInChildren<BaseUI>())
		{
			// GetComponentsInChildren returns this object's own component and every active
			// descendant, not only direct children, so the self match is skipped.
			if(ui != this)
			{
				ui.Parent = this;
				subUIs.Add(ui);
			}
		}
		
		// get UIGridController if existent
		gridControllers = GetComponentsInChildren<UIGridController>(true);
		
		// get UIDraggablePanelControllers
		draggablePanelControllers = GetComponentsInChildren<UIDraggablePanelController>(true);
		
		// get SpringPanels
		springPanels = GetComponentsInChildren<CustomSpringPanel>(true);
		
		// get UIPanelFader
		panelFaders = GetComponentsInChildren<UIPanelFader>(true);
		
		foreach(UIPanelFader fader in panelFaders)
		{
			if(fader.Managed)
			{
				// Managed panels start at alpha 0, so the first OnShow fades them in from
				// invisible.
				if(fader.Panel)
					fader.Panel.alpha = 0f;
				
				// Faders with delays 0.1 and 0.5 give destroyDelay 0.5. If no delay exceeds 0.2,
				// it stays at 0.2.
				destroyDelay = Mathf.Max(destroyDelay, fader.FadeOutDelay);
			}
		}
	}
	
	protected virtual void EventManager_EventSetGameState (GameState pstate)
	{
		
	}
	
	protected virtual void EventManager_EventShowUI (UIType ptype)
	{
		
	}
	
	protected virtual void EventManager_EventSetCameraState (CameraState pstate)
	{
		
	}
	
	protected virtual void EventManager_EventCoinTaken (Coin pcoin)
	{
		
	}
	
	protected virtual void EventManager_EventUpdateHighscores (bool pvalue)
	{		
	}

	public virtual void OnDestroy ()
	{
		EventManager.EventSetGameState -= EventManager_EventSetGameState;
		EventManager.EventShowUI -= EventManager_EventShowUI;
		EventManager.EventSetCameraState -= EventManager_EventSetCameraState;
		
		EventManager.EventCoinTaken -= EventManager_EventCoinTaken;
		
		EventManager.EventUpdateHighscores -= EventManager_EventUpdateHighscores;
	}
						
	// Use this for initialization
	public virtual void Start ()
	{							
		UpdateUIGameModeElemnts();
		UpdateUILabelsForLanguage();
		UpdateUIGridControllers();
		UpdateUIDraggablePanelControllers();
		
		// Sub-UIs are deactivated only after the refresh, because the label and grid updates skip
		// objects that are not active.
		foreach(BaseUI sub in subUIs)
		{
			sub.parent = this;
			sub.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}
	
	private void SetAtlasReferences()
	{
		PlatformType platform = GameController.Instance.platformType;
		ScreenType screenType = GameController.Instance.ScreenType;
		
		// With an unknown screen type, the atlases are left as they are.
		if(screenType == ScreenType.UNKNOWN)
			return;
		
		foreach(UIAtlas atlas in atlaseReferences)
		{
			// An atlas named Menu on screen type HD loads UI/Atlases/<platform>/Menu_HD.
			string atlasAssetName = atlas.name + "_" + screenType;
			string resourcePath = "UI/Atlases/" + platform + "/" + atlasAssetName;
			Debug.Log("loading atlas ["+atlasAssetName+"] from ["+resourcePath+"]");
			// A new atlas is loaded only when the replacement's name differs from the atlas's own
			// name.
			if(atlas.replacement.name != atlas.name)
			{
				atlas.replacement = Resources.Load(resourcePath, typeof(UIAtlas)) as UIAtlas;
			}			

			// SD atlases need pixelSize 2
			if(screenType == ScreenType.HD)
				atlas.replacement.pixelSize = 1f;	
			else
				atlas.replacement.pixelSize = 2f;			
		}		
	}
	
	public void UpdateUIGameModeElemnts()
	{
		UIGameMode[] gameModeObjects = GetComponentsInChildren<UIGameMode>(true);
		foreach(UIGameMode gameModeObject in gameModeObjects)
		{
			// Children tagged for another game mode are destroyed rather than hidden, so this
			// screen cannot show them again.
			if(gameModeObject.GameMode == GameController.Instance.GameMode)
				NGUITools.SetActive(gameModeObject.gameObject, true);
			else
				Destroy(gameModeObject.gameObject);
		}
		gameModeObjects = null;
	}
	
	private void UpdateUILabelsForLanguage()
	{
		UILabelForLanguage[] labelsForLanguage = GetComponentsInChildren<UILabelForLanguage>(true);
		foreach(UILabelForLanguage label in labelsForLanguage)
		{
			if(label.gameObject.activeSelf == true)
				label.UpdateText();
		}
		labelsForLanguage = null;
	}
	
	private void UpdateUIGridControllers()
	{
		foreach(UIGridController gridController in gridControllers)
		{
			if(gridController && gridController.gameObject.activeSelf)
				gridController.Init(0);
		}
	}
	
	private void UpdateUIDraggablePanelControllers()
	{		
		foreach(UIDraggablePanelController draggablePanelController in draggablePanelControllers)
		{
			draggablePanelController.ResetPosition();
		}
	}
	
	
	private void UpdateUIPanelFaders(bool pvisible)
	{
		foreach(UIPanelFader fader in panelFaders)
		{
			if(fader.Managed)
			{
				if(pvisible)
					fader.FadeIn();
				else
					fader.FadeOut();
			}
		}	
	}
	
	private void UpdateCustomSpringPanels(bool pvisible)
	{
		if(springPanels.Length == 0)
			return;
		
		foreach(CustomSpringPanel springPanel in springPanels)
		{
			if(pvisible)
			{
				// Only spring panels marked autoShow open on show, but every spring panel is
				// hidden on hide.
				if(springPanel.autoShow)
					springPanel.Show();
			}
			else
				springPanel.Hide();
		}	
	}
	
	
	public virtual void Show ()
	{		
		// The coroutine is started by name so that Hide can stop it by the same name. A Hide
		// within 0.2 s means OnShow never runs.
		StartCoroutine("ShowDelay", 0.2f);
	}
	
	IEnumerator ShowDelay (float pdelay)
	{
		yield return new WaitForSeconds (pdelay);
		OnShow ();
	}
	
	public virtual void OnShow ()
	{		
		UpdateUIPanelFaders(true);
		UpdateCustomSpringPanels(true);
	}
	
	public virtual void Hide ()
	{
		StopCoroutine("ShowDelay");
		OnHide();
	}
	
	public virtual void OnHide ()
	{		
		UpdateUIPanelFaders(false);
		UpdateCustomSpringPanels(false);
		
		// The delay lets the fade-out play before the object goes.
		if(!avoidDestroyOnHide)		
			Destroy (gameObject, destroyDelay);
	}
	
	public void ShowSubUI (UIType ptype)
	{
		foreach(BaseUI ui in subUIs)
		{
			// Every sub-UI of ptype is shown and every other one is hidden. If several share the
			// type, all of them appear.
			if(ui.type == ptype)
				ui.OnShowSubUI();
			else
				ui.OnHideSubUI();	
		}
		
		// Layouts are refreshed after activation because the grid refresh skips inactive objects.
		UpdateUIGridControllers();
		UpdateUIDraggablePanelControllers();
	}
	
	public virtual void OnShowSubUI ()
	{		
		gameObject.SetActive(true);
	}
	
	public virtual void OnHideSubUI ()
	{			
		gameObject.SetActive(false);
	}
}
