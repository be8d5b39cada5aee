// Rules a round cannot reach quickly, run in this process through the game's own classes in the
// start scene the example builds. The engine is static: these tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// By default xUnit runs different test collections in parallel. DisableParallelization keeps this
/// collection from running while any other collection runs, and the tests inside it already run one
/// after another.
/// </summary>
[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

[Collection("engine")]
public class EngineTests : GameTest
{
	static void StartScene(string pprefs)
	{
		Host.Reset();
		Host.SetScreenSize(2048, 1536);
		Host.SetPrefsFile(pprefs);
		// Type.GetType with "Program, Example" looks up the type Program in the assembly Example
		// and gives null if it can't be found. BuildStartScene is searched only among non-public
		// static methods, so renaming it or making it public or an instance method breaks this
		// lookup.
		MethodInfo build = Type.GetType("Program, Example").GetMethod("BuildStartScene", BindingFlags.NonPublic | BindingFlags.Static);
		Host.Build(() => build.Invoke(null, new object[] { false }));
		// 1 / 60f is float division, about 0.0167 s, which is one frame at 60 frames per second;
		// without the f it would be integer division and give 0.
		Host.Run(1 / 60f);
	}

	[Fact]
	public void BowlsUnlockAtThreeSixNineAndTwelveAwards()
	{
		StartScene(Prefs());
		BowlController bowls = BowlController.Instance;
		Assert.Equal("Talerbecken1 Salatsieb", string.Join(" ", bowls.Bowls.Where(b => b.Unlocked).Select(b => b.Type)));
		string[] unlocked = new string[12];
		for (int i = 0; i < 12; i++)
		{
			// Cleared before each award so that slot i holds only what the (i + 1)th award
			// unlocked; string.Join over no bowls gives the empty string seen in the expectation.
			bowls.ClearRecentUnlockedBowls();
			AwardController.Instance.Awards[i].Unlock();
			unlocked[i] = string.Join(" ", bowls.RecentUnlockedBowls.Select(b => b.Type));
		}
		// The non-empty slots at indexes 2, 5, 8 and 11 are the 3rd, 6th, 9th and 12th awards.
		Assert.Equal(new[] { "", "", "Dinosaurier", "", "", "Talerbecken2", "", "", "Keramik", "", "", "Talerbecken3" }, unlocked);
		Assert.All(bowls.Bowls, b => Assert.Equal(1, PlayerPrefs.GetInt(b.Type.ToString())));
	}

	[Fact]
	public void OnlineHighScoresParseWholeListsOfAtMostHundred()
	{
		StartScene(Prefs());
		HighScoreController scores = HighScoreController.Instance;
		string online = "[" + string.Join(",", Enumerable.Range(0, 105).Select(i => "{\"score\":" + (2000 - i) + ",\"name\":\"P" + i + "\",\"level\":1,\"mode\":\"easy\"}")) + "]";
		scores.ParseDownloadedScores(online);
		Assert.Equal(100, scores.GetHighscores(HighscoreType.Online).Count);
		Assert.StartsWith("P0 2000 1 easy, P1 1999 1 easy", Entries(HighscoreType.Online));
		// The second entry's score is a string, not a number. The next check still finds P0 first,
		// so the whole list was rejected; had the valid entry been kept, its 5000 would lead.
		scores.ParseDownloadedScores("[{\"score\":5000,\"name\":\"X\",\"level\":1,\"mode\":\"easy\"},{\"score\":\"many\",\"name\":\"Y\",\"level\":1,\"mode\":\"easy\"}]");
		Assert.StartsWith("P0 2000 1 easy", Entries(HighscoreType.Online));

		scores.ParseDownloadedTopScore("{\"rank\":7,\"username\":\"Vreni\",\"score\":1500,\"level\":3,\"mode\":\"hard\"}");
		Assert.Equal((7, "Vreni", 1500), (scores.Topscore.Rank, scores.Topscore.Name, scores.Topscore.Score));
		scores.ParseDownloadedTopScore("{\"rank\":7}");
		Assert.Null(scores.Topscore);
	}

	static string Entries(HighscoreType ptype)
	{
		return string.Join(", ", HighScoreController.Instance.GetHighscores(ptype).Select(e => e.Name + " " + e.Score + " " + e.Level + " " + e.Mode));
	}

	[Fact]
	public void LanguageManagerGivesTheModesVariantAndFallsBackToTheKey()
	{
		Assert.Equal(("Zrogg", "Zurück"), (LanguageManager.lclForLang("back", "ch"), LanguageManager.lclForLang("back", "de")));
		Assert.Equal(("Rang", "Rang"), (LanguageManager.lclForLang("rank", "ch"), LanguageManager.lclForLang("rank", "de")));
		Assert.Equal("no_such_text", LanguageManager.lclForLang("no_such_text", "de"));
		// LanguageManager is static and outlives this test, so the language in force is saved here
		// and set back at the end.
		string language = LanguageManager.Language;
		LanguageManager.Language = "de";
		Assert.Equal("Zurück", LanguageManager.lcl("back"));
		LanguageManager.Language = "ch";
		LanguageManager.SetAsGerman();
		Assert.Equal("Zurück", LanguageManager.lcl("back"));
		LanguageManager.Language = language;
	}

	[Fact]
	public void GameOverPromptsRatingAfterMoreThanTenGamesAboveMediocreScore()
	{
		TextWriter console = Console.Out, errors = Console.Error;
		try
		{
			// Each case has eleven games played, one more than ten. 18 perfect bonuses is judged
			// mediocre and prompts the rating, 17 is bad and doesn't, and 25 is good and does, so
			// the cut between bad and mediocre lies between 17 and 18.
			foreach ((int games, int bonuses, string comment, bool rate) in new[] { (11, 18, "mediocre", true), (11, 17, "bad", false), (11, 25, "good", true) })
			{
				// A new writer for each case keeps one case's output from satisfying the next
				// case's checks.
				StringWriter output = new StringWriter();
				Console.SetOut(output);
				Console.SetError(output);
				StartScene(Prefs("stats_games_played", "s:" + games, "send_player_name", "s:true"));
				for (int i = 0; i < bonuses; i++) ScoreController.Instance.PerfectThrowInBonus();
				UIController.ShowUI(UIType.GameOver);
				Host.Run(1.5f);
				Assert.Contains("collection [comments_" + comment + "]", output.ToString());
				Assert.Equal(rate, output.ToString().Contains("RateUs: Bewerten"));
			}
		}
		finally
		{
			Console.SetOut(console);
			Console.SetError(errors);
		}
	}

	[Fact]
	public void MenuAmbienceFadesToAQuarterInGameAndBackInTheMenu()
	{
		StartScene(Prefs());
		Host.Run(3);
		AudioSource ambient = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Single(a => a.clip.name == "ambient_ar");
		float full = AudioController.Instance.GetVolume(AudioType.Ambient);
		Assert.Equal(full, ambient.volume);
		GameController.Instance.State = GameState.InitScene;
		Host.Run(5);
		// Compared to 3 decimal places, since the fade need not land on the exact quarter; for a
		// full volume of 1 the target is 0.25.
		Assert.Equal(full / 4, ambient.volume, 3);
		GameController.Instance.State = GameState.Undefined;
		Host.Run(5);
		Assert.Equal(full, ambient.volume, 3);
	}

	[Fact]
	public void RingSegmentMorphsToItsNewShapeAndIsToldOnceItIsIn()
	{
		StartScene(Prefs());
		RingSegment segment = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/RingSegment", typeof(RingSegment))) as RingSegment;
		RingSegmentMesh[] shapes = new RingSegmentMesh[2];
		for (int i = 0; i < 2; i++)
		{
			shapes[i] = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/RingSegmentMesh", typeof(RingSegmentMesh))) as RingSegmentMesh;
			shapes[i].Init(1f + i, 0.5f + i, 1f, 0.5f, 0f, 0.125f, 8);
			segment.PushRingSegmentMesh(shapes[i]);
		}
		// The collider's mesh is fetched only once. For the later checks to see the new shape, the
		// segment must change the vertices of this same Mesh object rather than assign another
		// mesh.
		Mesh live = segment.GetComponent<MeshCollider>().sharedMesh;
		Assert.Equal(shapes[0].ml.vertices, live.vertices);
		Host.Run(0.25f);
		Assert.Equal(1.5f, new Vector2(live.vertices[0].x, live.vertices[0].z).magnitude, 2);
		segment.CoinInside = true;
		Host.Run(0.2f);
		// At 0.45 s the flag set by hand still holds. By 0.55 s the morph is done, the vertices
		// equal the second shape and the flag has been cleared.
		Assert.True(segment.CoinInside);
		Host.Run(0.1f);
		Assert.Equal(shapes[1].ml.vertices, live.vertices);
		Assert.False(segment.CoinInside);
	}
}
