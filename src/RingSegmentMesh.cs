/*
 * Builds a ring segment mesh from two arcs of arcSteps points each, one at the outer radius and
 * height and one at the inner radius and height. The arcs are joined into one quad of two
 * triangles per step, and each vertex's UV is its local x and z.
 */
using System.Collections;
using UnityEngine;

public class RingSegmentMesh : MonoBehaviour
{		
	public Mesh ml;	
	public Material lmat;	
	
	ArrayList outsideCirclePoints;
	ArrayList insideCirclePoints;
	
	// outside, inside, start,  arcAngle
	public void Init (float outsideRadius, float insideRadius, float outsideHeight, float insideHeight, float startAngle, float arcAngle, int arcSteps)
	{
		// Angles are fractions of a full turn, so startAngle 0.25 with arcAngle 0.5 covers 90° to
		// 270°.
		ml = new Mesh ();
		Vector3[] outsideArc = ArcArrayWithRadiusHeightStartAngleArcAngle (outsideRadius, outsideHeight, startAngle, arcAngle, arcSteps);
		Vector3[] insideArc = ArcArrayWithRadiusHeightStartAngleArcAngle (insideRadius, insideHeight, startAngle, arcAngle, arcSteps);
	
		// arcSteps points give arcSteps minus 1 quads. arcSteps 5 gives 4 quads, 16 vertices and
		// 24 triangle indices; arcSteps 1 adds none.
		for (int index = 1; index < arcSteps; index++) {
			AddLine (ml, MakeNewQuad (outsideArc [index - 1], outsideArc [index], insideArc [index - 1], insideArc [index], index), false);
		}
		
		GenerateUV (ml);
	}
	
	void GenerateUV (Mesh pmesh)
	{
		Vector3[] vertices = pmesh.vertices;
        Vector2[] uv = new Vector2[vertices.Length];
		for (int i=0; i < uv.Length; i++) {
			// UVs follow local x and z, so the texture spacing depends on position and radius, not
			// on the segment's own length.
			uv [i] = new Vector2 (vertices [i].x, vertices [i].z);
		}
		pmesh.uv = uv;
	}
	
	// generate vertices for an arc
	Vector3[] ArcArrayWithRadiusHeightStartAngleArcAngle (float radius, float height, float startAngle, float arcAngle, int arcSteps)
	{
	
		Vector3[] arcPoints = new Vector3[arcSteps];
		
		int i;
		int loopLength = arcSteps - 1;
		float pi2 = Mathf.PI * 2;
		// arcAngle 0.5 with 5 steps gives stepAngle 0.125 and points at start, +0.125, +0.25,
		// +0.375 and the end.
		float stepAngle = arcAngle / loopLength;
		float currentAngle = 0f;
	
		float x = Mathf.Cos (startAngle * pi2) * radius;
		float y = Mathf.Sin (startAngle * pi2) * radius;
			
		
		for (i = 0; i < loopLength; i++) {
			currentAngle = startAngle + i * stepAngle;
			x = Mathf.Cos (currentAngle * pi2) * radius;
			y = Mathf.Sin (currentAngle * pi2) * radius;
			arcPoints [i] = new Vector3 (x, height, y);
		}
		
		// The last point is computed from startAngle plus arcAngle directly, so it lands exactly
		// on the end of the arc.
		currentAngle = startAngle + arcAngle;
		x = Mathf.Cos (currentAngle * pi2) * radius;
		y = Mathf.Sin (currentAngle * pi2) * radius;
		arcPoints [loopLength] = new Vector3 (x, height, y);
		
		return arcPoints;
	}
	
	Vector3[] MakeNewQuad (Vector3 s, Vector3 e, Vector3 s2, Vector3 e2, int index)
	{		
		Vector3[] quad = new Vector3[4];	
		quad [0] = s;
		quad [1] = e;
		quad [2] = s2;
		quad [3] = e2;
		return quad;
	}

	// adds a new line to a mesh
	void AddLine (Mesh m, Vector3[] quad, bool tmp)
	{
		int vl = m.vertices.Length;
		Vector3[] vs = m.vertices;
		// With tmp false, as Init passes, each call grows the arrays by 4 vertices and 6 indices.
		// With tmp true and existing data, the last quad is overwritten instead.
		if (!tmp || vl == 0) {
			vs = resizeVertices (vs, 4);
		} else {
			vl -= 4;
		}
	
		vs [vl] = quad [0]; 
		vs [vl + 1] = quad [1];
		vs [vl + 2] = quad [2]; 
		vs [vl + 3] = quad [3];
	
		int tl = m.triangles.Length;
		int[] ts = m.triangles;
		if (!tmp || tl == 0) {
			ts = resizeTraingles (ts, 6);
		} else {
			tl -= 6;
		}
	
		// Triangles (0,1,2) and (1,3,2) split the quad along the diagonal from the outer end to
		// the inner start, and their winding decides which side faces front.
		ts [tl] = vl;
		ts [tl + 1] = vl + 1; 
		ts [tl + 2] = vl + 2; 
		ts [tl + 3] = vl + 1;
		ts [tl + 4] = vl + 3; 
		ts [tl + 5] = vl + 2;
		
		// Vertices are assigned before triangles so that the new indices never point past the
		// vertex array.
		m.vertices = vs;
		m.triangles = ts;
		m.RecalculateBounds ();
		m.RecalculateNormals ();
	}
	
	Vector3[] resizeVertices (Vector3[] ovs, int ns)
	{	
		Vector3[] nvs = new Vector3[ovs.Length + ns];
		for (int i=0; i<ovs.Length; i++) {
			nvs [i] = ovs [i];
		}
		return nvs;
	}
	
	int[] resizeTraingles (int[] ovs, int ns)
	{	
		int[] nvs = new int[ovs.Length + ns];
		for (int i=0; i<ovs.Length; i++) {
			nvs [i] = ovs [i];
		}
		return nvs;
	}
	
	IEnumerator ClipTimer2 (float plength)
	{
		yield return new WaitForSeconds (plength);
		// After plength seconds this destroys only this component, not its GameObject or its mesh.
		Destroy (this);
	}
}
