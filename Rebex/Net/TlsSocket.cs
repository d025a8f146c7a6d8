using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Authentication.ExtendedProtection;
using System.Security.Cryptography.X509Certificates;
using Rebex.Security.Certificates;

namespace Rebex.Net
{
	/// <summary>
	/// TLS/SSL settings shared by the mail clients (the allowed protocol versions and how the
	/// server certificate is checked).
	/// </summary>
	[Serializable]
	public class SslSettings
	{
		public SslSettings()
		{
			SslAllowedVersions = TlsVersion.Any;
		}

		/// <summary>
		/// TLS/SSL versions the client may agree to.
		/// </summary>
		public TlsVersion SslAllowedVersions { get; set; }

		/// <summary>
		/// Accepts any server certificate (for testing only).
		/// </summary>
		public bool SslAcceptAllCertificates { get; set; }

		internal TlsParameters ToParameters()
		{
			var parameters = new TlsParameters();
			parameters.Version = SslAllowedVersions;
			if (SslAcceptAllCertificates)
				parameters.CertificateVerifier = CertificateVerifier.AcceptAll;
			return parameters;
		}
	}

	/// <summary>
	/// Parameters of one TLS negotiation.
	/// </summary>
	public partial class TlsParameters
	{
		public TlsParameters()
		{
			Version = TlsVersion.Any;
		}

		public TlsVersion Version { get; set; }

		/// <summary>
		/// Name the server certificate must be issued for.
		/// </summary>
		public string CommonName { get; set; }

		/// <summary>
		/// Decides whether the server certificate is accepted; the default verifier when null.
		/// </summary>
		public ICertificateVerifier CertificateVerifier { get; set; }

		public TlsParameters Clone()
		{
			return (TlsParameters)MemberwiseClone();
		}

		internal SslProtocols GetProtocols()
		{
			if ((Version & TlsVersion.Any) == TlsVersion.Any)
				return SslProtocols.None; // the system's choice
			SslProtocols protocols = SslProtocols.None;
#pragma warning disable SYSLIB0039, CS0618
			if ((Version & TlsVersion.SSL30) != 0) protocols |= SslProtocols.Ssl3;
			if ((Version & TlsVersion.TLS10) != 0) protocols |= SslProtocols.Tls;
			if ((Version & TlsVersion.TLS11) != 0) protocols |= SslProtocols.Tls11;
#pragma warning restore SYSLIB0039, CS0618
			if ((Version & TlsVersion.TLS12) != 0) protocols |= SslProtocols.Tls12;
			return protocols;
		}
	}

	/// <summary>
	/// Decides whether a server certificate chain is accepted.
	/// </summary>
	public interface ICertificateVerifier
	{
		TlsCertificateAcceptance Verify(TlsSocket socket, string commonName, CertificateChain certificateChain);
	}

	/// <summary>
	/// The built-in verifiers: Default validates the chain against the system's trusted roots and
	/// the common name; AcceptAll accepts any certificate.
	/// </summary>
	public class CertificateVerifier : ICertificateVerifier
	{
		private readonly bool _acceptAll;

		private CertificateVerifier(bool acceptAll)
		{
			_acceptAll = acceptAll;
		}

		public static readonly ICertificateVerifier Default = new CertificateVerifier(false);

		public static readonly ICertificateVerifier AcceptAll = new CertificateVerifier(true);

		public TlsCertificateAcceptance Verify(TlsSocket socket, string commonName, CertificateChain certificateChain)
		{
			if (_acceptAll)
				return TlsCertificateAcceptance.Accept;
			return certificateChain.Validate(commonName).ToAcceptance();
		}
	}

	/// <summary>
	/// Owner of a TLS connection that lets the user decide about the server certificate.
	/// </summary>
	internal interface ISslNetworkSession
	{
		bool HasValidationHandler { get; }

		void FireValidatingCertificate(SslCertificateValidationEventArgs validationArgs);

		SslSettings Settings { get; }
	}

	/// <summary>
	/// Passes certificate validation to the ValidatingCertificate event of the owner when it has a
	/// handler; otherwise to the verifier it wraps (the default verifier when none).
	/// </summary>
	internal sealed class CertificateVerifierWrapper : ICertificateVerifier
	{
		private readonly ISslNetworkSession _owner;
		private readonly ICertificateVerifier _inner;

		public CertificateVerifierWrapper(ISslNetworkSession owner, ICertificateVerifier inner)
		{
			_owner = owner;
			_inner = inner ?? CertificateVerifier.Default;
		}

		public TlsCertificateAcceptance Verify(TlsSocket socket, string commonName, CertificateChain certificateChain)
		{
			if (!_owner.HasValidationHandler)
				return _inner.Verify(socket, commonName, certificateChain);

			var args = new SslCertificateValidationEventArgs(socket, commonName, certificateChain);
			_owner.FireValidatingCertificate(args);
			return args.Result;
		}
	}

	/// <summary>
	/// Arguments of the ValidatingCertificate event: the server's chain, the expected name and the
	/// user's decision (rejected unless Accept is called).
	/// </summary>
	public class SslCertificateValidationEventArgs : EventArgs
	{
		internal SslCertificateValidationEventArgs(TlsSocket socket, string serverName, CertificateChain chain)
		{
			Socket = socket;
			ServerName = serverName;
			CertificateChain = chain;
			Result = TlsCertificateAcceptance.Other;
		}

		public TlsSocket Socket { get; private set; }

		public string ServerName { get; private set; }

		public CertificateChain CertificateChain { get; private set; }

		public Certificate Certificate { get { return CertificateChain.LeafCertificate; } }

		internal TlsCertificateAcceptance Result { get; private set; }

		public void Accept() { Result = TlsCertificateAcceptance.Accept; }

		public void Reject() { Result = TlsCertificateAcceptance.Other; }

	}

	/// <summary>
	/// A TLS/SSL client connection over another socket, negotiated by the .NET SslStream.
	/// </summary>
	public class TlsSocket : ISocket, IReadableWritableConnection
	{
		private readonly ISocket _inner;
		private SslStream _ssl;
		private TlsSession _session;
		private readonly byte[] _buffer = new byte[0x4000];
		private int _bufferOffset;
		private int _bufferLength;

		public TlsSocket(ISocket socket)
		{
			if (socket == null)
				throw new ArgumentNullException("socket");
			_inner = socket;
			Parameters = new TlsParameters();
		}

		public TlsParameters Parameters { get; set; }

		public ILogWriter LogWriter { get; set; }

		/// <summary>
		/// The negotiated session (null before Negotiate). SslStream shows neither the session ID nor the
		/// keys (its own session cache resumes sessions to the same target host), so the session is named by
		/// its handshake's tls-unique channel binding (RFC 5929) where the platform gives one, and holds no keys.
		/// </summary>
		public TlsSession Session { get { return _session; } }

		public TlsDebugLevel DebugLevel { get; set; }

		public event TlsDebugEventHandler Debug;

		/// <summary>
		/// Runs the TLS handshake as a client; the server certificate goes to the parameters' verifier.
		/// </summary>
		public void Negotiate()
		{
			TlsParameters parameters = Parameters ?? new TlsParameters();
			_ssl = new SslStream(new SocketStream(_inner), false, (sender, certificate, chain, errors) => VerifyServer(parameters, certificate, chain));
			OnDebug(TlsDebugEventGroup.StateChange, "Negotiating TLS/SSL.");
			try
			{
				var options = new SslClientAuthenticationOptions
				{
					TargetHost = parameters.CommonName ?? string.Empty,
					EnabledSslProtocols = parameters.GetProtocols(),
				};
				_ssl.AuthenticateAsClient(options);
			}
			catch (TlsException)
			{
				throw;
			}
			catch (AuthenticationException e)
			{
				throw new TlsException(e.InnerException != null ? e.Message + " " + e.InnerException.Message : e.Message, e.InnerException as TlsException ?? (Exception)e);
			}
			catch (IOException e)
			{
				throw new TlsException(e.Message, e);
			}
			OnDebug(TlsDebugEventGroup.StateChange, "TLS/SSL negotiation finished (" + _ssl.SslProtocol + ", " + _ssl.NegotiatedCipherSuite + ").");
			_session = new TlsSession(TlsSession.ToSessionId(GetUniqueBinding()), null, null, null, null);
		}

		private byte[] GetUniqueBinding()
		{
			using (ChannelBinding binding = _ssl.TransportContext?.GetChannelBinding(ChannelBindingKind.Unique))
			{
				if (binding == null || binding.IsInvalid || binding.Size == 0)
					return null;
				byte[] data = new byte[binding.Size];
				System.Runtime.InteropServices.Marshal.Copy(binding.DangerousGetHandle(), data, 0, data.Length);
				return data;
			}
		}

		int IReadableWritableConnection.Read(byte[] buffer, int offset, int count)
		{
			return Receive(buffer, offset, count, SocketFlags.None);
		}

		void IReadableWritableConnection.Write(byte[] buffer, int offset, int count)
		{
			Send(buffer, offset, count, SocketFlags.None);
		}

		private bool VerifyServer(TlsParameters parameters, X509Certificate certificate, X509Chain chain)
		{
			if (certificate == null)
				return false;
			CertificateChain certificates = CertificateChain.FromX509(certificate, chain);
			ICertificateVerifier verifier = parameters.CertificateVerifier ?? CertificateVerifier.Default;
			TlsCertificateAcceptance acceptance = verifier.Verify(this, parameters.CommonName, certificates);
			if (acceptance == TlsCertificateAcceptance.Accept)
				return true;
			OnDebug(TlsDebugEventGroup.Alert, "Server certificate rejected: " + acceptance + ".");
			throw new TlsException("Server certificate was rejected by the verifier because of " + acceptance + ".");
		}

		private void OnDebug(TlsDebugEventGroup group, string message)
		{
			if (LogWriter != null && LogWriter.Level <= LogLevel.Debug)
				LogWriter.Write(LogLevel.Debug, GetType(), 0, "TLS", message);
			TlsDebugEventHandler handler = Debug;
			if (handler != null && DebugLevel >= TlsDebugLevel.Important)
				handler(this, new TlsDebugEventArgs(group, TlsDebugEventSource.Unspecified, TlsDebugLevel.Important, message, null));
		}

		private void CheckSecure()
		{
			if (_ssl == null)
				throw new InvalidOperationException("TLS/SSL has not been negotiated.");
		}

		public int Send(byte[] buffer, int offset, int count, SocketFlags socketFlags)
		{
			CheckSecure();
			_ssl.Write(buffer, offset, count);
			_ssl.Flush();
			return count;
		}

		public int Receive(byte[] buffer, int offset, int count, SocketFlags socketFlags)
		{
			CheckSecure();
			if (_bufferLength == 0)
			{
				_bufferOffset = 0;
				_bufferLength = _ssl.Read(_buffer, 0, _buffer.Length);
				if (_bufferLength == 0)
					return 0;
			}
			int n = Math.Min(count, _bufferLength);
			Buffer.BlockCopy(_buffer, _bufferOffset, buffer, offset, n);
			_bufferOffset += n;
			_bufferLength -= n;
			return n;
		}

		/// <summary>
		/// Readable when decrypted data is waiting, or when the underlying socket has data.
		/// </summary>
		public bool Poll(int microSeconds, SocketSelectMode mode)
		{
			if (mode == SocketSelectMode.SelectRead && _bufferLength > 0)
				return true;
			return _inner.Poll(microSeconds, mode);
		}

		public IAsyncResult BeginSend(byte[] buffer, int offset, int count, SocketFlags socketFlags, AsyncCallback callback, object state)
		{
			return System.Threading.Tasks.Task.Run(() => Send(buffer, offset, count, socketFlags)).AsApm(callback, state);
		}

		public int EndSend(IAsyncResult asyncResult) { return ((System.Threading.Tasks.Task<int>)asyncResult).GetAwaiter().GetResult(); }

		public IAsyncResult BeginReceive(byte[] buffer, int offset, int count, SocketFlags socketFlags, AsyncCallback callback, object state)
		{
			return System.Threading.Tasks.Task.Run(() => Receive(buffer, offset, count, socketFlags)).AsApm(callback, state);
		}

		public int EndReceive(IAsyncResult asyncResult) { return ((System.Threading.Tasks.Task<int>)asyncResult).GetAwaiter().GetResult(); }

		public int Timeout { get { return _inner.Timeout; } set { _inner.Timeout = value; } }

		public int Available { get { return _bufferLength > 0 ? _bufferLength : _inner.Available; } }

		public bool Connected { get { return _inner.Connected; } }

		public SocketInformation Information { get { return _inner.Information; } }

		public EndPoint LocalEndPoint { get { return _inner.LocalEndPoint; } }

		public EndPoint RemoteEndPoint { get { return _inner.RemoteEndPoint; } }

		public SocketState GetConnectionState() { return _inner.GetConnectionState(); }

		public void Connect(EndPoint remoteEP) { _inner.Connect(remoteEP); }

		public void Connect(string serverName, int serverPort) { _inner.Connect(serverName, serverPort); }

		public IAsyncResult BeginConnect(EndPoint remoteEP, AsyncCallback callback, object state) { return _inner.BeginConnect(remoteEP, callback, state); }

		public IAsyncResult BeginConnect(string serverName, int serverPort, AsyncCallback callback, object state) { return _inner.BeginConnect(serverName, serverPort, callback, state); }

		public void EndConnect(IAsyncResult asyncResult) { _inner.EndConnect(asyncResult); }

		public IAsyncResult BeginListen(ISocket controlSocket, AsyncCallback callback, object state) { return _inner.BeginListen(controlSocket, callback, state); }

		public EndPoint EndListen(IAsyncResult asyncResult) { return _inner.EndListen(asyncResult); }

		public EndPoint Listen(ISocket controlSocket) { return _inner.Listen(controlSocket); }

		public IAsyncResult BeginAccept(AsyncCallback callback, object state) { return _inner.BeginAccept(callback, state); }

		public ISocket EndAccept(IAsyncResult asyncResult) { _inner.EndAccept(asyncResult); return this; }

		public ISocket Accept() { _inner.Accept(); return this; }

		public void Shutdown(SocketShutdown how)
		{
			if (_ssl != null && how != SocketShutdown.Receive)
				_ssl.ShutdownAsync().GetAwaiter().GetResult();
			_inner.Shutdown(how);
		}

		public void Close()
		{
			if (_ssl != null)
			{
				try { _ssl.ShutdownAsync().GetAwaiter().GetResult(); }
				catch (IOException) { }
				catch (InvalidOperationException) { }
				_ssl.Dispose();
			}
			_inner.Close();
		}

		/// <summary>
		/// The underlying socket as a stream for SslStream (and for the EWS HTTP connections, Net/EwsHttp.cs);
		/// disposing it closes the socket.
		/// </summary>
		internal sealed class SocketStream : Stream
		{
			private readonly ISocket _socket;

			public SocketStream(ISocket socket) { _socket = socket; }

			public override bool CanRead { get { return true; } }
			public override bool CanSeek { get { return false; } }
			public override bool CanWrite { get { return true; } }
			public override long Length { get { throw new NotSupportedException(); } }
			public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
			public override void Flush() { }
			public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
			public override void SetLength(long value) { throw new NotSupportedException(); }

			public override int Read(byte[] buffer, int offset, int count)
			{
				return _socket.Receive(buffer, offset, count, SocketFlags.None);
			}

			public override void Write(byte[] buffer, int offset, int count)
			{
				while (count > 0)
				{
					int sent = _socket.Send(buffer, offset, count, SocketFlags.None);
					offset += sent;
					count -= sent;
				}
			}

			protected override void Dispose(bool disposing)
			{
				if (disposing)
					_socket.Close();
				base.Dispose(disposing);
			}
		}
	}
}
