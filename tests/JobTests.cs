// One test per job of JOBS.md, each run through the example host (and the server stand-in where
// the job talks to the server).
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game;

public class JobTests : GameTest
{
	/// <summary>
	/// Drops the two-character "s:" prefix that the prefs values carry and parses with the
	/// invariant culture, so "s:3725.5" gives 3725.5 whatever the machine's locale.
	/// </summary>
	static double Seconds(string pvalue) { return double.Parse(pvalue.Substring(2), System.Globalization.CultureInfo.InvariantCulture); }

	/// <summary>
	/// First throws if no line starts with "ui: ", so a screen without a ui line fails the test
	/// here.
	/// </summary>
	static string Ui(string pscreen) { return pscreen.Split('\n').First(l => l.StartsWith("ui: ")); }

	[Fact]
	public void Job01_LaunchShowsIntroThenMenuWithNewsBellsAmbienceAndDiscussion()
	{
		using Server server = new Server(dir, "Heute Schwingfest auf dem Platz");
		using Game game = new Game(Prefs(), server.port);
		// The timeline: at 5 s the intro shows, at 8 s the start menu, at 12 s the news, at 13 s
		// there is still no discussion, and by 16 s the discussion has played, logged exactly
		// once.
		string intro = game.Do("wait 5").Screen();
		Assert.Equal("ui: Background, Intro", Ui(intro));
		Assert.Equal("Für ein optimales Spielerlebnis!", Label(intro, "CaptionHeadphones"));
		string menu = game.Do("wait 3").Screen();
		Assert.Equal("ui: Background, Start", Ui(menu));
		Assert.Equal("Start", Label(menu, "StartGame"));
		Assert.Equal("Heute Schwingfest auf dem Platz", Label(game.Do("wait 4").Screen(), "NewsLabel"));
		game.Do("wait 1").Screen();
		Assert.DoesNotContain("Diskussion", game.Log);
		game.Do("wait 3").Screen();
		string log = game.Log;
		Assert.Contains("play Apz_Diskussion", log);
		Assert.Contains("AudioSource: play Schellenklang", log);
		Assert.Contains("AudioSource: play ambient_ar", log);
		Assert.Single(Regex.Matches(log, "Next discussion"));

		game.Do("tap StartGame", "wait 9", "key Escape", "wait 4").Screen();
		// The log length after returning to the menu marks where the next search starts, so the
		// discussion found must be one played again within 15 s of coming back.
		int back = game.Log.Length;
		game.Do("wait 15").Screen();
		Assert.Contains("play Apz_Diskussion", game.Log.Substring(back));
	}

	[Fact]
	public void Job02_SwitchModeChangesTextsAmbienceAndShownBowl()
	{
		using Game game = new Game(Prefs(), 0);
		// No Server is started and the port is 0; online requests fail in this setup, as the
		// connection error checked in Job10 shows.
		string ar = game.Do("wait 8").Screen();
		string zh = game.Do("tap SwitchDifficulty", "wait 3").Screen();
		Assert.Contains("mode: ZH", zh);
		// In each pair AR comes first, then ZH: the two modes give the same labels different texts
		// and show different default bowls.
		Assert.Equal(("Ranglischte", "Rangliste"), (Label(ar, "Scoreboard"), Label(zh, "Scoreboard")));
		Assert.Equal("Wähle deine Schüssel", Label(zh, "BowlSelection"));
		Assert.Equal(("Talerbecken1", "Salatsieb"), (Label(ar, "bowl"), Label(zh, "bowl")));
		Assert.Contains("AudioSource: play 03_ZueriAmbi_Loop", game.Log);
		string back = game.Do("tap SwitchDifficulty", "wait 3").Screen();
		Assert.Contains("mode: AR", back);
		Assert.Equal(("Wöll dis Talebecki", "Talerbecken1"), (Label(back, "BowlSelection"), Label(back, "bowl")));
	}

	[Fact]
	public void Job03_StartRoundLoadsLevelWithBowlAndCoinsOrMarbles()
	{
		using Game game = new Game(Prefs(), 0);
		string loader = game.Do("wait 8", "tap StartGame", "wait 1").Screen();
		Assert.Equal("ui: Background, Loader", Ui(loader));
		Assert.Equal("Laade Appezöllerland", Label(loader, "LoadingLabel"));
		string level = game.Do("wait 8").Screen();
		// The fields of the status line are separated by two spaces. A round starts with 3 credits
		// and a score of 0, AR rounds use coins and ZH rounds use marbles.
		Assert.StartsWith("state: InitCoin  mode: AR  credits: 3  score: 0", level);
		Assert.Equal(("ui: Game", "Talerbecken1"), (Ui(level), Label(level, "level bowl")));
		Assert.True(game.Has("Coin(Clone)"));
		Assert.False(game.Has("Marble(Clone)"));

		// Exits, switches to ZH and starts again within the same run, so the second round also
		// checks that no coin from the first round is left.
		string zh = game.Do("tap Exit", "wait 4", "tap SwitchDifficulty", "wait 3", "tap StartGame", "wait 1").Screen();
		Assert.Equal("Lade Zürich", Label(zh, "LoadingLabel"));
		string marbles = game.Do("wait 8").Screen();
		Assert.StartsWith("state: InitCoin  mode: ZH  credits: 3", marbles);
		Assert.Equal("Salatsieb", Label(marbles, "level bowl"));
		Assert.True(game.Has("Marble(Clone)"));
		Assert.False(game.Has("Coin(Clone)"));
	}

	[Fact]
	public void Job04_ThrowInRollsInShowsStageAndPerfectThrowScoresBonus()
	{
		using Game game = new Game(Prefs(), 0);
		game.StartRound().Grab();
		Assert.True(game.Has("OpeningRing(Clone)"));
		string rolling = game.Swing().Screen();
		// Credits count the coins left. The throw-in used one of the 3, the perfect throw-in below
		// leaves 1, and losing the last one gives 0 and game over.
		Assert.StartsWith("state: InitStage  mode: AR  credits: 2  score: 0", rolling);
		Assert.Contains("coin: Rollin", rolling);
		Assert.Equal("1", Label(rolling, "StageNumber"));
		Assert.False(game.Has("OpeningRing(Clone)"));
		// Steer returns the screens it produced; [^1] is the last one, which must still show a
		// running coin after 10 steps.
		Assert.True(Running(game.Steer(10, Running)[^1]));

		// The score is read after the coin is tapped out, so the only change before the next check
		// is the perfect throw-in's bonus of exactly 100000.
		double score = Value(game.TapOut().Screen(), "score");
		string perfect = game.PerfectThrowIn().Screen();
		Assert.Contains("state: InitStage  mode: AR  credits: 1", perfect);
		Assert.Equal(score + 100000, Value(perfect, "score"));
		Assert.Equal("s:1", game.PrefsNow()["stats_perfect_throwins"]);

		game.Steer(10, Running);
		string lost = game.TapOut().Lose().Screen();
		Assert.StartsWith("state: GameOver  mode: AR  credits: 0", lost);
		Assert.Equal("s:1", game.PrefsNow()["stats_failed_throwins"]);
	}

	[Fact]
	public void Job05_SteeringKeepsCoinInRingRaisesMultiplierAndAdvancesStage()
	{
		using Game game = new Game(Prefs(), 0);
		game.StartRound().ThrowIn();
		// Allows up to 90 steering steps, stopping once a running coin reaches stage 2. The last
		// screen is checked again because the steps may run out first, and it is passed as the
		// message so a failure shows where the coin ended.
		var screens = game.Steer(90, s => Running(s) && Value(s, "stage") == 2);
		Assert.True(Running(screens[^1]) && Value(screens[^1], "stage") == 2, screens[^1]);
		Assert.DoesNotContain(screens, s => s.Contains("ring: none"));
		Assert.Contains(screens, s => s.Contains("multiplier: x8") && s.Contains("inside: yes"));
		Assert.True(Value(screens[^1], "score") > 200000);
		Assert.Matches(@"AudioSource: play yodel_\d_stage_2", game.Log);
	}

	[Fact]
	public void Job06_CoinsLostByTapLeavingBandAndReputationEndGameOnceAndCount()
	{
		using Game game = new Game(Prefs(), 0);
		game.StartRound().ThrowIn().Steer(10, Running);
		// Three coins are lost in three ways: tapped out here (3 to 2), left alone for 5 s after
		// the next throw-in (2 to 1), and steered with the extra arguments until reputation runs
		// out (1 to 0).
		Assert.StartsWith("state: InitCoin  mode: AR  credits: 2", game.TapOut().Screen());

		Assert.StartsWith("state: InitCoin  mode: AR  credits: 1", game.Do("wait 2").ThrowIn().Do("wait 5").Screen());

		game.Do("wait 2").ThrowIn().Steer(10, Running);
		game.Steer(2);
		var outside = game.Steer(20, null, 1.3);
		// The second-to-last screen is checked, while play is still on, and reputation there must
		// have fallen below 0.1.
		Assert.True(Value(outside[^2], "reputation") < 0.1, outside[^2]);
		string over = game.Do("wait 3").Screen();
		Assert.StartsWith("state: GameOver  mode: AR  credits: 0", over);
		Assert.Equal("ui: Legal", Ui(over));
		var prefs = game.PrefsNow();
		// There were three throw-ins, one of them counted as failed, and one game played; both
		// time totals are read through Seconds.
		Assert.Equal(("s:3", "s:1", "s:1"), (prefs["stats_throwins"], prefs["stats_failed_throwins"], prefs["stats_games_played"]));
		Assert.True(Seconds(prefs["stats_ringtime_total"]) > 1 && Seconds(prefs["stats_playtime_total"]) > 10, prefs["stats_playtime_total"]);
	}

	[Fact]
	public void Job07_GameOverShowsScoreTakesNameSharesAndRestartSavesScore()
	{
		using Server server = new Server(dir);
		using Game game = new Game(Prefs(), server.port);
		game.StartRound();
		string legal = game.Round(2);
		Assert.Equal("ui: Legal", Ui(legal));
		string over = game.Do("tap OK", "wait 3").Screen();
		Assert.Equal("ui: GameOver", Ui(over));
		string score = Label(over, "ScoreLabel");
		// Scores are shown with an apostrophe before each group of three digits, as in 12'345; the
		// apostrophe is stripped when the score is compared with the server's stored copy below.
		Assert.Matches(@"^\d+'\d{3}$", score);
		Assert.Contains("collection [comments_bad]", game.Log);

		string named = game.Do("tap PlayerName", "type Vreni Zuercher-Appenzeller", "wait 0.1", "enter", "wait 0.1").Screen();
		// The typed name has 26 characters, and only its first 20, up to and including "Appen",
		// are kept.
		Assert.Equal("Vreni Zuercher-Appen", Label(named, "PlayerName"));
		game.Do("tap SendPlayerName", "wait 0.1").Screen();
		// The first tap turns sending the name off. The second tap turns it back on and shows the
		// Legal screen again, which OK leaves for GameOver.
		Assert.Equal("s:false", game.PrefsNow()["send_player_name"]);
		Assert.Equal("ui: Legal", Ui(game.Do("tap SendPlayerName", "wait 2").Screen()));
		Assert.Equal("ui: GameOver", Ui(game.Do("tap OK", "wait 3").Screen()));

		game.Do("tap Share", "tap Restart", "wait 3");
		Assert.StartsWith("state: InitCoin  mode: AR  credits: 3  score: 0", game.Screen());
		// The share text carries the score exactly as displayed, and the restart gives a fresh
		// round with 3 credits.
		Assert.Contains("Share: Talerschwingen | Ich habe gerade " + score + " Punkte erreicht! Schaffst du mehr?", game.Output);
		// This game brings no rating prompt; EngineTests shows the prompt after more than ten
		// games played.
		Assert.DoesNotContain("RateUs", game.Output);
		Assert.Contains("\"Name\":\"Vreni Zuercher-Appen\"", game.PrefsNow()["scores"]);
		// The server stores the score as a string without the apostrophe, and this AR round under
		// mode "hard", the key that Job11 labels with Appezöllerland.
		Assert.Contains("\"username\":\"Vreni Zuercher-Appen\",\"mode\":\"hard\",\"score\":\"" + score.Replace("'", ""), server.Stored);
	}

	[Fact]
	public void Job08_AwardUnlocksInRoundIsListedAfterItAndOnAwardsScreen()
	{
		using Game game = new Game(Prefs("stats_throwins", "s:89", "send_player_name", "s:true"), 0);
		// stats_throwins starts at 89, so this one throw-in makes 90, the count named in the
		// throw-in award's description, and the award is set during the round.
		game.StartRound().ThrowIn().Steer(10, Running);
		Assert.Equal("s:True", game.PrefsNow()["award_throwins"]);
		string unlocked = game.TapOut().Lose().Lose().Do("wait 3").Screen();
		Assert.Equal("ui: AwardsUnlocked", Ui(unlocked));
		Assert.Equal("Zunfthut", Label(unlocked, "Title"));
		// There is exactly one Title line, because only the award won in this round is listed.
		Assert.Single(unlocked.Split('\n'), l => l.StartsWith("Title: "));
		Assert.Equal("ui: GameOver", Ui(game.Do("tap Continue", "wait 3").Screen()));

		string awards = game.Do("tap Exit", "wait 5", "tap Awards", "wait 3").Screen();
		Assert.Equal("1 vo 12 Errungeschafte freigschalte", Label(awards, "AwardsUnlockedLabel"));
		var descriptions = awards.Split('\n').Where(l => l.StartsWith("Description: ")).ToList();
		// All 12 awards are described on the awards screen, with the throw-in award last.
		Assert.Equal(12, descriptions.Count);
		Assert.Equal("Description: Du hescht mindischtens 90 Backnasli ode Chügeli inigwoffe!", descriptions[11]);
		Assert.Contains("Description: Du moscht mindischtens 20 Spiel schpiele.", descriptions);
	}

	[Fact]
	public void Job09_ThirdAwardUnlocksBowlThatSelectionOffersForMenuAndRound()
	{
		using Game game = new Game(Prefs("stats_games_played", "s:19", "award_freelook", "s:True", "award_multiplier", "s:True"), 0);
		// Starting from 19 games played, this game is the 20th and unlocks the award for 20 games.
		// With the two preset awards it is the third award, and in EngineTests the third award
		// unlocks Dinosaurier.
		string bowls = game.StartRound().Lose().Lose().Lose().Do("wait 3", "tap Continue", "wait 3").Screen();
		Assert.EndsWith("BowlsUnlocked", Ui(bowls));
		Assert.Equal("Schössle freigschpillt!", Label(bowls, "TitleLabel"));
		Assert.Equal(new[] { "bowl: Dinosaurier" }, bowls.Split('\n').Where(l => l.StartsWith("bowl: ")));
		game.Do("tap Continue", "wait 3", "tap OK", "wait 3", "tap Exit", "wait 5", "tap SwitchDifficulty", "wait 3", "tap BowlSelection", "wait 3");
		// One Next shows an unlocked bowl with no locked label. A second Next shows a locked one,
		// and Select there stays on the selection screen with the locked message.
		Assert.Null(Label(game.Do("tap Next", "wait 1").Screen(), "IsLockedLabel"));
		string locked = game.Do("tap Next", "wait 1", "tap Select", "wait 3").Screen();
		Assert.Equal("ui: Background, BowlSelection", Ui(locked));
		// Labels show a line break as a backslash followed by n, written \\n in these C# strings,
		// so each label stays on one line of a screen that is split on real newlines.
		Assert.Equal("Diese Schüssel ist gesperrt!\\nGewinne Erfolge um sie freizuschalten.", Label(locked, "IsLockedLabel"));
		Assert.Equal("ui: Background, Start", Ui(game.Do("tap Previous", "wait 1", "tap Select", "wait 3").Screen()));
		// Previous goes back to the unlocked bowl. Selecting it is saved per mode under
		// selected_bowl_ZH and used for the next ZH round.
		Assert.Equal("s:Dinosaurier", game.PrefsNow()["selected_bowl_ZH"]);
		Assert.Equal(new[] { "bowl: Dinosaurier" }, game.Screen().Split('\n').Where(l => l.StartsWith("bowl: ")));
		Assert.Equal("Dinosaurier", Label(game.Do("tap StartGame", "wait 9").Screen(), "level bowl"));
	}

	[Fact]
	public void Job10_ScoreboardListsLocalAcrossRunsOnlineWithPlacementAndConnectionError()
	{
		string prefs = Prefs("send_player_name", "s:true");
		string other = "{\"scores\":[{\"username\":\"Ueli\",\"mode\":\"hard\",\"score\":\"999999\",\"level\":\"4\",\"device\":\"x\"}],\"achievements\":[]}";
		using Server server = new Server(dir, null, other);
		using (Game game = new Game(prefs, server.port))
		{
			// The first run plays two rounds and then quits, so the second run, started with the
			// same prefs, can read the scores they left.
			game.StartRound().Round(1);
			game.Do("tap Restart", "wait 3").Round(4);
			game.Do("tap Exit", "wait 5").Quit();
		}
		using (Game game = new Game(prefs, server.port))
		{
			string local = game.Do("wait 8", "tap Scoreboard", "wait 3").Screen();
			string[] scores = Label(local, "ScoreLabel").Split("\\n");
			// There are two local scores: the ranks read "1\n2\n", and splitting the score text on
			// the escaped newline gives 3 parts, the last one empty after the trailing separator.
			Assert.Equal(("1\\n2\\n", 3), (Label(local, "RankLabel"), scores.Length));
			Assert.True(int.Parse(scores[0].Replace("'", "")) > int.Parse(scores[1].Replace("'", "")), local);
			Assert.Equal("Laade Ranglischte...", Label(game.Do("tap Online").Screen(), "InfoLabel"));
			string online = game.Do("wait 1").Screen();
			// The online list puts the server's 999'999 first and then this device's two scores.
			// The better local score, ranked 2, is wrapped in the color tag [e20613]...[-].
			Assert.Equal("999'999\\n[e20613]" + scores[0] + "[-]\\n" + scores[1] + "\\n", Label(online, "ScoreLabel"));
			Assert.Equal(("2", scores[0]), (Label(online, "RankLabelTopscore"), Label(online, "ScoreLabelTopscore")));
			Assert.Null(Label(online, "InfoLabel"));
		}
		using (Game game = new Game(prefs, 0))
		{
			// With port 0 and no server, the online tab ends in the connection error.
			string offline = game.Do("wait 8", "tap Scoreboard", "wait 3", "tap Online", "wait 3").Screen();
			Assert.StartsWith("Verbindungsprobleme!", Label(offline, "InfoLabel"));
		}
	}

	[Fact]
	public void Job11_StatisticsScreenShowsEveryStatisticWithTimesInHoursMinutesSeconds()
	{
		using Game game = new Game(Prefs("stats_playtime_total", "s:3725.5", "stats_highscore_hard", "s:2345678", "stats_throwins", "s:42", "stats_ringtime_best", "s:90061"), 0);
		string statistics = game.Do("wait 8", "tap Awards", "wait 3", "tap Statistics", "wait 1").Screen();
		// Statistics are separated by an escaped blank line; the 12 names and their values line up
		// by index.
		string[] aliases = Label(statistics, "StatisticsAliasLabel").Split("\\n\\n");
		string[] values = Label(statistics, "StatisticsValueLabel").Split("\\n\\n");
		Assert.Equal(12, aliases.Length);
		// 3725.5 s is 3600 + 120 + 5.5 and is shown as 1 h 2 min 5 s, with the half second
		// dropped. 90061 s is 86400 + 3600 + 60 + 1 and is shown as 1 day 1 h 1 min, with no
		// seconds once days are shown. The unset ring total shows zeros.
		Assert.Equal(("Gsamti Spielziit", "1 Std. 2 Min. 5 Sek."), (aliases[0], values[0]));
		Assert.Equal(("Höchschti Punktzahl im Appezöllerland", "2'345'678"), (aliases[4], values[4]));
		Assert.Equal(("Total Iiwöff", "42"), (aliases[6], values[6]));
		Assert.Equal(("Lengschti Ziit em Ring inne", "1 Tag 1 Std. 1 Min."), (aliases[9], values[9]));
		Assert.Equal(("Gsamti Ziit em Ring inne", "0 Std. 0 Min. 0 Sek."), (aliases[10], values[10]));
	}

	[Fact]
	public void Job12_InfoPagesGameInfoAndImpressumLinks()
	{
		using Game game = new Game(Prefs(), 0);
		// There are five help pages: after page 5 there is no Next button, and Previous goes back
		// to 4.
		Assert.Equal("1. Nimm einen Taler", Label(game.Do("wait 8", "tap Info", "wait 3").Screen(), "HelpTitle"));
		for (int page = 2; page <= 5; page++)
			Assert.StartsWith(page + ". ", Label(game.Do("tap Next", "wait 0.5").Screen(), "HelpTitle"));
		Assert.False(game.Has("Next"));
		Assert.Equal("4. Bleibe im weissen Kreis", Label(game.Do("tap Previous", "wait 0.5").Screen(), "HelpTitle"));
		Assert.Equal("Talerschwingen", Label(game.Do("tap Talerschwingen", "wait 0.5").Screen(), "CaptionTalerschwingen"));
		game.Do("tap Impressum", "wait 0.5", "tap OpenURLIxvovex", "tap OpenURLDradelix", "tap MailtoIxvovex", "tap OpenFacebook", "tap OpenTwitter", "tap ShowYoutubeHelp");
		Assert.Equal("Impressum", Label(game.Screen(), "CaptionImpressum"));
		// The output must end with the six opened links in the order they were tapped, the last
		// one carrying type=Tablet.
		Assert.EndsWith("OpenURL: http://www.brand.example\nOpenURL: http://www.studio.example\nOpenURL: mailto:info@brand.example\n"
			+ "OpenURL: http://www.facebook.com/examplebrand\nOpenURL: https://twitter.com/examplebrand\n"
			+ "OpenURL: http://static.studio.example/talerschwingen_movie?type=Tablet", game.Output);
		string zh = game.Do("tap Back", "wait 3", "tap SwitchDifficulty", "wait 3", "tap Info", "wait 3").Screen();
		// In ZH mode the first help page speaks of a marble instead of a coin.
		Assert.Equal("1. Nimm eine Murmel", Label(zh, "HelpTitle"));
	}

	[Fact]
	public void Job13_SocialOpensWebPagesAndSharesBuiltInText()
	{
		using Game game = new Game(Prefs("send_player_name", "s:true"), 0);
		game.Do("wait 8", "tap Facebook", "tap Twitter", "tap StartGame", "wait 9").Lose().Lose().Lose();
		game.Do("wait 3", "tap Share").Screen();
		// The check is Equal, not Contains: the two pages opened from the menu and the one share
		// are the only output. With all three coins lost, the shared score is 0.
		Assert.Equal("OpenURL: https://www.facebook.com/ixvovexkaese\nOpenURL: https://twitter.com/ixvovexkase\n"
			+ "Share: Talerschwingen | Helewie! Ich habe soeben 0 Punkte im neuen Ixvovex Talerschwingen App von Ixvovex Käse erreicht. Schaffst du mehr?", game.Output);
	}

	[Fact]
	public void Job14_ExhibitionPostsAwardsClearsNameAndIgnoresRestart()
	{
		using Server server = new Server(dir);
		using Game game = new Game(Prefs("stats_games_played", "s:19", "send_player_name", "s:true"), server.port, "--exhibition");
		// Starting at 19 games played, this round unlocks an award, which is why Continue is
		// tapped next.
		game.StartRound().Round(1);
		// Restart is tapped twice after the name is entered, and in exhibition mode both taps are
		// ignored.
		game.Do("tap Continue", "wait 3", "tap PlayerName", "type Vreni", "wait 0.1", "enter", "wait 0.1", "tap Restart", "wait 3", "tap Restart", "wait 3");
		string over = game.Screen();
		Assert.StartsWith("state: GameOver", over);
		Assert.Equal("ui: GameOver", Ui(over));
		// The entered name is cleared from the prefs, leaving only the s: prefix.
		Assert.Equal("s:", game.PrefsNow()["player_name"]);
		game.Do("tap Exit", "wait 5").Screen();
		// Despite the two Restart taps, the score is saved once locally and sent once to the
		// server, and the achievements are posted under the user "TEST USER".
		Assert.Single(Regex.Matches(game.PrefsNow()["scores"], "\"Name\":\"Vreni\""));
		Assert.Single(Regex.Matches(server.Stored, "\"username\":\"Vreni\""));
		Assert.Contains("\"achievements\":[{\"username\":\"TEST USER\"}]", server.Stored);
	}

	[Fact]
	public void Job15_BackKeyOnEachScreenDoesWhatItsScriptSays()
	{
		using Game game = new Game(Prefs(), 0, "--screen", "1280x720");
		game.Do("wait 8");
		foreach (string screen in new[] { "Scoreboard", "Awards", "BowlSelection", "Info" })
		{
			Assert.EndsWith(screen, Ui(game.Do("tap " + screen, "wait 3").Screen()));
			Assert.EndsWith("Start", Ui(game.Do("key Escape", "wait 3").Screen()));
		}
		Assert.EndsWith("Game", Ui(game.Do("tap StartGame", "wait 9").Screen()));
		Assert.EndsWith("Start", Ui(game.Do("key Escape", "wait 4").Screen()));

		game.Do("tap StartGame", "wait 9").Lose().Lose().Lose().Do("wait 3");
		Assert.EndsWith("Legal", Ui(game.Screen()));
		// Escape goes back one step each time: Legal to GameOver, GameOver to a new round with 3
		// credits, the round to Start, and Start to quitting, whose output ends in
		// Application.Quit.
		Assert.EndsWith("GameOver", Ui(game.Do("key Escape", "wait 3").Screen()));
		Assert.StartsWith("state: InitCoin  mode: AR  credits: 3", game.Do("key Escape", "wait 3").Screen());
		Assert.EndsWith("Start", Ui(game.Do("key Escape", "wait 4").Screen()));
		Assert.EndsWith("Application.Quit", game.Do("key Escape", "wait 1").Quit());
	}

	[Fact]
	public void Job16_SecondRunKeepsAwardsBowlsSelectionStatisticsScoresAndName()
	{
		// With two awards preset and 89 throw-ins, the first throw-in of this run makes the
		// throw-in award the third one, which also unlocks a bowl; this is why Continue is tapped
		// twice.
		string prefs = Prefs("award_freelook", "s:True", "award_multiplier", "s:True", "stats_throwins", "s:89", "send_player_name", "s:true");
		using (Game game = new Game(prefs, 0))
		{
			game.StartRound().Round(1);
			game.Do("tap Continue", "wait 3", "tap Continue", "wait 3", "tap PlayerName", "type Vreni", "wait 0.1", "enter", "wait 0.1", "tap Exit", "wait 5");
			// In ZH, one Next from the start bowl selects Dinosaurier, as in Job09.
			game.Do("tap SwitchDifficulty", "wait 3", "tap BowlSelection", "wait 3", "tap Next", "wait 1", "tap Select", "wait 3").Quit();
		}
		using (Game game = new Game(prefs, 0))
		{
			string awards = game.Do("wait 8", "tap Awards", "wait 3").Screen();
			Assert.Equal("3 vo 12 Errungeschafte freigschalte", Label(awards, "AwardsUnlockedLabel"));
			// Index 6 is Total Iiwöff: the preset 89 plus this run's throw-ins gives 92.
			Assert.Equal("92", Label(game.Do("tap Statistics", "wait 1").Screen(), "StatisticsValueLabel").Split("\\n\\n")[6]);
			// The name entered in the first run is already filled in on the second run's game over
			// screen.
			Assert.Equal("Vreni", Label(game.Do("tap Back", "wait 3", "tap StartGame", "wait 9").Round(1), "PlayerName"));
			string local = game.Do("tap Exit", "wait 5", "tap Scoreboard", "wait 3").Screen();
			// The scores from both runs carry the kept name.
			Assert.Equal("Vreni\\nVreni\\n", Label(local, "NameLabel"));
			Assert.Equal("Dinosaurier", Label(game.Do("tap Back", "wait 3", "tap SwitchDifficulty", "wait 3").Screen(), "bowl"));
			Assert.Equal("Dinosaurier", Label(game.Do("tap StartGame", "wait 9").Screen(), "level bowl"));
		}
	}
}
