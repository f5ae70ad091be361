// stand-in for the engine's web request: a real HTTP GET, always sent to the host set in WWW.host
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		public static string host = Environment.GetEnvironmentVariable("RUNNER_WWW_HOST") ?? "127.0.0.1:8080";
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		volatile bool done;
		Dictionary<string, string> headers;

		public WWW(string url)
		{
			Uri u = new Uri(url);
			Uri to = new Uri(u.Scheme + "://" + host + u.PathAndQuery);
			Task.Run(() => Fetch(to));
		}

		async Task Fetch(Uri url)
		{
			try
			{
				using (HttpResponseMessage r = await client.GetAsync(url))
				{
					var hs = new Dictionary<string, string>();
					hs["STATUS"] = "HTTP/" + r.Version + " " + (int)r.StatusCode + " " + r.ReasonPhrase;
					foreach (var kv in r.Headers) hs[kv.Key.ToUpperInvariant()] = string.Join(", ", kv.Value);
					foreach (var kv in r.Content.Headers) hs[kv.Key.ToUpperInvariant()] = string.Join(", ", kv.Value);
					headers = hs;
				}
			}
			catch (Exception e)
			{
				// A failure here is only logged, leaving isDone true and the headers empty;
				// Unity's WWW would report it through its error property, which this stub lacks.
				Debug.LogWarning("WWW " + url + ": " + e.Message);
			}
			done = true;
		}

		public bool isDone { get { return done; } }
		public Dictionary<string, string> responseHeaders { get { return done && headers != null ? headers : new Dictionary<string, string>(); } }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
	}
}
