/*
 * Keeps gameplay statistics as strings in PlayerPrefs, with one StatsEntry per registered
 * StatsType holding its key and a cached value. Statistics registers its entries in Awake, first
 * deleting each stored key when GameController asks for a reset. Its typed getters parse the
 * cached string, and UpdateStats saves a new value. Saving one of the counter types also sends a
 * Google Analytics event.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsEntry
{
	public StatsType type;
	
	public string key = string.Empty;
	/// <summary>
	/// The key passed through LanguageManager.lcl.
	/// </summary>
	public string alias { get { return LanguageManager.lcl(key); } }
	
    public bool isTime = false;
	
    public string googleAnalyticsAction = string.Empty;
    public string val = string.Empty;
	
	/// <summary>
	/// Seeds "0" when the key is missing or holds an empty string, so every entry starts with a
	/// parseable value.
	/// </summary>
	public StatsEntry(StatsType ptype, string pkey, bool pisTime)
	{
		type = ptype;
		key = pkey;
		isTime = pisTime;
        if (Update() == false) PlayerPrefs.SetString(key, val = "0"); // seeded without an analytics hit
	}
	
    /// <summary>
    /// Reloads val from PlayerPrefs and returns false for a missing key or an empty string; when
    /// the key is missing, val keeps its old value.
    /// </summary>
    public bool Update()
    {
        if (PlayerPrefs.HasKey(key))
        {
            val = PlayerPrefs.GetString(key);
            if (string.IsNullOrEmpty(val)) return false;
            return true;
        }
        return false;
    }
	/// <summary>
	/// Writes the value, then sends one event hit with value 1 for each of the six counter types,
	/// whatever the new value is. Saving GamesPlayed from 4 to 5 sends exactly one hit, and the
	/// other types are only stored.
	/// </summary>
	public void Save(string pnewValue)
	{
		val = pnewValue;
		PlayerPrefs.SetString(key, val);
		
		string category = "Gameplay Statistics";
		switch(type)
		{
			case StatsType.GamesPlayed:
				GoogleAnalytics.Client.SendEventHit(category, "Games played", string.Empty, 1, false);
				break;
			case StatsType.GamesPlayedEasy:
				GoogleAnalytics.Client.SendEventHit(category, "Games played easy", string.Empty, 1, false);
				break;
			case StatsType.GamesPlayedHard:
				GoogleAnalytics.Client.SendEventHit(category, "Games played hard", string.Empty, 1, false);
				break;
			case StatsType.ThrowIns:
				GoogleAnalytics.Client.SendEventHit(category, "Throw ins", string.Empty, 1, false);
				break;
			case StatsType.PerfectThrowIns:
				GoogleAnalytics.Client.SendEventHit(category, "Throw ins perfect", string.Empty, 1, false);
				break;
			case StatsType.FailedThrowIns:
				GoogleAnalytics.Client.SendEventHit(category, "Throw ins failed", string.Empty, 1, false);
				break;
		}
	}
}

public class Statistics : MonoBehaviour {
	
	private static Statistics instance;
	private List<StatsEntry> stats = new List<StatsEntry>();
	
	public static Statistics Instance
	{
		get
		{
			if (instance == null) instance = (Statistics)FindObjectOfType(typeof(Statistics));
			return instance;
		}
	}
	
	public List<StatsEntry> Stats
	{
		get	{ return stats; }
	}
	
	void Awake() {
		//General
		Init(StatsType.PlayTimeTotalSeconds, "stats_playtime_total", true);
		Init(StatsType.GamesPlayed, "stats_games_played");
		
		//Highscore / Level
		Init(StatsType.GamesPlayedHard, "stats_games_played_hard");
		Init(StatsType.GamesPlayedEasy, "stats_games_played_easy");
		Init(StatsType.HighscoreHard, "stats_highscore_hard");
		Init(StatsType.HighscoreEasy, "stats_highscore_easy");
		
		//Throw Ins
		Init(StatsType.ThrowIns, "stats_throwins");
		Init(StatsType.PerfectThrowIns, "stats_perfect_throwins");
		Init(StatsType.FailedThrowIns, "stats_failed_throwins");
		
		//Ring time
		Init(StatsType.RingTimeBestSeconds, "stats_ringtime_best", true);
		Init(StatsType.RingTimeTotalSeconds, "stats_ringtime_total", true);
	}
	
	void Init(StatsType ptype, string pkey)
	{
		Init(ptype, pkey, false);
	}
	void Init(StatsType ptype, string pkey, bool pisTime)
	{
		// Deleting the key first makes the new entry seed itself with "0".
		if (GameController.Instance.ResetStatistics) PlayerPrefs.DeleteKey(pkey);
		StatsEntry statsEntry = new StatsEntry(ptype, pkey, pisTime);
		stats.Add(statsEntry);
	}
	
    private void SetFloat(StatsType ptype, float pvalue)
    {
        SetString(ptype, pvalue.ToString());
    }
    private void SetInt(StatsType ptype, int pvalue)
    {
        SetString(ptype, pvalue.ToString());
    }
    /// <summary>
    /// Saves to every entry of the type; an unregistered type changes nothing.
    /// </summary>
    private void SetString(StatsType ptype, string pvalue)
    {
        foreach (StatsEntry entry in stats)
        {
            if (entry.type == ptype) entry.Save(pvalue);
        }
    }
    public void UpdateStats(StatsType ptype, int pvalue)
    {
        UpdateStats(ptype, pvalue.ToString());
    }
    public void UpdateStats(StatsType ptype, float pvalue)
    {
        UpdateStats(ptype, pvalue.ToString());
    }
    public void UpdateStats(StatsType ptype, string pvalue)
    {
        SetString(ptype, pvalue);
        foreach (StatsEntry entry in stats)
        {
            // Re-reads the value that Save just stored, so val already matches it.
            if (entry.type == ptype) entry.Update();
        }
    }
    public float GetFloat(StatsType ptype)
    {
        string val = GetString(ptype);
        float result = 0.0f;
        // A missing type gives null, which TryParse rejects, so the result is 0, as it is for any
        // unparseable text.
        if (float.TryParse(val, out result))
        {
            return result;
        }
        else return 0.0f;
    }
    public int GetInt(StatsType ptype)
    {
        string val = GetString(ptype);
        int result = 0;
        if (int.TryParse(val, out result))
        {
            return result;
        }
        else return 0;
    }
    public string GetString(StatsType ptype)
    {
        return GetString(ptype, false);
    }
    public string GetString(StatsType ptype, bool pupdate)
    {
        // The first entry of the type wins. With pupdate set, the value is reloaded from
        // PlayerPrefs first, which picks up writes made directly to PlayerPrefs.
        foreach (StatsEntry entry in stats)
        {
            if (entry.type == ptype)
            {
                if (pupdate) entry.Update();
                return entry.val;
            }
        }
        return null;
    }
}
