/// <summary>
/// Mutable score record: Name and Mode start empty, Score and Level at zero, and the saved JSON
/// keys match these property names.
/// </summary>
public class HighScoreEntry
{
	string name = string.Empty;
	string mode = string.Empty;
	int score;
	int level;
	
	public HighScoreEntry()
	{
	}
	
	public string Name
	{
		get { return name; }
		set { name = value; }
	}
	
	public string Mode
	{
		get { return mode; }
		set { mode = value; }
	}

	public int Score
	{
		get { return score; }
		set { score = value; }
	}
	
	public int Level
	{
		get { return level; }
		set { level = value; }
	}
}
