/*
 * Runs one ring segment's mesh, its trigger collider and its tinted material. Awake adds a
 * MeshMorpher, a convex trigger MeshCollider and a MeshRenderer, and gives the segment its own
 * material copy. PushRingSegmentMesh keeps the latest two segment meshes and morphs from the older
 * to the newer. Each frame UpdateColor sets alpha from the game state, coin presence and the
 * darkened flag, eases it when smoothRing is on, and writes it into the tint.
 */
using System.Collections.Generic;
using UnityEngine;

public class RingSegment : MonoBehaviour
{    
	private GameController game;
	private RingController ringController;
	
	public Mesh dummyMesh;
	private MeshMorpher meshMorpher;
	private MeshCollider colider;
	private List<RingSegmentMesh> ringSegmentMeshs = new List<RingSegmentMesh>();
	private bool firstMesh = true;

	// appearance
	public Material lmat;	
	private string colorPropertyName = "_TintColor";
	private Texture texture;

	private bool smoothRing = true;

	private bool coinInside;	
	private new Renderer renderer;

	private bool highlight;
	/// <summary>
	/// Target alphas while running: plain, coin inside, darkened, and darkened with a coin inside.
	/// </summary>
	private float alphaDefault = 0.12f;
	private float alphaHighlight = 0.44f;
	private float alphaDarkDefault = 0.18f;
	private float alphaDarkHighlight = 0.34f;

	private Color color = Color.white;
	private Color colorDefault = new Color(1f,1f,1f,1f);
	private Color colorHighlight = Color.white;
	public Color colorDanger = new Color(1,0,0,1);
	public Color colorDarkened;

	private float alpha;

	private bool flash;
	/// <summary>
	/// flashIn and flashOut alternate, so the white flash on entering Running and the reset on
	/// InitCoin or GameOver each fire once per transition.
	/// </summary>
	private bool flashIn = true;
	private bool flashOut = true;

	private bool darkened;
	
	private void SetColor (Color pcolor)
	{
		lmat.SetColor (colorPropertyName, pcolor);
	}


	public bool CoinInside {
		get {
			return coinInside;
		}
		set {
			coinInside = value;
		}
	}
	
	public void Awake ()
	{
		game = FindObjectOfType (typeof(GameController)) as GameController;
	
		ringSegmentMeshs.Capacity = 2;
		meshMorpher = gameObject.AddComponent<MeshMorpher> ();
		meshMorpher.ringMeshDummy = dummyMesh;
		meshMorpher.ringSegmentDelegate = this;
		meshMorpher.m_WrapMode = WrapMode.Loop;
		
		colider = gameObject.AddComponent<MeshCollider> ();
		colider.convex = true;

		colider.isTrigger = true;
		
		if (lmat) {
			// Copying the material keeps this segment's tint changes from reaching other objects
			// that share the asset.
			lmat = new Material (lmat);
		} else {
			lmat = new Material (Shader.Find ("Particles/Alpha Blended"));
		}
		
		// The main texture is read, then cleared from the material, so the segment draws with its
		// tint alone.
		texture = lmat.GetTexture ("_MainTex");
		lmat.SetTexture ("_MainTex", null);
		
		color = colorDefault;
		SetColor (color);

		gameObject.AddComponent<MeshRenderer> ();
		gameObject.GetComponent<Renderer> ().material = lmat;
		
		highlight = false;
		darkened = true;

		renderer = gameObject.GetComponent<Renderer> ();
		renderer.castShadows = false;
		renderer.receiveShadows = false;
		// The renderer stays off until the first frame in the Running state.
		renderer.enabled = false;
	}
	
	public void Start ()
	{		
		ringController = RingController.Instance;
		smoothRing = GameSettings.Instance.smoothRing;
	}
	
	public void Update ()
	{
		UpdateColor ();
	}

	public bool Darkened {
		set {
			if (darkened != value) {
				darkened = value;
				// A change restarts at alpha 1 with the danger or default color, which UpdateColor
				// then eases toward the darkened or default color.
				alpha = 1f;
				if (darkened) {
					color = colorDanger;
				} else {
					color = colorDefault;
				}
			}
		}
	}
	
	private void UpdateColor ()
	{
		if (coinInside) {
			highlight = true;
		} else {
			highlight = false;
		}

		if (game.State == GameState.Running) {
			renderer.enabled = true;
			if (flashIn) {
				flashIn = false;
				flashOut = true;
				alpha = 1f;
				color = Color.white;
			}
			
			if (highlight) {
				if (darkened) {
					alpha = alphaDarkHighlight;
				} else {
					alpha = alphaHighlight;
				}
			} else {
				if (darkened) {
					if (smoothRing) {
						// At 60 fps, alpha moves about 6.7% of the way to 0.18 each frame, while
						// the highlighted alphas are set at once.
						alpha = Mathf.Lerp (alpha, alphaDarkDefault, 4f * Time.deltaTime);
					} else {
						alpha = alphaDarkDefault;
					}
				} else {
					if (smoothRing) {
						alpha = Mathf.Lerp (alpha, alphaDefault, 4f * Time.deltaTime);
					} else {
						alpha = alphaDefault;
					}
				}
			}
		} else {
			
			// Leaving Running through InitCoin or GameOver resets the segment to opaque, darkened
			// and default color, after which alpha decays toward 0.
			if (game.State == GameState.InitCoin || game.State == GameState.GameOver) {
				if (flashOut) {
					flashOut = false;
					flashIn = true;
					alpha = 1f;
					darkened = true;
					color = colorDefault;
				}
			}
			
			
			if (smoothRing) {
				alpha = Mathf.Lerp (alpha, 0f, 6f * Time.deltaTime);
			} else {
				alpha = 0f;
			}
		}
		
		if (darkened) {
			if (smoothRing) {
				color = Color.Lerp (color, colorDarkened, 4f * Time.deltaTime);
			} else {
				color = colorDarkened;
			}
		} else {
			if (smoothRing) {
				color = Color.Lerp (color, colorDefault, 4f * Time.deltaTime);
			} else {
				color = colorDefault;
			}
		}

		// Alpha is applied last, so the color lerp above cannot put its own alpha into the tint.
		color.a = alpha;
		SetColor (color);
	}
	
	public void PushRingSegmentMesh (RingSegmentMesh mesh)
	{
		// The first mesh is loaded as both morph endpoints, so the segment shows it without a
		// morph, and the collider takes the morpher's mesh.
		if (firstMesh) {
			ringSegmentMeshs.Add (mesh);
			meshMorpher.LoadMeshes (new Mesh[2] {ringSegmentMeshs [0].ml, ringSegmentMeshs [0].ml});
			firstMesh = false;
			SetColiderMesh ();
		} else {
			ringSegmentMeshs.Add (mesh);
			
			// At most two meshes are kept. Pushing A, B and C destroys A's mesh and GameObject,
			// leaves B and C, and then morphs B to C with the argument 0.5.
			if (ringSegmentMeshs.Count > 2) {			
				Destroy (ringSegmentMeshs [0].ml);
				Destroy (ringSegmentMeshs [0].gameObject);
				ringSegmentMeshs.RemoveAt (0);
			}
			
			meshMorpher.LoadMeshes (new Mesh[2] {ringSegmentMeshs [0].ml, ringSegmentMeshs [1].ml});
			meshMorpher.StartMorph (0.5f);
		}
		
	}
	
	public void SetColiderMesh ()
	{
		colider.sharedMesh = meshMorpher.m_Mesh;
	}

	public void UpdateColiderMesh ()
	{
		colider.sharedMesh = meshMorpher.m_Mesh;
		// coinInside is cleared whenever the collider mesh is replaced.
		coinInside = false;
	}
}
