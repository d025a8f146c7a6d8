using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Rebex.Mail;
using Rebex.Mime;
using Rebex.Security.Authentication;

namespace Rebex.Net
{
	/// <summary>
	/// The SMTP operations Legacy/SmtpExtensions.cs reaches besides connect, login and send (STARTTLS on a
	/// connected session, VRFY, NOOP, ETRN, a bare command, messages from streams and files, token and
	/// SSPI logins), the task-based methods of every operation and the Begin/End pairs built on them.
	/// </summary>
	public partial class Smtp
	{
		#region Operations

		[Obsolete("This overload of the Connect method is deprecated. Please use another variant and specify parameters using Settings object instead.")]
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public string Connect(string serverName, int serverPort, TlsParameters parameters, SmtpSecurity security)
		{
			_tlsParameters = parameters;
			return Connect(serverName, serverPort, (SslMode)security);
		}

		/// <summary>Secures a connected session with STARTTLS (RFC 3207) and says EHLO again.</summary>
		public void Secure() => Secure(null);

		public void Secure(TlsParameters parameters)
		{
			CheckReady();
			if (_secured) throw new InvalidOperationException("The connection is already secured.");
			if ((_supported & SmtpExtensions.StartTls) == 0)
				throw new SmtpException(SmtpMessages.ExplicitTlsNotSupported, SmtpExceptionStatus.OperationFailure);
			if (parameters != null) _tlsParameters = parameters;
			Command("STARTTLS", 220);
			StartTls(ServerName);
			Hello();
		}

		/// <summary>Logs in with the current user's credentials (GSSAPI/Negotiate or NTLM over SSPI; Windows only).</summary>
		public void Login(SmtpAuthentication method)
		{
			if (method != SmtpAuthentication.GssApi && method != SmtpAuthentication.Ntlm)
				throw new SmtpException(string.Format(CultureInfo.InvariantCulture, SmtpMessages.CredentialsRequired, method), SmtpExceptionStatus.OperationFailure);
			LoginSspi(method, null, null, null);
		}

		public void Login(GssApiProvider provider)
		{
			if (provider == null) throw new ArgumentNullException(nameof(provider));
			LoginSspi(SmtpAuthentication.GssApi, provider, null, null);
		}

		/// <summary>Logs in with an OAuth 2.0 token (AUTH XOAUTH2); the token is sent as given.</summary>
		public void Login(string token, SmtpAuthentication method)
		{
			if (method != SmtpAuthentication.OAuth20)
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, SmtpMessages.NotTokenBased, method), nameof(method));
			if (string.IsNullOrEmpty(token))
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, SmtpMessages.TokenRequired, method), nameof(token));
			CheckReady();
			if (_authenticated) throw new InvalidOperationException(SmtpMessages.AlreadyAuthenticated);
			SmtpResponse r = SendCommandReadResponse("AUTH XOAUTH2 " + token, "AUTH XOAUTH2 ********");
			// A failure comes as a 334 challenge with the error; an empty line ends the exchange.
			if (r.Code == 334)
				r = SendCommandReadResponse("");
			if (r.Code != 235) throw new SmtpException(r);
			_authenticated = true;
		}

		/// <summary>SASL GSSAPI (RFC 4752) or NTLM over SSPI; null credentials stand for the current user.</summary>
		private void LoginSspi(SmtpAuthentication method, GssApiProvider provider, string userName, string password)
		{
			CheckReady();
			if (_authenticated) throw new InvalidOperationException(SmtpMessages.AlreadyAuthenticated);
			if (PlatformHelper.IsNonWindows)
				throw new SmtpException("SSPI authentication is not supported on non-Windows systems.", SmtpExceptionStatus.OperationFailure);

			string mechanism = "NTLM", targetName = null, domain = null;
			if (method == SmtpAuthentication.GssApi)
			{
				if (provider == null)
					provider = GssApiProvider.GetSspiProvider("Negotiate", null, userName, password, null);
				mechanism = provider.GetParameter(0) as string;
				targetName = provider.GetParameter(1) as string ?? (mechanism == "NTLM" ? null : "smtp/" + ServerName);
				userName = provider.GetParameter(2) as string;
				password = provider.GetParameter(3) as string;
				domain = provider.GetParameter(4) as string;
			}
			SspiRequirements requirements = method == SmtpAuthentication.GssApi ? SspiRequirements.Connection | SspiRequirements.Integrity : SspiRequirements.None;
			using (var sspi = new SspiAuthentication(mechanism, SspiDataRepresentation.Network, targetName, requirements, userName, password, domain))
			{
				SmtpResponse r = SendCommandReadResponse(method == SmtpAuthentication.Ntlm ? "AUTH NTLM" : "AUTH GSSAPI");
				bool complete = false;
				while (r.Code == 334)
				{
					string challenge = r.Description.Trim();
					byte[] output;
					if (complete)
					{
						// the security layer offer (RFC 4752, 3.1): no layer is chosen
						sspi.Unwrap(Convert.FromBase64String(challenge), out int flags);
						output = sspi.Wrap(new byte[] { 1, 0, 0, 0 }, unchecked((int)0x80000001), out bool wrapped);
					}
					else
					{
						output = sspi.GetNextMessage(challenge.Length == 0 ? null : Convert.FromBase64String(challenge), out complete);
					}
					r = SendCommandReadResponse(output == null ? "" : Convert.ToBase64String(output), "********");
				}
				if (r.Code != 235) throw new SmtpException(r);
			}
			_authenticated = true;
			UserName = userName;
		}

		public void Send(Stream input)
		{
			Send(LoadMessage(input));
		}

		public void Send(Stream input, string sender, string recipients)
		{
			Send(LoadMessage(input), sender, recipients);
		}

		public void Send(string fileName)
		{
			if (fileName == null) throw new ArgumentNullException(nameof(fileName));
			using (Stream input = File.OpenRead(fileName))
				Send(input);
		}

		public void Send(string fileName, string sender, string recipients)
		{
			if (fileName == null) throw new ArgumentNullException(nameof(fileName));
			using (Stream input = File.OpenRead(fileName))
				Send(input, sender, recipients);
		}

		private static MimeMessage LoadMessage(Stream input)
		{
			if (input == null) throw new ArgumentNullException(nameof(input));
			var message = new MimeMessage();
			message.Load(input);
			return message;
		}

		/// <summary>VRFY (RFC 5321, 3.5): the server's reply about the address.</summary>
		public SmtpResponse Verify(string to)
		{
			if (to == null) throw new ArgumentNullException(nameof(to));
			CheckReady();
			return SendCommandReadResponse("VRFY " + to);
		}

		/// <summary>Sends a command without reading the reply (read it with ReadResponse).</summary>
		public void SendCommand(string command)
		{
			if (command == null) throw new ArgumentNullException(nameof(command));
			CheckReady();
			SendCommand(command, command);
		}

		/// <summary>NOOP, keeping the session open.</summary>
		public void KeepAlive()
		{
			CheckReady();
			Command("NOOP", 250);
		}

		/// <summary>ETRN (RFC 1985): asks the server to start the queue for the node.</summary>
		public void EnhancedTurn(string nodeName)
		{
			if (nodeName == null) throw new ArgumentNullException(nameof(nodeName));
			CheckReady();
			SmtpResponse r = SendCommandReadResponse("ETRN " + nodeName);
			if (r.Code < 250 || r.Code > 253) throw new SmtpException(r);
		}

		#endregion

		#region Task-based methods

		public Task<string> ConnectAsync(string serverName, object state = null) => Run(() => Connect(serverName), state);

		public Task<string> ConnectAsync(string serverName, int serverPort, object state = null) => Run(() => Connect(serverName, serverPort), state);

		public Task<string> ConnectAsync(string serverName, SslMode security, object state = null) => Run(() => Connect(serverName, security), state);

		public Task<string> ConnectAsync(string serverName, int serverPort, SslMode security, object state = null) => Run(() => Connect(serverName, serverPort, security), state);

		public Task<string> DisconnectAsync(object state = null) => Run(() => Disconnect(), state);

		public Task SecureAsync(object state = null) => Run(() => Secure(), state);

		public Task SecureAsync(TlsParameters parameters, object state = null) => Run(() => Secure(parameters), state);

		public Task LoginAsync(string userName, string password, object state = null) => Run(() => Login(userName, password), state);

		public Task LoginAsync(string userName, string password, SmtpAuthentication method, object state = null) => Run(() => Login(userName, password, method), state);

		public Task LoginAsync(string token, SmtpAuthentication method, object state = null) => Run(() => Login(token, method), state);

		public Task LoginAsync(SmtpAuthentication method, object state = null) => Run(() => Login(method), state);

		public Task LoginAsync(GssApiProvider provider, object state = null) => Run(() => Login(provider), state);

		public Task SendAsync(MimeMessage mail, object state = null) => Run(() => Send(mail), state);

		public Task SendAsync(MimeMessage mail, string sender, string recipients, object state = null) => Run(() => Send(mail, sender, recipients), state);

		public Task SendAsync(MailMessage mail, object state = null) => Run(() => Send(mail), state);

		public Task SendAsync(MailMessage mail, string sender, string recipients, object state = null) => Run(() => Send(mail, sender, recipients), state);

		public Task SendAsync(string from, string to, string subject, string body, object state = null) => Run(() => Send(from, to, subject, body), state);

		public Task SendAsync(Stream input, object state = null) => Run(() => Send(input), state);

		public Task SendAsync(Stream input, string sender, string recipients, object state = null) => Run(() => Send(input, sender, recipients), state);

		public Task SendAsync(string fileName, object state = null) => Run(() => Send(fileName), state);

		public Task SendAsync(string fileName, string sender, string recipients, object state = null) => Run(() => Send(fileName, sender, recipients), state);

		public Task<SmtpResponse> VerifyAsync(string to, object state = null) => Run(() => Verify(to), state);

		public Task SendCommandAsync(string command, object state = null) => Run(() => SendCommand(command), state);

		public Task<SmtpResponse> ReadResponseAsync(object state = null) => Run(() => ReadResponse(), state);

		public Task KeepAliveAsync(object state = null) => Run(() => KeepAlive(), state);

		public Task EnhancedTurnAsync(string nodeName, object state = null) => Run(() => EnhancedTurn(nodeName), state);

		private static Task Run(Action operation, object state)
		{
			return Task.Factory.StartNew(_ => operation(), state, System.Threading.CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
		}

		private static Task<T> Run<T>(Func<T> operation, object state)
		{
			return Task.Factory.StartNew(_ => operation(), state, System.Threading.CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
		}

		#endregion

		#region Begin/End pairs

		internal IAsyncResult BeginConnect(string serverName, AsyncCallback callback, object state) => ConnectAsync(serverName).AsApm(callback, state);

		internal IAsyncResult BeginConnect(string serverName, int serverPort, AsyncCallback callback, object state) => ConnectAsync(serverName, serverPort).AsApm(callback, state);

		internal IAsyncResult BeginConnect(string serverName, SslMode security, AsyncCallback callback, object state) => ConnectAsync(serverName, security).AsApm(callback, state);

		internal IAsyncResult BeginConnect(string serverName, int serverPort, SslMode security, AsyncCallback callback, object state) => ConnectAsync(serverName, serverPort, security).AsApm(callback, state);

#pragma warning disable CS0618 // the obsolete overload the legacy extension forwards to
		internal IAsyncResult BeginConnect(string serverName, int serverPort, TlsParameters parameters, SmtpSecurity security, AsyncCallback callback, object state)
			=> Run(() => Connect(serverName, serverPort, parameters, security), null).AsApm(callback, state);
#pragma warning restore CS0618

		internal string EndConnect(IAsyncResult asyncResult) => End<string>(asyncResult);

		internal IAsyncResult BeginDisconnect(AsyncCallback callback, object state) => DisconnectAsync().AsApm(callback, state);

		internal string EndDisconnect(IAsyncResult asyncResult) => End<string>(asyncResult);

		internal IAsyncResult BeginSecure(AsyncCallback callback, object state) => SecureAsync().AsApm(callback, state);

		internal IAsyncResult BeginSecure(TlsParameters parameters, AsyncCallback callback, object state) => SecureAsync(parameters).AsApm(callback, state);

		internal void EndSecure(IAsyncResult asyncResult) => End(asyncResult);

		internal IAsyncResult BeginLogin(string userName, string password, AsyncCallback callback, object state) => LoginAsync(userName, password).AsApm(callback, state);

		internal IAsyncResult BeginLogin(string userName, string password, SmtpAuthentication method, AsyncCallback callback, object state) => LoginAsync(userName, password, method).AsApm(callback, state);

		internal IAsyncResult BeginLogin(string token, SmtpAuthentication method, AsyncCallback callback, object state) => LoginAsync(token, method).AsApm(callback, state);

		internal IAsyncResult BeginLogin(SmtpAuthentication method, AsyncCallback callback, object state) => LoginAsync(method).AsApm(callback, state);

		internal IAsyncResult BeginLogin(GssApiProvider provider, AsyncCallback callback, object state) => LoginAsync(provider).AsApm(callback, state);

		internal void EndLogin(IAsyncResult asyncResult) => End(asyncResult);

		internal IAsyncResult BeginSend(MimeMessage mail, AsyncCallback callback, object state) => SendAsync(mail).AsApm(callback, state);

		internal IAsyncResult BeginSend(MimeMessage mail, string sender, string recipients, AsyncCallback callback, object state) => SendAsync(mail, sender, recipients).AsApm(callback, state);

		internal IAsyncResult BeginSend(MailMessage mail, AsyncCallback callback, object state) => SendAsync(mail).AsApm(callback, state);

		internal IAsyncResult BeginSend(MailMessage mail, string sender, string recipients, AsyncCallback callback, object state) => SendAsync(mail, sender, recipients).AsApm(callback, state);

		internal IAsyncResult BeginSend(string from, string to, string subject, string body, AsyncCallback callback, object state) => SendAsync(from, to, subject, body).AsApm(callback, state);

		internal IAsyncResult BeginSend(Stream input, AsyncCallback callback, object state) => SendAsync(input).AsApm(callback, state);

		internal IAsyncResult BeginSend(Stream input, string sender, string recipients, AsyncCallback callback, object state) => SendAsync(input, sender, recipients).AsApm(callback, state);

		internal IAsyncResult BeginSend(string fileName, AsyncCallback callback, object state) => SendAsync(fileName).AsApm(callback, state);

		internal IAsyncResult BeginSend(string fileName, string sender, string recipients, AsyncCallback callback, object state) => SendAsync(fileName, sender, recipients).AsApm(callback, state);

		internal void EndSend(IAsyncResult asyncResult) => End(asyncResult);

		internal IAsyncResult BeginVerify(string to, AsyncCallback callback, object state) => VerifyAsync(to).AsApm(callback, state);

		internal SmtpResponse EndVerify(IAsyncResult asyncResult) => End<SmtpResponse>(asyncResult);

		internal IAsyncResult BeginSendCommand(string command, AsyncCallback callback, object state) => SendCommandAsync(command).AsApm(callback, state);

		internal void EndSendCommand(IAsyncResult asyncResult) => End(asyncResult);

		internal IAsyncResult BeginReadResponse(AsyncCallback callback, object state) => ReadResponseAsync().AsApm(callback, state);

		internal SmtpResponse EndReadResponse(IAsyncResult asyncResult) => End<SmtpResponse>(asyncResult);

		internal IAsyncResult BeginKeepAlive(AsyncCallback callback, object state) => KeepAliveAsync().AsApm(callback, state);

		internal void EndKeepAlive(IAsyncResult asyncResult) => End(asyncResult);

		internal IAsyncResult BeginEnhancedTurn(string nodeName, AsyncCallback callback, object state) => EnhancedTurnAsync(nodeName).AsApm(callback, state);

		internal void EndEnhancedTurn(IAsyncResult asyncResult) => End(asyncResult);

		/// <summary>Waits for the operation a Begin method started and rethrows its exception.</summary>
		private static void End(IAsyncResult asyncResult)
		{
			if (asyncResult == null) throw new ArgumentNullException(nameof(asyncResult));
			if (!(asyncResult is Task task)) throw new ArgumentException("The IAsyncResult was not returned by a Begin method of Smtp.", nameof(asyncResult));
			task.GetAwaiter().GetResult();
		}

		private static T End<T>(IAsyncResult asyncResult)
		{
			if (asyncResult == null) throw new ArgumentNullException(nameof(asyncResult));
			if (!(asyncResult is Task<T> task)) throw new ArgumentException("The IAsyncResult was not returned by a Begin method of Smtp.", nameof(asyncResult));
			return task.GetAwaiter().GetResult();
		}

		#endregion
	}
}
