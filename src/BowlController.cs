/*
 * Registers six bowl prefabs, tracks which are unlocked, and keeps one selected bowl per game mode
 * (AR and ZH), saved in PlayerPrefs under "selected_bowl_" plus the mode name. Awake fills the
 * list, unlocks the two defaults, sets default selections and then restores saved ones. The list
 * must be filled before any lookup by type. Other code reads the selection through GetSelectedBowl
 * and clones it with InstantiateBowl.
 */
using UnityEngine;
using System.Collections.Generic;

public class BowlController : GameObjectX {
	private static BowlController instance;
	
	public Bowl talerbecken01;
	public Bowl talerbecken02;
	public Bowl talerbecken03;
	public Bowl salatsieb;
	public Bowl dinosaurier;
	public Bowl keramik;
	
	private Bowl selectedBowlAR;
	private Bowl selectedBowlZH;
	
	private List<Bowl> bowls = new List<Bowl>();
	public List<Bowl> recentUnlockedBowls = new List<Bowl>();
	
	/// <summary>
	/// Found once with FindObjectOfType and then cached; it stays null while no BowlController
	/// exists in the scene.
	/// </summary>
	public static BowlController Instance {
		get {
			if (instance == null) {
				instance = (BowlController)UnityEngine.Object.FindObjectOfType(typeof(BowlController));
			}
			return instance;
		}
	}
	
	public List<Bowl> Bowls {
		get { return bowls; }
	}
	
	/// <summary>
	/// Linear search over the bowls registered by InitBowl; returns the first one with the type, or
	/// null.
	/// </summary>
	public Bowl GetBowl(BowlType ptype) {
		foreach (Bowl bowl in bowls) {
			if (bowl.Type == ptype) return bowl;
		}
		return null;
	}
	
	public override void Awake() {
		
		base.Awake();
		
		//--- DEBUG: deleting prefs key --
		if(Application.isEditor) {
			PlayerPrefs.DeleteKey("selected_bowl_" + GameMode.AR.ToString());
			PlayerPrefs.DeleteKey("selected_bowl_" + GameMode.ZH.ToString());
		}
		 
		// init all bowls
		InitBowl(talerbecken01);
		InitBowl(talerbecken02);
		InitBowl(talerbecken03);
		InitBowl(salatsieb);
		InitBowl(dinosaurier);
		InitBowl(keramik);
		
		// unlocks the default bowl of each mode
		UnlockBowl(BowlType.Talerbecken1);
		UnlockBowl(BowlType.Salatsieb);
		
		// Clearing after the default unlocks keeps bowls that are free from the start out of the
		// recent-unlock list.
		recentUnlockedBowls.Clear();
		
		// Select default bowl
		selectedBowlAR = talerbecken01;
		selectedBowlZH = salatsieb;
		
		// Select the last selected bowl
		SelectLastSelectedBowl(GameMode.AR);
		SelectLastSelectedBowl(GameMode.ZH);
	}
	
	private void InitBowl(Bowl pbowl) {
		bowls.Add(pbowl);
		pbowl.Init();
	}
	
	public List<Bowl> RecentUnlockedBowls {
		get { return recentUnlockedBowls; }
	}
	
	public void ClearRecentUnlockedBowls() {
		recentUnlockedBowls.Clear();
	}
	
	public void UnlockBowl(BowlType ptype) {
		Bowl bowl = GetBowl(ptype);
		// The bowl is added only when Unlock() returns true; an unknown type does nothing because
		// GetBowl gives null.
		if (bowl && bowl.Unlock()) {
			recentUnlockedBowls.Add(bowl);
		}
		
	}
	
	public Bowl GetSelectedBowl() {
		return GetSelectedBowl(GameController.Instance.GameMode);
	}
	
	public Bowl GetSelectedBowl(GameMode pmode) {
		// Any mode other than AR gets the ZH selection.
		if (pmode == GameMode.AR) return selectedBowlAR;
		else return selectedBowlZH;
	}
	
	public bool SelectBowl(BowlType ptype) {
		foreach (Bowl bowl in bowls) {
			if (bowl.Type == ptype) {
				if (bowl.Unlocked) {
					Debug.Log(name + " : Select bowl " + bowl.Type + " for " + bowl.Mode);
					// The bowl's own Mode decides which slot changes and which key is saved, not
					// the mode the game is in.
					if(bowl.Mode == GameMode.AR) selectedBowlAR = bowl;
					if(bowl.Mode == GameMode.ZH) selectedBowlZH = bowl;
					
					PlayerPrefs.SetString("selected_bowl_" + bowl.Mode.ToString(), bowl.Type.ToString());
					return true;
				}
				else {
					Debug.LogWarning(name + " : This bowl is locked (" + bowl.Type.ToString() + ")");
					return false;
				}
			}
		}
		Debug.LogError(name + " : No bowl of this type found (" + ptype.ToString() + ")");
		return false;
	}
	
	private void SelectLastSelectedBowl(GameMode pgameMode) {
		string selectedBowlString = PlayerPrefs.GetString("selected_bowl_" + pgameMode.ToString());
		
		Bowl lastSelectedBowl = null;
		
		foreach(Bowl bowl in bowls) {
			if(bowl.Type.ToString() == selectedBowlString) {
				lastSelectedBowl = bowl;
			}
		}
		
		// SelectBowl rechecks Unlocked, so a saved bowl that is now locked leaves the default in
		// place; with no matching saved name the default also stays.
		if(lastSelectedBowl) {
			SelectBowl(lastSelectedBowl.Type);
		}
	}
	
	public Bowl InstantiateBowl() {
		
		Bowl selectedBowl = null;
		
		// Check wich mode the game is in
		if(GameController.Instance.GameMode == GameMode.AR) {
			selectedBowl = selectedBowlAR;
		}
		else {
			selectedBowl = selectedBowlZH;
		}
		
		if(selectedBowl) {
			// Clones the prefab at the world origin, keeping the prefab's rotation.
			return Instantiate(selectedBowl, Vector3.zero, selectedBowl.transform.rotation) as Bowl;
		}
		else {
			Debug.LogError(name + " : Error instantiating selected bowl, cannot find bowl prefab");
			return null;
		}
	}
}
