using UnityEngine;

/// <summary>
/// This script controls a draggable panel by adjusting or resetting the clip range.
/// </summary>
[AddComponentMenu("NGUI/Dradelix/Panel/UI Draggable Panel Controller")]
public class UIDraggablePanelController : MonoBehaviour {
	
	
	// Variabels
	public UIPanel panel;
	public UIDraggablePanel dragpanel;
	
	private Vector3 positionDefault;
	private Vector4 clipRangeDefault;
	
	
	// When creating the panel, all informations are needed to reset it later
	void Awake () {
		
		panel = GetComponent<UIPanel>();
		dragpanel = GetComponent<UIDraggablePanel>();
		
		positionDefault = transform.localPosition;
		clipRangeDefault = panel.clipRange;
	}
	
	void Start () {
		
		ResetPosition();
	}
	
	/// <summary>
	/// Resets the position of the panel to the default settings.
	/// </summary>
	public void ResetPosition () {
		
		if (panel == null) panel = GetComponent<UIPanel>();
		if (dragpanel == null) dragpanel = GetComponent<UIDraggablePanel>();
		
		transform.localPosition = positionDefault;
		
		panel.clipRange = clipRangeDefault;
	}
}
