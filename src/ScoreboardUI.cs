/*
 * Scoreboard that switches between local and online high-score lists and writes them into five
 * column labels, one line per entry. LoadHighscores resets the table and its clip range. It then
 * asks HighScoreController to refresh, or redraws at once if that list was loaded before. Refresh
 * progress arrives through EventManager_EventUpdateHighscores: true shows a loading message and
 * clears the columns, and false redraws and marks the current list as loaded. The online view also
 * fills a top-score row and highlights the player's rank in the list.
 */
using Holoville.HOTween;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScoreboardUI : BaseUI
{
	#region Members

	/// <summary>
	/// The list currently shown; LoadHighscores does nothing beyond resetting the position when
	/// asked for the same type.
	/// </summary>
	HighscoreType	highscoreType;
	
	public UIDraggablePanel table;
	
	Vector3	tablePositionStart;
	Vector4 tablePanelClipRangeDefault;
	
	public UILabel 	infoLabel;
	
	public UILabel 	rankLabel;
	public UILabel 	scoreLabel;
	public UILabel 	nameLabel;
	public UILabel 	difficultyLabel;
	public UILabel 	stageLabel;
	
	public UILabel 	rankLabelTopscore;
	public UILabel 	scoreLabelTopscore;
	public UILabel 	nameLabelTopscore;
	public UILabel 	difficultyLabelTopscore;
	public UILabel 	stageLabelTopscore;
	
	public GameObject topScoreObj;
	
	List<HighScoreEntry> 	highscores = new List<HighScoreEntry>();
	TopScoreEntry			topscore = new TopScoreEntry();
	
	bool updatingHighscore = false;
	bool localHighscoreLoaded = false;
	bool onlineHighscoreLoaded = false;
	
	/// <summary>
	/// Set by subclasses. For the online view, y is added to the clip y and w is subtracted from
	/// the clip height.
	/// </summary>
	public Vector4 clipRangeOffset = Vector4.zero;
	
	#endregion
	#region Init & Update

	public override void Awake()
	{
		base.Awake();
		type = UIType.Scoreboard;
	}
	
	public override void Start ()
	{
		base.Start ();
		
		// The default position and clip range are captured before the first load so later switches
		// can restore them.
		tablePositionStart = table.transform.localPosition;
		tablePanelClipRangeDefault = table.panel.clipRange;
		
		LoadHighscores(HighscoreType.Local);
	}
	
	void ClearFields()
	{
		rankLabel.text = string.Empty;
		scoreLabel.text = string.Empty;
		nameLabel.text = string.Empty;
		difficultyLabel.text = string.Empty;
		stageLabel.text = string.Empty;
	
		rankLabelTopscore.text = string.Empty;
		scoreLabelTopscore.text = string.Empty;
		nameLabelTopscore.text = string.Empty;
		difficultyLabelTopscore.text = string.Empty;
		stageLabelTopscore.text = string.Empty;
	}
	
	public override void Update()
	{
		base.Update();
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			UIController.ShowUI(UIType.Start);
		}
	}
	
	#endregion
	#region Load Highscores
	
	public void LoadLocalHighscores()
	{
		LoadHighscores(HighscoreType.Local);
	}
	
	public void LoadOnlineHighscores()
	{
		LoadHighscores(HighscoreType.Online);
	}
	
	void LoadHighscores(HighscoreType ptype)
	{
		// The scroll position resets on every call, even when the type is unchanged.
		table.transform.localPosition = tablePositionStart;
		
		if(highscoreType != ptype)
		{
			highscoreType = ptype;
			
			if(ptype == HighscoreType.Local)
			{
				table.panel.clipRange = tablePanelClipRangeDefault;
				topScoreObj.SetActive(false);
				
				// The first visit triggers a refresh, and the completion event then draws the
				// list.
				if(localHighscoreLoaded == false)
				{
					HighScoreController.Instance.UpdateLocalScores();
				}
				else
				{
					AssembleContent();
				}
			}
			else if(ptype == HighscoreType.Online)
			{
				// For example, a default clip range (0, 0, 400, 600) with offset (0, 57, 0, 114)
				// becomes (0, 57, 400, 486).
				table.panel.clipRange = new Vector4(tablePanelClipRangeDefault.x, tablePanelClipRangeDefault.y + clipRangeOffset.y, tablePanelClipRangeDefault.z, tablePanelClipRangeDefault.w - clipRangeOffset.w);
				topScoreObj.SetActive(true);
			
				if(onlineHighscoreLoaded == false)
				{
					HighScoreController.Instance.UpdateOnlineScores();
				}
				else
				{
					AssembleContent();
				}
			}
			else
			{
				// Any other type is drawn straight from what the controller holds.
				AssembleContent();
			}
		}
	}
	#endregion
	#region Callbacks

	protected override void EventManager_EventUpdateHighscores(bool pvalue)
	{
		base.EventManager_EventUpdateHighscores (pvalue);
		if(pvalue)
		{
			updatingHighscore = true;
			infoLabel.gameObject.SetActive(true);
			infoLabel.text = LanguageManager.lcl("www_loading");
			ClearFields();
		}
		else
		{
			updatingHighscore = false;
			infoLabel.gameObject.SetActive(false);
			AssembleContent();
			
			// The loaded flag goes to whichever list is selected when the refresh finishes.
			if(highscoreType == HighscoreType.Local)
			{
				localHighscoreLoaded = true;
			}
			
			if(highscoreType == HighscoreType.Online)
			{
				onlineHighscoreLoaded = true;
			}
		}
	}
	
    #endregion
	#region Member Methods

	void AssembleContent()
	{
		ClearFields();
		
		highscores = HighScoreController.Instance.GetHighscores(highscoreType);
		
		Debug.Log("hishcores downloaded : "+highscores.Count);
		
		// An empty list leaves the columns blank; only the online view shows an error message.
		if(highscores.Count == 0)
		{
			if(highscoreType == HighscoreType.Online)
			{
				infoLabel.gameObject.SetActive(true);
				infoLabel.text = LanguageManager.lcl("www_error");
			}
			return;
		}
		
		// Ranks start at 1, so 0 highlights nothing in the local view or when there is no top
		// score.
		int rankHighlight = 0;
		if(highscoreType == HighscoreType.Online)
		{
			topscore = HighScoreController.Instance.Topscore;
			
			if(topscore != null)
			{
				rankLabelTopscore.text = topscore.Rank.ToString();
				scoreLabelTopscore.text = uiController.InsertApostrophe(topscore.Score.ToString(), 3);
				nameLabelTopscore.text = topscore.Name;
				difficultyLabelTopscore.text = LanguageManager.lcl(topscore.Mode.ToString());
				stageLabelTopscore.text = topscore.Level.ToString();
			
				rankHighlight = topscore.Rank;
			}
			else
			{
				rankLabelTopscore.text = LanguageManager.lcl("topscore_no_score");
			}
		}
		
		for(int i=0; i<highscores.Count; i++)
		{
			HighScoreEntry highscore = highscores[i];
			// The rank is the list position plus one, not a value taken from the entry.
			string rankString = (i+1).ToString();
			string scoreString = uiController.InsertApostrophe(highscore.Score.ToString(), 3);
			string nameString = highscore.Name;
			string diffString = LanguageManager.lcl(highscore.Mode.ToString());
			string stageString = highscore.Level.ToString();
			
			// When the player's rank falls within the list, that row is highlighted in every
			// column.
			if(rankHighlight == i+1)
			{
				rankString = UIController.Highlight(rankString);
				scoreString = UIController.Highlight(scoreString);
				nameString = UIController.Highlight(nameString);
				diffString = UIController.Highlight(diffString);
				stageString = UIController.Highlight(stageString);
			}
			
			// The columns stay aligned because each entry adds exactly one line to every label.
			rankLabel.text = rankLabel.text + rankString + "\n";
			scoreLabel.text = scoreLabel.text + scoreString + "\n";
			nameLabel.text = nameLabel.text + nameString + "\n";
			difficultyLabel.text = difficultyLabel.text + diffString + "\n";
			stageLabel.text = stageLabel.text + stageString + "\n";
		}
	}
	
	#endregion
}
