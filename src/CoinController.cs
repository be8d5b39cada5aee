/*
 * Lets the player take a coin from the board by clicking it, then end its roll by holding the
 * pointer on it. During InitCoin, a left click is raycast against coins, and the board's TakeCoin
 * result becomes the active coin. While that coin is Rollin and the button is held, a bowl hit
 * within 0.4 units of it deactivates and releases it. A coin turned Inactive elsewhere is dropped
 * on the next frame, and entering InitCoin deactivates any coin still held.
 */
using UnityEngine;

public class CoinController : GameObjectX
{
	static CoinController instance;
	public static CoinController Instance {
		get {
			if (instance == null)
				instance = GameObject.FindObjectOfType<CoinController>();
			
			return instance;
		}
	}


	// Private vars
	GameController gameController;
	public GameObject reference;
	public CoinDummy coinDummy;
	public CoinBoard board;
	Coin activeCoin;
	
	// Public vars	
	public GameObject Reference { get { return reference; } }
	public Vector3 ReferencePosition { get { return reference.transform.position; } }
	public CoinDummy CoinDummy { get { return coinDummy; } }
	public Vector3 CoinDummyPosition { get { return coinDummy.transform.position; } }
	public CoinBoard Board { get { return board; } }
	public Coin ActiveCoin { get { return activeCoin; } }
	public Vector3 CoinPosition
	{
		get {
			// Unity's bool test also treats a destroyed coin as absent. With no coin the result is
			// the origin, which callers cannot tell apart from a coin at the origin.
			if (activeCoin)	return activeCoin.transform.position;
			else			return Vector3.zero;
		}
	}
	
	/// <summary>
	/// Limits exposed read-only; nothing in this class reads them.
	/// </summary>
	float minDistanceToReference = 4.75f;
	public float MinDistanceToReference { get { return minDistanceToReference; } }
	
	float maxDistanceToReference = 9.85f;
	public float MaxDistanceToReference { get { return maxDistanceToReference; } }
	
	
	
	
	// Standard methods
	public override void Awake()
	{
		base.Awake();
		
		gameController = GameController.Instance;
		
		// Inspector assignments win, and the scene search is only a fallback. A failed search just
		// logs, leaving the field null.
		if (!coinDummy)
		{
			coinDummy = GameObject.FindObjectOfType(typeof(CoinDummy)) as CoinDummy;
			if (!coinDummy)	Debug.LogError(name + " : Coin dummy not found");
		}
		
		if (!board)
		{
			board = GameObject.FindObjectOfType(typeof(CoinBoard)) as CoinBoard;
			if (!board)		Debug.LogError(name + " : Coin board not found");
		}
	}
	
	
	// Callback methods
	public override void HandleEventSetGameState(GameState pstate)
	{
		base.HandleEventSetGameState(pstate);
		
		// A new coin round deactivates and forgets any held coin, so Update can accept a fresh
		// click.
		if (pstate == GameState.InitCoin)
		{
			if (activeCoin)
			{
				activeCoin.State = CoinState.Inactive;
				activeCoin = null;
			}
		}
	}
	
	
	
	
	// Standard methods
	void Update()
	{
		if (gameController.State != GameState.Undefined && gameController.State != GameState.Pause)
		{
			// Turns the reference to face the coin dummy on every unpaused frame.
			if (reference != null)
				reference.transform.LookAt(coinDummy.transform);
			
			// Shoot coin
			if (!activeCoin && gameController.State == GameState.InitCoin && Input.GetMouseButtonDown(0))
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit rayhit = Tools.GetRaycastHit(ray, "Coin");
				if (rayhit.transform)
				{
					// The Coin component is read from the hit collider's parent, so that parent
					// must exist and carry Coin.
					Coin coin = rayhit.transform.parent.gameObject.GetComponent<Coin>();
					
					// TakeCoin decides what becomes active; its return value, not the clicked
					// coin, is stored.
					activeCoin = board.TakeCoin(coin);
					Debug.Log("Active coin : " + activeCoin);
				}
			}
			
			
			// Handle currently active coin
			if (activeCoin)
			{
				// Clearing here lets other code end the coin's turn by setting it Inactive.
				if (activeCoin.State == CoinState.Inactive)
				{
					activeCoin = null;
				}
				else if (activeCoin.State == CoinState.Rollin && Input.GetMouseButton(0))
				{
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit rayhit = Tools.GetRaycastHit(ray, "Bowl");
					if (rayhit.transform)
					{
						Debug.DrawLine(rayhit.point, activeCoin.transform.position, Color.yellow);
						
						// For example, a bowl point 0.35 units from the coin ends the roll, while
						// one 0.5 away does not.
						if (Vector3.Distance(rayhit.point, activeCoin.transform.position) < 0.4f)
						{
							activeCoin.State = CoinState.Inactive;
							activeCoin = null;
						}
					}
				}
			}
			
			
		}
	}
}
