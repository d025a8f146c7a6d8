using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;

namespace Rebex.Net
{
	/// <summary>
	/// A channel of an SSH session (RFC 4254): a session channel that runs a command or shell,
	/// or a TCP/IP tunnel. Data is buffered as it arrives; the local window is re-opened as it is read.
	/// </summary>
	public class SshChannel : IDisposable
	{
		private readonly SshSession _session;
		private readonly SshChannelType _type;
		private readonly uint _localNumber;
		private readonly int _localWindowSize;
		private readonly MemoryStream _incoming = new MemoryStream();
		private int _incomingRead;
		private uint _remoteNumber;
		private long _remoteWindow;
		private int _remoteMaximumPacket;
		private int _consumed;
		private SshChannelState _state;
		private bool _eofReceived;
		private bool _eofSent;
		private bool _closeSent;
		private bool? _requestResult;

		internal SshChannel(SshSession session, SshChannelType type, uint localNumber, int localWindowSize)
		{
			_session = session;
			_type = type;
			_localNumber = localNumber;
			_localWindowSize = localWindowSize;
			TerminalWidth = 80;
			TerminalHeight = 25;
		}

		public event EventHandler<SshExtendedDataReceivedEventArgs> ExtendedDataReceived;

		public SshChannelType Type { get { return _type; } }

		public SshChannelState State { get { return _state; } }

		internal SshSession Session { get { return _session; } }

		internal uint LocalChannelNumber { get { return _localNumber; } }

		internal int LocalWindowSize { get { return _localWindowSize; } }

		internal string OpenFailure { get; private set; }

		public string Identifier { get { return string.Format(CultureInfo.InvariantCulture, "{0}:{1}", _localNumber, _remoteNumber); } }

		/// <summary>
		/// What happens to extended data (stderr). NormalAndStderrSeparately (used by the tunnel
		/// relay) raises ExtendedDataReceived with the stderr code for every arrival, a zero-length
		/// one at the end of data, and has the session read packets in the background.
		/// </summary>
		public SshChannelExtendedDataMode ExtendedDataMode
		{
			get { return _extendedDataMode; }
			set
			{
				_extendedDataMode = value;
				if (value == SshChannelExtendedDataMode.NormalAndStderrSeparately)
					_session.StartBackgroundProcessing();
			}
		}

		private SshChannelExtendedDataMode _extendedDataMode;

		private bool Separately { get { return _extendedDataMode == SshChannelExtendedDataMode.NormalAndStderrSeparately; } }

		private void RaiseData(byte[] data)
		{
			ExtendedDataReceived?.Invoke(this, new SshExtendedDataReceivedEventArgs(SshExtendedDataTypeCode.Stderr, data, 0, data.Length));
		}

		public SshChannelExitStatus ExitStatus { get; private set; }

		public int ExitCode { get { return ExitStatus == null ? 0 : (int)ExitStatus.ExitCode; } }

		public int TerminalWidth { get; private set; }

		public int TerminalHeight { get; private set; }

		/// <summary>
		/// Bytes received and not read yet.
		/// </summary>
		public int Available { get { return GetAvailable(); } }

		public int GetAvailable()
		{
			lock (_incoming)
				return (int)_incoming.Length - _incomingRead;
		}

		/// <summary>
		/// Waits up to the time-out (in milliseconds) for data; returns the bytes available, or -1
		/// when the channel has ended and nothing is left to read.
		/// </summary>
		internal int WaitForData(int timeout)
		{
			Poll(timeout * 1000, SocketSelectMode.SelectRead);
			int available = GetAvailable();
			if (available > 0)
				return available;
			return _eofReceived || _state != SshChannelState.Connected ? -1 : 0;
		}

		#region packets from the session

		internal void Accept(uint remoteNumber, uint remoteWindow, uint remoteMaximumPacket)
		{
			_remoteNumber = remoteNumber;
			_remoteWindow = remoteWindow;
			_remoteMaximumPacket = (int)Math.Min(remoteMaximumPacket, SshSession.DefaultMaximumPacketSize);
			_state = SshChannelState.Connected;
		}

		internal void Handle(byte[] payload)
		{
			var reader = new PacketReader(payload, 5, payload.Length - 5, _session.Encoding);
			switch ((PacketType)payload[0])
			{
				case PacketType.ChannelOpenConfirmation:
					var confirmation = new ChannelOpenConfirmationPacket(payload, 0, payload.Length, _session.Encoding);
					Accept(confirmation.SenderChannel, confirmation.InitialWindowSize, (uint)confirmation.MaximumPacketSize);
					break;

				case PacketType.ChannelOpenFailure:
					OpenFailure = new ChannelOpenFailurePacket(payload, 0, payload.Length, _session.Encoding).ReasonDescription;
					_state = SshChannelState.Closed;
					break;

				case PacketType.ChannelWindowAdjust:
					_remoteWindow += reader.ReadUInt32();
					break;

				case PacketType.ChannelData:
					byte[] received = reader.ReadStringRaw();
					Append(received);
					if (Separately)
						RaiseData(received);
					break;

				case PacketType.ChannelExtendedData:
					uint code = reader.ReadUInt32();
					byte[] data = reader.ReadStringRaw();
					if (ExtendedDataMode == SshChannelExtendedDataMode.TreatAsNormalData)
						Append(data);
					else
						Consumed(data.Length);
					ExtendedDataReceived?.Invoke(this, new SshExtendedDataReceivedEventArgs((int)code, data, 0, data.Length));
					break;

				case PacketType.ChannelEof:
					_eofReceived = true;
					if (Separately)
						RaiseData(new byte[0]);
					break;

				case PacketType.ChannelClose:
					_eofReceived = true;
					_state = SshChannelState.Closed;
					SendClose();
					_session.RemoveChannel(this);
					if (Separately)
						RaiseData(new byte[0]);
					break;

				case PacketType.ChannelRequest:
					HandleRequest(reader);
					break;

				case PacketType.ChannelSuccess:
					_requestResult = true;
					break;

				case PacketType.ChannelFailure:
					_requestResult = false;
					break;
			}
		}

		private void HandleRequest(PacketReader reader)
		{
			string request = reader.ReadString();
			bool wantReply = reader.ReadBoolean();
			if (request == "exit-status")
			{
				ExitStatus = ExitStatus ?? new SshChannelExitStatus();
				ExitStatus.SetExitCode(reader.ReadUInt32());
			}
			else if (request == "exit-signal")
			{
				ExitStatus = ExitStatus ?? new SshChannelExitStatus();
				ExitStatus.SetExitSignal(reader.ReadString(), reader.ReadBoolean(), reader.ReadString());
			}
			if (wantReply)
				_session.SendChannelPacket(new RecipientChannelPacket(PacketType.ChannelFailure, _remoteNumber));
		}

		private void Append(byte[] data)
		{
			lock (_incoming)
			{
				if (_incomingRead == _incoming.Length)
				{
					_incoming.SetLength(0);
					_incomingRead = 0;
				}
				_incoming.Position = _incoming.Length;
				_incoming.Write(data, 0, data.Length);
			}
		}

		// re-opens the local window once half of it has been read
		private void Consumed(int count)
		{
			_consumed += count;
			if (_consumed >= _localWindowSize / 2 && _state == SshChannelState.Connected)
			{
				_session.SendChannelPacket(new ChannelWindowAdjustPacket(_remoteNumber, (uint)_consumed));
				_consumed = 0;
			}
		}

		internal void OnSessionClosed()
		{
			_eofReceived = true;
			_state = SshChannelState.Closed;
		}

		#endregion

		#region requests

		private void SendRequest(string request, Action<PacketWriter> fields)
		{
			if (_state != SshChannelState.Connected)
				throw new InvalidOperationException("Channel is not connected.");
			var w = new PacketWriter(_session.Encoding);
			w.WriteByte((byte)PacketType.ChannelRequest);
			w.WriteUInt32(_remoteNumber);
			w.WriteString(request);
			w.WriteBoolean(true);
			if (fields != null)
				fields(w);
			_requestResult = null;
			_session.SendChannelPacket(w.ToArray());
			_session.WaitFor(() => _requestResult != null || _state != SshChannelState.Connected);
			if (_requestResult != true)
				throw new SshException(string.Format(CultureInfo.InvariantCulture, "The '{0}' request was refused by the server.", request), null, SshExceptionStatus.OperationFailure);
		}

		/// <summary>
		/// Runs a command on the server.
		/// </summary>
		public void RequestExec(string command)
		{
			SendRequest("exec", w => w.WriteString(command));
		}

		public void RequestShell()
		{
			SendRequest("shell", null);
		}

		public void RequestSubsystem(string subsystem)
		{
			SendRequest("subsystem", w => w.WriteString(subsystem));
		}

		/// <summary>
		/// Asks for a pseudo-terminal of the given type and size (no terminal modes).
		/// </summary>
		public void RequestPseudoTerminal(string terminalType, int columns, int rows)
		{
			SendRequest("pty-req", w =>
			{
				w.WriteString(terminalType);
				w.WriteUInt32((uint)columns);
				w.WriteUInt32((uint)rows);
				w.WriteUInt32(0);
				w.WriteUInt32(0);
				w.WriteString(new byte[] { 0 }, 0, 1);
			});
			TerminalWidth = columns;
			TerminalHeight = rows;
		}

		public void SetTerminalSize(int columns, int rows)
		{
			var w = new PacketWriter(_session.Encoding);
			w.WriteByte((byte)PacketType.ChannelRequest);
			w.WriteUInt32(_remoteNumber);
			w.WriteString("window-change");
			w.WriteBoolean(false);
			w.WriteUInt32((uint)columns);
			w.WriteUInt32((uint)rows);
			w.WriteUInt32(0);
			w.WriteUInt32(0);
			_session.SendChannelPacket(w.ToArray());
			TerminalWidth = columns;
			TerminalHeight = rows;
		}

		/// <summary>
		/// Sends a break of the given length in milliseconds (RFC 4335).
		/// </summary>
		public void SendBreak(int breakLength)
		{
			var w = new PacketWriter(_session.Encoding);
			w.WriteByte((byte)PacketType.ChannelRequest);
			w.WriteUInt32(_remoteNumber);
			w.WriteString("break");
			w.WriteBoolean(false);
			w.WriteUInt32((uint)breakLength);
			_session.SendChannelPacket(w.ToArray());
		}

		#endregion

		#region data

		/// <summary>
		/// Sends the data, waiting for the server's window where needed.
		/// </summary>
		public int Send(byte[] buffer, int offset, int count)
		{
			int sent = 0;
			while (sent < count)
			{
				if (_state != SshChannelState.Connected || _eofSent)
					throw new SshException("Channel has been closed.", null, SshExceptionStatus.ConnectionClosed);
				_session.WaitFor(() => _remoteWindow > 0 || _state != SshChannelState.Connected);
				int chunk = (int)Math.Min(Math.Min(count - sent, _remoteMaximumPacket - 64), _remoteWindow);
				if (chunk <= 0)
					continue;
				_session.SendChannelPacket(new ChannelDataPacket(_remoteNumber, buffer, offset + sent, chunk));
				_remoteWindow -= chunk;
				sent += chunk;
			}
			return sent;
		}

		/// <summary>
		/// Reads received data, waiting for some; 0 means the server sent no more (EOF or close).
		/// </summary>
		public int Receive(byte[] buffer, int offset, int count)
		{
			_session.WaitFor(() => GetAvailable() > 0 || _eofReceived || _state != SshChannelState.Connected);
			int n;
			lock (_incoming)
			{
				n = Math.Min(count, (int)_incoming.Length - _incomingRead);
				Array.Copy(_incoming.GetBuffer(), _incomingRead, buffer, offset, n);
				_incomingRead += n;
			}
			if (n > 0)
				Consumed(n);
			return n;
		}

		/// <summary>
		/// Waits for data (or for the end of it) for up to the given time; true when a read
		/// would not block.
		/// </summary>
		public bool Poll(int microSeconds, SocketSelectMode mode)
		{
			if (mode != SocketSelectMode.SelectRead)
				return _state == SshChannelState.Connected;
			int start = Environment.TickCount;
			while (GetAvailable() == 0 && !_eofReceived && _state == SshChannelState.Connected)
			{
				long left = microSeconds < 0 ? 1000000 : microSeconds - (Environment.TickCount - start) * 1000L;
				if (left <= 0)
					break;
				_session.ProcessIncoming((int)Math.Min(left, 1000000));
			}
			return GetAvailable() > 0 || _eofReceived || _state != SshChannelState.Connected;
		}

		/// <summary>
		/// Tells the server no more data will be sent.
		/// </summary>
		public void SendEof()
		{
			if (_eofSent || _state != SshChannelState.Connected)
				return;
			_eofSent = true;
			_session.SendChannelPacket(new RecipientChannelPacket(PacketType.ChannelEof, _remoteNumber));
		}

		private void SendClose()
		{
			if (_closeSent)
				return;
			_closeSent = true;
			try
			{
				_session.SendChannelPacket(new RecipientChannelPacket(PacketType.ChannelClose, _remoteNumber));
			}
			catch (Exception e) when (e is SocketException || e is SshException)
			{
				// the session is already gone
			}
		}

		/// <summary>
		/// Closes the channel and waits for the server to close its end.
		/// </summary>
		public void Close()
		{
			if (_state != SshChannelState.Connected)
				return;
			SendClose();
			_session.WaitFor(() => _state != SshChannelState.Connected);
		}

		/// <summary>
		/// Sends EOF and closes the channel without waiting.
		/// </summary>
		public void Shutdown()
		{
			if (_state != SshChannelState.Connected)
				return;
			SendEof();
			SendClose();
		}

		public void Dispose()
		{
			Shutdown();
		}

		#endregion
	}
}
