using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Rebex.Security.Cryptography;

namespace Rebex.Net
{
	/// <summary>
	/// An SSH-2 connection: transport (RFC 4253), user authentication (RFC 4252) and the
	/// connection protocol's channels and global requests (RFC 4254). Incoming packets are read
	/// on the calling thread whenever an operation waits for one.
	/// </summary>
	public class SshSession : IDisposable
	{
		private const string ConnectionService = "ssh-connection";
		internal const int DefaultWindowSize = 2 * 1024 * 1024;
		internal const int DefaultMaximumPacketSize = 32768;

		private readonly ISocket _socket;
		private readonly object _sendLock = new object();
		private readonly object _receiveLock = new object();
		private readonly Dictionary<uint, SshChannel> _channels = new Dictionary<uint, SshChannel>();
		private readonly List<SshForwardingHandle> _forwardings = new List<SshForwardingHandle>();
		private SshPacketCodec _encoder;
		private SshPacketCodec _decoder;
		private byte[] _receiveBuffer = new byte[64];
		private byte[] _sessionId;
		private byte[] _clientIdentification;
		private byte[] _serverIdentification;
		private bool _delayedCompression;
		private uint _nextChannelNumber;
		private bool? _globalRequestResult;
		private uint _globalRequestPort;
		private int _timeout = 60000;
		private SshState _state;
		private ILogWriter _logWriter;

		public SshSession(ISocket socket)
		{
			if (socket == null)
				throw new ArgumentNullException("socket");
			_socket = socket;
			Encoding = EncodingTools.Default;
			Parameters = new SshParameters();
			var start = new SshPacketCounterStart();
			var none = new SshCipher("none", true);
			var noMac = new SshMac(null, HashingAlgorithmId.SHA1, SshMacAlgorithm.None, 0, 0);
			_encoder = new SshPacketEncoder(start, noMac.CreateTransform(null), none.CreateTransform(null, null), false);
			_decoder = new SshPacketDecoder(start, noMac.CreateTransform(null), none.CreateTransform(null, null), false);
		}

		public event SshMessageEventHandler BannerReceived;

		public event SshFingerprintEventHandler FingerprintCheck;

		public event SshAuthenticationRequestEventHandler AuthenticationRequest;

		public event EventHandler<ForwardingRequestEventArgs> ForwardingRequest;

		protected bool HasFingerprintEventHandler { get { return FingerprintCheck != null; } }

		protected bool HasAuthenticationRequestEventHandler { get { return AuthenticationRequest != null; } }

		internal bool HasForwardingRequestEventHandler { get { return ForwardingRequest != null; } }

		protected virtual void OnBannerReceived(SshMessageEventArgs e)
		{
			BannerReceived?.Invoke(this, e);
		}

		protected virtual void OnFingerprintCheck(SshFingerprintEventArgs e)
		{
			var handler = FingerprintCheck;
			if (handler != null)
				handler(this, e);
			else
				e.Accept = true;
		}

		protected virtual void OnAuthenticationRequest(SshAuthenticationRequestEventArgs e)
		{
			var handler = AuthenticationRequest;
			if (handler != null)
				handler(this, e);
			else
				e.Ignore();
		}

		public ISocket Socket { get { return _socket; } }

		public Encoding Encoding { get; set; }

		public SshParameters Parameters { get; set; }

		public SshOptions Options { get; set; }

		public SshState State { get { return _state; } }

		public int Timeout
		{
			get { return _timeout; }
			set
			{
				_timeout = value < 1 ? -1 : value;
				_socket.Timeout = _timeout;
			}
		}

		public ILogWriter LogWriter
		{
			get { return _logWriter; }
			set { _logWriter = value; }
		}

		public string ServerIdentification { get; private set; }

		public SshPublicKey ServerKey { get; private set; }

		public SshFingerprint Fingerprint { get { return ServerKey == null ? null : ServerKey.Fingerprint; } }

		/// <summary>
		/// The negotiated algorithms, e.g. "ecdh-sha2-nistp256, ecdsa-sha2-nistp256, aes256-ctr/hmac-sha2-256".
		/// </summary>
		public string Cipher { get; private set; }

		public string UserName { get; private set; }

		public bool IsAuthenticated { get; private set; }

		public string ServerName { get { return (_socket.RemoteEndPoint as IPEndPoint)?.Address.ToString(); } }

		public int ServerPort { get { return (_socket.RemoteEndPoint as IPEndPoint)?.Port ?? 0; } }

		public EndPoint LocalEndPoint { get { return _socket.LocalEndPoint; } }

		public EndPoint RemoteEndPoint { get { return _socket.RemoteEndPoint; } }

		internal void Log(LogLevel level, string format, params object[] args)
		{
			var writer = _logWriter;
			if (writer == null || level < writer.Level)
				return;
			writer.Write(level, GetType(), 0, "SSH", args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args));
		}

		#region transport

		/// <summary>
		/// Exchanges identifications and keys and checks the server's host key.
		/// </summary>
		public void Negotiate()
		{
			if (_state != SshState.None)
				throw new InvalidOperationException("Session was already negotiated.");
			_state = SshState.Connecting;
			_socket.Timeout = _timeout;

			string clientId = "SSH-2.0-RebexSSH_" + ComponentInfo.GetVersion(typeof(SshSession));
			_clientIdentification = EncodingTools.ASCII.GetBytes(clientId);
			byte[] clientLine = EncodingTools.ASCII.GetBytes(clientId + "\r\n");
			bool serverFirst = (Options & SshOptions.WaitForServerWelcomeMessage) != 0;
			if (!serverFirst)
				SendRaw(clientLine);

			// lines before the identification are a greeting (RFC 4253 section 4.2)
			string line;
			while (!(line = ReadLine()).StartsWith("SSH-", StringComparison.Ordinal))
				Log(LogLevel.Debug, "Server greeting: {0}", line);
			if (!line.StartsWith("SSH-2.0-", StringComparison.Ordinal) && !line.StartsWith("SSH-1.99-", StringComparison.Ordinal))
				throw new SshException(SshExceptionCode.ProtocolVersionNotSupported, "Unsupported protocol version: " + line);
			if (serverFirst)
				SendRaw(clientLine);
			ServerIdentification = line;
			_serverIdentification = EncodingTools.ASCII.GetBytes(line);

			KeyExchange(null);

			var e = new SshFingerprintEventArgs(ServerKey, ServerName);
			OnFingerprintCheck(e);
			if (!e.Accept)
			{
				Disconnect(SshExceptionCode.HostKeyNotVerifiable, "Host key not verified.");
				throw new SshException(SshExceptionCode.HostKeyNotVerifiable, "Host key was rejected.");
			}

			WritePacket(new ServiceRequestMessage("ssh-userauth"), true);
			byte[] accept = ReceivePacket();
			new ServiceAcceptMessage(accept, 0, accept.Length, Encoding);
			_state = SshState.Ready;
		}

		private string ReadLine()
		{
			var bytes = new List<byte>();
			byte[] one = new byte[1];
			while (true)
			{
				ReadExact(one, 0, 1);
				if (one[0] == '\n')
					break;
				if (bytes.Count > 8192)
					throw new SshException(SshExceptionCode.ProtocolError, "Invalid server identification.");
				bytes.Add(one[0]);
			}
			return EncodingTools.ASCII.GetString(bytes.ToArray()).TrimEnd('\r');
		}

		// no other packets may be sent while keys are being exchanged (RFC 4253 section 7.1)
		private void KeyExchange(byte[] serverKexInit)
		{
			lock (_sendLock)
				ExchangeKeys(serverKexInit);
		}

		private void ExchangeKeys(byte[] serverKexInit)
		{
			SshState previous = _state;
			_state = SshState.KeyExchange;
			var local = new KexInitMessage(Parameters, ServerIdentification);
			byte[] localBytes = local.ToArray(Encoding);
			SendPayload(localBytes);

			if (serverKexInit == null)
				serverKexInit = ReadPacket((byte)PacketType.KexInit);
			var remote = new KexInitMessage(serverKexInit, 0, serverKexInit.Length, Encoding);

			SshKeyExchangeAlgorithm kexAlgorithm;
			SshHostKeyAlgorithm hostKeyAlgorithm;
			string kexName, hostKeyName;
			SshKeyExchanger exchanger = remote.CreateKeyExchanger(local, out kexAlgorithm, out kexName, out hostKeyAlgorithm, out hostKeyName);
			SshCipher cipherOut = remote.GetClientToServerCipher(local);
			SshCipher cipherIn = remote.GetServerToClientCipher(local);
			SshMac macOut = remote.GetClientToServerMac(local);
			SshMac macIn = remote.GetServerToClientMac(local);
			if (exchanger == null)
				throw new SshException(SshExceptionCode.KeyExchangeFailed, "Cannot negotiate key exchange algorithm.");
			if (cipherOut == null || cipherIn == null)
				throw new SshException(SshExceptionCode.KeyExchangeFailed, "Cannot negotiate encryption algorithm.");
			if (macOut == null || macIn == null)
				throw new SshException(SshExceptionCode.KeyExchangeFailed, "Cannot negotiate MAC algorithm.");
			string compressOut = remote.GetClientToServerCompression(local);
			string compressIn = remote.GetServerToClientCompression(local);

			// a guessed key exchange packet that does not match the agreed method is ignored
			if (remote.FirstKexPacketFollows && !remote.FirstGuessMatches(local))
				ReceivePacket();

			SshKeyHasher hasher;
			byte[] exchangeHash;
			SshPublicKey hostKey;
			exchanger.NegotiateKey(this, _clientIdentification, _serverIdentification, localBytes, serverKexInit, out hasher, out exchangeHash, out hostKey);
			if (_sessionId == null)
				_sessionId = exchangeHash;
			SshKeyDeriver deriver = hasher.CreateDeriver(exchangeHash, _sessionId);

			WritePacket(new NewKeysMessage(), true);
			byte[] ivOut = deriver.DeriveKey('A', cipherOut.BlockSize);
			byte[] keyOut = deriver.DeriveKey('C', Math.Max(cipherOut.KeySize, 1));
			byte[] macKeyOut = deriver.DeriveKey('E', Math.Max(macOut.KeyLength, 1));
			SshPacketCodec old = _encoder;
			_encoder = new SshPacketEncoder(old, macOut.CreateTransform(macKeyOut), cipherOut.CreateTransform(keyOut, ivOut), compressOut != null);
			if (compressOut == "zlib" || (compressOut != null && IsAuthenticated))
				_encoder.SetCompressing();
			old.DestroyState();

			byte[] newKeys = ReadPacket((byte)PacketType.NewKeys);
			new NewKeysMessage(newKeys, 0, newKeys.Length, Encoding);
			byte[] ivIn = deriver.DeriveKey('B', cipherIn.BlockSize);
			byte[] keyIn = deriver.DeriveKey('D', Math.Max(cipherIn.KeySize, 1));
			byte[] macKeyIn = deriver.DeriveKey('F', Math.Max(macIn.KeyLength, 1));
			SshPacketCodec oldDecoder = _decoder;
			_decoder = new SshPacketDecoder(oldDecoder, macIn.CreateTransform(macKeyIn), cipherIn.CreateTransform(keyIn, ivIn), compressIn != null);
			if (compressIn == "zlib" || (compressIn != null && IsAuthenticated))
				_decoder.SetCompressing();
			oldDecoder.DestroyState();
			hasher.Release();

			_delayedCompression = compressOut == "zlib@openssh.com" || compressIn == "zlib@openssh.com";
			ServerKey = hostKey;
			Cipher = string.Format("{0}, {1}, {2}/{3}", kexName, hostKeyName, cipherOut, macOut);
			Log(LogLevel.Debug, "Key exchange done: {0}.", Cipher);
			_state = previous;
		}

		private void SendRaw(byte[] data)
		{
			int offset = 0;
			while (offset < data.Length)
				offset += _socket.Send(data, offset, data.Length - offset, SocketFlags.None);
		}

		private void ReadExact(byte[] buffer, int offset, int count)
		{
			while (count > 0)
			{
				int n;
				try
				{
					n = _socket.Receive(buffer, offset, count, SocketFlags.None);
				}
				catch (SocketException e) when (e.SocketErrorCode == SocketError.TimedOut || e.SocketErrorCode == SocketError.WouldBlock)
				{
					throw new SshException("Timeout exceeded.", e, SshExceptionStatus.Timeout);
				}
				if (n <= 0)
				{
					_state = SshState.Closed;
					throw new SshException("Connection has been closed by the remote connection end.", null, SshExceptionStatus.ConnectionClosed);
				}
				offset += n;
				count -= n;
			}
		}

		private void SendPayload(byte[] payload)
		{
			lock (_sendLock)
			{
				byte[] encoded = new byte[payload.Length + 1024];
				int length = _encoder.EncodePacket(payload, payload.Length, encoded);
				SendRaw(encoded.AsSpan(0, length).ToArray());
			}
		}

		/// <summary>
		/// Sends a transport-layer message.
		/// </summary>
		internal void WritePacket(TransportMessage packet, bool flush)
		{
			SendPayload(packet.ToArray(Encoding));
		}

		internal void WritePacket(ExtendedPacket packet)
		{
			SendPayload(packet.ToArray(Encoding));
		}

		/// <summary>
		/// Reads the next packet; transport messages (ignore, debug, disconnect, unimplemented) are
		/// handled here.
		/// </summary>
		private byte[] ReceivePacket()
		{
			lock (_receiveLock)
			{
				while (true)
				{
					int block = _decoder.BlockLength;
					if (_receiveBuffer.Length < block)
						_receiveBuffer = new byte[block];
					ReadExact(_receiveBuffer, 0, block);
					_decoder.Decode(_receiveBuffer);
					int total = _decoder.GetPacketLength(_receiveBuffer);
					if (total > 256 * 1024 + 1024)
						throw new SshException(SshExceptionCode.ProtocolError, "Received packet is too long.");
					if (_receiveBuffer.Length < total)
						Array.Resize(ref _receiveBuffer, total);
					ReadExact(_receiveBuffer, block, total - block);
					byte[] contents;
					int length = _decoder.DecodePacket(_receiveBuffer, out contents);
					byte[] payload = contents.AsSpan(0, length).ToArray();

					switch ((PacketType)payload[0])
					{
						case PacketType.Ignore:
						case PacketType.Unimplemented:
						case PacketType.ExtInfo:
							continue;
						case PacketType.Debug:
							Log(LogLevel.Debug, "Server debug message: {0}", new DebugMessage(payload, 0, length, Encoding).Message);
							continue;
						case PacketType.Disconnect:
							var disconnect = new DisconnectMessage(payload, 0, length, Encoding);
							_state = SshState.Closed;
							throw new SshException(disconnect.ReasonCode, true, "Disconnected by the server: " + disconnect.Description + ".", null);
					}
					return payload;
				}
			}
		}

		/// <summary>
		/// Reads the next packet, which must be of the given type (key exchange).
		/// </summary>
		internal byte[] ReadPacket(byte type)
		{
			byte[] payload = ReceivePacket();
			if (payload[0] != type)
				throw new SshException(SshExceptionCode.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", payload[0]));
			return payload;
		}

		/// <summary>
		/// Reads and handles one connection-layer packet; false when none came within the time.
		/// </summary>
		internal bool ProcessIncoming(int microSeconds)
		{
			lock (_receiveLock)
			{
				if (_state == SshState.Closed)
					throw new SshException("Connection has been closed.", null, SshExceptionStatus.ConnectionClosed);
				if (microSeconds >= 0 && !_socket.Poll(microSeconds, SocketSelectMode.SelectRead))
					return false;
				Dispatch(ReceivePacket());
				return true;
			}
		}

		/// <summary>
		/// Handles incoming packets until the condition holds or the time-out passes.
		/// </summary>
		internal void WaitFor(Func<bool> condition)
		{
			int start = Environment.TickCount;
			while (!condition())
			{
				int left = _timeout < 0 ? 1000 : _timeout - (Environment.TickCount - start);
				if (left <= 0)
					throw new SshException("Timeout exceeded.", null, SshExceptionStatus.Timeout);
				ProcessIncoming(Math.Min(left, 1000) * 1000);
			}
		}

		private void Dispatch(byte[] payload)
		{
			var reader = new PacketReader(payload, 1, payload.Length - 1, Encoding);
			switch ((PacketType)payload[0])
			{
				case PacketType.KexInit:
					KeyExchange(payload);
					return;

				case PacketType.GlobalRequest:
					reader.ReadString();
					if (reader.ReadBoolean())
						SendPayload(new[] { (byte)PacketType.RequestFailure });
					return;

				case PacketType.RequestSuccess:
					if (reader.Remaining >= 4)
						_globalRequestPort = reader.ReadUInt32();
					_globalRequestResult = true;
					return;

				case PacketType.RequestFailure:
					_globalRequestResult = false;
					return;

				case PacketType.ChannelOpen:
					OnChannelOpen(payload);
					return;

				case PacketType.UserauthBanner:
					OnBannerReceived(new SshMessageEventArgs(new UserauthBannerPacket(payload, 0, payload.Length, Encoding).Banner));
					return;
			}

			if (payload[0] >= (byte)PacketType.ChannelOpenConfirmation && payload[0] <= (byte)PacketType.ChannelFailure)
			{
				SshChannel channel;
				uint number = reader.ReadUInt32();
				lock (_channels)
					_channels.TryGetValue(number, out channel);
				if (channel != null)
					channel.Handle(payload);
				return;
			}

			if (payload[0] >= (byte)PacketType.UserauthRequest && payload[0] < (byte)PacketType.GlobalRequest)
			{
				_authReply = payload;
				return;
			}

			SendPayload(new UnimplementedMessage(_decoder.PacketCount).ToArray(Encoding));
		}

		private Thread _backgroundReader;

		/// <summary>
		/// Starts reading packets on a background thread (for channels that are driven by events,
		/// such as tunnels); it ends with the session.
		/// </summary>
		internal void StartBackgroundProcessing()
		{
			lock (_channels)
			{
				if (_backgroundReader != null)
					return;
				_backgroundReader = new Thread(() =>
				{
					try
					{
						while (_state != SshState.Closed)
							ProcessIncoming(50000);
					}
					catch (Exception e)
					{
						Log(LogLevel.Debug, "Background reader stopped: {0}", e.Message);
					}
				}) { IsBackground = true, Name = "SSH reader" };
				_backgroundReader.Start();
			}
		}

		/// <summary>
		/// Sends a keep-alive request the server answers without side effects.
		/// </summary>
		public void KeepAlive()
		{
			var w = new PacketWriter(Encoding);
			w.WriteByte((byte)PacketType.GlobalRequest);
			w.WriteString("keepalive@openssh.com");
			w.WriteBoolean(true);
			_globalRequestResult = null;
			SendPayload(w.ToArray());
			WaitFor(() => _globalRequestResult != null);
		}

		public void Disconnect()
		{
			Disconnect(SshExceptionCode.ByApplication, "Connection closed by the client.");
		}

		private void Disconnect(SshExceptionCode reason, string description)
		{
			if (_state == SshState.Closed)
				return;
			try
			{
				WritePacket(new DisconnectMessage((uint)reason, description), true);
			}
			catch (Exception e)
			{
				Log(LogLevel.Debug, "Error while sending disconnect message: {0}", e.Message);
			}
			_state = SshState.Closed;
		}

		public void Dispose()
		{
			_state = SshState.Closed;
			try
			{
				_socket.Close();
			}
			catch (SocketException)
			{
			}
			lock (_channels)
			{
				foreach (SshChannel channel in _channels.Values)
					channel.OnSessionClosed();
				_channels.Clear();
			}
		}

		#endregion

		#region authentication

		private byte[] _authReply;

		private byte[] UserauthRequest(string userName, string method, Action<PacketWriter> fields)
		{
			var w = new PacketWriter(Encoding);
			w.WriteByte((byte)PacketType.UserauthRequest);
			w.WriteString(userName);
			w.WriteString(ConnectionService);
			w.WriteString(method);
			if (fields != null)
				fields(w);
			return w.ToArray();
		}

		/// <summary>
		/// Sends the request and waits for the server's answer (banners are raised meanwhile).
		/// </summary>
		private byte[] SendAuthRequest(byte[] request)
		{
			_authReply = null;
			SendPayload(request);
			WaitFor(() => _authReply != null);
			return _authReply;
		}

		private void DemandAuthenticationState()
		{
			if (_state != SshState.Ready)
				throw new InvalidOperationException("Session is not ready.");
			if (IsAuthenticated)
				throw new InvalidOperationException("Already authenticated to the server.");
		}

		/// <summary>
		/// Authenticates with the "keyboard-interactive" method, answering the prompts through the
		/// AuthenticationRequest event.
		/// </summary>
		public void Authenticate(string userName)
		{
			DemandAuthenticationState();
			if (!KeyboardInteractive(userName, null))
				throw new SshException("Authentication failed.", null, SshExceptionStatus.OperationFailure);
		}

		/// <summary>
		/// Authenticates with a private key, a password, or both (key first unless the
		/// TryPasswordFirst option is set); a server that takes no "password" method gets the
		/// password through "keyboard-interactive".
		/// </summary>
		public void Authenticate(string userName, string password, SshPrivateKey privateKey)
		{
			DemandAuthenticationState();
			string[] allowed = null;
			bool passwordFirst = password != null && (Options & SshOptions.TryPasswordFirst) != 0;
			if (passwordFirst && TryPassword(userName, password, ref allowed))
				return;
			if (privateKey != null && TryPublicKey(userName, privateKey, ref allowed))
				return;
			if (!passwordFirst && password != null && TryPassword(userName, password, ref allowed))
				return;
			throw new SshException(password == null ? "Public key authentication failed." : "Password authentication failed.", null, SshExceptionStatus.OperationFailure);
		}

		// "publickey" with a signature over the session id and the request (RFC 4252 section 7)
		private bool TryPublicKey(string userName, SshPrivateKey privateKey, ref string[] allowed)
		{
			byte[] blob = privateKey.GetPublicKeyBlob();
			string algorithm = privateKey.SignatureAlgorithm;
			if ((Options & SshOptions.EnsureKeyAcceptable) != 0)
			{
				// ask first whether the server would take the key (no signature)
				byte[] answer = SendAuthRequest(UserauthRequest(userName, "publickey", w =>
				{
					w.WriteBoolean(false);
					w.WriteString(algorithm);
					w.WriteString(blob, 0, blob.Length);
				}));
				if (answer[0] != (byte)PacketType.UserauthInfoRequest && !IsSuccess(userName, answer, ref allowed))
					return false;
				if (IsAuthenticated)
					return true;
			}
			byte[] request = UserauthRequest(userName, "publickey", w =>
			{
				w.WriteBoolean(true);
				w.WriteString(algorithm);
				w.WriteString(blob, 0, blob.Length);
			});
			var signed = new PacketWriter(Encoding);
			signed.WriteString(_sessionId, 0, _sessionId.Length);
			signed.WriteRaw(request, 0, request.Length);
			byte[] signature = privateKey.Sign(signed.ToArray());
			var full = new PacketWriter(Encoding);
			full.WriteRaw(request, 0, request.Length);
			full.WriteString(signature, 0, signature.Length);
			return IsSuccess(userName, SendAuthRequest(full.ToArray()), ref allowed);
		}

		private bool TryPassword(string userName, string password, ref string[] allowed)
		{
			if (allowed == null || Array.IndexOf(allowed, "password") >= 0)
			{
				byte[] reply = SendAuthRequest(UserauthRequest(userName, "password", w =>
				{
					w.WriteBoolean(false);
					w.WriteString(password);
				}));
				if (reply[0] == (byte)PacketType.UserauthInfoRequest)
					throw new SshException("Password has expired and must be changed.", null, SshExceptionStatus.PasswordChangeRequired);
				if (IsSuccess(userName, reply, ref allowed))
					return true;
			}
			return allowed != null && Array.IndexOf(allowed, "keyboard-interactive") >= 0 && KeyboardInteractive(userName, password);
		}

		/// <summary>
		/// GSSAPI needs the platform's Kerberos/NTLM security provider, which is not available here.
		/// </summary>
		public void Authenticate(SshGssApiCredentials credentials)
		{
			throw new SshException("GSSAPI authentication is not available on this platform.", null, SshExceptionStatus.OperationFailure);
		}

		/// <summary>
		/// True (and authenticated) on success; on failure the methods the server still allows.
		/// </summary>
		private bool IsSuccess(string userName, byte[] reply, ref string[] allowed)
		{
			if (reply[0] == (byte)PacketType.UserauthSuccess)
			{
				OnAuthenticated(userName);
				return true;
			}
			if (reply[0] != (byte)PacketType.UserauthFailure)
				throw new SshException(SshExceptionCode.ProtocolError, string.Format(CultureInfo.InvariantCulture, "Unexpected packet {0}.", reply[0]));
			allowed = new UserauthFailurePacket(reply, 0, reply.Length, Encoding).AuthenticationsAllowed;
			return false;
		}

		/// <summary>
		/// Runs "keyboard-interactive" (RFC 4256); with a password, prompts that don't echo get it,
		/// otherwise the AuthenticationRequest event supplies the answers.
		/// </summary>
		private bool KeyboardInteractive(string userName, string password)
		{
			byte[] reply = SendAuthRequest(UserauthRequest(userName, "keyboard-interactive", w =>
			{
				w.WriteString("");
				w.WriteString("");
			}));
			while (reply[0] == (byte)PacketType.UserauthInfoRequest)
			{
				var info = new UserauthInfoRequestPacket(reply, 0, reply.Length, Encoding);
				string[] responses;
				if (password != null)
				{
					responses = new string[info.Prompts.Length];
					for (int i = 0; i < responses.Length; i++)
						responses[i] = info.PromptsVisibility[i] ? "" : password;
				}
				else
				{
					var e = new SshAuthenticationRequestEventArgs(info.Name, info.Instruction, info.Prompts, info.PromptsVisibility);
					OnAuthenticationRequest(e);
					if (e.Cancel || e.WasIgnored)
					{
						Disconnect(SshExceptionCode.AuthCancelledByUser, "Authentication cancelled by the user.");
						throw new SshException(SshExceptionCode.AuthCancelledByUser, "Authentication was cancelled.");
					}
					responses = e.Items.GetResponses();
				}
				reply = SendAuthRequest(new UserauthInfoResponsePacket(responses).ToArray(Encoding));
			}
			string[] allowed = null;
			return IsSuccess(userName, reply, ref allowed);
		}

		private void OnAuthenticated(string userName)
		{
			UserName = userName;
			IsAuthenticated = true;
			if (_delayedCompression)
			{
				_encoder.SetCompressing();
				_decoder.SetCompressing();
			}
		}

		#endregion

		#region channels

		private void DemandAuthenticated()
		{
			if (!IsAuthenticated)
				throw new InvalidOperationException("Not authenticated to the server.");
		}

		internal void SendChannelPacket(byte[] payload)
		{
			SendPayload(payload);
		}

		internal void SendChannelPacket(ExtendedPacket packet)
		{
			WritePacket(packet);
		}

		internal void RemoveChannel(SshChannel channel)
		{
			lock (_channels)
				_channels.Remove(channel.LocalChannelNumber);
		}

		private SshChannel CreateChannel(SshChannelType type)
		{
			lock (_channels)
			{
				var channel = new SshChannel(this, type, _nextChannelNumber++, DefaultWindowSize);
				_channels.Add(channel.LocalChannelNumber, channel);
				return channel;
			}
		}

		public SshChannel OpenSession()
		{
			return OpenChannel(SshChannelType.Session, DefaultMaximumPacketSize);
		}

		public SshChannel OpenChannel(SshChannelType type, int maximumPacketSize)
		{
			if (type != SshChannelType.Session)
				throw new ArgumentException("Use OpenTcpIpTunnel for TCP/IP channels.", "type");
			return OpenChannel(type, maximumPacketSize, new object[0]);
		}

		/// <summary>
		/// Opens a "direct-tcpip" channel to the host and port, as seen from the server.
		/// </summary>
		public SshChannel OpenTcpIpTunnel(string host, int port)
		{
			return OpenChannel(SshChannelType.DirectTcpIp, DefaultMaximumPacketSize, new object[] { host, port });
		}

		private SshChannel OpenChannel(SshChannelType type, int maximumPacketSize, object[] extra)
		{
			DemandAuthenticated();
			SshChannel channel = CreateChannel(type);
			WritePacket(new ChannelOpenPacket(channel, maximumPacketSize, extra));
			WaitFor(() => channel.State != SshChannelState.None);
			if (channel.State != SshChannelState.Connected)
			{
				RemoveChannel(channel);
				throw new SshException("Unable to open channel: " + channel.OpenFailure + ".", null, SshExceptionStatus.OperationFailure);
			}
			return channel;
		}

		/// <summary>
		/// A socket factory whose sockets connect through this session ("direct-tcpip" channels),
		/// so other protocols can run over the SSH connection.
		/// </summary>
		public ISocketFactory ToSocketFactory()
		{
			return new TunnelSocketFactory(this);
		}

		private sealed class TunnelSocketFactory : ISocketFactory
		{
			private readonly SshSession _session;

			public TunnelSocketFactory(SshSession session) { _session = session; }

			public ISocket CreateSocket() { return new SshTunnelSocket(_session); }
		}

		/// <summary>
		/// Asks the server to listen on the address and port and forward connections back
		/// ("tcpip-forward"); they arrive as ForwardingRequest events.
		/// </summary>
		public SshForwardingHandle StartTcpIpForward(string address, int port)
		{
			DemandAuthenticated();
			var w = new PacketWriter(Encoding);
			w.WriteByte((byte)PacketType.GlobalRequest);
			w.WriteString("tcpip-forward");
			w.WriteBoolean(true);
			w.WriteString(address);
			w.WriteUInt32((uint)port);
			_globalRequestResult = null;
			_globalRequestPort = (uint)port;
			SendPayload(w.ToArray());
			WaitFor(() => _globalRequestResult != null);
			if (_globalRequestResult != true)
				throw new SshException("Server refused port forwarding.", null, SshExceptionStatus.OperationFailure);
			var handle = new SshForwardingHandle { Address = address, Port = (int)_globalRequestPort };
			lock (_forwardings)
				_forwardings.Add(handle);
			return handle;
		}

		public void StopTcpIpForward(SshForwardingHandle handle)
		{
			lock (_forwardings)
				_forwardings.Remove(handle);
			var w = new PacketWriter(Encoding);
			w.WriteByte((byte)PacketType.GlobalRequest);
			w.WriteString("cancel-tcpip-forward");
			w.WriteBoolean(false);
			w.WriteString(handle.Address);
			w.WriteUInt32((uint)handle.Port);
			SendPayload(w.ToArray());
		}

		private void OnChannelOpen(byte[] payload)
		{
			ChannelOpenPacket open;
			try
			{
				open = new ChannelOpenPacket(payload, 0, payload.Length, Encoding);
			}
			catch (NotSupportedException)
			{
				var reader = new PacketReader(payload, 1, payload.Length - 1, Encoding);
				reader.ReadString();
				WritePacket(new ChannelOpenFailurePacket(reader.ReadUInt32(), 3, "Unknown channel type"));
				return;
			}

			SshForwardingHandle handle = null;
			if (open.ChannelType == ChannelOpenPacket.ForwardedTcpIpChannelName)
			{
				uint port = (uint)open.Extra[1];
				lock (_forwardings)
					handle = _forwardings.Find(h => (uint)h.Port == port);
			}
			var handler = ForwardingRequest;
			if (handle == null || handler == null)
			{
				RejectChannel(open);
				return;
			}
			var e = new ForwardingRequestEventArgs(this, handle, open);
			handler(this, e);
			if (e.Accepted == null)
				RejectChannel(open);
		}

		/// <summary>
		/// Accepts a channel the server opened.
		/// </summary>
		internal SshChannel AcceptChannel(ChannelOpenPacket open)
		{
			SshChannel channel = CreateChannel(SshChannelType.ForwardedTcpIp);
			channel.Accept(open.SenderChannel, open.InitialWindowSize, open.MaximumPacketSize);
			WritePacket(new ChannelOpenConfirmationPacket(open.SenderChannel, channel.LocalChannelNumber, (uint)channel.LocalWindowSize, DefaultMaximumPacketSize));
			return channel;
		}

		/// <summary>
		/// Refuses a channel the server opened.
		/// </summary>
		internal void RejectChannel(ChannelOpenPacket open)
		{
			WritePacket(new ChannelOpenFailurePacket(open.SenderChannel, 1, "Administratively prohibited"));
		}

		#endregion
	}
}
