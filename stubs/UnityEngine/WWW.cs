// Stand-in for UnityEngine.WWW: a real request on a worker (HTTP through the machine's proxy
// setting, file:// from disk). The frame loop waits for requests in flight, so an answer is in by
// the next frame and runs are repeatable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly Task task;
		byte[] data = new byte[0];
		string errorText;

		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			task = Task.Run(() => Fetch());
			World.pendingRequests.Add(this);
		}

		void Fetch()
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					string path = Uri.UnescapeDataString(url.Substring("file://".Length));
					if (!File.Exists(path)) { errorText = "Couldn't open file " + path; return; }
					data = File.ReadAllBytes(path);
					return;
				}
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.Timeout = 20000;
				HttpWebResponse response;
				try { response = (HttpWebResponse)request.GetResponse(); }
				catch (WebException e)
				{
					response = e.Response as HttpWebResponse;
					if (response == null) { errorText = e.Message; return; }
				}
				using (response)
				using (MemoryStream ms = new MemoryStream())
				{
					response.GetResponseStream().CopyTo(ms);
					data = ms.ToArray();
					int code = (int)response.StatusCode;
					if (code >= 400) errorText = code + " " + response.StatusDescription;
				}
			}
			catch (Exception e) { errorText = e.Message; }
		}

		internal static void WaitForPending(List<WWW> pending)
		{
			foreach (WWW w in pending.ToArray()) w.task.Wait(TimeSpan.FromSeconds(30));
			pending.RemoveAll(w => w.task.IsCompleted);
		}

		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public override bool keepWaiting { get { return !isDone; } }

		public string error { get { return isDone ? errorText : null; } }
		public byte[] bytes { get { return isDone ? data : new byte[0]; } }

		public string text
		{
			get
			{
				if (!isDone) return "";
				string s = Encoding.UTF8.GetString(data);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		/// <summary>Art is not decoded: a blank texture named after the URL.</summary>
		public Texture2D texture { get { return new Texture2D(1, 1) { name = url }; } }
		public Texture2D textureNonReadable { get { return texture; } }

		/// <summary>
		/// The argument is ignored and nothing is decoded, unlike Unity, which decodes the
		/// downloaded audio.
		/// </summary>
		public AudioClip GetAudioClip(bool threeD) { return new AudioClip { name = url, length = Resources.PlaceholderClipLength }; }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }

		/// <summary>
		/// Empty in this stub. Unity's Dispose aborts a download in progress.
		/// </summary>
		public void Dispose() { }
	}
}
