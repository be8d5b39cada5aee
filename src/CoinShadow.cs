/*
 * Moves a projector shadow one unit above a given object each frame and destroys itself once that
 * object is gone.
 */
using UnityEngine;

public class CoinShadow : MonoBehaviour {
	private GameObject parent;
	private Transform ctransform;
	private Transform parentTransform;
	private Projector projector;
	
	private Vector3 _position = Vector3.zero;

	public void Activate() {
		projector.enabled = true;
	}

	private void Awake() {
		projector = GetComponent<Projector>();
		if (!projector) {
			Debug.LogError(name + " : No projector component");
		}

		ctransform = transform;
	}

	public void Init(GameObject pparent) {
		parent = pparent;
	}

	private void Update() {
		
		// Unity's null check turns true after the followed model is destroyed.
		if (parent) {
			_position = parent.transform.position;
			_position.y += 1;
			ctransform.position = _position;
		}
		else {
			Destroy(gameObject);
		}
	}
}
