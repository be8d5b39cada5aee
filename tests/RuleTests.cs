// The rules the jobs rest on, played through the example host: award conditions, score,
// multiplier and reputation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game;

public class RuleTests : GameTest
{
	static HashSet<string> Awards(Game pgame)
	{
		return pgame.PrefsNow().Keys.Where(k => k.StartsWith("award_") && !k.Contains("_time_")).ToHashSet();
	}

	[Fact]
	public void AwardConditionsUnlockAtTheirThresholds()
	{
		using Game game = new Game(Prefs("award_freelook_time_zh", "f:15", "stats_perfect_throwins", "s:9", "stats_playtime_total", "s:3580"), 0);
		// Free look: 15 s with the camera tilted away at the coin board, in each mode (ZH's time seeded,
		// and kept when a coin taken first locks the camera).
		game.StartRound().Lose().Do("tilt 0 0.8 -1", "wait 14").Screen();
		Assert.Empty(Awards(game));
		game.Do("wait 3").Screen();
		Assert.Equal(new[] { "award_freelook" }, Awards(game));

		game.Do("tilt 0 0 -1", "wait 3").ThrowIn().Steer(10, Running);
		game.TapOut().Screen();
		double playTimeLeft = 3600 - double.Parse(game.PrefsNow()["stats_playtime_total"].Substring(2), CultureInfo.InvariantCulture);
		game.Do("wait 2").PerfectThrowIn();
		List<(string screen, HashSet<string> awards)> samples = new List<(string, HashSet<string>)>();
		game.Steer(80, s =>
		{
			samples.Add((s, Awards(game)));
			return samples[^1].awards.Contains("award_multiplier_hold");
		});
		// The tenth perfect throw-in; an hour of play in all (seeded, the first coin's play time stored,
		// the second coin's counted from its throw-in while running); the multiplier at x8; x8 held for 20 s in AR.
		Assert.Contains("award_perfect_throwins", samples[0].awards);
		int playTime = samples.FindIndex(s => s.awards.Contains("award_playtime_total"));
		Assert.InRange(0.1 * (playTime + 1), playTimeLeft - 0.1, playTimeLeft + 0.3);
		int maxed = samples.FindIndex(s => s.screen.Contains("multiplier: x8"));
		Assert.True(maxed > 0 && samples[maxed].awards.Contains("award_multiplier") && !samples[maxed - 1].awards.Contains("award_multiplier"));
		Assert.True(samples[^1].awards.Contains("award_multiplier_hold"), samples[^1].screen);
		Assert.InRange(samples.SkipLast(1).Reverse().TakeWhile(s => s.screen.Contains("multiplier: x8")).Count(), 200, 202);

		string[] unlocked = { "freelook", "perfect_throwins", "playtime_total", "multiplier", "multiplier_hold" };
		Assert.Equal(unlocked.Select(k => "award_" + k).OrderBy(k => k), Awards(game).OrderBy(k => k));
	}

	/// <summary>
	/// A screen of a running round: stage, multiplier, score, reputation, coin radius, the ring's band.
	/// </summary>
	record Sample(int stage, int multiplier, double score, double reputation, double radius, double lo, bool inside)
	{
		public static Sample Of(string pscreen)
		{
			Match ring = Regex.Match(pscreen, @"ring: ([\d.]+)-");
			if (!Running(pscreen) || !ring.Success) return null;
			return new Sample((int)Value(pscreen, "stage"), (int)Value(pscreen, "multiplier"), Value(pscreen, "score"), Value(pscreen, "reputation"),
				Value(pscreen, "radius"), double.Parse(ring.Groups[1].Value, CultureInfo.InvariantCulture), pscreen.Contains("inside: yes"));
		}
	}

	/// <summary>
	/// The maximal stretches (first, last index) of consecutive indices where pholds is true.
	/// </summary>
	static List<(int first, int last)> Stretches(int pcount, Func<int, bool> pholds)
	{
		List<(int first, int last)> stretches = new List<(int, int)>();
		for (int i = 0; i < pcount; i++)
		{
			if (!pholds(i)) continue;
			if (stretches.Count > 0 && stretches[^1].last == i - 1) stretches[^1] = (stretches[^1].first, i);
			else stretches.Add((i, i));
		}
		return stretches;
	}

	[Fact]
	public void ScoreMultiplierAndReputationFollowTheRing()
	{
		using Game game = new Game(Prefs(), 0);
		game.Do("wait 8", "tap SwitchDifficulty", "wait 3", "tap StartGame", "wait 9").ThrowIn("Marble(Clone)").Steer(10, Running);
		List<string> screens = game.Steer(40, s => s.Contains("x8"));
		screens.AddRange(game.Steer(3).Skip(1));
		screens.AddRange(game.Steer(10, s => Value(s, "reputation") < 0.5, -0.4).Skip(1));
		screens.AddRange(game.Steer(20, s => Value(s, "reputation") == 1).Skip(1));
		screens.AddRange(game.Steer(30, null, -0.4).Skip(1));

		int[] levels = { 1, 2, 3, 4, 6, 8 };
		Sample[] samples = screens.Select(Sample.Of).ToArray();
		for (int i = 1; i < samples.Length; i++)
		{
			Sample a = samples[i - 1], b = samples[i];
			if (a == null || b == null) continue;
			int step = Array.IndexOf(levels, b.multiplier) - Array.IndexOf(levels, a.multiplier);
			Assert.True(step == 0 || step == 1 || b.multiplier == 1, a + " -> " + b);
			if (step == 0 && a.multiplier > 1)
				Assert.InRange(b.score - a.score, 13.7 * a.multiplier - 1, 13.7 * a.multiplier + 1);
		}

		// Well below the ring for 0.3 s (the score keeps the coin inside for 0.2 s): x1, 13.7 points a
		// second (a fraction of a point a frame, carried on), reputation falling 0.4 a second, 0.1 more each stage.
		var outside = Stretches(samples.Length, i => i >= 3 && samples.Skip(i - 3).Take(4).All(s => s != null && s.radius < s.lo - 0.18));
		foreach ((int first, int last) in outside)
		{
			Assert.All(samples[first..(last + 1)], s => Assert.Equal(1, s.multiplier));
			Assert.InRange(samples[last].score - samples[first].score, 1.37 * (last - first) - 1, 1.37 * (last - first) + 1);
			double loss = (0.4 + 0.1 * (samples[first].stage - 1)) / 10 * (last - first);
			Assert.Equal(Math.Min(loss, samples[first].reputation), samples[first].reputation - samples[last].reputation, 0.011);
		}
		Assert.True(outside.Sum(r => r.last - r.first) >= 10);
		// Inside it rises 0.4 a second at most (the gaps between the ring's segments count as outside).
		var inside = Stretches(samples.Length, i => samples[i]?.inside == true);
		Assert.All(inside, r => Assert.True(samples[r.last].reputation - samples[r.first].reputation <= 0.04 * (r.last - r.first) + 0.011));
		Assert.Contains(inside, r => r.last - r.first >= 5 && samples[r.last].reputation < 1 && samples[r.last].reputation - samples[r.first].reputation >= 0.035 * (r.last - r.first));

		// x2 and x3 last 2 s of the coin inside, x4 and x6 4 s, before the next level.
		List<(int level, int count)> runs = new List<(int, int)>();
		foreach (Sample sample in samples.Where(s => s != null))
		{
			if (runs.Count > 0 && runs[^1].level == sample.multiplier) runs[^1] = (sample.multiplier, runs[^1].count + 1);
			else runs.Add((sample.multiplier, 1));
		}
		int[] holds = { 20, 20, 20, 40, 40 };
		int checkedRuns = 0;
		for (int i = 1; i + 1 < runs.Count; i++)
		{
			int level = Array.IndexOf(levels, runs[i].level);
			if (level > 0 && level < 5 && runs[i - 1].level == levels[level - 1] && runs[i + 1].level == levels[level + 1])
			{
				Assert.InRange(runs[i].count, holds[level] - 1, holds[level] + 1);
				checkedRuns++;
			}
		}
		Assert.True(checkedRuns >= 4, string.Join(" ", runs));
	}
}
