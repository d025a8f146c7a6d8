using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace Rebex.Net
{
	/// <summary>
	/// IMAP syntax helpers (RFC 3501): mailbox names, numbers, UID sets, flag lists.
	/// </summary>
	internal static class ImapTools
	{
		/// <summary>
		/// A mailbox name as an IMAP quoted string; characters beyond ASCII are written in modified
		/// UTF-7 (RFC 3501, 5.1.3). A StringBuilder, so that the command writer sends it as it is.
		/// </summary>
		public static StringBuilder QuoteString(string mailbox)
		{
			if (mailbox == null) throw new ArgumentNullException(nameof(mailbox));
			string encoded = ImapProtocol.EncodeMailboxName(mailbox);
			var sb = new StringBuilder(encoded.Length + 2);
			sb.Append('"');
			foreach (char c in encoded)
			{
				if (c == '"' || c == '\\') sb.Append('\\');
				sb.Append(c);
			}
			sb.Append('"');
			return sb;
		}

		/// <summary>A 32-bit unsigned number, or the default when the text is not one.</summary>
		public static uint ParseUInt32(string value, uint defaultValue)
		{
			uint result;
			return value != null && uint.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		/// <summary>The UIDs of a UID set such as "1:3,7" (RFC 4315), in the order given.</summary>
		public static uint[] ParseUidSet(string set)
		{
			var list = new List<uint>();
			if (string.IsNullOrEmpty(set)) return list.ToArray();
			foreach (string part in set.Split(','))
			{
				int colon = part.IndexOf(':');
				if (colon < 0)
				{
					list.Add(ParseUInt32(part, 0));
					continue;
				}
				uint from = ParseUInt32(part.Substring(0, colon), 0);
				uint to = ParseUInt32(part.Substring(colon + 1), 0);
				if (from <= to)
					for (uint i = from; i <= to && i != 0; i++) { list.Add(i); if (i == uint.MaxValue) break; }
				else
					for (uint i = from; i >= to && i != 0; i--) list.Add(i);
			}
			return list.ToArray();
		}

		/// <summary>Rejects keywords that are not IMAP atoms or that start with '\' (system flags).</summary>
		public static void ValidateKeywords(string[] keywords)
		{
			if (keywords == null) return;
			foreach (string k in keywords)
			{
				if (string.IsNullOrEmpty(k)) throw new ArgumentException("Keyword cannot be empty.", nameof(keywords));
				foreach (char c in k)
				{
					if (c <= ' ' || c >= 127 || "(){%*\"\\]".IndexOf(c) >= 0)
						throw new ArgumentException("Keyword '" + k + "' contains an invalid character.", nameof(keywords));
				}
			}
		}

		/// <summary>"(\Seen \Flagged keyword ...)"; \Recent and the Keywords marker are not flags the client sets.</summary>
		public static StringBuilder BuildFlagList(ImapMessageFlags flags, string[] keywords)
		{
			var sb = new StringBuilder("(");
			void Add(string s)
			{
				if (sb.Length > 1) sb.Append(' ');
				sb.Append(s);
			}
			if ((flags & ImapMessageFlags.Seen) != 0) Add("\\Seen");
			if ((flags & ImapMessageFlags.Answered) != 0) Add("\\Answered");
			if ((flags & ImapMessageFlags.Flagged) != 0) Add("\\Flagged");
			if ((flags & ImapMessageFlags.Deleted) != 0) Add("\\Deleted");
			if ((flags & ImapMessageFlags.Draft) != 0) Add("\\Draft");
			if (keywords != null)
				foreach (string k in keywords) Add(k);
			sb.Append(')');
			return sb;
		}
	}

	/// <summary>
	/// Parsing of IMAP response values (RFC 3501).
	/// </summary>
	internal static class ImapProtocol
	{
		public static int ParseInt(string value, int defaultValue)
		{
			int result;
			return value != null && int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static uint ParseUInt(string value, uint defaultValue)
		{
			return ImapTools.ParseUInt32(value, defaultValue);
		}

		/// <summary>
		/// A mailbox name from a response: quotes and escapes removed, modified UTF-7 decoded.
		/// </summary>
		public static string UnquoteString(string value)
		{
			if (value == null) return null;
			if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
			{
				var sb = new StringBuilder(value.Length);
				for (int i = 1; i < value.Length - 1; i++)
				{
					char c = value[i];
					if (c == '\\' && i + 1 < value.Length - 1) c = value[++i];
					sb.Append(c);
				}
				value = sb.ToString();
			}
			return DecodeMailboxName(value);
		}

		/// <summary>Modified UTF-7 (RFC 3501, 5.1.3): "&amp;" is "&amp;-", other non-ASCII text is "&amp;" + modified base64 of UTF-16 + "-".</summary>
		internal static string EncodeMailboxName(string name)
		{
			var sb = new StringBuilder(name.Length);
			int i = 0;
			while (i < name.Length)
			{
				char c = name[i];
				if (c == '&') { sb.Append("&-"); i++; continue; }
				if (c >= 0x20 && c <= 0x7e) { sb.Append(c); i++; continue; }
				int start = i;
				while (i < name.Length && (name[i] < 0x20 || name[i] > 0x7e)) i++;
				byte[] utf16 = Encoding.BigEndianUnicode.GetBytes(name.Substring(start, i - start));
				sb.Append('&').Append(Convert.ToBase64String(utf16).TrimEnd('=').Replace('/', ',')).Append('-');
			}
			return sb.ToString();
		}

		internal static string DecodeMailboxName(string name)
		{
			if (name.IndexOf('&') < 0) return name;
			var sb = new StringBuilder(name.Length);
			int i = 0;
			while (i < name.Length)
			{
				char c = name[i];
				int end = c == '&' ? name.IndexOf('-', i + 1) : -1;
				if (end < 0) { sb.Append(c); i++; continue; }
				string b64 = name.Substring(i + 1, end - i - 1);
				if (b64.Length == 0)
					sb.Append('&');
				else
				{
					b64 = b64.Replace(',', '/');
					b64 += new string('=', (4 - b64.Length % 4) % 4);
					try
					{
						sb.Append(Encoding.BigEndianUnicode.GetString(Convert.FromBase64String(b64)));
					}
					catch (FormatException)
					{
						sb.Append(name, i, end - i + 1);
					}
				}
				i = end + 1;
			}
			return sb.ToString();
		}
	}

	internal static class ImapParameterReader
	{
		/// <summary>The number at the given word of response parameters ("5 EXISTS": index 0 is 5); -1 when there is none.</summary>
		public static int ReadNumber(string parameters, int index)
		{
			if (parameters == null) return -1;
			string[] words = parameters.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			return index < words.Length ? ImapProtocol.ParseInt(words[index], -1) : -1;
		}
	}

	/// <summary>Untagged server notifications.</summary>
	[ComVisible(false)]
	public enum ImapNotification
	{
		Success,
		Failure,
		ProtocolError,
		Alert,
		ClosingConnection,
		MessageCount,
		RecentMessages,
		MessageRemoved,
		MessageInfo,
	}
}
