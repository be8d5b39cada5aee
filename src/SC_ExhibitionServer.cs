/*
 * Talks to a remote score server over HTTP through Unity WWW coroutines. It downloads the high
 * score list and this device's top score and hands the response text to HighScoreController, and
 * it posts a score together with device identity and lifetime statistics. It also fetches news
 * banners into a list and a key-to-text dictionary. A singleton created on first access persists
 * across scene loads, and Awake starts the text download at once. Until that download completes,
 * GetText serves the caller's default. Responses that are empty or contain the error marker are
 * ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class News
{
	public string text = string.Empty;
	public string link = string.Empty;
}

public class ExhibitionServer : GameObjectX {
	
	/// <summary>
	/// Set only by the Instance getter, which builds a new GameObject named
	/// ExhibitionServerSingleton carrying this component the first time it is read while the field
	/// is null.
	/// </summary>
	private static ExhibitionServer instance = null;
	public static ExhibitionServer Instance
	{
		get
		{
			if(instance == null)
			{
				GameObject go = new GameObject ();
				instance = go.AddComponent<ExhibitionServer>();
				go.name = "ExhibitionServerSingleton";
			}
			return instance;
		}
	}
	
   	/// <summary>
   	/// Every request appends its path to this base, e.g. server + "/texts".
   	/// </summary>
   	public string server = "http://talerschwinger.example/talerschwinger";
   	
	private System.Object place;
	
	/// <summary>
	/// Filled by DownloadNews and cleared at the start of each download, so readers see an empty
	/// list while a request is in flight.
	/// </summary>
	private List<News> newsCollection = new List<News>();
	
	/// <summary>
	/// Replaced as a whole by DownloadTexts; until a good response arrives it stays empty and
	/// GetText returns defaults.
	/// </summary>
	private IDictionary<string, string> texts = new Dictionary<string,string>();
	
	public override void Awake () {
		
		base.Awake();
		// Keeps the object, and the coroutines it runs, alive across scene loads.
		DontDestroyOnLoad(this);
		
		newsCollection.Clear();
        UpdateTexts();
	}
	
	public void GetScores()
	{
		// The two downloads are independent coroutines, and either may finish first.
		StartCoroutine(DownloadHighScores());
		StartCoroutine(DownloadTopScores());
	}

	public void PostScore(HighScoreEntry newEntry)
	{
		StartCoroutine(UploadScore(newEntry));
	}

	public void PostAward(Award award) {
		StartCoroutine(CreateAward(award, "TEST USER"));
	}

	IEnumerator DownloadHighScores()
	{
		// Asks for at most 100 entries for this client type, in non-pretty form.
		WWW highscoreRequest = new WWW(server + "/highscore/?client="+DradelixBridge.Instance.GetClientType()+"&pretty=false&limit=100");
		Debug.Log("Downloading highscore : "+highscoreRequest.url);
        Debug.Log("HighscoreRequest: " + highscoreRequest);
		yield return highscoreRequest; // Wait till serverside is done loading the highscores
		if (highscoreRequest.error == null)
		{
			Debug.Log("highscoreText for HighScores: " + highscoreRequest.text);
			// A successful but empty or error-marked response leaves HighScoreController
			// untouched, unlike a network error, which passes it an empty string.
			if (highscoreRequest.text != string.Empty && !CheckIsErrorString(highscoreRequest.text))
			{
				Debug.Log(highscoreRequest.text);
				HighScoreController.Instance.ParseDownloadedScores(highscoreRequest.text); // Parse the Text for HighScoreController
			}
		}
		else{
			Debug.Log("No internet connection");
			HighScoreController.Instance.ParseDownloadedScores(string.Empty); // No scores: the scoreboard shows the connection error
		}
	}
	
	IEnumerator DownloadTopScores()
	{
		WWW topscoreRequest = new WWW(server + "/top_score/?client="+DradelixBridge.Instance.GetClientType()+"&device="+DradelixBridge.Instance.GetDeviceId());
		Debug.Log("Downloading topscore : "+topscoreRequest.url);
		yield return topscoreRequest; // Wait till serverside is done loading the topscores
		if (topscoreRequest.error == null)
		{	
		Debug.Log("highscoreText for TopScores: " + topscoreRequest.text);
			if (topscoreRequest.text != string.Empty && !CheckIsErrorString(topscoreRequest.text))
			{
				HighScoreController.Instance.ParseDownloadedTopScore(topscoreRequest.text); // Parse the Text for HighScoreController
			}
		}
		else{
			// A failed top score request is only logged; HighScoreController is not informed.
			Debug.Log("No internet connection");
		}
	}

	private bool CheckIsErrorString(string pstring)
	{
		// Plain substring search for the exact single-quoted marker, so a response containing it
		// anywhere, such as "[{'status':'error'}]", counts as an error.
		if (pstring.IndexOf("{'status':'error'}") == -1) return false;
		return true;
	}

	/*Upload of highscore with the following paramters:
		username : the name-alias
		mode     : the gamemode
		score    : the current score
		level    : the current level
	*/
	IEnumerator UploadScore(HighScoreEntry newEntry)
	{
		WWWForm form = new WWWForm();
		form.AddField("username", newEntry.Name);
		form.AddField("mode", newEntry.Mode);
		form.AddField("score", newEntry.Score);
		form.AddField("level", newEntry.Level);
		
		// Besides the entry's own fields, the form carries device and client identity, app
		// version, device alias and three lifetime statistics.
		form.AddField("sendPlayerName", PlayerPrefs.GetString(PlayerPrefsKeys.SendPlayerName, string.Empty));
		form.AddField("device", DradelixBridge.Instance.GetDeviceId());
		form.AddField("client", DradelixBridge.Instance.GetClientType());
		form.AddField("version", GameController.Instance.BundleVersion);
		form.AddField("deviceAlias", GameController.Instance.DeviceAlias); 
		
		
		// The count of awards returned by GetAwards(true).
		form.AddField("awards_unlocked", AwardController.Instance.GetAwards(true).Count);
		form.AddField("play_time", Statistics.Instance.GetFloat(StatsType.PlayTimeTotalSeconds).ToString());
		form.AddField("play_count", Statistics.Instance.GetInt(StatsType.GamesPlayed));

		Debug.Log("Upload score for device : " + DradelixBridge.Instance.GetClientType() + " / id : " + DradelixBridge.Instance.GetDeviceId());

		WWW request = new WWW(server + "/update_score/", form);
		yield return request;
		// The response is only logged; there is no retry and no parsing.
		Debug.LogWarning("Upload score request message : " + request.text);
	}
	
	IEnumerator CreateAward(Award award, string username)
	{
		WWWForm form = new WWWForm();
		// The form holds only the username field.
		form.AddField("username", username);
		WWW request = new WWW(server + "/create_achievement/", form);
		yield return request;
	}
	
	public List<News> NewsCollection
	{
		// Returns the live list itself, so a caller's reference sees it cleared and refilled by
		// later downloads.
		get {return newsCollection;}
	}
	
	public void UpdateNews ()
	{
		StartCoroutine("DownloadNews");
	}
	
	IEnumerator DownloadNews()
	{
		// Cleared before the request, so the list stays empty if the request or parsing fails.
		newsCollection.Clear();
		WWW newsRequest = new WWW(server + "/banner");
		Debug.Log("Downloading News : " + newsRequest.url);
		yield return newsRequest; // Wait till serverside is done loading the news
		try
		{
			if (newsRequest.error == null && newsRequest.text != string.Empty && !CheckIsErrorString(newsRequest.text))
			{
				// Expects a JSON array of objects, each with "text" and "url" keys. A missing key
				// or null value throws, the catch below logs it, and entries added before the bad
				// one stay in the list.
				Dictionary<string, object>[] result = 
					JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>[]> (newsRequest.text);
				if (result != null)
				{
					for (int i = 0; i < result.Length; i ++)
					{
						News _news = new News();
						Dictionary<string, object> fields = result[i];
						_news.text = fields["text"].ToString();
						_news.link = fields["url"].ToString();
						newsCollection.Add(_news);
					}
				}
			}
		}
		catch (Exception ex)
		{
			Debug.Log("Error parsing : " + ex.Message);
		}
	}
	
	public string GetText(string pkey, string pdefaultText)
    {
        // Falls back to the default when the key is absent, including before the texts download
        // has finished.
        if (texts.ContainsKey(pkey)) return texts[pkey];
        else return pdefaultText;
    }
	
	public void UpdateTexts ()
	{
		StartCoroutine("DownloadTexts");
	}
	
	IEnumerator DownloadTexts()
	{
		WWW textsRequest = new WWW(server + "/texts");
		Debug.Log("Downloading texts : " + textsRequest.url);
		yield return textsRequest;
		try
		{
			if (textsRequest.error == null)
			{
				Debug.Log("IT WORKED!");
				if (textsRequest.text != string.Empty && !CheckIsErrorString(textsRequest.text))
				{
					// The new dictionary replaces the old one entirely, so keys missing from the
					// response disappear. A parse exception leaves the previous dictionary in
					// place.
					texts = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, string>> (textsRequest.text);
				}
			}
		}
		catch (Exception ex)
		{
			Debug.Log("Error parsing : " + ex.Message);
		}
	}
	
}


/// <summary>
/// Field containers shaped like a server record: a pk, a model name and an array of fields holding
/// username, level, score and mode.
/// </summary>
public class JsonResult
{
    public JsonHighscoreEntry[] entries;
}

public class JsonHighscoreEntry
{
    public int pk;
    public string model;
    public JsonHighscoreFields[] fields;
}

public class JsonHighscoreFields
{
    public string username;
    public int level;
    public int score;
    public string mode;
}
