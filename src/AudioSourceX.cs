/*
 * Wraps an AudioSource that it adds to its own game object. It plays that source after delays,
 * fades its volume each frame, and pauses, resumes or stops it when the game-state event fires.
 * Play starts a coroutine that waits the call's delay. ClipTimer then waits the Delay property
 * minus 0.1 s before playing, and can schedule the object's destruction when the clip ends. Update
 * moves the volume toward targetVolume at fadeSpeed per second; SetVolume, FadeIn and FadeOut set
 * these two values. A fade that ends at zero pauses the source. AudioClipCollection must be
 * assigned before Start, which reads its Type for the volume.
 */
using UnityEngine;
using System.Collections;

public class AudioSourceX : MonoBehaviour {
	
	private AudioSource audioSource;
	
	/// <summary>
	/// True only after Pause paused a playing source. Continue resumes only in that case, so a
	/// Running state does not restart a source that was stopped or never started.
	/// </summary>
	private bool isPausing;
	
	// Properties
	private float delay;
	private bool playOnAwake = true;
	private bool ignoreEvents;
	private bool loop = true;
	private bool overrideVolume;
	private bool fade;
	private bool volumeIsSet;
	private bool autoDestroy;
	
	private AudioClipCollection audioClipCollection;
	
	private float targetVolume;
	/// <summary>
	/// Volume units per second for Update's MoveTowards. It starts at 0, so the volume stays where
	/// it is until some call sets a speed.
	/// </summary>
	private float fadeSpeed;
	
	private float volumeFilter = 1f;
	
	private float fadeSpeedDefault = 0.2f;
	
	
	// Convenience getter and setter
	public AudioSource AudioSource {
		get { return audioSource; }
	}
	
	public AudioClip Clip {
		get { return audioSource.clip; }
		set { audioSource.clip = value; }
	}
	
	public float Delay {
		get { return delay; }
		set { delay = value; }
	}
	
	public bool IgnoreEvents {
		get { return ignoreEvents; }
		set { ignoreEvents = value; }
	}
	
	public bool PlayOnAwake {
		get { return audioSource.playOnAwake; }
		set { audioSource.playOnAwake = value; }
	}
	
	public bool Loop {
		get { return audioSource.loop; }
		set { audioSource.loop = value; }
	}
	
	public bool OverrideVolume {
		set { overrideVolume = value; }
	}
	
	public bool Fade {
		set { fade = value; }
	}
	
	public bool AutoDestroy {
		set { autoDestroy = value; }
	}
	
	public AudioClipCollection AudioClipCollection {
		set { audioClipCollection = value; }
	}
	
	
	// Public methods
	public float SetVolume (float pvolume) {
		return SetVolume(pvolume, false);
	}
	
	/// <summary>
	/// Sets the target. Without pfade the volume jumps there at once. With pfade, Update moves it
	/// at the default 0.2 per second, so 1 falls to 0.4 in 3 seconds. Returns the target.
	/// </summary>
	public float SetVolume (float pvolume, bool pfade) {
		targetVolume = pvolume;
		
		if (!pfade) {
			audioSource.volume = targetVolume;
		}
		else {
			fadeSpeed = fadeSpeedDefault;
		}
		
		return targetVolume;
	}
	
	
	
	// Implementation ....
	void Awake () {
		// Event subscription
		EventManager.EventSetGameState += HandleEventSetGameState;
		
		// Init audioSource component
		audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.playOnAwake = false; // AudioController needs to play the sound
	}
	
	void OnDestroy () {
		// Unsubscribe from Event
		EventManager.EventSetGameState -= HandleEventSetGameState;
	}
	
	
	// Use this for initialization
	void Start () {
		// Applies the controller's volume for this collection's type at once, with no fade.
		SetVolume(AudioController.Instance.GetVolume(audioClipCollection.Type));
	}
	
	// Update is called once per frame
	void Update () {
		
		// Runs every frame, not only during fades. Each frame moves the volume at most fadeSpeed *
		// deltaTime, so at 0.2 and 60 fps the step is about 0.0033.
		audioSource.volume = Mathf.MoveTowards(audioSource.volume, targetVolume, fadeSpeed * Time.deltaTime);
		
		// MoveTowards lands exactly on the target, so this equality test ends the fade. Only a
		// fade that reaches zero pauses the source, and with autoDestroy it also destroys the
		// object.
		if (fade && audioSource.volume == targetVolume) {
			fade = false;
			
			if (audioSource.volume == 0) {
				GetComponent<AudioSource>().Pause();
				
				if (autoDestroy) {
					// Destroy self
					GameObject.Destroy(gameObject);
				}
			}
		}
	}
	
	
	
	#region Play, Stop, Pause
	public void Play () {
		Play(0);
	}
	
	public void Play (float pdelay) {
		// Ignored while the source is playing. It clears isPausing so that a later Continue does
		// not act on an old pause.
		if (!audioSource.isPlaying) {
			isPausing = false;
			StartCoroutine(PlayDelayTimer(pdelay));
		}
	}
	
	/// <summary>
	/// Two waits stack: pdelay here, then Delay minus 0.1 s in ClipTimer. For example, Play(1) with
	/// Delay 0.5 starts the clip after about 1.4 s.
	/// </summary>
	private IEnumerator PlayDelayTimer (float pdelay) {
		yield return new WaitForSeconds(pdelay);
		
		StartCoroutine(ClipTimer());
	}
	
	public void Pause () {
		// Also cancels pending delayed starts, and Continue does not restart them.
		StopAllCoroutines();
		
		if (audioSource.isPlaying) {
			isPausing = true;
			audioSource.Pause();
		}
	}
	
	public void Stop () {
		audioSource.Stop();
		StopAllCoroutines();
		
		StopCoroutine("ClipTimer");
	}
	
	public void Continue () {
		// Resumes from the paused position only if this object's own Pause paused it.
		if (isPausing && !audioSource.isPlaying) {
			isPausing = false;
			audioSource.Play();
		}
	}
	
	private IEnumerator ClipTimer () {
		yield return new WaitForSeconds(delay - 0.1f);
		
		audioSource.Play();
		
		// Destroy gameObject after clip length, if autoDestroy is set				
		float duration = audioSource.clip.length - audioSource.time;
		
		
		// The remaining play time is counted from the current position: a 3 s clip at time 0
		// destroys the object 3 s after it starts. Looping clips are never scheduled for
		// destruction.
		if (!audioSource.loop && autoDestroy) {
			Destroy(gameObject, duration);
		}
		
	}
	#endregion
	
	#region Fade
	
	public void FadeIn() {
		FadeIn(fadeSpeedDefault);
	}
	
	public void FadeIn(float pfadeSpeed) {
		fade = true;
		targetVolume = AudioController.Instance.GetVolume(audioClipCollection.Type);
		
		fadeSpeed = pfadeSpeed;
		
		// Plays straight away if silent, skipping both delays and the isPausing flag. Update then
		// raises the volume toward the controller's value.
		if (!GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource>().Play();
		}
	}
	
	public void FadeOut() {
		FadeOut(fadeSpeedDefault);
	}
	
	public void FadeOut(float pfadeSpeed) {
		fade = true;
		// When the volume reaches zero, Update pauses the source, and destroys it if autoDestroy
		// is set.
		targetVolume = 0;
		
		fadeSpeed = pfadeSpeed;
	}
	
	#endregion
	
	#region Event Handling
	
	void HandleEventSetGameState (GameState pstate) {
		// With ignoreEvents set, game-state changes never pause, resume or stop this source.
		if (!ignoreEvents) {
			if (pstate == GameState.Pause) {
				// Pause aufgerufen
				Pause();
			}
			if (pstate == GameState.Running) {
				// Continue aufgerufen
				Continue();
			}
			if (pstate == GameState.InitCoin || pstate == GameState.GameOver) {
				// Stop aufgerufen
				Stop();
			}
		}
	}
	#endregion

}
