using System;

namespace Rebex.Net
{
	/// <summary>
	/// A channel the server opened for a remote forwarding, with the originator it reported.
	/// </summary>
	internal class OpenedForwardingChannel
	{
		public OpenedForwardingChannel(SshChannel channel, string originatorAddress, int originatorPort)
		{
			Channel = channel;
			OriginatorAddress = originatorAddress;
			OriginatorPort = originatorPort;
		}

		public SshChannel Channel { get; private set; }

		public string OriginatorAddress { get; private set; }

		public int OriginatorPort { get; private set; }
	}

	/// <summary>
	/// Outcome of a global request (such as "tcpip-forward"); only Success carries data, the port.
	/// </summary>
	internal enum GlobalRequestOutcome
	{
		Rejected,
		Failure,
		Success,
	}

	/// <summary>
	/// A TLS debug event: what happened, in which direction, and the raw message if any.
	/// </summary>
	public class TlsDebugEventArgs : EventArgs
	{
		internal TlsDebugEventArgs(TlsDebugEventGroup group, TlsDebugEventSource source, TlsDebugLevel level, string message, byte[] rawData)
		{
			Group = group;
			Source = source;
			Level = level;
			Message = message;
			RawData = rawData;
		}

		public TlsDebugEventGroup Group { get; private set; }

		public TlsDebugEventSource Source { get; private set; }

		public TlsDebugLevel Level { get; private set; }

		public string Message { get; private set; }

		public byte[] RawData { get; private set; }
	}
}
