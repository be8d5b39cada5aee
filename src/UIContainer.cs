using UnityEngine;

/// <summary>
/// Stores the information to a specific UI.
/// </summary>
public class UIContainer {
	
	/// <summary>
	/// Type of the UI (should be used when UI has not been build yet, but will be shown).
	/// </summary>
	private UIType type;
	public UIType Type {
		get {
			if (ui != null) return ui.Type;
			return type;
		}
		set {
			if (ui == null) type = value;
		}
	}
	
	/// <summary>
	/// The instance of the BaseUI script.
	/// </summary>
	private BaseUI ui;
	public BaseUI UI {
		get {
			return ui;
		}
		set {
			ui = value;
		}
	}
	
}
