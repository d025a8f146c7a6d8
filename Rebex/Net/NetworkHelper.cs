using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Rebex.Net
{
	/// <summary>
	/// Host name resolution and TLS parameter checks shared by the protocol clients.
	/// </summary>
	internal static class NetworkHelper
	{
		/// <summary>
		/// All addresses of the host (IPv4 first), or the address itself for a literal.
		/// </summary>
		public static IList<IPAddress> ResolveHostAddresses(string serverName, int serverPort)
		{
			IPAddress address;
			if (IPAddress.TryParse(serverName, out address))
				return new[] { address };
			try
			{
				var result = new List<IPAddress>();
				IPAddress[] addresses = Dns.GetHostAddresses(serverName);
				foreach (IPAddress a in addresses)
					if (a.AddressFamily == AddressFamily.InterNetwork) result.Add(a);
				foreach (IPAddress a in addresses)
					if (a.AddressFamily != AddressFamily.InterNetwork) result.Add(a);
				return result;
			}
			catch (SocketException e)
			{
				throw new ProxySocketException(e, ProxySocketExceptionStatus.NameResolutionFailure);
			}
		}

		/// <summary>
		/// Throws TException(message, status) when the parameters allow no TLS/SSL version.
		/// </summary>
		public static void CheckTlsParameters<TException>(TlsParameters parameters, Enum status) where TException : Exception
		{
			if (parameters.Version == TlsVersion.None)
				throw (TException)Activator.CreateInstance(typeof(TException), "No TLS/SSL version is allowed.", status);
		}
	}

	/// <summary>
	/// Creates local files for downloads, reporting failures as the caller's exception type.
	/// </summary>
	internal static class FileHelper
	{
		public static Stream CreateFile(string path, Func<string, Exception, Exception> createException)
		{
			if (path == null)
				throw new ArgumentNullException("path");
			try
			{
				return new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is NotSupportedException)
			{
				throw createException("Local path is not a file path or you do not have permission to access it.", e);
			}
		}
	}

	/// <summary>
	/// A socket factory that writes each connection attempt to the owner's log; the default
	/// factory (direct connection) when none is given.
	/// </summary>
	internal sealed class LoggingSocketFactory : ISocketFactory
	{
		private readonly ISocketFactory _inner;
		private readonly ILogWriter _logWriter;

		private LoggingSocketFactory(ISocketFactory inner, ILogWriter logWriter)
		{
			_inner = inner;
			_logWriter = logWriter;
		}

		public static ISocketFactory Create(ISocketFactory factory, ILogWriter logWriter)
		{
			factory = factory ?? new Proxy();
			return logWriter == null ? factory : new LoggingSocketFactory(factory, logWriter);
		}

		public ISocket CreateSocket()
		{
			ISocket socket = _inner.CreateSocket();
			if (_logWriter.Level <= LogLevel.Debug)
				_logWriter.Write(LogLevel.Debug, _inner.GetType(), 0, "Info", "Creating socket using " + _inner.GetType().Name + ".");
			return socket;
		}
	}
}
