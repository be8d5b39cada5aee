/// <summary>
/// Score record with a rank added, filled from the "rank" field by ParseDownloadedTopScore.
/// </summary>
public class TopScoreEntry : HighScoreEntry
{
	int rank;
	
	public TopScoreEntry()
	{
	}
	
	public int Rank
	{
		get { return rank; }
		set { rank = value; }
	}
}
