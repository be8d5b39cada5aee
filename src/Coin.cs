/*
 * Drives one coin or marble through its states: spinning on the board (Spin), dragged onto the
 * bowl (Init), rolling along the path of the CoinDummy (Rollin), and falling off under physics
 * (Inactive). SetState holds the side effects of each transition, while Update polls the mouse and
 * raycasts each frame to decide when to switch. PlaceCoinOnBowl moves the coin onto the bowl
 * surface hit by a ray and reports whether that point lies inside the current bowl's radius band.
 * Progress is reported through GameController, StageController, Statistics and EventManager.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	//--- Member ---
	
	// Controllers
	private GameController gameController;
	
	// Transform
	private Transform t;
	
	// Model
	public GameObject model;
	public Transform modelTransform;
	
	// Rigidbody
	public Rigidbody rbody;
	
	// Positioning
	private Vector3 exactPosition = Vector3.zero;
	
	// Projector
	public CoinShadow shadowPrefab;
	private CoinShadow shadow;
	
	// Audio
	private AudioSourceX bowlHitAS;
	
	// States
	private CoinState state;
	private CoinState stateLast;
	
	// Spinning the coin back to the start position
	private Vector3 startPositionLocal;
	/// <summary>
	/// Captured in Start; Update eases the coin back to these while it spins on the board.
	/// </summary>
	private Quaternion startRotation;
	
	// Check if the coin is grabbed
	private bool coinGrabbed;
	
	// Grab movement
	private Vector3 mousePositionLast;
	
	
	
	/// <summary>
	/// Setting goes through SetState so every transition runs its side effects.
	/// </summary>
	public CoinState State {
		get {
			return state;
		}
		set {
			SetState(value);
		}			
	}
	
	private void CreateShadow() {
		
		if (GameSettings.Instance.coinShadow) {
		
			//------ shadow ------
			if (shadowPrefab == null) {
				Debug.LogError(name + " : Shadow prefab not defined");
				return;
			}
			
			// The shadow is placed one unit above the coin and told to follow the model.
			GameObject coinShadowGO = Instantiate(shadowPrefab.gameObject, t.position + new Vector3(0, 1, 0), shadowPrefab.transform.rotation) as GameObject;
			shadow = coinShadowGO.GetComponent<CoinShadow>();
			shadow.Init(model);
		}
		else {
			shadow = null;
		}
	}
	
	//--- Unity events ---
	
 	private void Awake() {
		
		// Coin
		tag = "Coin";
		
		// Store component references
		t = transform;
		
		// Disable rigidbody
		SetRigidbody(false);
	}
	
	private void Start() {
		
		// Store controllers
		gameController = GameController.Instance;
		
		State = state;
		
		// Coin spinning state
		startPositionLocal = t.localPosition;
		Vector3 randomSpinRotation = new Vector3(Random.Range(20, -20), Random.Range(0, 360), t.rotation.eulerAngles.z);
		t.rotation = Quaternion.Euler(randomSpinRotation);
		startRotation = t.rotation;		
	}
	
	private void SetState(CoinState pstate) {
		// Assigning the current state again does nothing; stateLast keeps the previous state so
		// the Inactive branch can tell whether the coin fell while rolling.
		if (state != pstate) {
			
			stateLast = state;
			state = pstate;
			
			if (state == CoinState.Spin || state == CoinState.Init || state == CoinState.Rollin) {
				SetRigidbody(false);
			}
			
			if (state == CoinState.Init) {
				// Detaching frees the coin from the board it was parented to.
				t.parent = null;
				CreateShadow();
			}
			
			if (state == CoinState.Rollin) {
				EventManager.DoEventCoinReleased(this);
				gameController.State = GameState.InitStage;
			}
			
			if (state == CoinState.Inactive) {
				
				t.parent = null;
				
				// The model is detached so it survives the coin object, which is destroyed after
				// one second, until its own removal after two.
				modelTransform.parent = null;
				Destroy(model, 2);

				SetRigidbody(true);
				
				Vector3 ivec = CoinController.Instance.CoinDummy.DirectionVector;
				
				if (ivec.magnitude > 0) {
					// The y component is replaced by 0.35 of the length, adding lift: a direction
					// (1,0,0) becomes (1,0.35,0), an impulse of (120,42,0). A zero direction adds
					// no force and the coin just drops.
					ivec.y = ivec.magnitude * 0.35f;
					rbody.AddForce(ivec * 120, ForceMode.Impulse);
				}
				
				//If game is over and coin is thrown, then update statistics
				if(gameController.State != GameState.Running) {
					Statistics.Instance.UpdateStats(StatsType.FailedThrowIns, Statistics.Instance.GetInt(StatsType.FailedThrowIns) + 1);
				}
				
				if (stateLast == CoinState.Rollin) {
					SceneController.Instance.bowl.clipOut.Play();
				}
				
								
				// Play "fail" audio clip
				if(gameController.Credits > 0) {
					AudioController.Instance.PlayRandomAudioClip("comments_fail");
				}
				
				Destroy(gameObject, 1);
				
				// Moving the game to InitCoin follows the loss of this coin.
				GameController.Instance.State = GameState.InitCoin;
			}
		}
	}
	
	private void SetRigidbody(bool pactive) {
		rbody.useGravity = pactive;
		rbody.isKinematic = !pactive;
		if(pactive) {
			// Velocities are zeroed so the impulse starts from rest.
			rbody.velocity = Vector3.zero;
			rbody.angularVelocity = Vector3.zero;
		}
	}
	
	private void Update() {
		
		if (gameController.State == GameState.Pause) {
		}
		else {
			
			//--- Spinning state ---
			if (state == CoinState.Spin) {
			
				if(t.localPosition == startPositionLocal) {
				}
				else {
	            	// The factor 120/distance*deltaTime grows as the coin nears its start: at
	            	// deltaTime 0.016 a distance of 10 gives 0.192, while any distance below 1.92
	            	// gives at least 1, which Lerp clamps, so the coin lands exactly.
	            	t.localPosition = Vector3.Lerp(t.localPosition, startPositionLocal, 120 / Vector3.Distance(t.localPosition, startPositionLocal) * Time.deltaTime);
					t.rotation = Quaternion.Lerp(t.rotation, startRotation, Time.deltaTime);
				}
				
		    	t.Rotate(new Vector3(0, 60, 20) * Time.deltaTime, Space.World);
				
			}
			
			
			
			//--- Throw-in state ---
			if (state == CoinState.Init) {
				
				// Always check on mouse input, otherwise the coin gets left in state "Init" if the player just taps on the coin.
				if (Input.GetMouseButton(0)) {
				
					// Move the coin only to valid points, but call the Grab methode everytime, to set the event coin grabbed
					PlaceCoinOnBowl(Camera.main.ScreenPointToRay(Input.mousePosition));
					// StageController.CoinGrabbed is called once per grab; coinGrabbed is reset on
					// release.
					if(!coinGrabbed) {
						coinGrabbed = true;
						StageController.Instance.CoinGrabbed();
					}
				}
				
				if (Input.GetMouseButtonUp(0)) {
					
					//--- Throw-in ---
					
					// Managing stats....
					coinGrabbed = false;
					Statistics.Instance.UpdateStats(StatsType.ThrowIns, Statistics.Instance.GetInt(StatsType.ThrowIns) + 1);
					
					if (PlaceCoinOnBowl(Camera.main.ScreenPointToRay(Input.mousePosition))) {
								
						float opening = StageController.Instance.GetOpeningMatch();
						
						// Only releases whose opening match is above 0.8 count as perfect and earn
						// the bonus.
						if (opening > 0.8f) {
							Statistics.Instance.UpdateStats(StatsType.PerfectThrowIns, Statistics.Instance.GetInt(StatsType.PerfectThrowIns) + 1);
							
							ScoreController.Instance.PerfectThrowInBonus();

							AudioController.Instance.PlayRandomAudioClip("juchzer");
						}

						StageController.Instance.CoinReleased();
						
						SetState(CoinState.Rollin);
					}
					else {
						SetState(CoinState.Inactive);
					}

				}
			}
		
			
			//--- Rollin State ---
			if (state == CoinState.Rollin) {
				
				//--- Coin rotation ---
				float dist = CoinController.Instance.CoinDummy.DirectionVector.magnitude;
				// The model spins in proportion to the dummy's speed, scaled by -32000 per second.
				modelTransform.Rotate(new Vector3(0, 0, dist) * -32000 * Time.deltaTime);
				
				//--- Raycasting ---
				if(!PlaceCoinOnBowl(new Ray(CoinController.Instance.CoinDummyPosition, Vector3.down))) {
						State = CoinState.Inactive;
				}
			}
		}
	}
	
	//--- Methodes ---
	
	public Vector3 ExactPosition {
		get {
			return exactPosition;
		}
	}
	
	public bool PlaceCoinOnBowl(Ray pray) {
		
		// Facing the reference first sets the coin's forward axis used by the offset below.
		t.LookAt(CoinController.Instance.ReferencePosition);
			
		RaycastHit hit = Tools.GetRaycastHit(pray, "Bowl");
		//--- DEBUG ---
		Debug.DrawRay(pray.origin, pray.direction * 100, Color.yellow);
		//--- DEBUG ---
		
		if (hit.transform) {
			
			exactPosition = hit.point;
			
			Vector3 centerOffset = new Vector3(0, 0, -0.15f);
			
			if(gameController.GameMode == GameMode.AR) {
				centerOffset = new Vector3(0, 0, -0.22f);
			}
			
			Vector3 local = t.InverseTransformDirection(new Vector3(hit.point.x, hit.point.y + centerOffset.y, hit.point.z));
			
			// Turning the hit point into local axes and back as directions cancels out, so the net
			// result is the hit point moved 0.15 units (0.22 in AR) along the forward axis toward
			// the reference; centerOffset.y is zero.
			t.position = t.TransformDirection(new Vector3(local.x, local.y, local.z - centerOffset.z));
			
			// Horizontal distance from the world y axis; only values strictly between RadiusMin
			// and RadiusMax count.
			float radius = Vector3.Distance(hit.point, new Vector3(0, hit.point.y, 0));
			
			// Is inside the segment boundaries of the current bowl
			if (radius > RingController.Instance.CurrentBowl.RadiusMin  && radius < RingController.Instance.CurrentBowl.RadiusMax) {
					return true;
				}
				
			return false;
		}
		else {
			
			if(state == CoinState.Init) {
	
				Vector3 mousePosition = Input.mousePosition;
				// With no hit during Init the coin follows the cursor 2 units in front of the
				// camera and the result stays false.
				mousePosition.z = 2f;
				Vector3 point = Camera.main.ScreenToWorldPoint(mousePosition);
		
				t.position = point;
			}
		}
		
		return false;
	}
	
	private void OnCollisionEnter(Collision pcollision) {
		
		// Throw-in
		if(state == CoinState.Inactive) {
			if(pcollision.gameObject.tag == "Bowl") {
			}
		}
		
	}
	
	private void OnCollisionStay(Collision pcollision) {
		
		if(state == CoinState.Inactive && GameSettings.Instance.coinGrindAudio) {
			if(pcollision.gameObject.tag == "Bowl") {
			}
		}
	}
	
	private void OnCollisionExit(Collision pcollision) {
		
		if(state == CoinState.Inactive) {
			if(pcollision.gameObject.tag == "Bowl") {
			}
		}
	}
	
	private void OnDestroy() {
		StopAllCoroutines();
		Destroy(gameObject);
	}
}
