// Stand-in for the Unity engine (not Unity's code): WWW does a real HTTP GET; the leaderboard
// service behind Social is not rebuilt.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// The URL stays as the code writes it. The WWW_PROXY variable, else the standard http_proxy,
	/// points the request at a proxy, such as the server-time stand-in on 127.0.0.1.
	/// </summary>
	public class WWW
	{
		private readonly Task<HttpResponseMessage> request;
		private string body;
		private string failure;

		public WWW(string url)
		{
			string proxy = Environment.GetEnvironmentVariable("WWW_PROXY");
			HttpClientHandler handler = new HttpClientHandler();
			if (!string.IsNullOrEmpty(proxy))
				handler.Proxy = new WebProxy(proxy);
			HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
			request = client.GetAsync(url);
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { waitUntilDone(); return body; } }
		public string error { get { waitUntilDone(); return failure; } }

		/// <summary>
		/// Waits for the answer, so that a frame ends only when the request is done.
		/// </summary>
		internal bool waitUntilDone()
		{
			if (body != null || failure != null)
				return true;
			try
			{
				HttpResponseMessage response = request.GetAwaiter().GetResult();
				body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode)
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				body = string.Empty;
				failure = e.GetBaseException().Message;
			}
			return true;
		}
	}

	/// <summary>
	/// Keeps each board's best score in memory, logs the report and calls back true.
	/// </summary>
	public static class Social
	{
		public static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (!boards.TryGetValue(board, out best) || score > best)
				boards[board] = score;
			Debug.Log("ReportScore " + board + " " + score);
			callback(true);
		}
	}
}
