using UnityEngine;

/// <summary>
/// This script controls a grid seemlessly by changing its position on the index.
/// </summary>
public class UIGridController : MonoBehaviour {
	
	// Variabels
	public UIGrid grid;
	public GameObject buttonNext;
	public GameObject buttonPrevious;
	
	private int index = 0;
	private int indexLast = 0;
	public int elemntsCount = 0;
	
	public GameMode mode = GameMode.Undefined;
	
	private Vector3 gridPosition;
	public bool indexChanged = false;
	public int Index { get { return index; } }
	public bool IndexChanged {
		get {
			if (index != indexLast) {
				indexLast = index;
				return true;
			}
			return false;
		}
	}
	
	public GameMode Mode { get { return mode; } }
	
	void Awake () {
		
		if (grid == null) grid = GetComponentInChildren<UIGrid>(true);
		gridPosition = grid.transform.localPosition;
	}
	
	/// <summary>
	/// Init the instance.
	/// </summary>
	public void Init (int pstartIndex = 0) {
		
		GotoIndex(pstartIndex);
	}
	
	/// <summary>
	/// Moves the grid to the specified index.
	/// </summary>
	public void GotoIndex (int pindex) {
		
		if (pindex >= 0 && pindex < elemntsCount) {
			indexChanged = true;
			indexLast = index;
			index = pindex;
		}
		
		else Debug.LogError(name + " : Index out of range, starting at zero"); 
		
		UpdateGrid();
		UpdateButtons();
	}
	
	void LateUpdate () {
		
		indexChanged = false;
	}
	
	/// <summary>
	/// Next this instance.
	/// </summary>
	public void Next () {
		GotoIndex(index + 1);
	}
	
	/// <summary>
	/// Previous this instance.
	/// </summary>
	public void Previous () {
		GotoIndex(index - 1);
	}
	
	
	/// <summary>
	/// Updates the grid by adjusting its x position.
	/// </summary>
	private void UpdateGrid () {
		
		if (grid == null) grid = GetComponentInChildren<UIGrid>(true);
		
		Vector3 gridPos = gridPosition;
		gridPos.x = grid.cellWidth * index * -1;
		
		grid.transform.localPosition = gridPos;
	}
	
	/// <summary>
	/// Updates the buttons depending on the current index of the grid.
	/// </summary>
	private void UpdateButtons () {
		
		if (buttonPrevious != null) {
			if (index == 0) buttonPrevious.SetActive(false);
			else buttonPrevious.SetActive(true);
		}
		
		if (buttonNext != null) {
			if (index == elemntsCount - 1) buttonNext.SetActive(false);
			else buttonNext.SetActive(true);
		}
	}
}
