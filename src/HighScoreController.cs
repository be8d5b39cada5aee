/*
 * Keeps the player's score lists. Local scores are stored as JSON under the user-defaults key
 * "scores", while online scores and a single top score are filled from server response text.
 * AddScore appends a score, saves the whole local list and posts the entry. UpdateOnlineScores
 * clears the online data and sends a request, and the two Parse methods rebuild that data. Updates
 * are bracketed by EventUpdateHighscores(true) and (false), and other code reaches the scene
 * instance through Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class HighScoreController : GameObjectX
{
	/// <summary>
	/// Cached by Instance. Unity's == null is also true for a destroyed component, so a stale
	/// reference triggers a fresh scene search.
	/// </summary>
	static HighScoreController instance;
	
	bool updatingOnlineHighscores = false;
	bool updatingTopscore = false;
	List<HighScoreEntry> localScores = new List<HighScoreEntry>();
	List<HighScoreEntry> onlineScores = new List<HighScoreEntry>();
	TopScoreEntry topscore = new TopScoreEntry();
	
	public HighScoreController()
	{
	}
	
	public static HighScoreController Instance
	{
		get 
		{
			if (instance == null)
			{
				// Null when no HighScoreController is in the scene, and then the search repeats on
				// every access.
				instance = FindObjectOfType(typeof(HighScoreController)) as HighScoreController;
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Returns the live stored list, not a copy, when it holds 100 or fewer entries, so callers
	/// must not modify it; above 100, GetRange returns a new list of the first 100. Example: 150
	/// sorted local entries give entries 0 to 99, the highest scores. A type that is neither Local
	/// nor Online gives an empty list.
	/// </summary>
	public List<HighScoreEntry> GetHighscores(HighscoreType ptype)
	{
		List<HighScoreEntry> entries = new List<HighScoreEntry>();
		int max = 100;
		
		if (ptype == HighscoreType.Local)
		{
			entries = localScores;
		}
		
		if (ptype == HighscoreType.Online)
		{
			entries = onlineScores;
		}

		// Limit size
		if (entries.Count > max)
		{
			entries = entries.GetRange(0, max);
		}
			
		return entries;
	}
	
	public TopScoreEntry Topscore
	{
		get 
		{
			return topscore;
		}
	}
	
	/// <summary>
	/// base.Awake subscribes the handlers before scores are read. In debug mode, 100 entries scored
	/// 10000 to 10099 are added to the stored ones and sorted, so 10099 comes first.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		ReadScoresFromDefaults();

		// Debug support
		if (GameController.Instance.DebugMode)
		{
			for (int p=0; p < 100; p++)
			{
				HighScoreEntry item = new HighScoreEntry();
				item.Name = "Debug-Schwinger";
				item.Score = 10000 + p;
				item.Mode = "Einfach";
				
				localScores.Add(item);
			}
			localScores.Sort(ScoreSorter);
		}
	}

	/// <summary>
	/// Appends without sorting, so the new entry stays at the end until ReadScoresFromDefaults next
	/// sorts the list. The full list is then saved and the single entry posted.
	/// </summary>
	public void AddScore(HighScoreEntry entry)
	{
		// Add local score
		localScores.Add(entry);
		
		// Save to user defaults (mobile)
		SaveScoresToDefaults();
		
		// Post to server
		ExhibitionServer.Instance.PostScore(entry);
	}
	
	/// <summary>
	/// Expects a JSON array of objects with lowercase keys score, name, level and mode, kept in
	/// server order. Entries are built in a separate list, so a missing key or a non-numeric value
	/// throws, is logged, and leaves onlineScores untouched. CheckStatus runs either way.
	/// </summary>
	public void ParseDownloadedScores(string text)
	{
		Debug.Log("Parsing highscore...");

		try
		{
			Dictionary<string, object>[] items = JsonReader.Deserialize<Dictionary<string, object>[]>(text);
			if (items != null)
			{
				List<HighScoreEntry> list = new List<HighScoreEntry>();
				for (int p=0; p < items.Length; p++)
				{
					Dictionary<string, object> item = items[p];
					
					HighScoreEntry entry = new HighScoreEntry();
					entry.Score = int.Parse(item["score"].ToString());
					entry.Name = item["name"].ToString();
					entry.Level = int.Parse(item["level"].ToString());
					entry.Mode = item["mode"].ToString();
					
					list.Add(entry);
				}
			
				// Clear empties the old list object itself, so a reference handed out earlier by
				// GetHighscores becomes empty too.
				onlineScores.Clear();
				onlineScores = list;
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error parsing : " + e.Message);
		}
		
		CheckStatus();
	}
	
	public void ParseDownloadedTopScore(string text)
	{
		Debug.Log ("Parsing topscore...");
		
		try
		{
			// Set to null first, so a parse failure or a null result leaves Topscore null; readers
			// of Topscore must allow for null.
			topscore = null;
			Dictionary<string, object> item = JsonReader.Deserialize<Dictionary<string, object>>(text);
			if (item != null)
			{
				TopScoreEntry entry = new TopScoreEntry();
				entry.Rank = int.Parse(item["rank"].ToString());
				// The top-score object names the player under "username", unlike the "name" key in
				// the score list.
				entry.Name = item["username"].ToString();
				entry.Score = int.Parse(item["score"].ToString());
				entry.Level = int.Parse(item["level"].ToString());
				entry.Mode = item["mode"].ToString();
				
				topscore = entry;
			}
		}
		catch (Exception e)
		{
			Debug.Log("Error parsing topscore : " + e.Message);
		}
		
		CheckStatus();
	}
	
	/// <summary>
	/// Sorts descending by comparing entry2 to entry1. For entry1 = 10000 and entry2 = 10099 it
	/// returns 1, so 10099 goes first. Equal scores get no defined order, since List.Sort is
	/// unstable.
	/// </summary>
	static int ScoreSorter(HighScoreEntry entry1, HighScoreEntry entry2)
	{
		return entry2.Score.CompareTo(entry1.Score);
	}

	/// <summary>
	/// Raises the update event true, then false, within the same call. The list is replaced before
	/// reading because ReadScoresFromDefaults appends rather than clears.
	/// </summary>
	public void UpdateLocalScores()
	{
		Debug.Log("Updating local highscores...");
		EventManager.DoEventUpdateHighscores(true);
		
		localScores = new List<HighScoreEntry>();
		ReadScoresFromDefaults();
		
		EventManager.DoEventUpdateHighscores(false);
	}
	
	/// <summary>
	/// Sets both pending flags and clears the online data before the request, so stale entries are
	/// not shown. ParseDownloadedScores and ParseDownloadedTopScore refill them from response text.
	/// </summary>
	public void UpdateOnlineScores()
	{
		Debug.Log("Updating online highscores...");
		
		EventManager.DoEventUpdateHighscores(true);
		
		updatingOnlineHighscores = true;
		updatingTopscore = true;
		onlineScores.Clear();
		topscore = null;
		
		ExhibitionServer.Instance.GetScores();
	}
	
	/// <summary>
	/// Called at the end of both Parse methods, whether parsing succeeded or not; it raises
	/// EventUpdateHighscores(false).
	/// </summary>
	void CheckStatus()
	{
		EventManager.DoEventUpdateHighscores(false);

		if (!updatingOnlineHighscores && !updatingTopscore)
		{
			EventManager.DoEventUpdateHighscores(false);
		}
	}
	
	/// <summary>
	/// Stored JSON uses capitalized keys Score, Name, Level and Mode, which match HighScoreEntry's
	/// property names as serialized by JsonScores. Entries are appended to localScores and the list
	/// is sorted highest first. Parse errors here are not caught and reach the caller.
	/// </summary>
	void ReadScoresFromDefaults()
	{
		Dictionary<string, object>[] items = JsonReader.Deserialize<Dictionary<string, object>[]>(IOSUserDefaults.ValueForKey("scores"));
		if (items != null)
		{
			for (int p=0; p < items.Length; p++)
			{
				Dictionary<string, object> item = items[p];
				HighScoreEntry entry = new HighScoreEntry();
				entry.Score = int.Parse(item["Score"].ToString());
				entry.Name = item["Name"].ToString();
				entry.Level = int.Parse(item["Level"].ToString());
				entry.Mode = item["Mode"].ToString();

				localScores.Add(entry);
			}
			
			localScores.Sort(ScoreSorter);
		}
		
		if (localScores == null)
		{
			localScores = new List<HighScoreEntry>();
		}
	}

	/// <summary>
	/// Rewrites the whole local list under "scores", the key ReadScoresFromDefaults reads.
	/// </summary>
	void SaveScoresToDefaults()
	{
		IOSUserDefaults.SetValueForKey("scores", JsonScores());
		Debug.Log ("Highscore saved (local)");
	}
	
	string JsonScores()
	{
		return JsonWriter.Serialize(localScores);
	}
}
