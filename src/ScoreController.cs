/*
 * Adds to the running score every frame while the game is Running. The amount is scaled by game
 * mode, by whether the coin was recently inside the ring, by a level-based multiplier and by
 * StageController's clip length factor. The multiplier climbs one level each time the coin stays
 * inside for that level's countdown and drops to level 0 as soon as the coin is out. Game state
 * events reset score and multiplier, and on GameOver the score is written to Statistics if it
 * beats the stored high score for the mode.
 */
using UnityEngine;

public class ScoreController : MonoBehaviour {
	
	/// <summary>
	/// Points per second in AR mode inside the ring at multiplier 1 and clip factor 1.
	/// </summary>
	private int scoreBonusBase = 1370;
	private int scoreFilterZH = 10;
	private int scoreFilterNotInsideRing = 10;
	/// <summary>
	/// Flat bonus for a perfect throw-in, divided by 10 in ZH mode.
	/// </summary>
	private int perfectThrowInBonusBase = 100000;
	
	//multiplier
	private int multiplier = 1;
	private int multiplierLevel = 0;
	private float multiplierLevelMax = 5.0f; //0-5
	private bool multiplierMaxed = false;
	private float multiplierTimeToNext = 0.0f;
	private float multiplierTimeToNextBase = 0.0f;
	
	//score comments
	private int scoreGoodAR = 2400000;
	private int scoreGoodZH = 220000;
	private int scoreMediocreAR = 1700000;
	private int scoreMediocreZH = 120000;
	
	
	//timer
	private bool coinInside = false;
	private float coinInsideTimer = 0.0f;
	
	private int score = 0;
	/// <summary>
	/// Can be negative when the last frame rounded up.
	/// </summary>
	private float scoreFraction = 0.0f; // the part of a point not yet added, carried to the next frame
	private static ScoreController instance;
	
	public static ScoreController Instance
	{
		get
		{
			if (instance == null) instance = (ScoreController)FindObjectOfType(typeof(ScoreController));
			return instance;
		}
	}
	
	
	/// <summary>
	/// Any mode other than AR uses the ZH threshold; PlayScoreComment compares against the same
	/// values.
	/// </summary>
	public int ScoreGood
	{
		get
		{
			if (GameController.Instance.GameMode == GameMode.AR) return scoreGoodAR;
			else return scoreGoodZH;
		}
	}
	public int ScoreMediocre
	{
		get
		{
			if (GameController.Instance.GameMode == GameMode.AR) return scoreMediocreAR;
			else return scoreMediocreZH;
		}
	}
	
	void Awake () {
		EventManager.EventSetGameState += HandleEventSetGameState;
	}
	
	// Update is called once per frame
	void Update () {
		if (GameController.Instance.State == GameState.Running)
		{
			//Track if at least minimum time inside ring (to counter flight times
			if (RingController.Instance.IsCoinInside())
			{
				coinInside = true;
				coinInsideTimer = 0.2f;
			}
			else
			{
				// coinInside turns false only after 0.2 s with the coin continuously outside, e.g.
				// about 12 frames at 60 fps.
				coinInsideTimer = Mathf.MoveTowards(coinInsideTimer, 0.0f, Time.deltaTime);
				if (coinInsideTimer == 0.0f) coinInside = false;
			}
			
			// The multiplier is updated first, so this frame's score already uses a level gained
			// this frame.
			UpdateMultiplier();
			UpdateScore();
		}
	}
	
    public int Score
    {
        get {return score;}
    }
	
	private void UpdateScore()
	{
		// Example: AR, inside, multiplier 2, factor 1, 0.016 s frame gives 1370*2*0.016 = 43.84,
		// which rounds to 44 and carries -0.16. In ZH mode outside the ring, 1370/10/10 = 13.7 per
		// second gives 0.2192 per frame, which rounds to 0 and accumulates in scoreFraction until
		// it rounds up.
		float scoreAddition = scoreBonusBase;
		if (GameController.Instance.GameMode == GameMode.ZH) scoreAddition /= scoreFilterZH;
		if (coinInside == false) scoreAddition /= scoreFilterNotInsideRing;
		scoreAddition *= multiplier;
		scoreAddition *= StageController.Instance.ClipLengthDifferenceFactor;
		scoreAddition = scoreAddition * Time.deltaTime + scoreFraction;
		int points = Mathf.RoundToInt(scoreAddition);
		scoreFraction = scoreAddition - points;
		score += points;
	}
	
	
	public void PerfectThrowInBonus()
	{
		int scoreAddition = perfectThrowInBonusBase;
		// Integer division: 100000 / 10 = 10000 in ZH mode.
		if (GameController.Instance.GameMode == GameMode.ZH) scoreAddition /= scoreFilterZH;
		score += scoreAddition;
	}
	
	
	#region MULTIPLIER
	
    public int Multiplier
    {
        get {return multiplier;}
    }
	
    public int MultiplierLevel
    {
        get {return multiplierLevel;}
    }
    public float MultiplierLevelMax
    {
        get {return multiplierLevelMax;}
    }
	
    public bool MultiplierMaxed
    {
        get {return multiplierMaxed;}
    }
	public float MultiplierTimeToNextPercent
	{
		get
		{
			if (multiplierMaxed == true) return 0.0f;
			// Fraction of the current countdown already elapsed; e.g. base 4 with 1 remaining
			// gives (0.25 - 1) * -1 = 0.75.
			return (multiplierTimeToNext / multiplierTimeToNextBase - 1.0f) * -1.0f;
		}
	}
	private void ResetMultiplier()
	{
		multiplierLevel = 0;
		SetMultiplier();
	}
	private void IncreaseMultiplier()
	{
		if (multiplierMaxed == false)
		{
			multiplierLevel += 1;
			SetMultiplier();
		}
	}
	/// <summary>
	/// Level table: levels 0 to 2 give x1, x2 and x3 with 2 s each, levels 3 and 4 give x4 and x6
	/// with 4 s each, and level 5 gives x8, is maxed and plays the bells. Reaching x8 takes
	/// 2+2+2+4+4 = 14 s continuously inside. No level above 5 is reached because IncreaseMultiplier
	/// stops once maxed.
	/// </summary>
	private void SetMultiplier()
	{
		multiplierMaxed = false;
		multiplierTimeToNext = 0.0f;
		switch(multiplierLevel)
		{
			case 0:
				multiplier = 1;
				multiplierTimeToNext = 2.0f;
				break;
			case 1:
				multiplier = 2;
				multiplierTimeToNext = 2.0f;
				break;
			case 2:
				multiplier = 3;
				multiplierTimeToNext = 2.0f;
				break;
			case 3:
				multiplier = 4;
				multiplierTimeToNext = 4.0f;
				break;
			case 4:
				multiplier = 6;
				multiplierTimeToNext = 4.0f;
				break;
			case 5:
				multiplier = 8;
				multiplierMaxed = true;
				AudioController.Instance.PlayRandomAudioClip("bells", false, 0.0f, true, true);
				break;
		}
		// Saved so MultiplierTimeToNextPercent can relate the remaining time to the full
		// countdown.
		multiplierTimeToNextBase = multiplierTimeToNext;
	}
	private void UpdateMultiplier()
	{
		// While the coin is outside, the multiplier is reset on every frame, so the 2 s level-0
		// countdown starts fresh when the coin returns.
		if (coinInside == true)
		{
			if (multiplierMaxed == false)
			{
				// MoveTowards stops exactly at 0, so the equality test below fires once the
				// countdown runs out.
				multiplierTimeToNext = Mathf.MoveTowards(multiplierTimeToNext, 0.0f, Time.deltaTime);
				if (multiplierTimeToNext == 0.0f) IncreaseMultiplier();
			}
		}
		else ResetMultiplier();
	}
	
	#endregion
	
	
	private void HandleEventSetGameState(GameState pstate)
	{
		// InitScene clears score and fraction, while InitCoin resets only the multiplier, so the
		// score carries over between coins in one scene.
		if (pstate == GameState.InitScene)
		{
			score = 0;
			scoreFraction = 0.0f;
			ResetMultiplier();
		}
		if (pstate == GameState.InitCoin)
		{
			ResetMultiplier();
		}
		if (pstate == GameState.GameOver)
		{
			StatsType sType;
			if (GameController.Instance.GameMode == GameMode.AR) sType = StatsType.HighscoreHard;
			else sType = StatsType.HighscoreEasy;
			// Strictly greater, so tying the stored high score does not rewrite it.
			if (Statistics.Instance.GetInt(sType) < Score)
			{
				Statistics.Instance.UpdateStats(sType, Score);
				Debug.Log(name + " : New Highscore for " + GameController.Instance.GameMode.ToString() + "!");
			}
		}
	}
	
	public void PlayScoreComment()
	{
		// Thresholds are strict: AR needs over 2,400,000 for good and over 1,700,000 for mediocre;
		// ZH needs over 220,000 and 120,000.
		if ((GameController.Instance.GameMode == GameMode.AR && score > scoreGoodAR) ||
			(GameController.Instance.GameMode == GameMode.ZH && score > scoreGoodZH))
			AudioController.Instance.PlayRandomAudioClip("comments_good");
		else if ((GameController.Instance.GameMode == GameMode.AR && score > scoreMediocreAR) ||
			(GameController.Instance.GameMode == GameMode.ZH && score > scoreMediocreZH))
			AudioController.Instance.PlayRandomAudioClip("comments_mediocre");
		else AudioController.Instance.PlayRandomAudioClip("comments_bad");
	}
}
