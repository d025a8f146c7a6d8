using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Rebex.Security.Cryptography;
using Rebex.Mail;
using Rebex.Mime;
using Rebex.Mime.Headers;

namespace Rebex.Net
{
	/// <summary>
	/// SMTP client (RFC 5321): connects (plain, implicit TLS or STARTTLS), authenticates
	/// (RFC 4954) and sends messages.
	/// </summary>
	[ComVisible(false)]
	public partial class Smtp : NetworkSession, IDisposable
	{
		public const int DefaultPort = 25;
		public const int DefaultImplicitSslPort = 465;

		private TcpClient _client;
		private Stream _stream;
		private SmtpState _state = SmtpState.Disconnected;
		private bool _authenticated;
		private bool _secured;
		private int _timeout = 60000;
		private SmtpSettings _settings = new SmtpSettings();
		private TlsParameters _tlsParameters;
		private SmtpExtensions _enabled = SmtpExtensions.All;
		private SmtpExtensions _supported;
		private readonly List<string> _authMethods = new List<string>();
		private readonly byte[] _readBuffer = new byte[4096];
		private int _readPos;
		private int _readLen;

		public Smtp()
		{
			ComponentInfo.EnsureInitialized();
		}

		public SmtpSettings Settings
		{
			get => _settings;
			set => _settings = value ?? throw new ArgumentNullException(nameof(value));
		}

		/// <summary>The extensions the client uses when the server offers them.</summary>
		public SmtpExtensions EnabledExtensions
		{
			get => _enabled;
			set => _enabled = value;
		}

		/// <summary>The extensions the server offered in its EHLO reply.</summary>
		public SmtpExtensions SupportedExtensions => _supported;

		public SmtpState State => _state;

		public override bool IsConnected => _state != SmtpState.Disconnected && _state != SmtpState.Disposed;

		public override bool IsAuthenticated => _authenticated;

		public bool IsSecured => _secured;

		/// <summary>Timeout of network operations in milliseconds (-1 or 0: infinite; at least 1000).</summary>
		public int Timeout
		{
			get => _timeout;
			set
			{
				if (value < -1) throw new ArgumentOutOfRangeException(nameof(value), value, "Timeout is out of range of valid values.");
				if (value < 1) value = -1;
				else if (value < 1000) value = 1000;
				_timeout = value;
				if (_client != null)
				{
					_client.ReceiveTimeout = Math.Max(0, value);
					_client.SendTimeout = Math.Max(0, value);
				}
			}
		}

		#region Connecting

		public string Connect(string serverName) => Connect(serverName, DefaultPort, SslMode.None);

		public string Connect(string serverName, int serverPort) => Connect(serverName, serverPort, SslMode.None);

		public string Connect(string serverName, SslMode security) => Connect(serverName, security == SslMode.Implicit ? DefaultImplicitSslPort : DefaultPort, security);

		/// <summary>Connects, reads the greeting and says EHLO; returns the greeting.</summary>
		public string Connect(string serverName, int serverPort, SslMode security)
		{
			if (serverName == null) throw new ArgumentNullException(nameof(serverName));
			if (serverPort <= 0 || serverPort > 65535) throw new ArgumentOutOfRangeException(nameof(serverPort));
			if (_state == SmtpState.Disposed) throw new ObjectDisposedException(GetType().Name, SmtpMessages.Disposed);
			if (IsConnected) throw new InvalidOperationException(SmtpMessages.AlreadyConnected);

			SetState(SmtpState.Connecting);
			try
			{
				Log(LogLevel.Info, "Info", string.Format(CultureInfo.InvariantCulture, "Connecting to {0}:{1} using Smtp.", serverName, serverPort));
				_client = new TcpClient();
				Timeout = _timeout;
				try
				{
					var connect = _client.ConnectAsync(serverName, serverPort);
					if (!connect.Wait(_timeout))
						throw new SmtpException(SmtpMessages.TimeoutExceeded, SmtpExceptionStatus.Timeout);
					connect.GetAwaiter().GetResult();
				}
				catch (SocketException ex)
				{
					throw new SmtpException(ex.Message, ex.SocketErrorCode == SocketError.HostNotFound ? SmtpExceptionStatus.NameResolutionFailure : SmtpExceptionStatus.ConnectFailure, ex);
				}
				catch (AggregateException ex) when (ex.InnerException is SocketException se)
				{
					throw new SmtpException(se.Message, se.SocketErrorCode == SocketError.HostNotFound ? SmtpExceptionStatus.NameResolutionFailure : SmtpExceptionStatus.ConnectFailure, se);
				}
				ServerName = serverName;
				ServerPort = serverPort;
				_stream = _client.GetStream();
				_readPos = _readLen = 0;

				if (security == SslMode.Implicit)
					StartTls(serverName);

				SetState(SmtpState.Ready);
				SmtpResponse greeting = ReadResponse();
				if (greeting.Code != 220) throw new SmtpException(greeting);

				Hello();

				if (security == SslMode.Explicit)
				{
					if ((_supported & SmtpExtensions.StartTls) == 0)
						throw new SmtpException(SmtpMessages.ExplicitTlsNotSupported, SmtpExceptionStatus.OperationFailure);
					if ((_enabled & SmtpExtensions.StartTls) == 0)
						throw new SmtpException(SmtpMessages.ExplicitTlsDisabled, SmtpExceptionStatus.OperationFailure);
					Command("STARTTLS", 220);
					StartTls(serverName);
					Hello();
				}
				return greeting.Description;
			}
			catch
			{
				ReleaseResources();
				throw;
			}
		}

		private void StartTls(string serverName)
		{
			var ssl = new SslStream(_stream, false, ValidateCertificate);
			try
			{
				if (_tlsParameters == null)
					ssl.AuthenticateAsClient(serverName);
				else
					ssl.AuthenticateAsClient(_tlsParameters.CommonName ?? serverName, null, _tlsParameters.GetProtocols(), false);
			}
			catch (Exception ex) when (ex is System.Security.Authentication.AuthenticationException || ex is IOException)
			{
				ssl.Dispose();
				throw new TlsException(ex.Message, ex);
			}
			_stream = ssl;
			_readPos = _readLen = 0;
			_secured = true;
			Log(LogLevel.Info, "TLS", "Connection secured using " + ssl.SslProtocol + ".");
		}

		private bool ValidateCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
		{
			if (_tlsParameters != null && _tlsParameters.CertificateVerifier != null)
				return _tlsParameters.CertificateVerifier.Verify(null, _tlsParameters.CommonName ?? ServerName,
					Rebex.Security.Certificates.CertificateChain.FromX509(certificate, chain)) == TlsCertificateAcceptance.Accept;
			if (errors == SslPolicyErrors.None || _settings.SslAcceptAllCertificates) return true;
			Log(LogLevel.Error, "TLS", "Server certificate was rejected: " + errors + ".");
			return false;
		}

		/// <summary>EHLO (HELO when refused) and the extensions of the reply.</summary>
		private void Hello()
		{
			string domain;
			try { domain = System.Net.Dns.GetHostName(); }
			catch (SocketException) { domain = "localhost"; }
			SmtpResponse r = SendCommandReadResponse("EHLO " + domain);
			_supported = SmtpExtensions.None;
			_authMethods.Clear();
			if (r.Code != 250)
			{
				Command("HELO " + domain, 250);
				return;
			}
			string[] lines = r.Description.Split('\n');
			for (int i = 1; i < lines.Length; i++)
			{
				string[] words = lines[i].Trim().Split(new[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0) continue;
				switch (words[0].ToUpperInvariant())
				{
					case "8BITMIME": _supported |= SmtpExtensions.EightBitMime; break;
					case "BINARYMIME": _supported |= SmtpExtensions.BinaryMime; break;
					case "PIPELINING": _supported |= SmtpExtensions.Pipelining; break;
					case "CHUNKING": _supported |= SmtpExtensions.ChunkingBdat; break;
					case "STARTTLS": _supported |= SmtpExtensions.StartTls; break;
					case "DSN": _supported |= SmtpExtensions.DeliveryStatusNotification; break;
					case "ENHANCEDSTATUSCODES": _supported |= SmtpExtensions.EnhancedStatusCodes; break;
					case "SIZE": _supported |= SmtpExtensions.MessageSize; break;
					case "SMTPUTF8": _supported |= SmtpExtensions.Utf8SenderAndRecipient | SmtpExtensions.Utf8Headers | SmtpExtensions.Utf8Subjects; break;
					case "AUTH":
						_supported |= SmtpExtensions.Authentication;
						for (int j = 1; j < words.Length; j++)
							if (!_authMethods.Contains(words[j].ToUpperInvariant())) _authMethods.Add(words[j].ToUpperInvariant());
						break;
				}
			}
		}

		private bool Uses(SmtpExtensions extension) => (_supported & _enabled & extension) == extension;

		#endregion

		#region Authentication

		public void Login(string userName, string password) => Login(userName, password, SmtpAuthentication.Auto);

		public void Login(string userName, string password, SmtpAuthentication method)
		{
			if (userName == null) throw new ArgumentNullException(nameof(userName));
			if (password == null) throw new ArgumentNullException(nameof(password));
			CheckReady();
			if (_authenticated) throw new InvalidOperationException(SmtpMessages.AlreadyAuthenticated);

			if (method == SmtpAuthentication.Auto)
			{
				if (!Uses(SmtpExtensions.Authentication))
					throw new SmtpException(SmtpMessages.NoAuthenticationMethodAccepted, SmtpExceptionStatus.OperationFailure);
				if (_authMethods.Contains("CRAM-MD5")) method = SmtpAuthentication.CramMD5;
				else if (_authMethods.Contains("PLAIN")) method = SmtpAuthentication.Plain;
				else if (_authMethods.Contains("LOGIN")) method = SmtpAuthentication.Login;
				else throw new SmtpException(SmtpMessages.NoAuthenticationMethodAccepted, SmtpExceptionStatus.OperationFailure);
			}

			var utf8 = new UTF8Encoding(false);
			SmtpResponse r;
			switch (method)
			{
				case SmtpAuthentication.Plain:
					r = SendCommandReadResponse("AUTH PLAIN " + Convert.ToBase64String(utf8.GetBytes("\0" + userName + "\0" + password)), "AUTH PLAIN ********");
					break;
				case SmtpAuthentication.Login:
					r = SendCommandReadResponse("AUTH LOGIN");
					if (r.Code == 334)
						r = SendCommandReadResponse(Convert.ToBase64String(utf8.GetBytes(userName)));
					if (r.Code == 334)
						r = SendCommandReadResponse(Convert.ToBase64String(utf8.GetBytes(password)), "********");
					break;
				case SmtpAuthentication.CramMD5:
					r = SendCommandReadResponse("AUTH CRAM-MD5");
					if (r.Code == 334)
					{
						byte[] challenge = Convert.FromBase64String(r.Description.Trim());
						byte[] digest;
						using (var hmac = new HMACMD5(utf8.GetBytes(password)))
							digest = hmac.ComputeHash(challenge);
						string answer = userName + " " + BitConverter.ToString(digest).Replace("-", "").ToLowerInvariant();
						r = SendCommandReadResponse(Convert.ToBase64String(utf8.GetBytes(answer)), "********");
					}
					break;
				case SmtpAuthentication.DigestMD5:
					r = SendCommandReadResponse("AUTH DIGEST-MD5");
					if (r.Code == 334)
					{
						// RFC 2831 over SMTP AUTH (RFC 4954): the server's rspauth is checked before the empty last reply
						DigestMD5Authentication digest;
						try
						{
							digest = new DigestMD5Authentication(r.Description, "smtp");
						}
						catch (CryptographicException ex)
						{
							throw new SmtpException(ex.Message, SmtpExceptionStatus.OperationFailure, ex);
						}
						r = SendCommandReadResponse(digest.GetResponse(userName, password), "********");
						if (r.Code == 334)
						{
							if (!digest.VerifyServerResponse(r.Description))
								throw new SmtpException("Bad DIGEST-MD5 response was received from the server.", SmtpExceptionStatus.OperationFailure);
							r = SendCommandReadResponse("");
						}
					}
					break;
				case SmtpAuthentication.GssApi:
				case SmtpAuthentication.Ntlm:
					LoginSspi(method, null, userName, password);
					return;
				default:
					throw new ArgumentException(SmtpMessages.UnknownAuthenticationMethod, nameof(method));
			}
			if (r.Code != 235) throw new SmtpException(r);
			_authenticated = true;
			UserName = userName;
		}

		#endregion

		#region Sending

		/// <summary>Sends a plain-text message.</summary>
		public void Send(string from, string to, string subject, string body)
		{
			var message = new MailMessage();
			message.From = new MailAddressCollection(from);
			message.To = new MailAddressCollection(to);
			message.Subject = subject;
			message.BodyText = body;
			Send(message);
		}

		public void Send(MailMessage mail)
		{
			if (mail == null) throw new ArgumentNullException(nameof(mail));
			Send(mail.ToMimeMessage());
		}

		public void Send(MailMessage mail, string sender, string recipients)
		{
			if (mail == null) throw new ArgumentNullException(nameof(mail));
			Send(mail.ToMimeMessage(), sender, recipients);
		}

		/// <summary>Sends the message to its To, Cc and Bcc recipients; the sender is Sender or the first From.</summary>
		public void Send(MimeMessage mail)
		{
			if (mail == null) throw new ArgumentNullException(nameof(mail));
			string sender = mail.Sender != null ? mail.Sender.Address : (mail.From.Count > 0 ? mail.From[0].Address : null);
			if (string.IsNullOrEmpty(sender)) throw new SmtpException(SmtpMessages.NoSenderInMessage, SmtpExceptionStatus.OperationFailure);
			var recipients = new List<string>();
			foreach (var list in new[] { mail.To, mail.CC, mail.Bcc })
				foreach (MailAddress a in list)
					if (!a.IsGroup && a.Address.Length > 0 && !recipients.Contains(a.Address)) recipients.Add(a.Address);
			if (recipients.Count == 0) throw new SmtpException(SmtpMessages.NoRecipients, SmtpExceptionStatus.OperationFailure);
			SendCore(mail, sender, recipients);
		}

		/// <summary>Sends the message to the given (comma-separated) recipients.</summary>
		public void Send(MimeMessage mail, string sender, string recipients)
		{
			if (mail == null) throw new ArgumentNullException(nameof(mail));
			if (string.IsNullOrEmpty(sender)) throw new SmtpException(SmtpMessages.NoSender, SmtpExceptionStatus.OperationFailure);
			var list = new List<string>();
			foreach (MailAddress a in new MailAddressCollection(recipients ?? ""))
				if (!a.IsGroup && a.Address.Length > 0) list.Add(a.Address);
			if (list.Count == 0) throw new SmtpException(SmtpMessages.NoRecipients, SmtpExceptionStatus.OperationFailure);
			SendCore(mail, new MailAddress(sender).Address, list);
		}

		private void SendCore(MimeMessage mail, string sender, List<string> recipients)
		{
			CheckReady();
			bool utf8Envelope = !IsAscii(sender) || recipients.Exists(r => !IsAscii(r));
			if (utf8Envelope && !Uses(SmtpExtensions.Utf8SenderAndRecipient))
				throw new SmtpException("SMTPUTF8 not supported", SmtpExceptionStatus.OperationFailure);

			// Bcc recipients get the message but not the header.
			MimeMessage data = mail;
			if (mail.Headers.Contains(HeaderName.Bcc))
			{
				data = mail.Clone();
				data.Headers.Remove(HeaderName.Bcc);
			}
			byte[] bytes = data.ToArray();
			bool eightBit = false;
			foreach (byte b in bytes) if (b > 127) { eightBit = true; break; }

			var mailFrom = new StringBuilder("MAIL FROM:<").Append(sender).Append('>');
			if (eightBit && Uses(SmtpExtensions.EightBitMime)) mailFrom.Append(" BODY=8BITMIME");
			if (utf8Envelope) mailFrom.Append(" SMTPUTF8");
			if (Uses(SmtpExtensions.MessageSize)) mailFrom.Append(" SIZE=").Append(bytes.Length.ToString(CultureInfo.InvariantCulture));
			SmtpResponse r = SendCommandReadResponse(mailFrom.ToString());
			if (r.Code != 250) throw new SmtpException(r);

			var rejected = new RejectedRecipientCollector();
			foreach (string rcpt in recipients)
			{
				r = SendCommandReadResponse("RCPT TO:<" + rcpt + ">");
				if (r.Code != 250 && r.Code != 251)
					rejected.OnRejectedRecipient(this, new SmtpRejectedRecipientEventArgs(rcpt, r, false));
			}
			if (rejected.Recipients.Length > 0)
			{
				SendCommandReadResponse("RSET");
				throw new SmtpException(SmtpMessages.RecipientsRejected, SmtpExceptionStatus.OperationFailure, rejected.Recipients);
			}

			r = SendCommandReadResponse("DATA");
			if (r.Code != 354) throw new SmtpException(r);
			SetState(SmtpState.Sending);
			WriteData(bytes);
			SetState(SmtpState.Ready);
			r = ReadResponse();
			if (r.Code != 250) throw new SmtpException(r);
			Log(LogLevel.Info, "Info", "Message sent.");
		}

		/// <summary>Writes the message with dot-stuffing (RFC 5321, 4.5.2) and the closing ".".</summary>
		private void WriteData(byte[] bytes)
		{
			var output = new MemoryStream(bytes.Length + 1024);
			bool lineStart = true;
			for (int i = 0; i < bytes.Length; i++)
			{
				byte b = bytes[i];
				if (lineStart && b == '.') output.WriteByte((byte)'.');
				output.WriteByte(b);
				lineStart = b == '\n';
			}
			if (!lineStart) { output.WriteByte(13); output.WriteByte(10); }
			output.WriteByte((byte)'.'); output.WriteByte(13); output.WriteByte(10);
			try
			{
				_stream.Write(output.GetBuffer(), 0, (int)output.Length);
				_stream.Flush();
			}
			catch (IOException ex)
			{
				throw Failure(SmtpMessages.SendError, ex);
			}
		}

		/// <summary>Readies a message for sending: a Date and a Message-ID where it has none.</summary>
		internal static void PrepareMessage(MimeMessage message)
		{
			if (message.Date == null)
				message.Date = new MailDateTime(DateTime.Now);
			if (message.MessageId == null)
				message.MessageId = new MessageId();
		}

		private static bool IsAscii(string s)
		{
			foreach (char c in s) if (c > 127) return false;
			return true;
		}

		#endregion

		#region Commands and replies

		/// <summary>Sends a command and returns the server reply.</summary>
		public SmtpResponse SendCommandReadResponse(string command) => SendCommandReadResponse(command, command);

		private SmtpResponse SendCommandReadResponse(string command, string logText)
		{
			SendCommand(command, logText);
			return ReadResponse();
		}

		private void Command(string command, int expectedCode)
		{
			SmtpResponse r = SendCommandReadResponse(command);
			if (r.Code != expectedCode) throw new SmtpException(r);
		}

		private void SendCommand(string command, string logText)
		{
			if (_stream == null) throw new InvalidOperationException(SmtpMessages.NotConnected);
			Log(LogLevel.Info, "Command", logText);
			byte[] data = new UTF8Encoding(false).GetBytes(command + "\r\n");
			try
			{
				_stream.Write(data, 0, data.Length);
				_stream.Flush();
			}
			catch (IOException ex)
			{
				throw Failure(SmtpMessages.SendError, ex);
			}
		}

		/// <summary>Reads a (multi-line) reply.</summary>
		public SmtpResponse ReadResponse()
		{
			var raw = new StringBuilder();
			var text = new StringBuilder();
			int code = -1;
			while (true)
			{
				string line = ReadLine();
				if (line.Length < 3 || !int.TryParse(line.Substring(0, 3), NumberStyles.None, CultureInfo.InvariantCulture, out int lineCode))
					throw new SmtpException(SmtpMessages.InvalidResponse, SmtpExceptionStatus.ServerProtocolViolation);
				if (code >= 0 && lineCode != code)
					throw new SmtpException(SmtpMessages.InvalidCode, SmtpExceptionStatus.ServerProtocolViolation);
				code = lineCode;
				if (raw.Length > 0) { raw.Append("\r\n"); text.Append('\n'); }
				raw.Append(line);
				text.Append(line.Length > 4 ? line.Substring(4) : "");
				Log(LogLevel.Info, "Response", line);
				if (line.Length == 3 || line[3] != '-') break;
			}
			return new SmtpResponse(code, text.ToString(), raw.ToString());
		}

		private string ReadLine()
		{
			var line = new MemoryStream();
			while (true)
			{
				if (_readPos == _readLen)
				{
					try
					{
						_readLen = _stream.Read(_readBuffer, 0, _readBuffer.Length);
					}
					catch (IOException ex)
					{
						throw Failure(SmtpMessages.ReceiveError, ex);
					}
					_readPos = 0;
					if (_readLen <= 0)
					{
						ReleaseResources();
						throw new SmtpException(SmtpMessages.ConnectionClosed, SmtpExceptionStatus.ConnectionClosed);
					}
				}
				byte b = _readBuffer[_readPos++];
				if (b == '\n') break;
				if (b != '\r') line.WriteByte(b);
				if (line.Length > 0x10000) throw new SmtpException(SmtpMessages.ResponseTooLong, SmtpExceptionStatus.ServerProtocolViolation);
			}
			return Encoding.UTF8.GetString(line.ToArray());
		}

		private SmtpException Failure(string message, IOException ex)
		{
			ReleaseResources();
			bool timeout = ex.InnerException is SocketException se && se.SocketErrorCode == SocketError.TimedOut;
			return new SmtpException(timeout ? SmtpMessages.TimeoutExceeded : message, timeout ? SmtpExceptionStatus.Timeout : SmtpExceptionStatus.SocketError, ex);
		}

		private void CheckReady()
		{
			if (_state == SmtpState.Disposed) throw new ObjectDisposedException(GetType().Name, SmtpMessages.Disposed);
			if (!IsConnected) throw new InvalidOperationException(SmtpMessages.NotConnected);
		}

		#endregion

		#region Disconnecting

		/// <summary>Says QUIT and closes the connection; on a closed session it returns "" and sends nothing.</summary>
		public string Disconnect()
		{
			if (_state == SmtpState.Disconnected || _state == SmtpState.Disposed) return "";
			try
			{
				if (_state == SmtpState.Ready)
					return SendCommandReadResponse("QUIT").Description;
			}
			catch (SmtpException)
			{
			}
			catch (InvalidOperationException)
			{
			}
			finally
			{
				ReleaseResources();
			}
			return "";
		}

		private void ReleaseResources()
		{
			_stream?.Dispose();
			_client?.Dispose();
			_stream = null;
			_client = null;
			_authenticated = false;
			_secured = false;
			if (_state != SmtpState.Disposed) SetState(SmtpState.Disconnected);
		}

		public void Dispose()
		{
			ReleaseResources();
			SetState(SmtpState.Disposed);
		}

		#endregion

		private void SetState(SmtpState state)
		{
			_state = state;
		}

		private void Log(LogLevel level, string area, string message)
		{
			ILogWriter writer = LogWriter;
			if (writer != null && level >= writer.Level)
				writer.Write(level, typeof(Smtp), InstanceId, area, message);
		}

		public override string ToString() => "Smtp(" + InstanceId.ToString(CultureInfo.InvariantCulture) + ")";
	}
}
