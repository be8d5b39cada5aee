/*
 * Singleton that places game rings and opening rings on the current bowl and reports on them.
 * Update counts down to the next game ring and times how long a coin stays inside. AddRing picks
 * random heights from the stage and game mode, and CreateRing turns those 0–1 heights into radii
 * and heights on the bowl. On InitScene the bowl is fetched; on InitCoin the ring time is saved to
 * Statistics and the game ring is destroyed. No ring can be created until a bowl is set.
 */
using UnityEngine;
using System.Collections.Generic;

// Main class to address from outside for handling rings and opening rings
public class RingController : GameObjectX
{
	private static RingController instance;
	
	public Ring ringPrefab;
    public OpeningRing openingRingPrefab;

    public Ring ring;
    private OpeningRing openingRing;

    public Bowl currentBowl;
	private float outsideRingRadius = 0;
	private float lastOutsideRingRadius = 0;
	
	private float insideRingRadius = 0;
	private float lastInsideRingRadius = 0;
	
	private float currentOutsideRadius = 0;
	private float currentInsideRadius = 0;

	private float currentLifeTime = 0;

    private List<Ring> rings = new List<Ring>();

	private float ringTimeCurrent = 0;
	
	public static RingController Instance
	{
		get
		{
			if (instance == null)
			{
				// Found and cached the first time it is read; it stays null if the scene has no
				// RingController.
				instance = FindObjectOfType(typeof(RingController)) as RingController;
			}
			
			return instance;
		}
	}

	//For Scripting
	//With the Bowl you can calculate the angle so the ring will touch the bowl at given heights with the right angle.
    public Bowl CurrentBowl
    {
        get
        {
            return currentBowl;
        }
        set
        {
            currentBowl = value;
        }
    }

    private float _outsidePercent = 0;
    private float _insidePercent = 0;
    private float defaultTimeToNextRing = 12.0f;
    private float timeToNextRing = 0.1f;
    private bool firstRing = true;

    float targetOutsidePercent = 0.7f;
    float targetInsidePercent = 0.3f;

    //For Scripting
    public Ring Ring
    {
        get
        {
            return ring;
        }
    }
    public float OutsideRingRadius
    {
        get
        {
            return outsideRingRadius;
        }
        set
        {
            outsideRingRadius = value;
        }
    }

    public float InsideRingRadius
    {
        get
        {
            return insideRingRadius;
        }
        set
        {
            insideRingRadius = value;
        }
    }
	public void DestroyOpeningRing()
    {
        if (openingRing != null)
        {
            openingRing.Destroy();
        }
    }
    public bool GetOpeningSuccess()
    {
        if (openingRing != null)
        {
            return openingRing.openingSuccess;
        }
        return false;
    }

    public float GetOpeningMatch()
    {
        if (openingRing != null)
        {
            return openingRing.MatchFactor;
        }
        return 0;
    }

    public bool IsCoinInside()
    {
        if (ring && ring.CoinInside())
        {
            return true;
        }
        return false;
    }

    void Update()
    {
        if (GameController.Instance.State == GameState.Running)
        {
            // A ring is added once the countdown passes zero, and AddRing then replaces the
            // countdown value set just before the call.
            if (timeToNextRing < 0)
            {
                timeToNextRing = defaultTimeToNextRing;
                AddRing();
            }
            timeToNextRing -= Time.deltaTime;

            // Ring time grows only while the game is running and a coin is inside the ring.
            if (IsCoinInside())
            {
                ringTimeCurrent += Time.deltaTime;
            }
        }


    }

    public void AddRing()
    {
        int stage = StageController.Instance.Stage;

        float targetInsideOutsideDifference = 0.0f;
        float minHeight = 0.0f;
        float minTimeBetweenRings = 0.0f;
        if (GameController.Instance.GameMode == GameMode.AR)
        {
            minHeight = 0.6f;
            targetInsideOutsideDifference = 0.4f;
            minTimeBetweenRings = 5.0f;
        }
        else
        {
            minHeight = 0.7f;
            targetInsideOutsideDifference = 0.5f;
            minTimeBetweenRings = 6.0f;
        }
        // Both bounds of the gap drop by 0.1 per stage, with floors of 0.05 and 0.1. Outside AR,
        // stage 1 draws from 0.5 to 0.7 and stage 3 draws from 0.3 to 0.5.
        float newStart = Random.Range(Mathf.Max(0.05f,targetInsideOutsideDifference - 0.1f*(stage-1)),
                                      Mathf.Max(0.1f,minHeight - 0.1f*(stage-1)));
        defaultTimeToNextRing = timeToNextRing;
        // In AR, stage 1 gives 5 − (−1) = 6 s; the time reaches the 1 s floor at stage 6 and stays
        // there.
        timeToNextRing = Mathf.Max(1,(minTimeBetweenRings - (stage-2)));
        float outPercent = Random.Range(newStart, 1.0f);
        // The inner edge sits exactly newStart below the outer edge, and drawing outPercent from
        // at least newStart keeps innerPercent at zero or above.
        float innerPercent = outPercent - newStart;
		
        CreateRing(outPercent,innerPercent,true);
    }
    
	//simple test funktion with hard coded values to create the default opening ring.....
	public void CreateOpeningRing()
	{
	    CreateOpeningRing(0.7f,0.3f);

	}
	
    //1.0f is the max top of the bowl and 0.0f is the lowest point of the bowl
    public void CreateOpeningRing(float poutsidePercent,float pinsidePercent)
    {
		CreateRing(poutsidePercent,pinsidePercent,false);
    }
	
	private void CreateRing(float poutsidePercent,float pinsidePercent,bool pgameRing)
	{
        if (currentBowl == null)
        {
            Debug.LogError(name + " : Cannot create opening ring, there is no bowl defined");
            return;
        }
        // The result of GetRadiusForHeight is treated as a 0–1 value and stretched to the bowl's
        // radius range; the percents themselves are stretched to its height range.
        float nOutsideRadius = MapValue(currentBowl.GetRadiusForHeight(poutsidePercent), 0.0f, 1.0f, currentBowl.RadiusMin, currentBowl.RadiusMax);
        float nInsideRadius = MapValue(currentBowl.GetRadiusForHeight(pinsidePercent), 0.0f, 1.0f, currentBowl.RadiusMin, currentBowl.RadiusMax);
        float nHeightBuitenEinde = MapValue(poutsidePercent, 0.0f, 1.0f, currentBowl.HeightMin, currentBowl.HeightMax);
        float nHeightBinnenEinde = MapValue(pinsidePercent, 0.0f, 1.0f, currentBowl.HeightMin, currentBowl.HeightMax);

		if (pgameRing)
		{
            // Only the first game ring is instantiated. Later ones add another set of meshes to
            // that same Ring until InitCoin resets firstRing.
            if (firstRing)
            {
                Color grey = new Color(0.15f, 0.15f, 0.15f, 0.2f);
                ring = Instantiate(ringPrefab, Vector3.zero, ringPrefab.transform.rotation) as Ring;
                ring.Init(nOutsideRadius, nInsideRadius, nHeightBuitenEinde, nHeightBinnenEinde, currentLifeTime, grey, 0.25f, 0.8f);
                rings.Add(ring);

                firstRing = false;
            }
            else
            {
                ring.AddRingSegmentMeshs(nOutsideRadius, nInsideRadius, nHeightBuitenEinde, nHeightBinnenEinde, currentLifeTime);
            }
		}
		else
		{
            // Only one opening ring exists at a time, so the previous one is destroyed first.
            DestroyOpeningRing();
            openingRing = Instantiate(openingRingPrefab) as OpeningRing;
            openingRing.Init(nOutsideRadius,nInsideRadius,nHeightBuitenEinde,nHeightBinnenEinde);
		}
	}

    //CALLBACK Coin Functions

    public override void EventCoinTaken(Coin pcoin)
    {
        base.EventCoinTaken(pcoin);
        AddRing();
    }
	
    public override void HandleEventSetGameState(GameState pstate)
	{
		
		base.HandleEventSetGameState(pstate);
        if (pstate == GameState.InitScene)
        {
            //find the currentBowl
            currentBowl = BowlController.Instance.GetSelectedBowl();
        }
        if (pstate == GameState.InitCoin)
        {
            // ringTimeCurrent is added to the running total and kept as the best time if it beats
            // the stored best. It is then cleared for the next coin.
            float totalTime = Statistics.Instance.GetFloat(StatsType.RingTimeTotalSeconds) + ringTimeCurrent;
            Statistics.Instance.UpdateStats(StatsType.RingTimeTotalSeconds, totalTime);
            
            float bestTime = Statistics.Instance.GetFloat(StatsType.RingTimeBestSeconds);
            Statistics.Instance.UpdateStats(StatsType.RingTimeBestSeconds, Mathf.Max(bestTime,ringTimeCurrent));
            ringTimeCurrent = 0;

            if (ring != null)
            {
                ring.Destroy();
                firstRing = true;
            }
        }
	}

    public void RemoveRingFromList(Ring ringToRemove)
    {
        rings.Remove(ringToRemove);
    }
	
	/// <summary>
	/// Maps x linearly from [a,b] to [c,d]; for example, x = 0.5 over [0,1] mapped to [2,4] gives
	/// 3.
	/// </summary>
	private float MapValue(float x,float a, float b, float c, float d)
	{
		return (x - a) / (b - a) * (d - c) + c;
	}
}
