/*
 * Simulates the path of the rolling coin as an invisible point over the bowl, and Coin reads its
 * DirectionVector for the model spin and the impulse when it falls. Each frame with an active coin
 * it follows the coin during Init, marks the ring segments beneath it, samples input at fixed
 * intervals and builds a direction vector. Before InitStage or Running the mouse delta sets the
 * direction; afterward accelerometer or mouse input only adds speed along the spin direction. The
 * vector is then pulled toward that direction and toward the reference position before the dummy
 * is moved.
 */
using UnityEngine;

public class CoinDummy : GameObjectX {
	
	// Controllers
	private GameController gameController;
	private RingController ringController;
	private CoinController coinController;
	
	// Transform
	private Transform _transform;
	
	private Coin activeCoin;
	
	public float accelerationFilterThrowIn;
	public float accelerationFilter;
	public float stabalizeDirectionToNormalFactor = 10;
	
	public float gravity = 0.4f;
	public float centerVectorInfluenceOnGravity;
	public float speed = 200;
	
	private Vector3 referenceRotation = Vector3.zero;
	private Vector3 referenceRotationLast = Vector3.zero;
	
	private int direction = 1;
	
	public Vector3 vecDirection;
	
	public Vector3 vecAcceleration = Vector3.zero;
	
	public float inputInterval = 0.1f;
	private float _interval;
	
	public float mouseFilter = 0.002f;
	private Vector3 mousePositionLast;
	private Vector3 mousePosition;
	public Vector3 mouseVector;
	
	public float accelerometerFilter = 1.4f;
	
	public Vector3 accelerometerVector;
	
	private Vector3 accelerometerVectorLast;
	
	private Vector3 lastOriginalLowpass;
	
	//measure the strength of the acceleration
	private float magnitude;
	private Vector3 currentRawAccelerometer;
	
	Vector3 accelerometerSensorLast = Vector3.zero;
	public Vector3 accelerometerSensor = Vector3.zero;
	
	Vector3 oldRawAccelerometer = Vector3.zero;
	
	private float AccelerometerUpdateInterval = 1.0f / 120.0f;
	
	// The greater the value of LowPassKernelWidthInSeconds, the slower the
	// filtered value will converge towards current input sample (and vice versa).
	private float LowPassKernelWidthInSeconds = 10;
	
	private Vector3 lowPassValue = Vector3.zero;
	
	public Vector3 DirectionVector {
		get {
			return vecDirection;
		}
	}
	
	public override void Awake() {
		
		base.Awake();
		
		gameController = GameController.Instance;
		ringController = RingController.Instance;
		coinController = CoinController.Instance;
		 
		_transform = transform;
	}
	
	private void Start() {
		
		// Mode-specific tuning replaces the values set in the inspector.
		if(GameController.Instance.GameMode == GameMode.AR) {
			accelerationFilterThrowIn = 0.13f;
			accelerationFilter = 0.0044f;
			stabalizeDirectionToNormalFactor = 10;
			gravity = 0.42f;
			centerVectorInfluenceOnGravity = 0.1f;
		}
		else {
			accelerationFilterThrowIn = 0.12f;
			accelerationFilter = 0.0042f;
			stabalizeDirectionToNormalFactor = 2;
			gravity = 0.34f;
			centerVectorInfluenceOnGravity = 0f;
		}
	}
	
	public override void EventCoinTaken (Coin pcoin)
	{
		base.EventCoinTaken (pcoin);
		
		activeCoin = pcoin;
		
		// Resetting keeps the previous coin's motion from carrying over.
		vecDirection = Vector3.zero;
		vecAcceleration = Vector3.zero;
	}
	
	private void RaycastRingSegments() {
	
		//*** Ring segments tag reset ***
		if(!ringController) {
			return;
		}
			
		if(!ringController.Ring) {
			return;
		}
			
		//--- Segment raycasting ---
		RaycastHit[] hits = Physics.RaycastAll(transform.position, Vector3.down, 10000);
		Debug.DrawRay(transform.position, Vector3.down * 10, Color.green);
		
		// Check if ring segments are inside segment board
		foreach (RingSegment segment in ringController.Ring.Segments) {
			
			bool inside = false;		
			
			foreach (RaycastHit hit in hits) {
				GameObject hitGO = hit.transform.gameObject;
				if (hitGO.tag != "RingSegment") {
					continue;
				}
				
				if (segment.gameObject == hit.transform.gameObject) {
					inside = true;
					break;
				}
			}
			// A segment counts as inside only if one of the downward hits within 10000 units is
			// that segment's object tagged "RingSegment".
			segment.CoinInside = inside;
		}
		
	}
	
	private void Update() {
		
		// Coin position
		if(activeCoin) {
			if(activeCoin.State == CoinState.Init) {
				transform.position = new Vector3(activeCoin.ExactPosition.x, transform.position.y, activeCoin.ExactPosition.z);
			}
			
			// Once the coin falls it is released, and Update stops until the next coin is taken.
			if(activeCoin.State == CoinState.Inactive) {
				activeCoin = null;
			}
		}
		
		if(!activeCoin) {
			return;
		}
		
		GameState state = GameController.Instance.State;
		
		RaycastRingSegments();
		
		// --- Set input data in interval ---
		if (_interval < 0) {
			_interval = inputInterval;						// Reset input interval
			UpdateMouseInput();
			UpdateAccelerometerInput();			
		} else {
			_interval -= Time.deltaTime;					// Decrease input interval
		}
		
		// --- Update direction ---
		bool mousePhase = true;
		
		if (state == GameState.InitStage || state == GameState.Running) {
			mousePhase = false;
		}
		
		// --- Update reference rotation ---
		referenceRotationLast = referenceRotation;
		referenceRotation = coinController.Reference.transform.rotation.eulerAngles;
		
		// A falling y angle sets direction to 1 and a rising one to -1; an unchanged or zero angle
		// keeps the last sign.
		if ((referenceRotation.y > 0) && (referenceRotation.y != referenceRotationLast.y)) {
			
			if (referenceRotation.y < referenceRotationLast.y) {
				direction = 1;	
			} else {
				direction = -1;
			}
		}
		
		// --- Calculating directions ---
		
		// Normalized direction vector
		Vector3 point = transform.position;
		
		// --- SPIN ------
		Vector3 spinDirectionVector = Vector3.Cross(point, coinController.ReferencePosition).normalized * direction;
		Debug.DrawRay(transform.position, spinDirectionVector, Color.blue);
		
		
		// --- First phase: Mouse-Based aiming ---
		if (mousePhase) {
			// In this phase the direction is replaced, not summed: with mouseVector (1,0,0) and
			// 0.13 it becomes (0.13,0,0).
			vecAcceleration = mouseVector * accelerationFilterThrowIn;
			
			Vector3 dest = point + vecAcceleration;
			
			vecDirection = (dest - point);
		}
		
		// --- Second phase: Accelerometer-Based aiming ---
		else {
			
			if(GameController.Instance.UseAccelerometer) {
				vecAcceleration = accelerometerVector * accelerationFilter;
			}
			else {
				vecAcceleration = mouseVector * accelerationFilter;	
			}
			
			// Only the input's length is used, so input changes speed, never heading: a delta of
			// length 0.5 with 0.0044 adds 0.0022 along the spin direction.
			Vector3 dest = point + spinDirectionVector * vecAcceleration.magnitude;
			
			// Add movement vector to global direction
			vecDirection = vecDirection + (dest - point);
		}
		
		Debug.DrawRay(transform.position, vecAcceleration * 10, Color.white);
		Debug.DrawRay(transform.position, vecDirection * 20, Color.yellow);
		
		// --- Stabalize direction to spining course ---
		Vector3 stabalizedDirection = Vector3.Project(vecDirection, spinDirectionVector);
		
		
		// At deltaTime 0.02 the AR factor 10 moves 20% of the way to the projection each frame,
		// ZH's factor 2 moves 4%.
		vecDirection = Vector3.Lerp(vecDirection, stabalizedDirection, stabalizeDirectionToNormalFactor * Time.deltaTime);
		
		//--- Gravity ---
		Vector3 centerVector = coinController.ReferencePosition - point;
		Debug.DrawRay(point, centerVector, Color.red);
		
		float multipliedGravity = gravity;
		if(GameController.Instance.GameMode == GameMode.AR) {
			// In AR pull weakens with distance: at distance 3, 0.42*(1-3*0.1) gives 0.294.
			multipliedGravity = gravity - gravity * (centerVector.magnitude * centerVectorInfluenceOnGravity);
		}
		
		vecDirection = Vector3.Lerp(vecDirection, centerVector, multipliedGravity * Time.deltaTime);
		
		// --- Add movement vector to current position and set dummy position ---
		transform.Translate(vecDirection * speed * Time.deltaTime);
		Debug.DrawRay(point, vecDirection * 20, Color.green);
	}
	
	public override void HandleEventSetGameState (GameState pstate)
	{
		base.HandleEventSetGameState (pstate);
		
		if (pstate == GameState.InitCoin) {
		
		}
	}
	
	private void UpdateMouseInput() {
		mousePositionLast = mousePosition;
		// Pixel positions are scaled by 0.002 and screen y maps to world z, so a 100-pixel move
		// gives 0.2.
		mousePosition = new Vector3(Input.mousePosition.x * mouseFilter, 0, Input.mousePosition.y * mouseFilter);
		mouseVector = mousePosition - mousePositionLast;
	}
	
	private void UpdateAccelerometerInput() {
		
		accelerometerSensorLast = accelerometerSensor;
		
		// -- Raw accelerometer input ---
		accelerometerSensor = Input.acceleration * accelerometerFilter;
		accelerometerSensor = new Vector3(accelerometerSensor.x, 0, accelerometerSensor.y);
		// Device x and y map to x and z scaled by 1.4; as a delta, a steady tilt gives zero.
		accelerometerVector = accelerometerSensor - accelerometerSensorLast;
	}

	// High-pass filter: returns pure movement impulse
	public static Vector3 HighPassFilter(Vector3 lastAcc, Vector3 currentAcc, float highPassFilteringsFactor) {
        // Equals (1-f)*(last-current) per component: last 1, current 0.4, f 0.9 gives 0.06.
        currentAcc.x = lastAcc.x - (lastAcc.x * highPassFilteringsFactor + currentAcc.x * (1.0f - highPassFilteringsFactor));
        currentAcc.y = lastAcc.y - (lastAcc.y * highPassFilteringsFactor + currentAcc.y * (1.0f - highPassFilteringsFactor));
		currentAcc.z = lastAcc.z - (lastAcc.z * highPassFilteringsFactor + currentAcc.z * (1.0f - highPassFilteringsFactor));
		
        return currentAcc;
	}
	
	private Vector3 LowPassFilterAccelerometer() {
		
		// (1/120)/10 gives 1/1200; times deltaTime*200 at 0.02 gives 1/300 per frame.
		float LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
		
		lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor * Time.deltaTime * 200);
		
		return lowPassValue;
	}

}
