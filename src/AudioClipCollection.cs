/*
 * Holds one named set of audio clips as rows of a two-column string table: column 0 is a short
 * alias and column 1 is the clip's file name inside the collection's folder. Callers either look
 * up a file name by alias or ask for a random alias, and random picks avoid repeating the previous
 * row.
 */
using UnityEngine;

public class AudioClipCollection : MonoBehaviour
{
	public string collectionName = "no-name";
	public string folder = "no-folder";
	public AudioType type;

	public string[,] clips;
	public int clipsCount;
	public GameMode gameMode;

	private int lastRandomIndex;

	#region getter setter
	
	/*********************************************
	 *	GETTER & SETTER
	 */
	
	public string Name
	{
		get{return collectionName;}
		set{collectionName = value;}
	}
	
	public string Folder
	{
		get{return folder;}
		set{folder = value;}
	}
	
	public AudioType Type
	{
		get{return type;}
		set{type = value;}
	}
	
	public GameMode GameMode
	{
		get{return gameMode;}
		set{gameMode = value;}
	}

	#endregion


	#region inherited Main functions
	
	/***********************************************
	 *	INHERITED MAIN FUNCTIONS
	 */
	
	void Start ()
	{
		
	}

	#endregion


	#region methods
	
	/*********************************************
	 * 	METHODS
	 */

	public string GetRandomClipAlias()
	{
		return clips[GetRandomIndex(), 0];
	}

	private int GetRandomIndex()
	{
		// clips.Length counts both columns, so halving it gives the row count, and the exclusive
		// int upper bound yields 0 to 2 for three rows. A repeat of the last index is re-rolled
		// unless there is only one row; lastRandomIndex starts at 0, so the first pick also skips
		// row 0.
		int index = Random.Range(0, clips.Length/2);
		
		if(index == lastRandomIndex && clips.Length/2 > 1)
		{
			return GetRandomIndex();
		}
		
		lastRandomIndex = index;
		
		return index;
	}

	public string GetClipName(string pclipAlias)
	{
		for(int i = 0; i < clips.Length/2; i++)
		{
			if(pclipAlias == GetClipAliasAt(i))
			{
				return GetClipNameAt(i);
			}
		}
		// An unknown alias gives an empty name; with duplicate aliases the first row wins.
		return string.Empty;
	}

	private string GetClipAliasAt(int pindex)
	{
		return clips[pindex, 0];
	}

	private string GetClipNameAt(int pindex)
	{
		return clips[pindex, 1];
	}




	#endregion
}
