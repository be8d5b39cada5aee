/*
 * Moves the main camera each frame from a smoothed accelerometer reading, and narrows its field of
 * view as the game controller's reputation drops. Awake caches the camera and subscribes to
 * game-state and coin-taken events. Those events and the tilt itself drive a Locked, Unlocked or
 * FreeLook state, which is rebroadcast through EventManager. Each state sets a damping factor on
 * the tilt, so a taken coin cuts camera sway to a fifth until the next InitCoin state unlocks it.
 * Nothing moves while the game is paused.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	static CameraController instance;
	/// <summary>
	/// The scene search runs only while the cached field is null, and the getter returns null if no
	/// CameraController exists.
	/// </summary>
	public static CameraController Instance {
		get {
			if (instance == null)
				instance = GameObject.FindObjectOfType<CameraController>();
			
			return instance;
		}
	}


	// Private vars
	GameController gameController;
	Camera mainCamera;
	Transform mainCameraTransform;
	CameraState state;
	float targetFOV;
	float baseFOV = 32;
	
	// Public vars
	public CameraState State { get { return state; } }
	
	
	
	// Standard methods
	void Awake()
	{
		gameController = GameController.Instance;
		
		// Event subscription
		EventManager.EventSetGameState += new EhdlGameState(EventManager_EventSetGameState);
		EventManager.EventCoinTaken += new EhdlCoin(EventManager_EventCoinTaken);
		
		// Camera vars
		mainCamera = Camera.main;
		mainCameraTransform = mainCamera.transform;
		// Replaces the 32 initializer with the camera's own field of view, so the scene's camera
		// setting becomes the widest view.
		baseFOV = mainCamera.fieldOfView;
	}
	
	void OnDestroy()
	{
		// Event unsubsubscription
		EventManager.EventSetGameState -= new EhdlGameState(EventManager_EventSetGameState);
		// Removing a freshly built delegate works because delegates compare equal by target and
		// method.
		EventManager.EventCoinTaken -= new EhdlCoin(EventManager_EventCoinTaken);
	}
	
	void Start()
	{
		// Seeds the filter with the current reading so the camera does not ease in from a zero
		// vector.
		lowPassValue = Input.acceleration;
	}
	
	
	// Private methods
	void SetCameraState(CameraState pstate)
	{
		// Acts and broadcasts only on a real change, so Update can call this every frame without
		// flooding listeners. FreeLook leaves cameraLockFilter as it was.
		if (state != pstate)
		{
			state = pstate;
			EventManager.DoEventSetCameraState(state);
			
			if (state == CameraState.Unlocked)
				cameraLockFilter = 1f;
			
			if (state == CameraState.Locked)
				cameraLockFilter = 0.2f;
		}
	}
	
	
	// Callback methods
	void EventManager_EventSetGameState (GameState pstate)
	{
		if (pstate == GameState.InitCoin)
			SetCameraState(CameraState.Unlocked);
	}
	
	void EventManager_EventCoinTaken (Coin pcoin)
	{
		SetCameraState(CameraState.Locked);
	}
	
	
	
	// Standard methods
	void Update()
	{
		if (gameController.State != GameState.Pause)
		{
			
			// Calculate current field of view
			targetFOV = baseFOV;
			// The target is baseFOV minus 3.75 times (1 - reputation). With baseFOV 32 and
			// reputation 0.5 the target is 30.125, and at reputation 0 it is 28.25.
			if (gameController.State == GameState.InitStage || gameController.State == GameState.Running)
				targetFOV = baseFOV - 3.75f * ((gameController.Reputation - 1f) * -1f);
			
			// Move camera field of view towards target
			mainCamera.fieldOfView = Mathf.Lerp(mainCamera.fieldOfView, targetFOV, 1.25f * Time.deltaTime);
			
			
			// Calculate position
			Vector3 acceleration = LowPassFilterAccelerometer() * cameraLockFilter;
			// Height is kept, and tilt maps to X and Z at 0.25 units per g. For example, a
			// filtered y of -0.4 gives x 0.1.
			Vector3 position = new Vector3( -acceleration.y * positionMultiplier, mainCameraTransform.position.y, acceleration.x * positionMultiplier);
			
			// Move camera position towards target
			mainCameraTransform.position = Vector3.Lerp(mainCameraTransform.position, position, transformSpeed * Time.deltaTime);
			
			
			// Once Locked, this check is skipped, so only an InitCoin game state leaves Locked.
			// The thresholds test the target position, not the current one.
			if (state != CameraState.Locked)
			{
				Vector3 thresholdPosition = new Vector3(0.1f, position.y, 0.15f);
				if (position.x > thresholdPosition.x || position.x < -thresholdPosition.x || position.z > thresholdPosition.z || position.z < -thresholdPosition.z)
					SetCameraState(CameraState.FreeLook);
				else
					SetCameraState(CameraState.Unlocked);
			}
			
			// Calculate rotation
			Vector3 rotation = new Vector3(acceleration.y, 0f, -acceleration.x) * rotationStrength;
			// The tilt is combined with a fixed 90 degree X rotation. For example, a filtered x of
			// 0.5 gives -10 degrees about Z.
			Quaternion targetRotation = Quaternion.Euler(rotation) * Quaternion.Euler(90, 0, 0);
			
			// Rot camera rotation towards target
			mainCameraTransform.rotation = Quaternion.Lerp(mainCameraTransform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
			
		}
	}
	
	
	Vector3 LowPassFilterAccelerometer()
	{
		float lowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
		// The factor is (1/30) / 1 × 200 × deltaTime, about 0.11 at 60 fps. Vector3.Lerp clamps
		// it, so frames of 0.15 s or longer take the raw reading outright.
		lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, lowPassFilterFactor * 200f * Time.deltaTime);
		return lowPassValue;
	}
	float AccelerometerUpdateInterval = 1.0f / 30.0f;
	float LowPassKernelWidthInSeconds = 1.0f;
	Vector3 lowPassValue = Vector3.zero;
	
	/// <summary>
	/// Scales the filtered tilt for both position and rotation: 1 when Unlocked, 0.2 when Locked.
	/// </summary>
	float cameraLockFilter = 1f;
	float positionMultiplier = 0.25f;
	float transformSpeed = 2f;
	float rotationStrength = 20f;
	float rotationSpeed = 4f;
	
	
}
