using UnityEngine;

/// <summary>
/// Blends the live mesh of a ring segment from one shape to the next. m_Mesh is the mesh the
/// segment's collider uses; the segment is told when it has taken its new shape.
/// </summary>
public class MeshMorpher : MonoBehaviour
{
	public Mesh ringMeshDummy;
	public RingSegment ringSegmentDelegate;
	public WrapMode m_WrapMode;
	public Mesh m_Mesh;
	
	private Mesh[] m_Meshes;
	private float morphDuration;
	private float morphTime;
	private bool morphing;
	
	/// <summary>
	/// Takes the two shapes to blend between and sets the live mesh to the first one.
	/// </summary>
	public void LoadMeshes(Mesh[] pmeshes)
	{
		m_Meshes = pmeshes;
		morphing = false;
		
		if (m_Mesh == null)
			m_Mesh = new Mesh();
		
		m_Mesh.vertices = m_Meshes[0].vertices;
		m_Mesh.triangles = m_Meshes[0].triangles;
		m_Mesh.RecalculateBounds();
	}
	
	/// <summary>
	/// Blends the live mesh from the first loaded shape to the second over pseconds.
	/// </summary>
	public void StartMorph(float pseconds)
	{
		morphDuration = pseconds;
		morphTime = 0f;
		morphing = true;
	}
	
	void Update()
	{
		if (!morphing)
			return;
		
		morphTime += Time.deltaTime;
		float blend = morphDuration > 0f ? Mathf.Clamp01(morphTime / morphDuration) : 1f;
		
		Vector3[] from = m_Meshes[0].vertices;
		Vector3[] to = m_Meshes[1].vertices;
		Vector3[] vertices = new Vector3[from.Length];
		for (int i = 0; i < vertices.Length; i++)
			vertices[i] = Vector3.Lerp(from[i], to[i], blend);
		
		m_Mesh.vertices = vertices;
		m_Mesh.RecalculateBounds();
		
		if (blend >= 1f)
		{
			morphing = false;
			if (ringSegmentDelegate)
				ringSegmentDelegate.UpdateColiderMesh();
		}
	}
}
