/*
 * One arc-shaped slice of an opening ring. Init builds a flat band mesh between an outer and an
 * inner arc and uses it for a convex trigger collider. When a collider tagged Coin enters, the
 * segment passes Time.time to its owning OpeningRing. In debug mode it also draws the mesh every
 * frame with an additive material, whose brightness fades after Highlight is called. Init must run
 * before Update, since Update uses the mesh and material that Init creates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OpeningRingSegment : MonoBehaviour
{
	public OpeningRing openingRingDelegate;
	public bool inDebugMode = false;

	//Vars for drawing
	public Mesh ml = null;
    public Material lmat=null;

	
	//vars for interaction
	private ArrayList outsideCirclePoints;
	private ArrayList insideCirclePoints;
	private MeshCollider colider;
	private Color segmentColor;
	private float defaultBrightness;
	private float highlightBrightness;
	private bool shouldHighlight = false;
	private bool colorIsAnimating = false;
	private Color ringColor;
	private Color ringHighlightColor;
	private float currentColorBrightness;
	private float brightnessStep = 0.01f;
	
	public void Init(float outsideRadius,float insideRadius,float outsideHeight,float insideHeight,float startAngle,float arcAngle,int arcSteps)
	{
		segmentColor = new Color(0.15f, 0.15f, 0.15f, 0.2f);// grey
		defaultBrightness = 0.15f;
		highlightBrightness = 0.6f;
		//set up materials
		ml = new Mesh();
		
		ringColor = segmentColor;
		
		lmat = new Material(Shader.Find("Particles/Additive")) ;
		lmat.SetColor("_TintColor", segmentColor);
		
		
		//make outside line
		// Inner and outer arcs share start, arc and step count, so point i on each lines up into
		// one quad.
		Vector3[] outsideLinePoints = ArcArrayWithRadiusHeightStartAngleArcAngle(outsideRadius,outsideHeight,startAngle,arcAngle,arcSteps);
		Vector3[] insideLinePoints = ArcArrayWithRadiusHeightStartAngleArcAngle(insideRadius,insideHeight,startAngle,arcAngle,arcSteps);
		
		//build Quads
		for (int i=1;i<arcSteps;i++)
		{
			// Each pass adds one quad joining points i-1 and i on both arcs; with 4 points per arc
			// this adds 3 quads, 12 vertices and 18 indices.
			AddLine(ml,MakeNewQuad( outsideLinePoints[i-1], outsideLinePoints[i], insideLinePoints[i-1], insideLinePoints[i], i ),false);
		}
		
		//add collider
	
		if (inDebugMode)
		{
			gameObject.AddComponent<MeshRenderer>();
		}
		// The collider shares the mesh built above, and it is made convex along with being a
		// trigger, which Unity requires of a trigger MeshCollider.
		colider = gameObject.AddComponent<MeshCollider>();
		colider.sharedMesh = ml;
		colider.convex = true;
		colider.isTrigger = true;
		
	}

	public void Highlight(bool highlight)
	{
		// Only sets the target state; the fade itself happens in UpdateColor, which runs only in
		// debug mode.
		shouldHighlight = highlight;
		colorIsAnimating = true;
	}

	public void Update()
	{
		if (inDebugMode)
		{
			UpdateColor();
			
			Draw();
		}
	}


	void OnTriggerEnter(Collider other)
	{
		
		if ( other.gameObject.tag == "Coin" )
		{
			// A segment with no owning ring ignores hits.
			if (openingRingDelegate)
			{
				openingRingDelegate.SegmentCollision(Time.time);
			}
		}
		
	}
	
	void OnTriggerExit(Collider other)
	{
	}
	
	private void UpdateColor()
	{
        
		bool reachedInput = false;
		if (!reachedInput && colorIsAnimating)
		{
			// Highlighting jumps straight to 0.6, while unhighlighting fades by 0.01 per frame, so
			// going from 0.6 to 0.15 takes about 45 frames; the animation stops at either bound.
			if (shouldHighlight)
			{
				currentColorBrightness = highlightBrightness;
			}
			else
			{
				currentColorBrightness -= brightnessStep;
			}

			if (currentColorBrightness >= highlightBrightness)
			{
				currentColorBrightness = highlightBrightness;
				colorIsAnimating = false;
			}
			else if (currentColorBrightness <= defaultBrightness)
			{
				currentColorBrightness = defaultBrightness;
				colorIsAnimating = false;
			}

			// Scales the grey by 7 × brightness: at 0.6 each channel is 0.15 × 7 × 0.6 = 0.63, and
			// at 0.15 it is about 0.16. Alpha stays at 0.2.
			Color myColor = new Color(segmentColor.r * 7.0f * currentColorBrightness, 
			                          segmentColor.g * 7.0f * currentColorBrightness,
			                          segmentColor.b * 7.0f * currentColorBrightness, 0.2f);// grey
			lmat.SetColor("_TintColor", myColor);



		}
	}
	
	private void Draw()
	{
		 // Submits the mesh for this frame only, so it has to be called every frame to stay
		 // visible.
		 Graphics.DrawMesh( ml, transform.localToWorldMatrix, lmat,0);
		

	}
	
	//method to make an array of points in a circle or a arc if percent is 0.6
	private Vector3[] ArcArrayWithRadiusHeightStartAngleArcAngle(float radius,float height,float startAngle,float arcAngle,int arcSteps)
	{
		// Angles are fractions of a turn and are scaled by 2π. The arcSteps points are spaced
		// arcAngle / (arcSteps − 1) apart; for example, 4 points over 0.124 are about 0.0413
		// apart. The last point is set directly at startAngle + arcAngle. arcSteps must be at
		// least 1.
		Vector3[] newPointsArray = new Vector3[arcSteps];
		int stepCount = arcSteps-1;
		float pi2 = Mathf.PI*2;
		float stepAngle =  arcAngle/stepCount;
		float tmpAngle = 0.0f;
		float xpos = Mathf.Cos(startAngle*pi2)*radius;
		float zpos = Mathf.Sin(startAngle*pi2)*radius;
		
		for(int i=0;i<stepCount;i++)
		{
			tmpAngle = startAngle+i*stepAngle;
			xpos = Mathf.Cos(tmpAngle*pi2)*radius;
			zpos = Mathf.Sin(tmpAngle*pi2)*radius;
			newPointsArray[i] = new Vector3(xpos,height,zpos);
			
		}
		tmpAngle = startAngle+arcAngle;
		xpos = Mathf.Cos(tmpAngle*pi2)*radius;
		zpos = Mathf.Sin(tmpAngle*pi2)*radius;
		newPointsArray[stepCount] = new Vector3(xpos,height,zpos);
		
		return newPointsArray;
	}
	
	//make a quad from 4 Vector3 points
	private Vector3[] MakeNewQuad(Vector3 s, Vector3 e,Vector3 s2,Vector3 e2,int index)
	{
		Vector3[] quadPoints = new Vector3[4];
		
		quadPoints[0] = s;quadPoints[1] = e;
		quadPoints[2] = s2;
		quadPoints[3] = e2;
		
		
		return quadPoints;
	}
	
	/// <summary>
	/// Appends a quad as four vertices and two triangles, (0,1,2) and (1,3,2), by copying the mesh
	/// arrays into larger ones and assigning them back. With tmp true and a non-empty mesh, it
	/// instead overwrites the last quad's four vertices and six indices.
	/// </summary>
	private void AddLine (  Mesh m, Vector3[] quad, bool tmp  ) {
        int vl = m.vertices.Length;
        var vs = m.vertices;
        if ((tmp == false) || (vl == 0))
            vs = resizeVertices(vs, 4); // 4 more vertices
        else
            vl -= 4;

        vs[vl] = quad[0];
        vs[vl + 1] = quad[1];
        vs[vl + 2] = quad[2];
        vs[vl + 3] = quad[3];


        int tl = m.triangles.Length;
        int[] ts = m.triangles;
        if ((tmp == false) || (tl == 0))
            ts = resizeTraingles(ts, 6); // 2 triangles == 6 indices added
        else
            tl -= 6;

        ts[tl] = vl;
        ts[tl + 1] = vl + 1;
        ts[tl + 2] = vl + 2;

        ts[tl + 3] = vl + 1;
        ts[tl + 4] = vl + 3;
        ts[tl + 5] = vl + 2;

        m.vertices = vs;
        m.triangles = ts;
        m.RecalculateBounds();

    }
	/// <summary>
	/// Copies into an array ns slots longer; the new slots stay zero until the caller fills them.
	/// </summary>
	private Vector3[] resizeVertices(Vector3[] ovs, int ns) {
          Vector3[] nvs = new Vector3[ovs.Length+ns];
          for (int i=0; i<ovs.Length; i++)
		  {
			nvs[i] = ovs[i];
		  }

          return nvs;
      }

      private int[] resizeTraingles(int[] ovs, int ns) {
		  int[] nts = new int[ovs.Length+ns];
          for (int i=0; i<ovs.Length; i++)
		  {
			nts[i] = ovs[i];
		  }
          return nts;
	}
	
	IEnumerator ClipTimer2(float plength)
	{
		yield return new WaitForSeconds(plength);
		Destroy(this);
	}
}
