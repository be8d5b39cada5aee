// Stand-in for the Unity engine: WWW and WWWForm, real HTTP through one shared HttpClient (platform default proxy,
// so http_proxy applies). A coroutine yielding a WWW resumes once the answer or the error is in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string pfieldName, string pvalue) { fields.Add(new KeyValuePair<string, string>(pfieldName, pvalue ?? "")); }
		public void AddField(string pfieldName, int pi) { AddField(pfieldName, pi.ToString(CultureInfo.InvariantCulture)); }
	}

	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<(string text, string error)> request;

		public string url { get; }
		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return isDone ? request.Result.text : ""; } }
		public string error { get { return isDone ? request.Result.error : null; } }

		public WWW(string purl) : this(purl, null) { }

		// GET, or POST of the form url-encoded.
		public WWW(string purl, WWWForm pform)
		{
			url = purl;
			request = Fetch(purl, pform);
		}

		static async Task<(string, string)> Fetch(string purl, WWWForm pform)
		{
			try
			{
				using (HttpResponseMessage r = pform == null ? await client.GetAsync(purl).ConfigureAwait(false)
					: await client.PostAsync(purl, new FormUrlEncodedContent(pform.fields)).ConfigureAwait(false))
				{
					string body = await r.Content.ReadAsStringAsync().ConfigureAwait(false);
					return (body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
				}
			}
			catch (Exception e) { return ("", e.Message); }
		}

		// Waits a while in real time for the answer, so the game's clock never runs ahead of it.
		internal bool Wait()
		{
			request.Wait(TimeSpan.FromSeconds(10));
			return isDone;
		}
	}
}
