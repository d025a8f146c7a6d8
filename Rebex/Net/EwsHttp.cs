using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Rebex.Net
{
	/// <summary>
	/// HTTP authentication schemes; the bits match EwsAuthentication (Basic 1, NTLM 2, Kerberos 4, Negotiate 8).
	/// </summary>
	[Flags]
	internal enum HttpAuthenticationSchemes
	{
		Basic = 1,
		Ntlm = 2,
		Kerberos = 4,
		Negotiate = 8,
		All = Basic | Ntlm | Kerberos | Negotiate,
	}

	/// <summary>
	/// A failed HTTP exchange (no connection, TLS failure, timeout).
	/// </summary>
	internal class HttpException : Exception
	{
		public HttpException(string message, Exception inner, WebExceptionStatus status) : base(message, inner)
		{
			Status = status;
		}

		public WebExceptionStatus Status { get; private set; }

		public WebResponse Response { get { return null; } }
	}

	/// <summary>
	/// An HTTP response: status, headers and the buffered body.
	/// </summary>
	internal class EwsHttpResponse : WebResponse
	{
		private readonly WebHeaderCollection _headers = new WebHeaderCollection();
		private readonly byte[] _body;

		public EwsHttpResponse(HttpResponseMessage message)
		{
			StatusCode = message.StatusCode;
			StatusLine = (int)message.StatusCode + " " + message.ReasonPhrase;
			foreach (KeyValuePair<string, IEnumerable<string>> header in message.Headers)
				_headers.Add(header.Key, string.Join(", ", header.Value));
			foreach (KeyValuePair<string, IEnumerable<string>> header in message.Content.Headers)
				_headers.Add(header.Key, string.Join(", ", header.Value));
			_body = message.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
		}

		/// <summary>Status code.</summary>
		public HttpStatusCode StatusCode { get; private set; }

		/// <summary>Status line ("401 Unauthorized").</summary>
		public string StatusLine { get; private set; }

		public override WebHeaderCollection Headers { get { return _headers; } }

		public override string ContentType { get { return _headers["Content-Type"] ?? string.Empty; } }

		public override long ContentLength { get { return _body.Length; } }

		public override Stream GetResponseStream() { return new MemoryStream(_body, false); }
	}

	/// <summary>
	/// HTTP client of one EWS server on .NET's HttpClient: the connection is opened through the
	/// socket factory (direct or proxy) and, for https, secured by TlsSocket with the TLS parameters
	/// (certificate verifier); credentials go to the handler for Basic, NTLM, Kerberos or Negotiate.
	/// </summary>
	internal class EwsHttpClient : IDisposable
	{
		private readonly string _host;
		private readonly int _port;
		private readonly bool _secure;
		private readonly ISocketFactory _factory;
		private HttpClient _client;
		private string _path;
		private MemoryStream _body;
		private HttpAuthenticationSchemes _authenticationMethods;
		private string _userName;
		private string _password;
		private bool _preAuthenticate;
		private int _timeout;

		public EwsHttpClient(string host, int port, bool secure, ISocketFactory factory)
		{
			_host = host;
			_port = port;
			_secure = secure;
			_factory = factory;
			_timeout = 120000;
			RequestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>Timeout in milliseconds.</summary>
		public int Timeout
		{
			get { return _timeout; }
			set { _timeout = value; ResetConnection(); }
		}

		/// <summary>TLS parameters of https connections.</summary>
		public TlsParameters Parameters { get; set; }

		/// <summary>Log writer of the HTTP exchange.</summary>
		public ILogWriter LogWriter { get; set; }

		/// <summary>The TLS socket of the last https connection.</summary>
		public TlsSocket ActiveTlsSocket { get; private set; }

		/// <summary>Headers of the next request.</summary>
		public Dictionary<string, string> RequestHeaders { get; private set; }

		public string Method { get; set; }

		/// <summary>Schemes the server offered in its last challenge.</summary>
		public HttpAuthenticationSchemes SupportedAuthenticationMethods { get; private set; }

		/// <summary>True when the last request was sent with credentials.</summary>
		public bool SentCredentials { get; private set; }

		public HttpAuthenticationSchemes AuthenticationMethods
		{
			get { return _authenticationMethods; }
			set { _authenticationMethods = value; ResetConnection(); }
		}

		public string UserName
		{
			get { return _userName; }
			set { _userName = value; ResetConnection(); }
		}

		public string Password
		{
			get { return _password; }
			set { _password = value; ResetConnection(); }
		}

		public bool PreAuthenticate
		{
			get { return _preAuthenticate; }
			set { _preAuthenticate = value; ResetConnection(); }
		}

		/// <summary>
		/// Drops the current connection; the next request opens a new one with the current settings.
		/// </summary>
		public void ResetConnection()
		{
			if (_client != null)
			{
				_client.Dispose();
				_client = null;
			}
		}

		/// <summary>
		/// Starts a new request to the path: no headers, no body, GET.
		/// </summary>
		public void BeginRequest(string path)
		{
			_path = path;
			RequestHeaders.Clear();
			Method = "GET";
			_body = null;
		}

		/// <summary>
		/// The stream the request body is written to.
		/// </summary>
		public Stream GetRequestStream()
		{
			_body = new MemoryStream();
			return _body;
		}

		/// <summary>
		/// Sends the request and reads the response.
		/// </summary>
		public EwsHttpResponse GetResponse()
		{
			if (_client == null)
				_client = CreateClient();

			var request = new HttpRequestMessage(new HttpMethod(Method), new UriBuilder("http", _host, _port, _path).Uri);
			// the connection carries TLS itself, so the URI is http; the Host header names the server as for https
			if (_port == (_secure ? 443 : 80))
				request.Headers.Host = _host;
			if (_body != null)
				request.Content = new ByteArrayContent(_body.ToArray());
			foreach (KeyValuePair<string, string> header in RequestHeaders)
			{
				if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
				{
					request.Content.Headers.Remove(header.Key);
					request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}
			Log(LogLevel.Debug, "{0} {1}", Method, _path);

			HttpResponseMessage message;
			try
			{
				message = _client.SendAsync(request).GetAwaiter().GetResult();
			}
			catch (TaskCanceledException e)
			{
				throw new HttpException("Timeout exceeded.", e, WebExceptionStatus.Timeout);
			}
			catch (HttpRequestException e)
			{
				Exception inner = e.InnerException ?? e;
				WebExceptionStatus status = inner is TlsException ? WebExceptionStatus.TrustFailure : WebExceptionStatus.ConnectFailure;
				throw new HttpException(inner.Message, e, status);
			}

			using (message)
			{
				SentCredentials = message.RequestMessage != null && message.RequestMessage.Headers.Authorization != null;
				HttpAuthenticationSchemes offered = 0;
				foreach (AuthenticationHeaderValue challenge in message.Headers.WwwAuthenticate)
					offered |= ToMethod(challenge.Scheme);
				if (offered != 0)
					SupportedAuthenticationMethods = offered;
				var response = new EwsHttpResponse(message);
				Log(LogLevel.Debug, "Response: {0}", response.StatusLine);
				return response;
			}
		}

		private static HttpAuthenticationSchemes ToMethod(string scheme)
		{
			switch (scheme.ToLowerInvariant())
			{
				case "basic": return HttpAuthenticationSchemes.Basic;
				case "ntlm": return HttpAuthenticationSchemes.Ntlm;
				case "kerberos": return HttpAuthenticationSchemes.Kerberos;
				case "negotiate": return HttpAuthenticationSchemes.Negotiate;
				default: return 0;
			}
		}

		private HttpClient CreateClient()
		{
			var handler = new SocketsHttpHandler();
			handler.ConnectCallback = Connect;
			handler.PreAuthenticate = _preAuthenticate;
			handler.UseCookies = false;
			if (_userName != null)
			{
				var credential = new NetworkCredential(_userName, _password);
				var cache = new CredentialCache();
				Uri prefix = new UriBuilder("http", _host, _port).Uri;
				if ((_authenticationMethods & HttpAuthenticationSchemes.Basic) != 0) cache.Add(prefix, "Basic", credential);
				if ((_authenticationMethods & HttpAuthenticationSchemes.Ntlm) != 0) cache.Add(prefix, "NTLM", credential);
				if ((_authenticationMethods & HttpAuthenticationSchemes.Kerberos) != 0) cache.Add(prefix, "Kerberos", credential);
				if ((_authenticationMethods & HttpAuthenticationSchemes.Negotiate) != 0) cache.Add(prefix, "Negotiate", credential);
				handler.Credentials = cache;
			}
			else if (_authenticationMethods != 0)
			{
				// single sign-on with the credentials of the process
				handler.Credentials = CredentialCache.DefaultNetworkCredentials;
			}
			return new HttpClient(handler) { Timeout = TimeSpan.FromMilliseconds(Timeout) };
		}

		private ValueTask<Stream> Connect(SocketsHttpConnectionContext context, CancellationToken cancellationToken)
		{
			ISocket socket = (_factory ?? new Proxy()).CreateSocket();
			socket.Timeout = Timeout;
			socket.Connect(_host, _port);
			if (_secure)
			{
				var tls = new TlsSocket(socket);
				tls.Parameters = Parameters ?? new TlsParameters { CommonName = _host };
				tls.LogWriter = LogWriter;
				tls.Negotiate();
				ActiveTlsSocket = tls;
				socket = tls;
			}
			return new ValueTask<Stream>(new TlsSocket.SocketStream(socket));
		}

		private void Log(LogLevel level, string format, params object[] args)
		{
			ILogWriter writer = LogWriter;
			if (writer == null || writer.Level > level)
				return;
			writer.Write(level, GetType(), 0, "HTTP", string.Format(format, args));
		}

		public void Dispose()
		{
			ResetConnection();
		}
	}
}
