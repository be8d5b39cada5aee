/*
 * Game-over screen that shows the final score, lets the player edit their name on the touch
 * keyboard, and submits the score on restart or exit. Start loads the stored name and ShowKeyboard
 * opens the keyboard. Update then copies the keyboard text into playerName every frame, capped at
 * 20 characters, and calls HideKeyboard once the keyboard closes, which saves the name. While
 * keyboard is not null, restart, exit and the send-name checkbox do nothing.
 */
using Holoville.HOTween;
using UnityEngine;

public class GameOverUI : BaseUI 
{
	#region Members
	
	public UILabel scoreLabel;
	public UILabel playerNameLabel;
	
	public UICheckbox sendPlayerNameCheckbox;
	
	/// <summary>
	/// Set in ShowKeyboard before subclasses read it to place their panels.
	/// </summary>
	protected float keyboardHeight = 0;
	/// <summary>
	/// Non-null only between ShowKeyboard and HideKeyboard; it guards the restart, exit and
	/// checkbox handlers.
	/// </summary>
	TouchScreenKeyboard keyboard = null;
	
	string playerName = string.Empty;
	
	#endregion
	#region Init

    public override void Awake()
    {
        base.Awake();

        type = UIType.GameOver;
    }
    
    public override void Start()
    {
		base.Start();
		
		// Hides the native text field above the keyboard, so the name appears only through
		// playerNameLabel.
		TouchScreenKeyboard.hideInput = true;
		
		if(Application.isEditor)
		{
			playerName = "Developer";
		}
		else
		{
			// A fixed default name is used when no name has been stored yet.
			playerName = PlayerPrefs.GetString(PlayerPrefsKeys.PlayerName, "Unbekannter Spieler");
		}
		playerNameLabel.text = playerName;
    }
    
	#endregion
	#region Keyboard
	
	/// <summary>
	/// Subclasses may return false to skip the submission done by RestartGame and ExitGame.
	/// </summary>
	protected virtual bool AutoSubmitHighScore()
	{
		return true;
	}
	
	public virtual void ShowKeyboard()
	{
		keyboardHeight = 300;
		
		if(GameController.Instance.PlatformType == PlatformType.Tablet)
		{
			keyboardHeight = 300;
		}
		else
		{
			keyboardHeight = 300;
		}
		
		// The keyboard opens with the current name as its initial text.
		keyboard = TouchScreenKeyboard.Open(playerName, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
	}
	
	public virtual void HideKeyboard()
	{
		keyboard = null;
		
		// In exhibition mode an empty string is stored instead of the typed name.
		PlayerPrefs.SetString(PlayerPrefsKeys.PlayerName, GameController.Instance.ForExhibition ? string.Empty : playerName);
	}

	public override void Update()
	{
		base.Update();
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			RestartGame();
		}
		
		if(keyboard != null)
		{
			if(keyboard.active)
			{
				playerName = keyboard.text;
				// Longer names are cut and written back to the keyboard. For example, 23 typed
				// characters leave the first 20 in both playerName and the keyboard.
				if(playerName.Length > 20)
				{
					playerName = playerName.Substring(0, 20);
					keyboard.text = playerName;
				}
				
				playerNameLabel.text = playerName;
			}
			else
			{
				// HideKeyboard clears the reference, so this branch runs only once per closed
				// keyboard.
				HideKeyboard();
			}
		}
	}
	
	#endregion
	#region Highscore
	
	public override void OnShow() 
	{
		base.OnShow();
		
		// Compares against the lowercase strings that SetSendPlayerName writes; a missing value
		// counts as "true".
		if(PlayerPrefs.GetString(PlayerPrefsKeys.SendPlayerName, "true") == "true")
		{
			sendPlayerNameCheckbox.isChecked = true;
		}
		else
		{
			sendPlayerNameCheckbox.isChecked = false;	
		}
		
		if(ScoreController.Instance)
		{
			if(scoreLabel)
			{
				scoreLabel.text = uiController.InsertApostrophe(ScoreController.Instance.Score.ToString(), 3);
			}
			ScoreController.Instance.PlayScoreComment();
			
			int gamesPlayed = Statistics.Instance.GetInt(StatsType.GamesPlayed);
		
			// A rating prompt is requested only after more than 10 games and a score above
			// ScoreMediocre.
			if(gamesPlayed > 10 && ScoreController.Instance.Score > ScoreController.Instance.ScoreMediocre)
			{
				SocialController.Instance.RateApp();
			}
		}
	}
	
	protected void SubmitScore()
	{
		Debug.Log("Submit score...");
		
		// Nothing is submitted for a score of zero or less, or when no score controller exists.
		if(ScoreController.Instance && ScoreController.Instance.Score > 0)
		{
			HighScoreEntry entry = new HighScoreEntry();
			entry.Name = playerName; 
			entry.Score = ScoreController.Instance.Score;
			// The difficulty enum name is lowercased, so a value Hard becomes "hard".
			entry.Mode = GameController.Instance.Difficulty.ToString().ToLower();
			entry.Level = StageController.Instance.StageMax;
			
			HighScoreController.Instance.AddScore(entry);
		}
	}
	
	public void SetSendPlayerName(bool pchecked)
	{
		if(keyboard == null)
		{
			// The legal screen opens only when the box is switched on while the stored value
			// differs. bool.ToString gives "True", which is lowered to match the stored "true".
			if(PlayerPrefs.GetString(PlayerPrefsKeys.SendPlayerName, "true") != pchecked.ToString().ToLower() && pchecked)
			{
				UIController.ShowUI(UIType.Legal);
			}
			
			PlayerPrefs.SetString(PlayerPrefsKeys.SendPlayerName, pchecked.ToString().ToLower());
		}
	}
	
    public void RestartGame()
    {
		if(keyboard == null)
		{
			// In exhibition mode a restart never submits.
			if(AutoSubmitHighScore() && !GameController.Instance.ForExhibition)
			{
				SubmitScore();
			}
			
        	uiController.RestartGame();
		}
    }
	
	public void ExitGame()
	{
		if(keyboard == null)
		{
			if(AutoSubmitHighScore())
			{
				SubmitScore();
			}
			
			uiController.ExitGame();
		}
	}
	
	public void ShareScore()
	{
		string post = ExhibitionServer.Instance.GetText(
			"facebook_post_score", 
			LanguageManager.lcl("facebook_post_score"));
		
		post = post.Replace(
			"[value]", 
			UIController.Instance.InsertApostrophe(ScoreController.Instance.Score.ToString(), 3));
		
		// The post is cut to 420 characters before sharing.
		if(post.Length > 420)
		{
			post = post.Substring(0, 420);
		}
			
		SocialController.Instance.NativeShare(post);
	}
	
	#endregion
}
