// Stand-in for Unity's UnityEngine.WWW and WWWForm: real HTTP requests through System.Net.Http.HttpClient, run on the thread pool and observed from the main thread (a WWW is a CustomYieldInstruction a coroutine can wait on).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Starts the request when made. While it runs, progress follows the bytes received (when the length is
	/// known); when it ends, isDone turns true with text/bytes, or with error set as Unity does
	/// ("404 Not Found" for an HTTP failure status, the exception's message when no answer came).
	/// </summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		// Unity's WWW has no time limit of its own.
		private static readonly HttpClient s_Client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

		private readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		private readonly string m_Url;
		private readonly int m_BundleVersion = -1;
		private volatile bool m_Done;
		private volatile float m_Progress;
		private byte[] m_Bytes = new byte[0];
		private string m_Error;
		private string m_Text;
		private AssetBundle m_AssetBundle;

		/// <summary>A GET request.</summary>
		public WWW(string url) : this(url, null, -1) { }

		/// <summary>A POST of the form's fields.</summary>
		public WWW(string url, WWWForm form) : this(url, form, -1) { }

		private WWW(string url, WWWForm form, int bundleVersion)
		{
			m_Url = url;
			m_BundleVersion = bundleVersion;
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(form != null ? HttpMethod.Post : HttpMethod.Get, url);
				if (form != null)
				{
					ByteArrayContent content = new ByteArrayContent(form.data);
					foreach (KeyValuePair<string, string> header in form.headers)
						content.Headers.TryAddWithoutValidation(header.Key, header.Value);
					request.Content = content;
				}
			}
			catch (Exception e)
			{
				Finish(new byte[0], e.Message);
				return;
			}
			Task.Run(() => Run(request));
		}

		/// <summary>Downloads an asset bundle and records it (by file name and version) in Caching.</summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url, null, version);
		}

		/// <summary>The CRC is a check of the downloaded bundle's content; nothing here checks it, so this is the two-argument call.</summary>
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
		{
			return LoadFromCacheOrDownload(url, version);
		}

		public string url { get { return m_Url; } }

		public bool isDone { get { return m_Done; } }

		/// <summary>0..1 of the download; 1 once done.</summary>
		public float progress { get { return m_Done ? 1f : m_Progress; } }

		/// <summary>Null while running and on success.</summary>
		public string error { get { return m_Done ? m_Error : null; } }

		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }

		/// <summary>The body as UTF-8 text ("" until done).</summary>
		public string text
		{
			get
			{
				if (!m_Done)
					return string.Empty;
				if (m_Text == null)
					m_Text = Encoding.UTF8.GetString(m_Bytes);
				return m_Text;
			}
		}

		/// <summary>The downloaded bundle; null while running or after an error.</summary>
		public AssetBundle assetBundle
		{
			get
			{
				if (!m_Done || m_Error != null)
					return null;
				if (m_AssetBundle == null)
					m_AssetBundle = new AssetBundle(FileNameOf(m_Url), m_Bytes);
				return m_AssetBundle;
			}
		}

		public override bool keepWaiting { get { return !m_Done; } }

		/// <summary>Abandons a request still running.</summary>
		public void Dispose()
		{
			if (!m_Done)
				m_Cancel.Cancel();
		}

		private async Task Run(HttpRequestMessage request)
		{
			byte[] body = new byte[0];
			string error = null;
			try
			{
				using (HttpResponseMessage response = await s_Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token).ConfigureAwait(false))
				{
					long? length = response.Content.Headers.ContentLength;
					using (Stream stream = await response.Content.ReadAsStreamAsync(m_Cancel.Token).ConfigureAwait(false))
					using (MemoryStream buffer = new MemoryStream())
					{
						byte[] chunk = new byte[16384];
						int read;
						while ((read = await stream.ReadAsync(chunk, 0, chunk.Length, m_Cancel.Token).ConfigureAwait(false)) > 0)
						{
							buffer.Write(chunk, 0, read);
							if (length.HasValue && length.Value > 0)
								m_Progress = Math.Min(0.99f, (float)buffer.Length / length.Value);
						}
						body = buffer.ToArray();
					}
					if (!response.IsSuccessStatusCode)
						error = string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase);
				}
			}
			catch (OperationCanceledException)
			{
				error = "Request aborted";
			}
			catch (Exception e)
			{
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			finally
			{
				request.Dispose();
			}
			if (error == null && m_BundleVersion >= 0)
				Caching.MarkCached(m_Url, m_BundleVersion);
			Finish(body, error);
		}

		private void Finish(byte[] body, string error)
		{
			m_Bytes = body;
			m_Error = error;
			// Written last (volatile): the main thread sees the results once it sees isDone.
			m_Done = true;
		}

		private static string FileNameOf(string url)
		{
			string path = url ?? string.Empty;
			int query = path.IndexOf('?');
			if (query >= 0)
				path = path.Substring(0, query);
			int slash = path.LastIndexOf('/');
			return slash >= 0 ? path.Substring(slash + 1) : path;
		}
	}

	/// <summary>Form fields sent URL-encoded (application/x-www-form-urlencoded), as Unity does for text fields.</summary>
	public partial class WWWForm
	{
		private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>The encoded body.</summary>
		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> field in m_Fields)
				{
					if (sb.Length > 0)
						sb.Append('&');
					sb.Append(Uri.EscapeDataString(field.Key)).Append('=').Append(Uri.EscapeDataString(field.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> result = new Dictionary<string, string>();
				result["Content-Type"] = "application/x-www-form-urlencoded";
				return result;
			}
		}
	}
}
