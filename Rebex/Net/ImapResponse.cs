using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;

namespace Rebex.Net
{
	internal class ImapParenthesis
	{
		private readonly string val;
		/// <summary>
		/// The private constructor limits instances to the two shared ones, so parentheses can be
		/// compared by reference.
		/// </summary>
		private ImapParenthesis(string v) { this.val = v; }

		public static readonly ImapParenthesis OpenParenthesis = new ImapParenthesis("(");
		public static readonly ImapParenthesis CloseParenthesis = new ImapParenthesis(")");

		public override string ToString()
		{
			return val;
		}
	}

	/// <summary>
	/// Contains info about connection to an IMAP server.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class ImapConnectionState
	{
		private readonly bool _connected;
		private readonly int _errorCode;

		internal ImapConnectionState(bool connected, int errorCode)
		{
			_connected = connected;
			_errorCode = errorCode;
		}

		/// <summary>
		/// This is a shared instance that reports the connection as connected with error code 0.
		/// </summary>
		static internal readonly ImapConnectionState Default = new ImapConnectionState(true, 0);

		/// <summary>
		/// Gets a value identifying whether the temrinal is connected to the server.
		/// </summary>
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		public bool Connection { get { return this._connected; } }

		/// <summary>
		/// Gets a value identifying whether the temrinal is connected to the server.
		/// </summary>
		public bool Connected { get { return this._connected; } }

		/// <summary>
		/// Gets the last native error code of the connection.
		/// </summary>
		public int NativeErrorCode { get { return this._errorCode; } }
	}
}

namespace Rebex.Net
{

	/// <summary>
	/// Represents a server response line.
	/// </summary>
	/// <remarks>
	///	<para><see cref="ImapResponseLine"/> objects are always returned from <see cref="ImapClient.GetNextResponse"/>, <see cref="ImapClient.GetNextUntaggedResponse"/> and <see cref="ImapClient.SendCommandGetResponse"/> methods.</para>
	/// <para><see cref="ImapResponseLine"/> objects are also passed to the <see cref="ImapClient.ResponseReceived"/>, <see cref="ImapClient.UntaggedResponseReceived"/>, <see cref="ImapClient.Alert"/> and <see cref="ImapClient.ParsingNonCriticalError"/> events.</para>
	/// </remarks>
	[Serializable]
	[ComVisible(false)]
	public class ImapResponseLine
	{
		private readonly string _raw;
		private readonly string _code;
		private readonly string _optionalCode;
		private string _parameters;
		private string _description;

		internal ImapResponseLine(string raw, string code, string optionalCode, string parameters, string description)
		{
			this._raw = raw;
			this._code = code;
			// A null optional code is stored as "", which is what GetLine(code, optional) compares
			// against.
			if(optionalCode != null)
				this._optionalCode = optionalCode;
			else
				this._optionalCode = "";
			this._parameters = parameters;
			this._description = description;
		}

		/// <summary>
		/// Gets a string with raw unparsed response line.
		/// </summary>
		public string Raw { get { return this._raw; } }

		/// <summary>
		/// Gets a string containing response code.
		/// </summary>
		public string Code { get { return this._code; } }

		/// <summary>
		/// Gets a string containing optional response code.
		/// </summary>
		/// <remarks>The property returns non-null value only if <c>Code</c> is <c>OK</c>, <c>NO</c> or <c>BAD</c>.</remarks>
		public string OptionalCode { get { return this._optionalCode; } }

		/// <summary>
		/// Gets a string containing response parameters.
		/// </summary>
		public string Parameters { get { return this._parameters; } }

		/// <summary>
		/// Gets a string containing human readable text of the response line.
		/// </summary>
		public string Description { get { return this._description; } }

		internal void ParseUnicodeWorkaround(ImapCommandKind command)
		{
			// This handles a FETCH line whose closing "...)]" part landed in the description. The
			// text up to ")]" is moved back into the parameters, and the description keeps what
			// follows ")] ".
			if (!this._parameters.EndsWith(")"))
			{
				if (command == ImapCommandKind.Fetch || command == ImapCommandKind.None)
				{

					int pos = this._description.LastIndexOf(")] ");
					if (pos >= 0)
					{
						// The position is advanced to include the ')'. The substring after pos + 2
						// skips the "] " that follows it.
						pos++;
						this._parameters = this._parameters + "] " + this._description.Substring(0, pos);
						this._description = this._description.Substring(pos + 2);
					}

				}
			}
		}
	}

	/// <summary>
	/// Represents a server response.
	/// </summary>
	/// <remarks>
	///	<para><see cref="ImapResponse"/> objects are always returned from <see cref="ImapClient.GetNextResponse"/>, <see cref="ImapClient.GetNextUntaggedResponse"/> and <see cref="ImapClient.SendCommandGetResponse"/> methods.</para>
	/// <para><see cref="ImapResponse"/> objects are also passed to the <see cref="ImapClient.ResponseReceived"/>, <see cref="ImapClient.UntaggedResponseReceived"/>, <see cref="ImapClient.Alert"/> and <see cref="ImapClient.ParsingNonCriticalError"/> events.</para>
	/// </remarks>
	[Serializable]
	[ComVisible(false)]
	public class ImapResponse
	{
		private readonly string _description;
		private readonly string _rawCode;
		private readonly ImapResponseCode _code;
		private readonly ImapResponseLine[] _response;
		private readonly ImapResponseKind _kind;
		private readonly byte[][] _literals;

		internal ImapResponse(ArrayList lines, string code, ImapResponseKind kind, ArrayList literals)
		{
			// A null code marks an unsolicited response, which has no status line.
			if (code == null) // unsolicited
			{
				this._rawCode = "";
				this._description = "";
				this._code = ImapResponseCode.Unsolicited;
			}
			else
			{
				int pos = code.IndexOf(' ');
				if (pos < 0)
				{
					this._rawCode = code;
					this._description = "";
				}
				else
				{
					this._rawCode = code.Substring(0, pos);

					string descr = code.Substring(pos + 1);
					bool hasResponseCode = false;
					if (descr.Length >= 3)
					{
						if (descr[0] == '[')
						{
							int pos2 = descr.IndexOf(']');
							// The ']' must come after at least one character inside the brackets.
							// For example, "[ALERT] text" gives the description "text".
							if (pos2 > 1)
							{
								if (descr.Length > pos2 + 1)
									this._description = descr.Substring(pos2 + 2);
								else
									this._description = "";
								// The bracketed response code is re-added as an untagged line,
								// such as "* OK [ALERT]". This lets it be found through GetLine
								// together with the other lines.
								lines.Add(String.Format(System.Globalization.CultureInfo.InvariantCulture, "* {0} {1}", this._rawCode.ToUpper(System.Globalization.CultureInfo.InvariantCulture), descr.Substring(0, pos2 + 1)));
								hasResponseCode = true;
							}
						}
					}
					if (!hasResponseCode)
						this._description = descr;
				}

				switch (this._rawCode.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
				{
					case "OK":
						this._code = ImapResponseCode.Ok;
						break;

					case "NO":
						this._code = ImapResponseCode.No;
						break;

					case "BAD":
						this._code = ImapResponseCode.Bad;
						break;

					case "+":
						this._code = ImapResponseCode.ContinuationRequest;
						break;

					default:
						this._code = ImapResponseCode.Unknown;
						break;
				}
			}

			this._kind = kind;
			
			// The literals argument must not be null. It is copied into an array so that
			// GetLiteral can check its index against the length.
			this._literals = (byte[][])literals.ToArray(typeof(byte[]));

			ArrayList response = new ArrayList();
			for (int i = 0; i < lines.Count; i++)
			{
				ImapResponseLine line = ParseLine((string)lines[i]);
				if(line != null)
					response.Add(line);
			}
			this._response = (ImapResponseLine[])response.ToArray(typeof(ImapResponseLine));
		}

		/// <summary>
		/// Gets a string containing human readable text of the response code (the last line only).
		/// </summary>
		public string Description { get { return this._description; } }

		/// <summary>
		/// Gets a value indicating response code.
		/// </summary>
		public ImapResponseCode Code { get { return this._code; } }

		internal string RawCode
		{
			get { return this._rawCode; }
		}

		/// <summary>
		/// Returns response lines instead of the <c>Response</c> property.
		/// </summary>
		/// <returns></returns>
		public ImapResponseLine[] GetLines()
		{
			return this._response;
		}
		internal ImapResponseLine[] GetResponseLines() { return this._response; }

		internal ImapResponseKind Kind { get { return this._kind; } }

		internal byte[] GetLiteral(int index)
		{
			if (index < 0 || index >= this._literals.Length)
				throw new ImapException("Unable to parse server response.", ImapExceptionStatus.ParsingError);

			return this._literals[index];
		}

		static private ImapResponseLine ParseLine(string line)
		{
			// This pattern matches status lines with a bracketed code, such as "OK [CODE rest]
			// text". It captures the status, the code, the text inside the brackets and the rest
			// of the line.
			string failure = "(OK|NO|BAD) \\[([a-zA-Z0-9-_]*)(?:\\]|\\x20([^\\]]*)(.*))";
			// This pattern matches other lines: an optional leading number, a keyword, and
			// optional parameters, such as "12 FETCH (...)".
			string response = "(?:(\\d+)\\x20)?(\\w*)(?:\\x20(.*))?";

			// The "^.." skips a two-character prefix, such as "* ", before matching either
			// pattern.
			string regexp = String.Format(System.Globalization.CultureInfo.InvariantCulture,
				"^..(?:" + failure + "|" + response + ")$");

			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(regexp, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			System.Text.RegularExpressions.Match m = regex.Match(line);

			if (!m.Success)
			{
				// An untagged line that does not parse is dropped. Any other line that does not
				// parse is treated as a protocol error.
				if (line.StartsWith("*"))
					return null; // unparsable
				
				throw new ImapException("Unable to parse server response.", ImapExceptionStatus.ParsingError);
			}

			string code = m.Groups[1].Value;
			string optionalCode = m.Groups[2].Value;
			string p1 = m.Groups[3].Value;
			string p2 = m.Groups[4].Value;
			// Group 5 holds the leading message number, for example "12" in "* 12 FETCH (...)".
			string _ = m.Groups[5].Value;
			string code2 = m.Groups[6].Value;
			string p3 = m.Groups[7].Value;

			if (code.Length > 0)
			{
				code = code.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
				optionalCode = optionalCode.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
				// For bracketed status lines, the text inside the brackets becomes the parameters,
				// and the text after ']' becomes the description.
				p3 = p1;
				p2 = p2.TrimStart(']',' ');
			}
			else
			{
				code = code2.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
				// A null optional code becomes "" in the ImapResponseLine constructor.
				optionalCode = null;
				if (_.Length > 0)
				{
					if (p3.Length > 0)
					{
						// The message number is put back in front of the parameters. For example,
						// "12" and "(FLAGS ())" give "12 (FLAGS ())".
						p3 = _ + " " + p3;
					}
					else
					{
						p3 = _;
					}
				}
			}

			return new ImapResponseLine(line, code, optionalCode, p3, p2);
		}

		internal ImapResponseLine GetLine(string code)
		{
			for (int i = 0; i < this._response.Length; i++)
			{
				// The comparison is exact and case-sensitive. Codes are upper-cased when parsed,
				// so callers must pass upper-case codes.
				if (this._response[i].Code == code)
					return this._response[i];
			}
			return null;
		}

		internal ImapResponseLine GetLine(string code, string optional)
		{
			if (optional == null)
				optional = "";

			for (int i = 0; i < this._response.Length; i++)
			{
				if (this._response[i].Code == code && this._response[i].OptionalCode == optional)
					return this._response[i];
			}
			return null;
		}
	}
}
