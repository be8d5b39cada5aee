using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the row of coins or marbles the player takes from and slides itself into view or out of
/// it. Update recomputes each frame whether the board may show and eases toward the matching
/// position. Show and Hide also set locked, which TakeCoin checks before handing out a coin.
/// Entering InitScene starts a coroutine that refills the board.
/// </summary>
public class CoinBoard : GameObjectX {
	
	public GameObject coinPrefab;
	public GameObject marblePrefab;
	
	private List<Coin> coins = new List<Coin>();
	
	private Vector3 startPosition;
	private Vector3 hidePosition;
	private Vector3 targetPosition;
	private bool locked = true;
	public List<Coin> Coins {
		get { return coins; }
	}
	
	public bool Locked {
		get {
			return locked;
		}
		set {
			locked = value;
		}
	}
	
	private bool gameUIVisible;
	private bool initialized;

	public override void Awake() {
		
		base.Awake();
		
		if (coinPrefab == null) {
			Debug.LogError(name + " : Coin prefab not defined");
		}
		if (marblePrefab == null) {
			Debug.LogError(name + " : Marble prefab not defined");
		}
	}
	
	private void Start() {
		
		// Transform position
		startPosition = transform.localPosition;
		// The hidden position is 2 units to the left in local x; the board starts there.
		hidePosition = new Vector3(startPosition.x - 2, startPosition.y, startPosition.z);
		transform.localPosition = hidePosition;		
	}
	
	private void Update() {
		
		// Moves 4*deltaTime of the remaining distance each frame: at deltaTime 0.02 that is 8%.
		transform.localPosition = Vector3.Lerp(transform.localPosition, targetPosition, 4 * Time.deltaTime);
		
		// Determinate if coin board can be shown or hidden
		bool show = true;
		
		// Not initialized, so we hide
		if(!initialized) {
			show = false;
		}
		
		if(!gameUIVisible) {
			show = false;
		}
		
		if(CoinController.Instance.ActiveCoin) {
			show = false;
		}
		
		if(CameraController.Instance.State == CameraState.FreeLook) {
			show = false;
		}
		
		if(show) {
			Show();
		}
		else {
			Hide();
		}
	}

	public override void HandleEventSetGameState (GameState pstate)
	{
		base.HandleEventSetGameState (pstate);
		
		if(pstate == GameState.InitScene) {
			StartCoroutine(Init());			
		}
	}
	
	IEnumerator Init() {
		
		// initialized stays false for about a second, keeping the board hidden while the coins are
		// rebuilt.
		initialized = false;
			
		// Setup position
		Hide();
		
		yield return new WaitForSeconds(0.5f);
		
		// Instantiate coins
		InstantiateCoins(GameController.Instance.CreditsDefault);
		
		yield return new WaitForSeconds(0.5f);
		
		initialized = true;
	}
	
	public override void EventCoinTaken (Coin pcoin)
	{
		base.EventCoinTaken (pcoin);
		
		Hide();
	}
	
	public override void EventShowUI (UIType ptype)
	{
		base.EventShowUI (ptype);
		
		if (ptype == UIType.Game) {
			gameUIVisible = true;
		}
		else {
			gameUIVisible = false;
		}
	}
	
	public override void EventSetCameraState (CameraState pstate)
	{
		base.EventSetCameraState (pstate);
		
		if (pstate == CameraState.FreeLook) {
			Hide();
		}
	}
	
	private void Show() {
		locked = false;
		targetPosition = startPosition;
	}
	
	private void Hide() {
		locked = true;
		targetPosition = hidePosition;
	}
	
	public void InstantiateCoins(float pcredits) {
		
		Vector3 instPosition = transform.position;
		
		//Remove old coins
		foreach (Coin coin in coins) {
			// Entries can already be destroyed, since a coin removes itself after falling.
			if(coin != null){
				Destroy(coin.gameObject);
			}
		}
		
		coins.Clear();
		
		GameObject prefab;
		Vector3 offset = Vector3.zero;
		
		if(GameController.Instance.GameMode == GameMode.AR) {
			prefab = coinPrefab;
			offset = new Vector3(0,0,0.6f);
		}
		else {
			prefab = marblePrefab;
			offset = new Vector3(0,0,0.5f);
		}
		
		// Count is compared as a float, so 2.5 credits yields 3 coins, and zero or less yields
		// none.
		for (int i = 0; i < pcredits; i++) {
			
			GameObject coinGO = Instantiate(prefab, instPosition, prefab.transform.rotation) as GameObject;
			// Coins are spaced 0.6 (AR) or 0.5 (ZH) along world z and parented so they move with
			// the board.
			instPosition += offset;
			Coin coin = coinGO.GetComponent<Coin>();
			coinGO.transform.parent = gameObject.transform;
			coins.Add(coin);			
		}
	}
	
	public Coin TakeCoin(Coin pcoin) {
		
		if (!locked) {
			// Only a spinning coin is taken; moving it to Init detaches it and creates its shadow
			// before credits drop by one.
			if(pcoin.State == CoinState.Spin) {
				
				pcoin.State = CoinState.Init;
				GameController.Instance.Credits--;

				// Tell the world we are taken the coin?
				Hide();
				EventManager.DoEventCoinTaken(pcoin);
				return pcoin;
			}
		}
		else {
			
			Debug.Log (name + " : Coin board is locked!");
		}
		// Null means the board was locked or the coin was not spinning.
		return null;
	}
}
