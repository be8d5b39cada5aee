// Test helpers: the server stand-in and the example host run as child processes, driven by the
// example's commands; a temporary folder per test for prefs files and server data.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// A test with its own temporary folder, deleted afterwards.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dir = Directory.CreateTempSubdirectory("game-test-").FullName;

	protected string File(string pname) { return Path.Combine(dir, pname); }

	/// <summary>
	/// Writes a prefs file as the game writes it: pairs of key and typed value ("s:text", "i:1").
	/// </summary>
	protected string Prefs(params string[] ppairs)
	{
		string path = File(Guid.NewGuid() + ".prefs");
		Dictionary<string, string> values = new Dictionary<string, string>();
		for (int i = 0; i < ppairs.Length; i += 2) values[ppairs[i]] = ppairs[i + 1];
		System.IO.File.WriteAllText(path, JsonSerializer.Serialize(values));
		return path;
	}

	public void Dispose() { Directory.Delete(dir, true); }
}

/// <summary>
/// The server stand-in on a free port of 127.0.0.1, with a copy of the shipped data files.
/// </summary>
public sealed class Server : IDisposable
{
	public readonly int port;
	public readonly string data;
	readonly Process process;

	public Server(string pdir, string pbannerText = null, string pstored = null)
	{
		data = Directory.CreateDirectory(Path.Combine(pdir, "data-" + Guid.NewGuid())).FullName;
		foreach (string name in new[] { "banner.json", "texts.json" })
			File.Copy(Path.Combine(AppContext.BaseDirectory, "data", name), Path.Combine(data, name));
		if (pbannerText != null)
			File.WriteAllText(Path.Combine(data, "banner.json"), JsonSerializer.Serialize(new[] { new { text = pbannerText, url = "http://example.org/news" } }));
		if (pstored != null) File.WriteAllText(Path.Combine(data, "scores.json"), pstored);
		port = FreePort();
		process = Game.Dotnet("ExhibitionServer.dll", "--port", port.ToString(), "--data", data);
		process.Start();
		process.BeginErrorReadLine();
		Assert.Contains("listening", process.StandardOutput.ReadLine());
	}

	public static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>
	/// The server's store of scores and award posts.
	/// </summary>
	public string Stored { get { string path = Path.Combine(data, "scores.json"); return File.Exists(path) ? File.ReadAllText(path) : string.Empty; } }

	public void Dispose() { process.Kill(); process.WaitForExit(); }
}

/// <summary>
/// One run of the example host: commands to its standard input, `screen` answers read back, the log kept.
/// </summary>
public sealed class Game : IDisposable
{
	readonly Process process;
	readonly StringBuilder log = new StringBuilder();
	int screensAnswered, screensLogged;
	bool logEnded;
	readonly List<string> output = new List<string>();
	readonly string prefs;
	double amplitude = 0.05, phase;

	/// <summary>
	/// Starts the example; the game reaches the server on that port through http_proxy (0: a port
	/// where nothing listens).
	/// </summary>
	public Game(string pprefs, int pport, params string[] poptions)
	{
		prefs = pprefs;
		process = Dotnet("Example.dll", new[] { "--prefs", pprefs }.Concat(poptions).ToArray());
		process.StartInfo.RedirectStandardInput = true;
		process.StartInfo.Environment["http_proxy"] = "http://127.0.0.1:" + (pport == 0 ? Server.FreePort() : pport);
		process.ErrorDataReceived += (sender, e) =>
		{
			lock (log)
			{
				if (e.Data == null) logEnded = true;
				else if (e.Data == "--") screensLogged++;
				else log.AppendLine(e.Data);
				Monitor.PulseAll(log);
			}
		};
		process.Start();
		process.BeginErrorReadLine();
	}

	public static Process Dotnet(string pdll, params string[] pargs)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, StandardOutputEncoding = Encoding.UTF8 };
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, pdll));
		foreach (string arg in pargs) info.ArgumentList.Add(arg);
		foreach (string name in new[] { "HTTP_PROXY", "no_proxy", "NO_PROXY" }) info.Environment.Remove(name);
		return new Process { StartInfo = info };
	}

	public Game Do(params string[] pcommands)
	{
		foreach (string command in pcommands) process.StandardInput.WriteLine(command);
		process.StandardInput.Flush();
		return this;
	}

	/// <summary>
	/// The `screen` answer, from its state line to the line before "--"; lines printed before it
	/// (opened URLs, shares, missing objects) go to Output.
	/// </summary>
	public string Screen()
	{
		Do("screen");
		List<string> lines = new List<string>();
		for (string line = process.StandardOutput.ReadLine(); line != "--"; line = process.StandardOutput.ReadLine())
		{
			if (line == null) Assert.Fail("the example ended: " + Log);
			(line.StartsWith("state: ") || lines.Count > 0 ? lines : output).Add(line);
		}
		screensAnswered++;
		return string.Join("\n", lines);
	}

	public string Output { get { return string.Join("\n", output); } }

	/// <summary>
	/// The log up to the last `screen` answer read (it comes on its own pipe, where the example ends
	/// each answer with "--" too).
	/// </summary>
	public string Log
	{
		get
		{
			lock (log)
			{
				while (screensLogged < screensAnswered && !logEnded) Monitor.Wait(log);
				return log.ToString();
			}
		}
	}

	public Dictionary<string, string> PrefsNow() { return JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(prefs)); }

	/// <summary>
	/// Whether an active object has that name (a tap on an object without click handlers does nothing).
	/// </summary>
	public bool Has(string pname)
	{
		int count = output.Count;
		Do("tap " + pname);
		Screen();
		return !output.Skip(count).Contains("no active object " + pname);
	}

	/// <summary>
	/// Ends the run with `quit` and returns all its standard output.
	/// </summary>
	public string Quit()
	{
		Do("quit");
		process.StandardInput.Close();
		output.AddRange(process.StandardOutput.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries));
		process.WaitForExit();
		return Output;
	}

	public void Dispose()
	{
		if (!process.HasExited) process.Kill();
		process.WaitForExit();
	}

	#region Playing

	/// <summary>
	/// From the start to the level's coin board (InitCoin).
	/// </summary>
	public Game StartRound() { return Do("wait 8", "tap StartGame", "wait 9"); }

	/// <summary>
	/// Touches the coin, drags it to the bowl's band and swings it round the bowl's centre (screen
	/// radius 399 px) in phases of (revolutions per second, seconds), then releases it.
	/// </summary>
	public Game ThrowIn(string pcoin = "Coin(Clone)", params (double rev, double seconds)[] pphases)
	{
		return Grab(pcoin).Swing(pphases);
	}

	public Game Grab(string pcoin = "Coin(Clone)") { return Do("touch @" + pcoin, "wait 0.1", "move 1423 768", "wait 0.1"); }

	public Game Swing(params (double rev, double seconds)[] pphases)
	{
		double angle = 0;
		foreach ((double rev, double seconds) in pphases.Length > 0 ? pphases : new[] { (0.8, 0.6) })
		{
			for (int i = 0; i < Math.Round(seconds * 60); i++)
			{
				angle += 2 * Math.PI * rev / 60;
				Do(Invariant("move {0:0.0} {1:0.0}", 1024 + 399 * Math.Cos(angle), 768 + 399 * Math.Sin(angle)), "wait 0.0167");
			}
		}
		return Do("release", "wait 0.1");
	}

	/// <summary>
	/// A throw that swings fast through the opening ring and slows down before the release.
	/// </summary>
	public Game PerfectThrowIn() { return ThrowIn("Coin(Clone)", (2.2, 0.4), (0.8, 0.2)); }

	/// <summary>
	/// Takes a coin and releases it off the bowl: the coin is lost.
	/// </summary>
	public Game Lose(string pcoin = "Coin(Clone)") { return Do("touch @" + pcoin, "wait 0.1", "move 100 100", "wait 0.1", "release", "wait 3"); }

	/// <summary>
	/// Taps the rolling coin out of the bowl.
	/// </summary>
	public Game TapOut(string pcoin = "Coin(Clone)") { return Do("touch @" + pcoin, "wait 0.1", "release", "wait 3"); }

	/// <summary>
	/// A round in mode AR: a coin thrown in and kept spinning for that long once running, then tapped
	/// out, and two coins lost; returns the screen after game over.
	/// </summary>
	public string Round(double prunning)
	{
		ThrowIn();
		Steer(10, Running);
		Steer(prunning);
		return TapOut().Lose().Lose().Do("wait 3").Screen();
	}

	public static bool Running(string pscreen) { return pscreen.Contains("state: Running"); }

	/// <summary>
	/// Tilts in circles (1.5 Hz, one step per 0.1 s) with an amplitude steering the coin to the
	/// ring's band at ptarget (0: inner edge, 1: outer edge), until the time is up, the coin is gone
	/// or pstop holds. The ring counts the point the coin rolls on, which lies outside the shown coin
	/// radius (by about 0.22 in AR, 0.15 in ZH). Returns the screen before each step and the last one.
	/// </summary>
	public List<string> Steer(double pseconds, Func<string, bool> pstop = null, double ptarget = 0.5)
	{
		List<string> screens = new List<string> { Screen() };
		for (int i = 0; i < pseconds * 10 && !Over(screens[^1]) && !(pstop?.Invoke(screens[^1]) ?? false); i++)
		{
			Match ring = Regex.Match(screens[^1], @"radius: ([\d.]+)  ring: ([\d.]+)-([\d.]+)");
			if (ring.Success)
			{
				double[] v = Enumerable.Range(1, 3).Select(g => double.Parse(ring.Groups[g].Value, CultureInfo.InvariantCulture)).ToArray();
				double offset = screens[^1].Contains("mode: AR") ? 0.22 : 0.15;
				amplitude = Math.Clamp(0.05 + (v[1] + ptarget * (v[2] - v[1]) - offset - v[0]) * 0.8, 0, 0.4);
			}
			phase += 2 * Math.PI * 1.5 * 0.1;
			Do(Invariant("tilt {0:0.000} {1:0.000} -1", amplitude * Math.Cos(phase), amplitude * Math.Sin(phase)), "wait 0.1");
			screens.Add(Screen());
		}
		Do("tilt 0 0 -1");
		return screens;
	}

	static bool Over(string pscreen) { return pscreen.Contains("state: InitCoin") || pscreen.Contains("state: GameOver"); }

	/// <summary>
	/// A number of a screen's state or coin line, e.g. Value(screen, "score").
	/// </summary>
	public static double Value(string pscreen, string pname)
	{
		return double.Parse(Regex.Match(pscreen, pname + @": x?(-?[\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The text of the first active label of that object name (or of the first "bowl" or "level
	/// bowl" line), or null.
	/// </summary>
	public static string Label(string pscreen, string pname)
	{
		Match match = Regex.Match(pscreen, "^" + Regex.Escape(pname) + ": (.*)$", RegexOptions.Multiline);
		return match.Success ? match.Groups[1].Value : null;
	}

	static string Invariant(string pformat, params object[] pargs) { return string.Format(CultureInfo.InvariantCulture, pformat, pargs); }

	#endregion
}
