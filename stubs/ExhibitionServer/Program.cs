// Stand-in for the game's server: what SC_ExhibitionServer.cs asks of its `server` URL (online
// scoreboard, placement, score upload, award posts, news banner, share texts), served on 127.0.0.1
// to direct requests and to requests sent to it as an HTTP proxy (so `http_proxy` points the game here).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Web;

public static class Program
{
	const string Error = "{'status':'error'}";
	const string Anonymous = "Anonym";
	static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	static string dataDir;
	static Dictionary<string, List<Dictionary<string, string>>> store;

	public static int Main(string[] pargs)
	{
		int port = 8765;
		dataDir = Path.Combine(AppContext.BaseDirectory, "data");
		for (int i = 0; i + 1 < pargs.Length; i += 2)
		{
			if (pargs[i] == "--port") port = int.Parse(pargs[i + 1]);
			else if (pargs[i] == "--data") dataDir = Path.GetFullPath(pargs[i + 1]);
		}
		Directory.CreateDirectory(dataDir);
		string storeFile = Path.Combine(dataDir, "scores.json");
		store = File.Exists(storeFile) ? JsonSerializer.Deserialize<Dictionary<string, List<Dictionary<string, string>>>>(File.ReadAllText(storeFile)) : new Dictionary<string, List<Dictionary<string, string>>>();
		store.TryAdd("scores", new List<Dictionary<string, string>>());
		store.TryAdd("achievements", new List<Dictionary<string, string>>());

		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("ExhibitionServer listening on 127.0.0.1:" + port);
		while (true)
		{
			using TcpClient client = listener.AcceptTcpClient();
			try
			{
				Handle(client.GetStream());
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("Request failed: " + e.Message);
			}
		}
	}

	#region HTTP

	/// <summary>
	/// One HTTP/1.1 request per connection; the target is origin-form or absolute-form (proxy).
	/// </summary>
	static void Handle(NetworkStream pstream)
	{
		BufferedStream input = new BufferedStream(pstream);
		string[] requestLine = ReadLine(input).Split(' ');
		if (requestLine.Length < 3) return;
		int length = 0;
		for (string line = ReadLine(input); line != string.Empty; line = ReadLine(input))
		{
			if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
		}
		byte[] body = new byte[length];
		input.ReadExactly(body);

		string target = requestLine[1].StartsWith("/") ? requestLine[1] : new Uri(requestLine[1]).PathAndQuery;
		int q = target.IndexOf('?');
		string route = (q < 0 ? target : target.Substring(0, q)).TrimEnd('/');
		route = route.Substring(route.LastIndexOf('/') + 1);
		(int status, string text) = Answer(requestLine[0] + " " + route,
			HttpUtility.ParseQueryString(q < 0 ? string.Empty : target.Substring(q + 1)),
			HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body)));

		byte[] content = Encoding.UTF8.GetBytes(text);
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " " + (HttpStatusCode)status
			+ "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
		pstream.Write(head);
		pstream.Write(content);
		Console.Error.WriteLine(requestLine[0] + " " + requestLine[1] + " " + status);
	}

	static string ReadLine(Stream pinput)
	{
		StringBuilder line = new StringBuilder();
		for (int b = pinput.ReadByte(); b >= 0 && b != '\n'; b = pinput.ReadByte())
		{
			if (b != '\r') line.Append((char)b);
		}
		return line.ToString();
	}

	#endregion

	#region Routes

	static (int, string) Answer(string proute, NameValueCollection pquery, NameValueCollection pform)
	{
		switch (proute)
		{
			case "GET highscore":
				int limit = int.TryParse(pquery["limit"], out int n) ? n : 100;
				return (200, Json(Ranked().Take(limit).Select(e => new { score = int.Parse(e["score"]), name = e["username"], level = int.Parse(e["level"]), mode = e["mode"] })));
			case "GET top_score":
				List<Dictionary<string, string>> ranked = Ranked();
				string device = pquery["device"];
				int index = ranked.FindIndex(e => device != null && e.GetValueOrDefault("device") == device);
				if (index < 0) return (200, Error);
				Dictionary<string, string> best = ranked[index];
				return (200, Json(new { rank = index + 1, username = best["username"], score = int.Parse(best["score"]), level = int.Parse(best["level"]), mode = best["mode"] }));
			case "POST update_score":
				Dictionary<string, string> entry = Fields(pform);
				entry["username"] = pform["sendPlayerName"] == "true" ? pform["username"] ?? string.Empty : Anonymous;
				entry["mode"] = pform["mode"] ?? string.Empty;
				return Store("scores", entry);
			case "POST create_achievement":
				return Store("achievements", Fields(pform));
			case "GET banner":
				return ReadDataFile("banner.json");
			case "GET texts":
				return ReadDataFile("texts.json");
		}
		return (404, Error);
	}

	/// <summary>
	/// Every stored score, best first (equal scores keep the order they came in).
	/// </summary>
	static List<Dictionary<string, string>> Ranked()
	{
		return store["scores"].OrderByDescending(e => int.Parse(e["score"])).ToList();
	}

	static Dictionary<string, string> Fields(NameValueCollection pform)
	{
		return pform.AllKeys.Where(k => k != null).ToDictionary(k => k, k => pform[k]);
	}

	static (int, string) Store(string plist, Dictionary<string, string> pentry)
	{
		store[plist].Add(pentry);
		File.WriteAllText(Path.Combine(dataDir, "scores.json"), Json(store));
		return (200, "{\"status\":\"ok\"}");
	}

	static (int, string) ReadDataFile(string pname)
	{
		string path = Path.Combine(dataDir, pname);
		return File.Exists(path) ? (200, File.ReadAllText(path)) : (404, Error);
	}

	static string Json(object pvalue)
	{
		return JsonSerializer.Serialize(pvalue, jsonOptions);
	}

	#endregion
}
