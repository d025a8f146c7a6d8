namespace Rebex.Net
{
	using System;

	using Rebex;
	using Rebex.Mime;

	/// <summary>
	/// Exception messages.
	/// </summary>
	sealed internal class ImapExceptionMessages
	{
		/// <summary>
		/// Holds only constants; the private constructor prevents instances. Texts with {0} or {1}
		/// placeholders must be formatted by the caller.
		/// </summary>
		private ImapExceptionMessages() { }

		public const string ImapDisposed = "Imap object was disposed.";
		public const string ImapDisposedInOperation = "Imap object was disposed while an operation was in progress.";
		public const string ImapNotLocked = "Imap object is not locked.";
		public const string ImapNotConnected = "Not connected to the server.";
		public const string ImapAlreadyConnected = "Already connected to the server.";
		public const string ImapNotSent = "Cannot send command to the server because the response for previous one was not received.";
		public const string ImapNotSentReceive = "Cannot read response from the server because the no command was sent previously.";
		public const string ImapNotReady = "The operation cannot be performed before a successful login.";
		public const string ImapAbortTimeout = "Abort timeout exceeded.";
		public const string ImapTimeout = "Timeout exceeded.";
		public const string ImapAborted = "The operation was aborted.";
		public const string ImapBadIO = "Unclassifiable IMAP error.";
		public const string ImapNullProxy = "Cannot set null proxy.";
		public const string ImapBye = "The server has closed the connection.";
		public const string ImapUnexpectedResponse = "Unexpected IMAP response.";
		public const string ImapUnexpectedExpunge = "Unexpected IMAP EXPUNGE response.";
		public const string ImapBadResponse = "Invalid IMAP response.";
		public const string ImapNoSupportedAuthMethods = "None of the supported authentication methods is accepted by the server. Try using TLS/SSL connection.";
		public const string ImapUnsupportedAuthMethod = "Authentication method '{0}' is not supported by the server. Consider using 'Auto' or use another method from the list returned by GetSupportedAuthenticationMethods.";
		public const string ImapUnknownAuthMethod = "Unknown authentication method.";
		public const string ImapAlreadyAuthenticated = "Already authenticated.";
		public const string ImapUsernamePasswordRequired = "You have to specify username and password for '{0}' authentication method.";
		public const string ImapTokenRequired = "You have to specify token for '{0}' authentication method.";
		public const string ImapNotTokenBasedAuthMethod = "Authentication method {0} is not token-based.";
		public const string ImapNoSelectedFolder = "No folder is selected.";
		public const string ImapBadDigestMd5Response = "Bad DIGEST-MD5 response was received from the server.";
		public const string ImapCannotGetMachineDomain = "Cannot determine machine domain.";
		public const string ImapPrematureEnd = "Server response ended prematurely.";
		public const string ImapUnknownResponseCode = "IMAP response code '{0}' is unknown.";
		public const string ImapUnexpectedContinuation = "Unexpected continuation request received from the server.";
		public const string ImapInvalidLiteral = "Server response contains invalid literal.";
		public const string ImapMessageNotFound = "ImapFolderCollection does not contain the message.";
		public const string ImapNoSearchParams = "At least one search parameter must be specified.";
		public const string ImapFolderExists = "ImapFolderCollection already contains folder '{0}'.";
		public const string ImapFolderNotFound = "ImapFolderCollection does not contain folder '{0}'.";
		public const string ImapMessageUidExists = "ImapMessageCollection already contains message with unique ID '{0}'.";
		public const string ImapMessageNumberExists = "ImapMessageCollection already contains message with sequence number '{0}'.";
		public const string ImapBadHeaderName = "Header name is invalid.";
		public const string ImapNoFields = "No fields specified.";
		public const string ImapRangeExcludeUid = "Cannot exclude specified unique ID from the range.";
		public const string ImapRangeExcludeNum = "Cannot exclude specified sequence number from the range.";
		public const string ImapRangeIndexOutOfRange = "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.";
		public const string ImapRangeBadBounds = "Lower bound is greater that upper bound.";
		public const string ImapRecentReadOnly = "The 'Recent' flag cannot be set by the client, it is assigned and cleared automatically by the server.";
		public const string ImapCharsetNotEncodable = "The specified criteria contains characters that cannot be encoded using the current encoding.";
		public const string ImapWildcardNameNotEncodable = "The specified folder name contains special wildcard characters.";
		public const string ImapPurgeNotNumeric = "Purge method only accepts message sets based on unique IDs.";
		public const string ImapPlusRequired = "Purge method can only accept message sets on servers that support the UIDPLUS extension.";
		public const string ImapMessageMissing = "One or more messages missing.";
		public const string ImapResponseMissing = "Missing expected '{0}' response.";
		public const string ImapExpungeNotAllowed = "Expunge response received from the server, but it is not allowed at the moment.";
		public const string ImapUnknownReceiver = "Unsupported parameters type '{0}' at index '{1}'.";
		public const string ImapNullReceiver = "Parameter at index '{1}' is null.";
		public const string ImapMessageNoFlags = "Message has no flags.";
		public const string ImapParsingError = "Unable to parse server response.";
		public const string ImapFolderNotFound0 = "Folder not found.";
		public const string ImapStreamNotWritable = "Stream is not writable.";
		public const string ImapMessageNotFound0 = "Message not found.";
		public const string ImapMessageDataNotFound = "No message data found in response.";
		public const string ImapMessageDownloadError = "Error while downloading message part.";
		public const string ImapBadUid = "Specified unique ID is invalid.";
		public const string ImapBadSection = "Specified section ID is invalid.";
		public const string ImapMultipleFolders = "Specified unique IDs do not describe messages in a single folder.";
		public const string ImapMessageNotFromFolder = "Specified message set contains messages that do not belong to the current folder.";
		public const string ImapMessageUidNotFromFolder = "Specified message unique ID is not valid in the current folder.";
		public const string ImapIdNumMix = "Unique IDs and sequence numbers cannot be combined in a single message set.";
		public const string ImapDelimiterNotAvailable = "Delimiter is only available in ImapFolder objects returned by a call to Imap.GetFolderList.";
		public const string ImapNotAvailable = "SupportedFlags and PermanentFlags properties are only available in ImapFolder object returned by Imap.CurrentFolder property.";
		public const string ImapEmptyMessageSet = "Message set is empty.";
		public const string ImapInvalidKeyword = "Invalid keyword '{0}'";
		public const string ImapNotEnoughData = "Not enough data in a stream.";
		public const string ImapStreamTooLong = "Stream is too long.";
		public const string ImapUnknownMessageSeqNum = "No message info with sequence number found in the collection.";
		public const string ImapUnknownMessageUid = "No message info with unique IDs found in the collection.";
		public const string ImapImplicitTlsError = "Unable to connect to an ordinary IMAP or explicitly secured IMAP/SSL server using implicit IMAP/SSL. Try using explicit security mode instead.";
		public const string ImapConnectionRefused = "Server refused the connection when SSL negotiation was just about to start.";
	}

	/// <summary>
	/// A collection of objects that represent untyped values returned by an IMAP server.
	/// </summary>
	/// <remarks>
	/// <para>Parenthesized parts of IMAP response are modeled as <see cref="ImapResponses"/>
	/// class. Nested parts are then <see cref="ImapResponses"/> objects as well.
	/// Other parts contains either a string or an array of bytes received from the server depending
	/// on whether they were quoted, contained literal or were an atom.
	/// </para>
	/// </remarks>
	/// <seealso cref="T:Rebex.Net.ImapResponse"></seealso>
	internal class ImapResponses
	{
		/// <summary>
		/// Each item is a string (atom or quoted string), a byte array (literal), null (NIL) or a
		/// nested ImapResponses (parenthesized list), in the order they appear.
		/// </summary>
		private readonly System.Collections.ArrayList references;
		private readonly System.Text.Encoding cs;

		/// <summary>
		/// Parses one list level from a shared tokenizer. A nested call consumes its own closing
		/// ')', so the caller's loop resumes right after the inner list. When parenthesized, the
		/// tokenizer must sit on '(' and the list must close with ')'; otherwise a stray ')' is an
		/// error.
		/// </summary>
		private ImapResponses(
			ImapTokenizer tk, ImapResponse response,
			bool parenthesized,
			System.Text.Encoding cs)
		{
			if (parenthesized)
			{
				if (tk.Char != '(')
					throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
				tk.Next();
			}
			// Skips spaces after '(' so the loop never starts on a space.
			tk.Normalize();

			this.references = new System.Collections.ArrayList();
			this.cs = cs;
			while (!tk.AtEnd)
			{
				switch (tk.Char)
				{
					case ')':
						if (!parenthesized)
							throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
						tk.Next(); return;
					case '(':
						this.references.Add(new ImapResponses(tk, response, true, this.cs)); break;
					case '{':
						// The literal's bytes are not part of the line text: the reader replaced
						// each literal by {i}, its index among the response's literals.
						int length = tk.GetLiteralLength();
						byte [] chars = response.GetLiteral(length);
						this.references.Add(chars); break;
					case '\"':
						// Quoted strings are stored as strings, so a quoted "NIL" remains text and
						// never turns into null.
						string str2 = tk.GetQuotedString();
						this.references.Add(str2); break;
					default:
						// The current character is none of space, '(', ')', '{' or '"', so GetAtom
						// returns at least one character and the loop always advances.
						string str = tk.GetAtom();
						// Only the exact uppercase atom NIL becomes null; "nil" or "Nil" are kept
						// as strings.
						if (string.Compare(str, "NIL") == 0)
							this.references.Add(null);
						else
							this.references.Add(str);
						break;
				}
				// Skips spaces between items; a trailing space just leads to AtEnd.
				tk.Normalize();
			}
			// Reaching the end of the line while a '(' is still open means the closing ')' never
			// came.
			if (parenthesized)
				throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
		}

		/// <summary>
		/// Gets count of values in the collection.
		/// </summary>
		/// <value>Count of values in the collection.</value>
		public int Count { get { return this.references.Count; } }

		/// <summary>
		/// Gets a response part.
		/// </summary>
		/// <param name="index">The index of the element to get.</param>
		/// <returns>The element at the given index.</returns>
		public object GetValue(int index) { return this.references[index]; }

		/// <summary>
		/// Returns a part as a decoded string.
		/// </summary>
		/// <param name="index">Zero-based index of the part (or response item) returned from the server.</param>
		/// <returns>The part decoded as <see cref="System.String"/>.</returns>
		public string ParseString(int index)
		{
			// Returns null both for NIL and for a nested list, so a null result cannot tell these
			// apart.
			return Convert(this.references[index], this.cs);
		}

		/// <summary>
		/// Returns a part as a decoded string.
		/// </summary>
		/// <param name="index">Zero-based index of the part (or response item) returned from the server.</param>
		/// <param name="decodeMime">Determines whether the MIME encoding should be decoded.</param>
		/// <returns>The part decoded as <see cref="System.String"/>.</returns>
		public string ParseString(int index, bool decodeMime)
		{
			string res = this.ParseString(index);
			// NIL stays null and is not passed to the MIME decoder.
			if (decodeMime && res != null) res = MimeHeader.DecodeMimeHeader(res);
			return res;
		}

		/// <summary>
		/// Converts a value stored in the collection to a string.
		/// </summary>
		/// <param name="value">The value stored in the <see cref="ImapResponses"/>.</param>
		/// <param name="cs">The encoding to be used for binary parts.</param>
		/// <returns>If the value was quoted or contains a literal, the conversion
		/// according to the given encoding is performed.
		/// Otherwise, the value can be converted by a simple cast.</returns>
		public static string Convert(object value, System.Text.Encoding cs)
		{
			// Literals are decoded with the given encoding. Atoms and quoted strings are already
			// text and are returned unchanged.
			if (value is string)
				return (string)value;
			else if (value is byte[])
				return cs.GetString((byte[])value, 0, ((byte[])value).Length);
			else
				return null; // => nil
		}

		/// <summary>
		/// Parses server response line to <see cref="ImapResponses"/>.
		/// </summary>
		/// <param name="list">Server response line.</param>
		/// <param name="response">Instance of <see cref="ImapResponse"/> from which additional data should be loaded if needed.</param>
		/// <param name="cs">The encoding to be used for binary parts.</param>
		/// <returns><see cref="ImapResponses"/>.</returns>
		public static ImapResponses Parse(string list, ImapResponse response, System.Text.Encoding cs)
		{
			// Top-level parse: no surrounding parentheses are expected, and an unmatched ')'
			// throws.
			return new ImapResponses(new ImapTokenizer(list), response, false, cs);
		}
	}

	/// <summary>
	/// Represents the IMAP tokenizer.
	/// Tokenizes the string into the imap parts (strings, quoted strings, atoms).
	/// </summary>
	internal class ImapTokenizer
	{
		private readonly string str;
		private int pos;

		/// <summary>
		/// Creates new ImapTokenizer from given string.
		/// </summary>
		/// <param name="str"></param>
		public ImapTokenizer(string str)
		{
			this.str = str;
		}

		/// <summary>
		/// Gets the current character read.
		/// </summary>
		/// <value>
		/// The current character. Initially, the first character in the string.
		/// </value>
		public char Char { get { return this.str[this.pos]; } }

		/// <summary>
		/// Moves to the next character.
		/// </summary>
		public void Next()
		{
			// Refuses to step past the end, so a missing character shows up as a parsing error
			// rather than an index error on the next read of Char.
			if (this.AtEnd)
				throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
			this.pos += 1;
		}

		/// <summary>
		/// Gets quoted string in double quotes.
		/// </summary>
		/// <returns>Unified quoted string.</returns>
		public string GetQuotedString()
		{
			// Assumes the current character is the opening quote; it is skipped without checking.
			int index = this.pos + 1;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			while (true)
			{
				if (index >= this.str.Length)
					throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
				switch (this.str[index])
				{
					case '"':
						// Leaves the position just past the closing quote.
						this.pos = index + 1;
						return sb.ToString();
					// A backslash takes the following character literally, whatever it is: \"
					// yields " and \\ yields \. A backslash as the last character of the line
					// throws.
					case '\\':
						if (this.str.Length <= index + 1)
							throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
						sb.Append(this.str[index + 1]);
						index += 1;
						break;
					default:
						sb.Append(this.str[index]);
						break;
				}
				index += 1;
			}
		}

		private int ParseNumber()
		{
			int assumedPos = this.pos;
			// char.IsNumber also accepts non-ASCII digits; those, an empty digit run and values
			// above int.MaxValue all fail to parse and give -1.
			while (assumedPos < this.str.Length && char.IsNumber(this.str, assumedPos))
				assumedPos += 1;
			int nix = ImapUtil.ParseInt(this.str.Substring(this.pos, assumedPos - this.pos), -1);
			this.pos = assumedPos;
			return nix;
		}

		/// <summary>
		/// Skips white space (considering one or more spaces as one white space).
		/// </summary>
		/// <remarks>
		/// This method should be called after <see cref="ImapTokenizer.GetLiteralLength"/>,
		/// <see cref="ImapTokenizer.GetQuotedString"/> or <see cref="ImapTokenizer.GetAtom"/>.
		/// </remarks>
		public void Normalize()
		{
			// Only spaces are skipped; tabs and other whitespace are left for the next token.
			if (this.pos >= this.str.Length)
				return;

			while (this.str[this.pos] == ' ')
			{
				this.pos++;
				if (this.pos >= this.str.Length)
					return;
			}
		}

		/// <summary>
		/// Moves to next atom and parses it as an IMAP literal.
		/// </summary>
		/// <returns>IMAP literal length.</returns>
		public int GetLiteralLength()
		{
			// Skips the '{'. For "{12}" the position ends after '}' and 12 is returned. "{}"
			// throws because the number parses to -1, and "{x}" throws because '}' is not where
			// expected.
			this.pos += 1;
			if (this.pos >= this.str.Length)
				throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
			int nix = this.ParseNumber();
			if (this.pos >= this.str.Length)
				throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
			if (this.str[this.pos] != '}')
				throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
			this.pos += 1;
			// Checked after the '}' so that a bad or overflowing number is rejected even when the
			// braces are well formed.
			if (nix < 0)
				throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
			return nix;
		}

		/// <summary>
		/// Gets unquoted atom.
		/// </summary>
		/// <returns></returns>
		public string GetAtom()
		{
			// An atom ends at a space, a parenthesis, '{' or the end of the line; quotes and other
			// characters inside it are kept as they are.
			int nix = this.str.IndexOfAny(new char[] { ' ', ')', '{', '(' }, this.pos);
			if (nix < 0)
				nix = this.str.Length;
			string res = this.str.Substring(this.pos, nix - this.pos);
			this.pos = nix;
			return res;
		}

		/// <summary>
		/// Gets a value indicating that the tokenizer has reached its end.
		/// </summary>
		/// <value>True if last character in given string was read.</value>
		public bool AtEnd { get { return this.pos >= this.str.Length; } }
	}
}
