/*
 * Holds a game ring's eight RingSegment objects and the arc meshes each one carries. Init creates
 * the segments, then AddRingSegmentMeshs gives every segment a new mesh built on the bowl; later
 * calls push further meshes onto the same segments. While the game runs, Update lights as many
 * segments as the reputation allows. Destroy unregisters the ring from RingController before
 * removing it.
 */
using UnityEngine;
using System.Collections.Generic;

// class for a ring: a container for the ringsegments and a container for subclasses to access the ring
public class Ring : GameObjectX
{
    private List<RingSegment> ringSegments;
    public RingSegment ringSegmentPrefab;
	public RingSegmentMesh ringSegmentMeshPrefab;
    private int circleSteps = 64;
	private int segmentCount = 8;
	private float segmentGap = 0.00175f;
	private float lifeTime = 10.0f;
	
    public List<RingSegment> Segments
    {
        get
        {
            return ringSegments;
        }
    }
	
	/// <summary>
	/// Returns true as soon as any segment reports a coin inside, and false when none do.
	/// </summary>
	public bool CoinInside()
	{
		foreach (RingSegment ringSegment in ringSegments)
		{
			if (ringSegment.CoinInside)
			{
				return true;
			}
		}
		return false;
	}

    public void Init(float outsideRadius, float insideRadius, float outsideHeight, float insideHeight, float ringLifeTime, Color ringColor, float dBrightness, float hBrightness)
	{
        ringSegments = new List<RingSegment>();

		lifeTime = ringLifeTime;

		// The segments must exist before AddRingSegmentMeshs runs, because it indexes ringSegments
		// by position.
		for (int i = 0; i < segmentCount; i++)
		{
            RingSegment ringSegment = Instantiate(ringSegmentPrefab) as RingSegment;
            ringSegment.transform.parent = transform;
            ringSegments.Add(ringSegment);
		}

		AddRingSegmentMeshs(outsideRadius, insideRadius, outsideHeight, insideHeight, ringLifeTime);

		transform.Rotate(Vector3.up, -90.0f);
	}
	
	public void AddRingSegmentMeshs(float outsideRadius, float insideRadius, float outsideHeight, float insideHeight, float ringLifeTime)
	{
		// 64 / 8 gives 8 points per arc and 7 quads per segment; segment i spans from i/8 +
		// 0.00175 to (i+1)/8 of a turn.
		int segmentSteps = circleSteps / segmentCount;//step count per line of ringpart
		
		float normArcAngle = 1.0f;
		for (int i = 0; i < segmentCount; i++)
		{
			float arcLenghtInProcent = 1.0f / segmentCount - segmentGap;
			float startAngle = normArcAngle / segmentCount * i;
			startAngle += segmentGap;

            RingSegmentMesh ringSegmentMesh = Instantiate(ringSegmentMeshPrefab) as RingSegmentMesh;
            ringSegmentMesh.Init(outsideRadius, insideRadius, outsideHeight, insideHeight, startAngle, arcLenghtInProcent, segmentSteps);
            ringSegmentMesh.transform.parent = transform;
            ringSegments[i].PushRingSegmentMesh(ringSegmentMesh);// just push instead of add to change lifetime.

		}
    }

    void Update()
    {
        if (GameController.Instance.State == GameState.Running)
        {
            // A reputation of 0.5 gives floor(4.5) = 4, so segments 0 to 3 are lit and segments 4
            // to 7 are darkened.
            int litSegments = Mathf.FloorToInt(9.0f * GameController.Instance.Reputation);

            for (int i = 0; i < ringSegments.Count; i++)
            {
                RingSegment rs = ringSegments[i];
                if (i < litSegments)
                {
                    rs.Darkened = false;
                }
                else
                {
                    rs.Darkened = true;
                }
            }

            lifeTime -= Time.deltaTime;
        }
    }

    public override void Destroy()
    {
        base.Destroy();
        RingController.Instance.RemoveRingFromList(this);
        // The object is leaves the list at once but is destroyed only after a one-second delay.
        Destroy(this.gameObject, 1f);
    }
}
