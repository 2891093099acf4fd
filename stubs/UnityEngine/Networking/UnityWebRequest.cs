// Stand-in for UnityEngine.Networking.UnityWebRequest: a real HTTP request through one shared HttpClient (honours http_proxy), finished when sent;
// its Date is the phone's clock.
using System;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace UnityEngine.Networking
{
	public class DownloadHandler : IDisposable
	{
		public byte[] data { get; internal set; }
		public string text => data == null ? null : Encoding.UTF8.GetString(data);
		public void Dispose() { }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
	}

	public class UnityWebRequest : IDisposable
	{
		public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST";
		static readonly HttpClient client = new HttpClient(new HttpClientHandler()) { Timeout = Timeout.InfiniteTimeSpan };
		HttpContent content;

		public string url { get; set; }
		public string method { get; set; }
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }
		public bool isNetworkError { get; private set; }
		public float downloadProgress => isDone ? 1f : 0f;

		public UnityWebRequest() { }
		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

		public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET);
		public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, kHttpVerbPOST) { content = formData.Content() };

		/// <summary>
		/// Blocks until the response is read and returns a finished operation, unlike Unity, where
		/// SendWebRequest returns at once and the request runs over later frames.
		/// </summary>
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			try
			{
				using var msg = new HttpRequestMessage(new HttpMethod(method ?? kHttpVerbGET), url) { Content = content };
				msg.Headers.Date = Player.Now; // the phone's clock (the Player's)
				// A timeout of zero or less gives 100 seconds here, whereas in Unity zero means no
				// timeout.
				using var cts = new CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : TimeSpan.FromSeconds(100));
				using var resp = client.Send(msg, cts.Token);
				responseCode = (long)resp.StatusCode;
				var ms = new System.IO.MemoryStream();
				resp.Content.ReadAsStream(cts.Token).CopyTo(ms);
				if (downloadHandler != null) downloadHandler.data = ms.ToArray();
				if (responseCode >= 400) error = $"HTTP/1.1 {responseCode} {resp.ReasonPhrase}";
			}
			catch (OperationCanceledException) { isNetworkError = true; error = "Request timeout"; }
			catch (Exception e) when (e is HttpRequestException || e is System.IO.IOException || e is InvalidOperationException || e is UriFormatException)
			{
				isNetworkError = true; error = e is HttpRequestException ? "Cannot connect to destination host" : e.Message;
			}
			isDone = true;
			var op = new UnityWebRequestAsyncOperation { webRequest = this };
			op.Finish();
			return op;
		}
		public void Dispose() { content?.Dispose(); content = null; }
	}
}
