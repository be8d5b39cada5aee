using UnityEngine;

/// <summary>
/// This script extends the original script 'UIButtonMessage' by redirecting all messages to the UIController.
/// </summary>
[AddComponentMenu("NGUI/Dradelix/Interaction/Button Message @UIController")]
public class UIButtonMessageUIController : MonoBehaviour {
	
	// Editor public variables -------------------------
	/// <summary>
	/// The method name (in controller).
	/// </summary>
	public string functionName;
	/// <summary>
	/// The trigger.
	/// </summary>
	public Trigger trigger;
	/// <summary>
	/// The trigger types.
	/// </summary>
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick, }
	
	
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
		
		UIController.Instance.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
