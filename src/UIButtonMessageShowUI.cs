using UnityEngine;

/// <summary>
/// This script extends the original script 'UIButtonMessage' by showing a specific ui if the button has been clicked.
/// </summary>
[AddComponentMenu("NGUI/Dradelix/Interaction/Button Message @UIController Show UI")]
public class UIButtonMessageShowUI : MonoBehaviour {
	
	// Editor public variables -------------------------
	/// <summary>
	/// The trigger.
	/// </summary>
	public Trigger trigger;
	/// <summary>
	/// The trigger types.
	/// </summary>
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick, }
	
	/// <summary>
	/// The type of the UI.
	/// </summary>
	public UIType showUI;
	
	
	// Original script methods
	private bool mStarted = false;
	private bool mHighlighted = false;
	
	
	void Start (){ mStarted = true; }
	
	void OnEnable () { if (mStarted && mHighlighted) OnHover(UICamera.IsHighlighted(gameObject)); }
	
	void OnHover (bool isOver) {
		if (enabled) {
			if (isOver && trigger == Trigger.OnMouseOver ||
				!isOver && trigger == Trigger.OnMouseOut) Send();
			mHighlighted = isOver;
		}
	}

	void OnPress (bool isPressed) {
		if (enabled) {
			if (isPressed && trigger == Trigger.OnPress ||
				!isPressed && trigger == Trigger.OnRelease) Send();
		}
	}
	
	void OnClick () { if (enabled && trigger == Trigger.OnClick) Send(); }
	void OnDoubleClick () { if (enabled && trigger == Trigger.OnDoubleClick) Send(); }
	
	/// <summary>
	/// Sends the UIController the specified message.
	/// </summary>
	void Send () {
		if (showUI != UIType.Undefined) {
			UIController.ShowUI(showUI);
		}
	}
}
