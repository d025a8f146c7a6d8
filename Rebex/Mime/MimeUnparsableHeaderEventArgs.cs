using System;

namespace Rebex.Mime
{
	/// <summary>
	/// Tells about a header whose value could not be parsed.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MimeUnparsableHeaderEventArgs : EventArgs
	{
		internal MimeUnparsableHeaderEventArgs(string name, string raw, MimeUnparsableHeaderStatus status, MimeUnparsableHeaderSeverity severity, Exception error)
		{
			Name = name;
			Raw = raw;
			Status = status;
			Severity = severity;
			Error = error;
		}

		public string Name { get; }
		public string Raw { get; }
		public MimeUnparsableHeaderStatus Status { get; }
		public MimeUnparsableHeaderSeverity Severity { get; }
		public Exception Error { get; }
	}
}
