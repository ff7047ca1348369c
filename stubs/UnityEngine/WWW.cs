// Stands in for Unity's UnityEngine.WWW and WWWForm: real HTTP GET/POST (and file:// reads), after EngineHost.UrlRewrites.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		internal static readonly List<WWW> inFlight = new List<WWW>();

		readonly Task task;
		volatile bool finished;
		byte[] body;
		string err;

		readonly string url;

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string target = Rewrite(url);
			if (target.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				try { body = File.ReadAllBytes(new Uri(target).LocalPath); }
				catch (Exception e) { err = e.Message; body = new byte[0]; }
				finished = true;
				return;
			}
			inFlight.Add(this);
			task = Task.Run(() => Fetch(target, form));
		}

		static string Rewrite(string url)
		{
			foreach (var r in EngineHost.UrlRewrites)
				if (url.StartsWith(r.Key, StringComparison.Ordinal)) return r.Value + url.Substring(r.Key.Length);
			return url;
		}

		async Task Fetch(string target, WWWForm form)
		{
			try
			{
				HttpResponseMessage res = form == null
					? await client.GetAsync(target)
					: await client.PostAsync(target, new FormUrlEncodedContent(form.fields));
				body = await res.Content.ReadAsByteArrayAsync();
				if (!res.IsSuccessStatusCode) err = (int)res.StatusCode + " " + res.ReasonPhrase;
			}
			catch (Exception e)
			{
				err = (e.InnerException ?? e).Message;
				body = new byte[0];
			}
			finished = true;
		}

		// Called by the frame loop: waits (real time) up to one frame for an answer; drops finished requests.
		internal static void WaitAny(TimeSpan limit)
		{
			Task[] tasks = inFlight.Where(w => w.task != null).Select(w => w.task).ToArray();
			if (tasks.Length > 0) Task.WaitAny(tasks, limit);
			inFlight.RemoveAll(w => w.finished);
		}

		public bool isDone { get { return finished; } }
		/// <summary>
		/// Progress jumps from 0 to 1 on completion in this stub, where Unity's WWW reports
		/// intermediate values during the transfer.
		/// </summary>
		public float progress { get { return finished ? 1f : 0f; } }
		public float uploadProgress { get { return finished ? 1f : 0f; } }
		public string error { get { return finished ? err : null; } }
		public byte[] bytes { get { return finished ? body : new byte[0]; } }
		public string text
		{
			get
			{
				if (!finished) return "";
				string s = Encoding.UTF8.GetString(body);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}
		// The bundle's content is not in the project: a blank bundle named after the url.
		public AssetBundle assetBundle { get { return finished && err == null ? new AssetBundle { name = url } : null; } }

		/// <summary>
		/// The version argument is ignored and nothing is cached, unlike Unity, which keeps
		/// downloaded bundles per version and reuses them.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public void Dispose() { inFlight.Remove(this); }
	}
}
