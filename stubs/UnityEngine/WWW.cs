// Stand-in for the game engine's web requests: a real HTTP request in the background. The setting
// WWW_BASE (for example http://127.0.0.1:8085) sends every request there instead, keeping the path
// and query. The frame loop waits at the end of a frame for requests still in flight, so a reply
// arrives within a frame of game time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
		public void AddField(string name, int value) { AddField(name, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		static readonly List<WWW> inFlight = new List<WWW>();
		/// <summary>Where requests go instead of the code's own host; null keeps the code's address.</summary>
		public static string Base = Environment.GetEnvironmentVariable("WWW_BASE");
		readonly Task task;
		string _text = "", _error;
		public string url;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = Redirect(url);
			lock (inFlight) inFlight.Add(this);
			task = Run(form);
		}

		static string Redirect(string url)
		{
			if (string.IsNullOrEmpty(Base)) return url;
			var u = new Uri(url);
			return Base.TrimEnd('/') + u.PathAndQuery;
		}

		async Task Run(WWWForm form)
		{
			try
			{
				HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				string body = await r.Content.ReadAsStringAsync();
				_text = body;
				if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception ex) { _error = ex.InnerException?.Message ?? ex.Message; }
			finally { lock (inFlight) inFlight.Remove(this); }
		}

		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1 : 0; } }
		public string text { get { return isDone ? _text : ""; } }
		public string error { get { return isDone ? _error : null; } }

		internal static void WaitInFlight()
		{
			Task[] tasks;
			lock (inFlight) tasks = inFlight.Select(w => w.task).ToArray();
			if (tasks.Length > 0) Task.WaitAll(tasks, TimeSpan.FromSeconds(10));
		}
	}
}
