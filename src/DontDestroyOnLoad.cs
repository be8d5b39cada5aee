using UnityEngine;

/// <summary>
/// Mark any game object as static will instruct engine to keep them between level loads.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour 
{
	
	// Ensure that the object is not destroyed across levels
	private void Awake() {
		// Passing the component keeps its whole game object across scene loads. Unity applies this
		// only to root objects.
		DontDestroyOnLoad(this);
	}
}
