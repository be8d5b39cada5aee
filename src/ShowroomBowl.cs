using UnityEngine;

// ShowroomBowl is a NGUI helper component to control UISprites which depend on game objects.
// ShowroomBowl gets activated/deactivated by the NGUI frames (Tween: Position Y) in the ShowroomController.
[AddComponentMenu("NGUI/Dradelix/Bowl/UI Showroom Bowl")]
public class ShowroomBowl : MonoBehaviour {
	
	private GameController game;
	
	// The index within the order of the bowls. Used for UIGrid (ShowroomController)
	public int index;
	
	// The bowl type to initially spawn
	public BowlType type;
	
	// The sprite displaying the bowl
	public UISprite sprite;
	
	// The placeholder holding the bowl object
	public UISprite placeholder;
	
	private Bowl bowl;


	public int Index {
		get { return index; }
	}
	
	public BowlType Type {
		get { return type; }
	}
	
	public Bowl Bowl {
		get { return bowl; }
	}

	
	// Use this for initialization
	void Awake () {
		game = FindObjectOfType(typeof(GameController)) as GameController;
	}
	
	private void Start () {
		bowl = BowlController.Instance.GetBowl(type);
		
		if (sprite) {
			sprite.enabled = bowl.Unlocked;
		}
	}
}
