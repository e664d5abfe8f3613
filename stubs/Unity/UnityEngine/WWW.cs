// Stand-in for UnityEngine.WWW and WWWForm: a file path or file:// URL is read from disk, an
// http(s) URL goes through HttpClient; the request has finished before the constructor returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine {

	public class WWWForm {
		readonly StringBuilder body = new StringBuilder();

		public void AddField(string fieldName, string value) {
			if (body.Length > 0) {
				body.Append('&');
			}
			body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}

		public void AddField(string fieldName, int i) {
			AddField(fieldName, i.ToString());
		}

		/// <summary>
		/// Only the encoded body: unlike Unity's WWWForm, this one has no headers property carrying
		/// the form's Content-Type.
		/// </summary>
		public byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }
	}

	public class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		byte[] content = new byte[0];
		string failure;
		readonly Dictionary<string, string> headers = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null) {
		}

		/// <summary>With post data the request is a POST, without it a GET, as in Unity.</summary>
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
			if (url.StartsWith("http://") || url.StartsWith("https://")) {
				Send(url, postData, headers);
			} else {
				Read(url.StartsWith("file://") ? url.Substring("file://".Length) : url);
			}
		}

		void Read(string path) {
			try {
				content = File.ReadAllBytes(path);
			} catch (Exception e) {
				failure = "Couldn't open file " + path + ": " + e.Message;
			}
		}

		void Send(string url, byte[] postData, Dictionary<string, string> requestHeaders) {
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null) {
				request.Content = new ByteArrayContent(postData);
			}
			if (requestHeaders != null) {
				foreach (KeyValuePair<string, string> h in requestHeaders) {
					if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) {
						if (request.Content != null) {
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					} else {
						request.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
			}
			try {
				using (HttpResponseMessage response = client.Send(request)) {
					content = response.Content.ReadAsByteArrayAsync().Result;
					int code = (int)response.StatusCode;
					headers["STATUS"] = "HTTP/" + response.Version.ToString(2) + " " + code + " " + response.ReasonPhrase;
					// Only response.Headers are copied, so Content-Type, Content-Length and the
					// other content headers are left out, although Unity's responseHeaders holds
					// them too.
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers) {
						headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					}
					if (code >= 400) {
						failure = code + " " + response.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		public bool isDone { get { return true; } }
		public string error { get { return failure; } }
		public byte[] bytes { get { return content; } }
		public string text { get { return Encoding.UTF8.GetString(content); } }
		public Dictionary<string, string> responseHeaders { get { return headers; } }
	}
}
