// Stand-in for the Unity engine's WWW: a real GET (file:// URLs read the file), its host replaced
// by the WWW_HOST setting when set, finished with its results shown from the next frame on, so that
// runs repeat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public class AssetBundle : Object {
		internal byte[] bytes;
	}

	public class WWW : YieldInstruction {
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static List<WWW> pending = new List<WWW>();
		readonly string url;
		readonly Task<byte[]> download;
		bool finished;

		public WWW(string url) {
			this.url = url;
			var uri = new Uri(url);
			var host = Environment.GetEnvironmentVariable("WWW_HOST");
			if (uri.Scheme == "http" && !string.IsNullOrEmpty(host)) uri = new Uri("http://" + host + uri.PathAndQuery);
			download = uri.IsFile ? Task.Run(() => File.ReadAllBytes(uri.LocalPath)) : get(uri);
			pending.Add(this);
		}
		static async Task<byte[]> get(Uri uri) {
			using (var response = await client.GetAsync(uri)) {
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsByteArrayAsync();
			}
		}

		/// <summary>Waits for every download begun in the last frame, and shows its results from now on.</summary>
		internal static void Finish() {
			foreach (var w in pending) {
				((IAsyncResult) w.download).AsyncWaitHandle.WaitOne();
				w.finished = true;
			}
			pending.Clear();
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public bool isDone { get { return finished; } }
		public float progress { get { return isDone ? 1 : 0; } }
		public string error { get { return finished && download.IsFaulted ? download.Exception.InnerException.Message : null; } }
		public byte[] bytes { get { return isDone && error == null ? download.Result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return new Texture2D(0, 0) { name = url }; } }
		public AssetBundle assetBundle {
			get {
				if (error != null) throw new UnityException("The asset bundle can't be loaded: " + error);
				return new AssetBundle { name = url, bytes = bytes };
			}
		}
	}
}
