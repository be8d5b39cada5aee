using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This script controls a container of custom spring panels.
/// </summary>
public class CustomSpringPanelContainer : MonoBehaviour {
	
	public List<CustomSpringPanel> springPanels = new List<CustomSpringPanel>();
	
	
	/// <summary>
	/// Displays al custom spring panels within the container.
	/// </summary>
	public void Show () {
		
		foreach (CustomSpringPanel springPanel in springPanels) {
			springPanel.Show();
		}
	}
	
	/// <summary>
	/// Hides all custom spring panels within the container.
	/// </summary>
	public void Hide () {
		
		foreach (CustomSpringPanel springPanel in springPanels) {
			springPanel.Hide();
		}
	}
}
