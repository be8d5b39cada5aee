using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This script is inspired by the original script 'SpringPanel'. 
/// </summary>
[AddComponentMenu("NGUI/Dradelix/Panel/Custom Spring Panel")]
public class CustomSpringPanel : MonoBehaviour {
	
	private float delayBase = 0.3f;
	
	
	// Editor public variables
	public SpringPanelDirection springDirection;
	public float delayShow = 0;
	public float delayHide = 0;
	public bool autoShow = true;
	
	
	// Variables
	private Vector3 startPosition = Vector3.zero;
	public Vector3 StartPosition { get { return startPosition; } }
	
	private Vector3 hidePosition = Vector3.zero;
	
	
	private bool visible = false;
	private Vector3 targetPosition = Vector3.zero;
	private float smoothDistance;
	private Transform ctransform;
	
	
	
	
	// Screen disposal settings
	private float screenWidth = 2048f;
	private float screenHeight = 1536f;
	
	void Awake () {
		
		ctransform = transform;
		
		
		startPosition = transform.localPosition;
		hidePosition = startPosition;
		
		
		// Set the disposal of the panel depending on the spring direction
		if (springDirection == SpringPanelDirection.Up) hidePosition.y += screenHeight;		
		if (springDirection == SpringPanelDirection.Down) hidePosition.y -= screenHeight;		
		if (springDirection == SpringPanelDirection.Left) hidePosition.x -= screenWidth;		
		if (springDirection == SpringPanelDirection.Right) hidePosition.x += screenWidth;		
		
		
		// Set the initial hide position
		transform.localPosition = hidePosition;
		targetPosition = hidePosition;
		
		
		smoothDistance = Screen.height / 8;
	}
	
	/// <summary>
	/// Each update we move the actual transform smoothly
	/// </summary>
	public virtual void Update () {
		
		Vector3 position = ctransform.localPosition;
		
		float distance = Vector3.Distance(position, targetPosition);
		
		
		// smooth curve
		if (visible) position = Vector3.Lerp(position, targetPosition, 8 * Time.deltaTime);	
		else position = Vector3.Lerp(position, targetPosition, 6 * Time.deltaTime);	
		
		
		ctransform.localPosition = position;
	}
	
	/// <summary>
	/// Show this instance.
	/// </summary>
	public void Show () {
		
		visible = true;
		
		if (this && gameObject.active) StartCoroutine(SetTargetPosition(startPosition, delayBase + delayShow));
	}
	
	/// <summary>
	/// Hide this instance.
	/// </summary>
	public void Hide () {
		Hide(hidePosition);
	}
	
	/// <summary>
	/// Hide the specified phidePosition.
	/// </summary>
	/// <param name="phidePosition">Phide position.</param>
	public void Hide (Vector3 phidePosition) {
		
		visible = false;
		
		if (this && gameObject.active) StartCoroutine(SetTargetPosition(phidePosition, delayHide));
	}
	
	
	/// <summary>
	/// Sets the target position after a delay.
	/// </summary>
	/// <returns>The target position.</returns>
	/// <param name="ptargetPosition">Ptarget position.</param>
	/// <param name="pdelay">Pdelay.</param>
	private IEnumerator SetTargetPosition (Vector3 ptargetPosition, float pdelay) {
		
		bool show = visible;
		
		yield return new WaitForSeconds(pdelay);
		
		// A Show or Hide called meanwhile wins
		if (visible == show) targetPosition = ptargetPosition;
	}
}
