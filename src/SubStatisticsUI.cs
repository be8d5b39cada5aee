/*
 * Statistics sub-screen that, on Start, lists every stats entry as its alias in one label and its
 * value in another, each followed by a blank line. High-score values get grouping apostrophes.
 * Time values, stored as seconds, become text with hours and minutes, plus either days or seconds.
 */
using Holoville.HOTween;
using UnityEngine;
using System;

public class SubStatisticsUI : BaseUI
{
	#region Members

	public UILabel aliasLabel;
	public UILabel valueLabel;
	
	#endregion
	#region Init

    public override void Awake()
    {
        base.Awake();
        
        type = UIType.StatisticsSub;
    }
    
    public override void Start()
    {
        base.Start();
		
		aliasLabel.text = string.Empty;
		valueLabel.text = string.Empty;
		
		foreach(StatsEntry statsEntry in Statistics.Instance.Stats)
		{
			string alias = statsEntry.alias;
			string value = statsEntry.val;
			
			if(statsEntry.type == StatsType.HighscoreEasy || statsEntry.type == StatsType.HighscoreHard)
			{
				value = uiController.InsertApostrophe(value, 3);
			}
			
			if(statsEntry.isTime)
			{
				// For example, 93784 seconds gives "1 Tag 2 Std. 3 Min.". Seconds are added only
				// under one day, so 3725 gives "1 Std. 2 Min. 5 Sek.".
				TimeSpan ts = System.TimeSpan.FromSeconds(double.Parse(value));
				value = String.Format("{0} Std. {1} Min.", ts.Hours, ts.Minutes);
				
				if(ts.Days > 0)
				{
					string daysString = String.Format("{0}", ts.Days);
					if(ts.Days > 1)
					{
						daysString = daysString + " Tage";
					}
					else
					{
						daysString = daysString + " Tag";
					}
					
					value = daysString + " " + value;
				}
				else
				{
					value = value + String.Format(" {0} Sek.", ts.Seconds);
				}
			}
			
			aliasLabel.text = aliasLabel.text + alias + "\n\n";
			valueLabel.text = valueLabel.text + value + "\n\n";
        }

    }
	#endregion
}
