// Stand-in for the Best HTTP plug-in's requests (namespace BestHTTP: HTTPRequest, HTTPResponse, HTTPMethods, HTTPRequestStates, HTTPManager): a small working replacement that sends the real request through the runtime's HttpClient and finishes it on the Unity main thread from a per-frame pump.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using UnityEngine;

namespace BestHTTP
{
	public enum HTTPMethods
	{
		Get,
		Post,
	}

	public enum HTTPRequestStates
	{
		/// <summary>Not sent yet.</summary>
		Initial,
		/// <summary>Sent; no answer yet.</summary>
		Processing,
		/// <summary>An answer came back, whatever its status code.</summary>
		Finished,
		/// <summary>No answer: the connection or the transfer failed (see Exception).</summary>
		Error,
		/// <summary>The connection could not be made in time.</summary>
		ConnectionTimedOut,
		/// <summary>The whole request took too long.</summary>
		TimedOut,
	}

	/// <summary>
	/// One HTTP request. After Send() it runs on the thread pool; its State, Response and Exception
	/// change only on the main thread, in the frame after the answer arrived. It is an IEnumerator
	/// that runs until the request has ended, so a coroutine can yield on it.
	/// </summary>
	public class HTTPRequest : IEnumerator
	{
		private readonly Uri m_Uri;
		private readonly HTTPMethods m_Method;
		private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		private readonly List<Encoding> m_FieldEncodings = new List<Encoding>();
		private WWWForm m_Form;

		private Task<HTTPManager.Outcome> m_Task;

		public HTTPRequest(Uri uri) : this(uri, HTTPMethods.Get)
		{
		}

		public HTTPRequest(Uri uri, HTTPMethods methodType)
		{
			m_Uri = uri;
			m_Method = methodType;
			State = HTTPRequestStates.Initial;
		}

		public Uri Uri
		{
			get { return m_Uri; }
		}

		public HTTPRequestStates State { get; private set; }

		/// <summary>The answer, once State is Finished; otherwise null.</summary>
		public HTTPResponse Response { get; private set; }

		/// <summary>Why the request failed, when State is Error or a time-out.</summary>
		public Exception Exception { get; private set; }

		/// <summary>Adds a form field; the fields are sent url-encoded, the value in the given encoding.</summary>
		public void AddField(string fieldName, string value, Encoding e)
		{
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
			m_FieldEncodings.Add(e ?? Encoding.UTF8);
		}

		/// <summary>Sends the body of a Unity WWWForm (its data and Content-Type) instead of the added fields.</summary>
		public void SetFields(WWWForm wwwForm)
		{
			m_Form = wwwForm;
		}

		public HTTPRequest Send()
		{
			if (State != HTTPRequestStates.Initial)
			{
				return this;
			}
			HttpRequestMessage message = BuildMessage();
			State = HTTPRequestStates.Processing;
			m_Task = HTTPManager.SendAsync(message, m_Method == HTTPMethods.Get ? m_Uri : null);
			HTTPManager.Track(this);
			return this;
		}

		private HttpRequestMessage BuildMessage()
		{
			HttpRequestMessage message = new HttpRequestMessage(m_Method == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, m_Uri);
			if (m_Form != null)
			{
				ByteArrayContent content = new ByteArrayContent(m_Form.data ?? new byte[0]);
				string contentType;
				if (m_Form.headers != null && m_Form.headers.TryGetValue("Content-Type", out contentType))
				{
					content.Headers.TryAddWithoutValidation("Content-Type", contentType);
				}
				message.Content = content;
			}
			else if (m_Fields.Count > 0)
			{
				StringBuilder body = new StringBuilder();
				for (int i = 0; i < m_Fields.Count; i++)
				{
					if (i > 0)
					{
						body.Append('&');
					}
					body.Append(HttpUtility.UrlEncode(m_Fields[i].Key, m_FieldEncodings[i]));
					body.Append('=');
					body.Append(HttpUtility.UrlEncode(m_Fields[i].Value ?? string.Empty, m_FieldEncodings[i]));
				}
				ByteArrayContent content = new ByteArrayContent(Encoding.ASCII.GetBytes(body.ToString()));
				content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
				message.Content = content;
			}
			return message;
		}

		/// <summary>Called by the pump on the main thread; true once the request has ended.</summary>
		internal bool TryFinish()
		{
			if (m_Task == null || !m_Task.IsCompleted)
			{
				return false;
			}
			HTTPManager.Outcome outcome = m_Task.Result;
			m_Task = null;
			if (outcome.Response != null)
			{
				Response = outcome.Response;
				State = HTTPRequestStates.Finished;
			}
			else
			{
				Exception = outcome.Exception;
				State = outcome.FailedState;
			}
			return true;
		}

		#region IEnumerator

		object IEnumerator.Current
		{
			get { return null; }
		}

		/// <summary>Keeps a coroutine waiting while the request is sent and not yet ended.</summary>
		bool IEnumerator.MoveNext()
		{
			return State == HTTPRequestStates.Processing;
		}

		void IEnumerator.Reset()
		{
		}

		#endregion
	}

	/// <summary>The answer to a request.</summary>
	public class HTTPResponse
	{
		private readonly int m_StatusCode;
		private readonly string m_Message;
		private readonly byte[] m_Data;
		private string m_DataAsText;

		internal HTTPResponse(int statusCode, string message, byte[] data)
		{
			m_StatusCode = statusCode;
			m_Message = message;
			m_Data = data ?? new byte[0];
		}

		/// <summary>True for a 2xx status, or 304 (not modified).</summary>
		public bool IsSuccess
		{
			get { return (m_StatusCode >= 200 && m_StatusCode < 300) || m_StatusCode == 304; }
		}

		/// <summary>The status line's reason phrase, such as "Not Found".</summary>
		public string Message
		{
			get { return m_Message; }
		}

		/// <summary>The body bytes.</summary>
		public byte[] Data
		{
			get { return m_Data; }
		}

		/// <summary>The body read as UTF-8 text.</summary>
		public string DataAsText
		{
			get
			{
				if (m_DataAsText == null)
				{
					m_DataAsText = Encoding.UTF8.GetString(m_Data);
				}
				return m_DataAsText;
			}
		}
	}

	/// <summary>
	/// Sends the requests through one shared HttpClient and finishes them from a hidden
	/// MonoBehaviour's Update, so every state change the scripts see happens on the main thread.
	/// </summary>
	public static class HTTPManager
	{
		/// <summary>Time allowed for making the connection.</summary>
		private static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(20);

		/// <summary>Time allowed for the whole request.</summary>
		private static readonly TimeSpan RequestTimeout = TimeSpan.FromSeconds(60);

		private static HttpClient s_Client;
		private static readonly List<HTTPRequest> s_Active = new List<HTTPRequest>();
		private static HTTPUpdateDelegator s_Pump;

		/// <summary>Kept as set; TLS is the runtime's own either way.</summary>
		public static bool UseAlternateSSLDefaultValue { get; set; }

		internal class Outcome
		{
			public HTTPResponse Response;
			public Exception Exception;
			public HTTPRequestStates FailedState;
		}

		private static HttpClient Client
		{
			get
			{
				if (s_Client == null)
				{
					SocketsHttpHandler handler = new SocketsHttpHandler();
					handler.ConnectTimeout = ConnectTimeout;
					handler.AutomaticDecompression = System.Net.DecompressionMethods.All;
					s_Client = new HttpClient(handler);
					s_Client.Timeout = Timeout.InfiniteTimeSpan;
				}
				return s_Client;
			}
		}

		/// <summary>
		/// Runs the request on the thread pool. A successful GET (cacheUri not null) is also stored
		/// in the HTTP cache.
		/// </summary>
		internal static Task<Outcome> SendAsync(HttpRequestMessage message, Uri cacheUri)
		{
			HttpClient client = Client;
			string cacheFolder = cacheUri != null ? Caching.HTTPCacheService.CacheFolder : null;
			return Task.Run(async () =>
			{
				Outcome outcome = new Outcome();
				using (CancellationTokenSource timeout = new CancellationTokenSource(RequestTimeout))
				{
					try
					{
						using (HttpResponseMessage answer = await client.SendAsync(message, timeout.Token).ConfigureAwait(false))
						{
							byte[] body = await answer.Content.ReadAsByteArrayAsync(timeout.Token).ConfigureAwait(false);
							outcome.Response = new HTTPResponse((int)answer.StatusCode, answer.ReasonPhrase ?? string.Empty, body);
							if (cacheFolder != null && answer.IsSuccessStatusCode)
							{
								Caching.HTTPCacheService.Store(cacheFolder, cacheUri, body);
							}
						}
					}
					catch (Exception exception)
					{
						outcome.Exception = exception;
						if (timeout.IsCancellationRequested)
						{
							outcome.FailedState = HTTPRequestStates.TimedOut;
						}
						else if (IsConnectTimeout(exception))
						{
							outcome.FailedState = HTTPRequestStates.ConnectionTimedOut;
						}
						else
						{
							outcome.FailedState = HTTPRequestStates.Error;
						}
					}
					finally
					{
						message.Dispose();
					}
				}
				return outcome;
			});
		}

		private static bool IsConnectTimeout(Exception exception)
		{
			for (Exception e = exception; e != null; e = e.InnerException)
			{
				if (e is TimeoutException)
				{
					return true;
				}
			}
			return false;
		}

		internal static void Track(HTTPRequest request)
		{
			s_Active.Add(request);
			if (s_Pump == null)
			{
				GameObject go = new GameObject("HTTP Update Delegator");
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_Pump = go.AddComponent<HTTPUpdateDelegator>();
			}
		}

		/// <summary>Finishes, on the main thread, every request whose answer has arrived.</summary>
		internal static void OnUpdate()
		{
			for (int i = 0; i < s_Active.Count; i++)
			{
				if (s_Active[i].TryFinish())
				{
					s_Active.RemoveAt(i);
					i--;
				}
			}
		}

		internal static void OnPumpDestroyed(HTTPUpdateDelegator pump)
		{
			if (s_Pump == pump)
			{
				s_Pump = null;
			}
		}
	}

	/// <summary>The hidden per-frame pump of HTTPManager.</summary>
	public class HTTPUpdateDelegator : MonoBehaviour
	{
		private void Update()
		{
			HTTPManager.OnUpdate();
		}

		private void OnDestroy()
		{
			HTTPManager.OnPumpDestroyed(this);
		}
	}
}
