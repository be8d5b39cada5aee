/*
 * Builds a ring of eight trigger segments and scores how well a coin passes through them. Each
 * segment reports its hit time through SegmentCollision, which keeps a short list of timestamps.
 * Every frame Update drops stale timestamps and uses how many remain, and how far apart the first
 * and last are, to set openingSuccess and MatchFactor. AddRingSegmentMeshs, reached through Init,
 * must run before any hits arrive, since it wires each segment back to this ring.
 */
using UnityEngine;
using System.Collections.Generic;

public class OpeningRing : GameObjectX
{
	public OpeningRingSegment openingRingSegmentPrefab;
	public bool openingSuccess = false;
	
	private float matchFactor = 0;

	public List<OpeningRingSegment> openingRingSegments= new List<OpeningRingSegment>();
	private List<float> segmentCollisionArray = new List<float>();
	private int circleSteps = 32;
	private int segmentCount = 8;
	private float segmentGap = 0.001f;

	public float MatchFactor
	{
		get
		{
			return matchFactor;
		}
	}

	public void Init(float poutsideRadius, float pinsideRadius, float poutsideHeight, float pinsideHeight)
	{
		AddRingSegmentMeshs(poutsideRadius, pinsideRadius, poutsideHeight, pinsideHeight);
	}
	
	public void AddRingSegmentMeshs(float outsideRadius,float insideRadius,float outsideHeight,float insideHeight)
	{
		// 32 / 8 gives 4 points per arc, so each segment gets 3 quads.
		int segmentSteps = circleSteps/segmentCount;//step count per line of ringpart
		
		float normArcAngle = 1.0f;
		for (int i = 0;i< segmentCount;i++)
		{
			// Angles are fractions of a full turn. Segment 1 starts at 0.125 + 0.001 = 0.126 and
			// spans 0.124, so it ends at 0.25, and each segment leaves a 0.001 gap before the next
			// one.
			float arcLenghtInProcent = 1.0f/segmentCount-segmentGap;
			float startAngle = normArcAngle/segmentCount*i;
			startAngle+=segmentGap;
			
			OpeningRingSegment ringSegment = Instantiate(openingRingSegmentPrefab) as OpeningRingSegment;
			ringSegment.Init(outsideRadius,insideRadius,outsideHeight,insideHeight,startAngle,arcLenghtInProcent,segmentSteps);
			ringSegment.openingRingDelegate = this;
			ringSegment.transform.parent = transform;
			ringSegment.inDebugMode = GameController.Instance.DebugMode;
			openingRingSegments.Add(ringSegment);
		}
	
	}
	
	public void SegmentCollision(float time)
	{
		// Caps the list at eight entries by dropping the oldest before adding.
		if (segmentCollisionArray.Count > 7)
		{
			segmentCollisionArray.RemoveAt(0);
		}
		segmentCollisionArray.Add(time);
	}
	
	public float OpeningSuccess()
	{
		return 0.0f;
	}

	private void Update()
	{
		float time = Time.time;
		float timeRange = 0.4f;
		float timeOffset = 0.2f;
		// Walks backwards so that RemoveAt does not skip the next entry; any timestamp older than
		// 0.6 s is dropped.
		for (int i = segmentCollisionArray.Count - 1;i >= 0;i--)
		{
			float t = segmentCollisionArray[i];
			if (time-t > timeRange+timeOffset)
			{
				segmentCollisionArray.RemoveAt(i);
			}
			
		}
		
		// With fewer than three hits left, matchFactor keeps its last value and only
		// openingSuccess turns false.
		int collisionCount = segmentCollisionArray.Count;
		if (collisionCount > 5)
		{
			matchFactor = 0.5f;
			openingSuccess = true;
		}else if (collisionCount > 4)
		{
			matchFactor = 0.33f;
			openingSuccess = true;
		}
		else if (collisionCount > 3)
		{
			matchFactor = 0.17f;
			openingSuccess = true;
		}
		else if (collisionCount > 2)
		{
			matchFactor = 0.11f;
			openingSuccess = true;
		}
		else
		{
			openingSuccess = false;
		}
		
		if (openingSuccess)
		{
			// Entries are appended in time order, so index 0 is the oldest. Example: six hits
			// spread over 0.42 s give 0.5 + 0.5 = 1.0.
			float lastCollisionTime = segmentCollisionArray[collisionCount-1]-segmentCollisionArray[0];//time from the first to the last collision
			float fehler = 0.05f;
			if (lastCollisionTime > timeRange-fehler && lastCollisionTime < timeRange+fehler)
			{
				matchFactor += 0.5f;
			}else if (lastCollisionTime > timeRange-0.1f && lastCollisionTime < timeRange+0.1f)
			{
				matchFactor += 0.33f;
			}else if (lastCollisionTime > timeRange-0.2f && lastCollisionTime < timeRange+0.2f)
			{
				matchFactor += 0.17f;
			}
		}
		
	}
	
	public override void Destroy()
	{
		base.Destroy();
		Destroy(gameObject);
	}
	
	private float MapValue(float x,float a, float b, float c, float d)
	{
		return (x - a) / (b - a) * (d - c) + c;
	}
}
