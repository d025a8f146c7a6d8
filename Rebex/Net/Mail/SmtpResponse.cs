using System;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	/// <summary>
	/// A reply of an SMTP server: the three-digit code and the text of its lines (RFC 5321, 4.2).
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class SmtpResponse
	{
		private readonly int _code;
		private readonly string _description;
		private readonly string _raw;

		public SmtpResponse(int code, string description, string raw)
		{
			_code = code;
			_description = description;
			_raw = raw;
		}

		public int Code => _code;

		/// <summary>The text of the reply without the codes, lines joined by line breaks.</summary>
		public string Description => _description;

		/// <summary>The reply as received.</summary>
		public string Raw => _raw;

		/// <summary>The first digit: 2 success, 3 intermediate, 4 transient and 5 permanent failure.</summary>
		public int Group => _code / 100;

		public bool Success => _code >= 200 && _code < 400;

		public override string ToString() => _raw;
	}
}
