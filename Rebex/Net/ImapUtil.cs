/*
 * Static helpers for the IMAP client that turn values into command text and parse parts of server
 * replies. Folder names go both ways through the IMAP mailbox-name encoding: non-printable-ASCII
 * runs become base64 of UTF-16BE between '&' and '-'. Strings are quoted or left as atoms, and
 * dates are formatted with their zone offset. Flag lists parsed into ImapResponses are turned into
 * ImapMessageFlags and keywords, and the reverse builds the parenthesized STORE list. Number text
 * and "a:b,c" sets are parsed with fallbacks or ImapException. No state is shared, and the methods
 * need no call order.
 */
namespace Rebex.Net
{
	using System;
	using System.Text;
	using System.Collections;
	using System.Globalization;

	using Rebex;
	using Rebex.Mime.Headers;

	/// <summary>
	/// Contains utilities class for internal purposes of Rebex.Net.Imap.
	/// </summary>
	sealed internal class ImapUtil
	{
		private ImapUtil() { }

		private static readonly string [] monthName =
			new string [12] {
			"Jan", "Feb", "Mar", "Apr", "May", "Jun",
			"Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };

		/// <summary>
		/// Decodes mailbox name if legal.
		/// </summary>
		/// <param name="what"></param>
		/// <returns></returns>
		public static string UncookFolderName(string what)
		{
			StringBuilder sb = new StringBuilder();
			// Any malformed '&' fragment makes the method return the input unchanged rather than a
			// partial decode.
			for (int i = 0; i < what.Length; i++)
			{
				if (what[i] == '&')
				{
					// char '&' always represents encoded fragment

					int eof = what.IndexOf('-', i);
					if (eof <= i)
						return what; // illegal: '&' or unmatched one
					// "&-" is the escape for a literal '&'.
					if (eof == i + 1)
						sb.Append('&');
					else
					{
						// The encoded form uses ',' where standard base64 uses '/'.
						string b64 =
							what.Substring(i + 1, eof - i - 1).Replace(',', '/');
						// (len-1 | 3)+1 rounds the length up to a multiple of 4 to restore the
						// stripped '=' padding. For length 6: 5|3 = 7, so the result is 8 and two
						// '=' are added. Length 4 stays 4.
						b64 = b64.PadRight((b64.Length - 1 | 3) + 1, '=');
						try
						{
							byte[] bytes = System.Convert.FromBase64String(b64);
							sb.Append(System.Text.Encoding.BigEndianUnicode.GetString(bytes, 0, bytes.Length));
						}
						catch
						{
							return what;
						}
					}
					// Jumps past the closing '-'; the loop's i++ then moves to the next character.
					i = eof;
				}
				else
					sb.Append(what[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Encodes mailbox name.
		/// </summary>
		/// <param name="what"></param>
		/// <returns></returns>
		public static string CookFolderName(string what)
		{
			StringBuilder sb = new StringBuilder();
			for (int eof, i = 0; i < what.Length; i++)
			{
				// Collects a maximal run of characters outside 0x20–0x7E so the run is encoded as
				// one base64 block. For example, "é" becomes bytes 00 E9, then "AOk=", then
				// "&AOk-".
				if (what[i] < 0x20 || what[i] >= 0x7f)
				{
					for (eof = i + 1; eof < what.Length; eof++)
					{
						if (what[eof] >= 0x20 && what[eof] < 0x7f)
							break;
					}
					byte[] bytes = System.Text.Encoding.BigEndianUnicode.GetBytes(what.Substring(i, eof - i));
					string b64 = Convert.ToBase64String(bytes, 0, bytes.Length);
					// eof is the first printable character after the run, so eof-1 lets the loop's
					// i++ land on it.
					i = eof - 1;
					sb.Append('&').Append(b64.TrimEnd('=').Replace('/', ',')).Append('-');
				}
				else
				{
					sb.Append(what[i]);
					// A printable '&' must be written as "&-" so UncookFolderName does not treat
					// it as the start of an encoded fragment.
					if (what[i] == '&')
						sb.Append('-');
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Encodes string to quoted string (eventually with escape sequences).
		/// </summary>
		/// <param name="what"></param>
		/// <returns></returns>
		public static string CookQ(string what)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append('"');
			for (int i = 0; i < what.Length; i++)
			{
				char c = what[i];
				// Only backslash and double quote are escaped. This is the inverse of
				// ImapTokenizer.GetQuotedString, which takes the character after any backslash
				// literally.
				if (c == '\\' || c == '"')
					sb.Append('\\');
				sb.Append(c);
			}
			sb.Append('"');
			return sb.ToString();
		}

		/// <summary>
		/// Parses MIME date and time to RFC 2060 format.
		/// </summary>
		/// <param name="when"></param>
		/// <returns></returns>
		public static string CookMailDateTime(MailDateTime when)
		{
			TimeSpan zone = when.TimeZone;
			// Shifts the UTC instant into the value's own zone so that the printed clock time
			// matches the printed offset.
			DateTime dt2 = when.UniversalTime + zone;
			char zsign = '+';
			if (zone.Ticks < 0)
				zsign = '-';
			// The sign is taken from the whole TimeSpan, and hours and minutes are printed as
			// magnitudes. A zone of −5:30 gives "-0530".
			int zhour = Math.Abs(zone.Hours);
			int zminute = Math.Abs(zone.Minutes);
			// Uses monthName instead of a "MMM" format so English month abbreviations come out
			// regardless of culture.
			return string.Format(CultureInfo.InvariantCulture, "{0:dd}-{1}-{0:yyyy HH:mm:ss} {2}{3:00}{4:00}", dt2, monthName[dt2.Month - 1], zsign, zhour, zminute);
		}

		internal static string CookSkippedBytes(int count)
		{
			return string.Format(CultureInfo.InvariantCulture, "...{0} bytes...", count);
		}

		/// <summary>
		/// Returns defaultValue for non-numeric or out-of-range text. Int32.Parse's default style
		/// here still allows a sign and surrounding whitespace.
		/// </summary>
		internal static int ParseInt(string what, int defaultValue)
		{
			try
			{
				return System.Int32.Parse(what, CultureInfo.InvariantCulture);
			}
			catch (System.FormatException)
			{
				return defaultValue;
			}
			catch (System.OverflowException)
			{
				return defaultValue;
			}
		}

		internal static uint ParseUInt(string what, uint defaultValue)
		{
			try
			{
				// NumberStyles.None accepts digits only, so a sign, whitespace or "*" yields
				// defaultValue.
				return System.UInt32.Parse(what, System.Globalization.NumberStyles.None, CultureInfo.InvariantCulture);
			}
			catch (System.FormatException)
			{
				return defaultValue;
			}
			catch (System.OverflowException)
			{
				return defaultValue;
			}
		}

		internal static long ParseLong(string what, long defaultValue)
		{
			try
			{
				return System.Int64.Parse(what, System.Globalization.NumberStyles.None, CultureInfo.InvariantCulture);
			}
			catch (System.FormatException)
			{
				return defaultValue;
			}
			catch (System.OverflowException)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Encodes string to IMAP (not MIME) atom with quotation if needed.
		/// </summary>
		/// <param name="what"></param>
		/// <returns></returns>
		public static string CookAtom(string what)
		{
			bool required = false;
			for (int i = 0; i < what.Length; i++)
			{
				// A space or any character in specials forces quoting. An empty string is quoted
				// as "" because an atom cannot be empty.
				if (what[i] == ' ' || specials.IndexOf(what[i]) >= 0)
					required = true;
				// Returns null instead of text when a control or non-ASCII character is present.
				// Callers must handle null.
				if (what[i] < 0x20 || what[i] >= 0x7f)
					return null;
			}
			if (required || what.Length == 0)
			{
				return CookQ(what);
			}
			return what;
		}

		private const string specials = "(){%*\"\\]";

		/// <summary>
		/// Verifies keywords strings used in 'STORE ... flags' method.
		/// </summary>
		/// <param name="what"></param>
		public static void VerifyKeywords(string [] what)
		{
			if (what == null)
				return;
			foreach (string keyword in what)
			{
				for (int i = 0; i < keyword.Length; i++)
				{
					// Rejects control characters, space, DEL and above, and a leading backslash,
					// which marks system flags rather than keywords.
					if (keyword[i] <= ' ' || keyword[i] >= 0x7f || (keyword[i] == '\\' && i == 0))
						throw new ArgumentException(string.Format("Invalid keyword '{0}'", keyword), "keywords");
				}
			}
		}

		/// <summary>
		/// Builds keywords list for certail message.
		/// </summary>
		/// <param name="response"></param>
		/// <returns></returns>
		internal static string [] GetStringKeywords(ImapResponses response)
		{
			ArrayList sl = null;
			for (int i = 0; i < response.Count; i++)
			{
				string val = response.ParseString(i);
				// Entries starting with a backslash are system flags handled by GetFlags. NIL
				// entries parse to null and are skipped.
				if (val != null && !val.StartsWith("\\"))
				{
					if (sl == null)
						sl = new ArrayList();
					sl.Add(val);
				}
			}
			// With no keywords the result is null, not an empty array.
			if (sl == null) return null;
			return (string[])sl.ToArray(typeof(string));
		}

		/// <summary>
		/// Converts flags text into ImapMessageFlags.
		/// </summary>
		/// <param name="response"></param>
		/// <returns></returns>
		internal static ImapMessageFlags GetFlags(ImapResponses response)
		{
			ImapMessageFlags flags = ImapMessageFlags.None;
			for (int i = 0; i < response.Count; i++)
			{
				string val = response.ParseString(i);
				if (val != null)
					switch (val.ToUpper(CultureInfo.InvariantCulture))
					{
						case "\\ANSWERED": flags |= ImapMessageFlags.Answered; break;
						case "\\FLAGGED": flags |= ImapMessageFlags.Flagged; break;
						case "\\DELETED": flags |= ImapMessageFlags.Deleted; break;
						case "\\SEEN": flags |= ImapMessageFlags.Seen; break;
						case "\\DRAFT": flags |= ImapMessageFlags.Draft; break;
						case "\\RECENT": flags |= ImapMessageFlags.Recent; break;
						case "\\*": flags |= ImapMessageFlags.Keywords; break;
					}
			}
			return flags;
		}

		/// <summary>
		/// Recent and Keywords are never written. Each flag is followed by a space that CookFlags
		/// trims.
		/// </summary>
		private static void AppendFlags(StringBuilder sb, ImapMessageFlags flags)
		{
			if ((flags & ImapMessageFlags.Answered) != 0)
				sb.Append(@"\Answered ");
			if ((flags & ImapMessageFlags.Deleted) != 0)
				sb.Append(@"\Deleted ");
			if ((flags & ImapMessageFlags.Draft) != 0)
				sb.Append(@"\Draft ");
			if ((flags & ImapMessageFlags.Flagged) != 0)
				sb.Append(@"\Flagged ");
			if ((flags & ImapMessageFlags.Seen) != 0)
				sb.Append(@"\Seen ");
		}

		/// <summary>
		/// Builds flag string for use in 'STORE ... flags' method.
		/// </summary>
		/// <param name="what"></param>
		/// <returns></returns>
		internal static StringBuilder CookFlags(ImapMessageFlags what)
		{
			StringBuilder sb = new StringBuilder("(");
			AppendFlags(sb, what);
			// Drops the trailing space. With nothing appended the length is 1, giving "()".
			if (sb.Length > 1)
				sb.Length -= 1;
			sb.Append(')');
			return sb;
		}

		/// <summary>
		/// Builds flag string for use in 'STORE ... flags' method.
		/// </summary>
		/// <param name="flags"></param>
		/// <param name="keywords"></param>
		/// <returns></returns>
		internal static StringBuilder CookFlags(ImapMessageFlags flags, string[] keywords)
		{
			StringBuilder sb = new StringBuilder("(");
			AppendFlags(sb, flags);
			if (keywords != null)
			{
				for (int i = 0; i < keywords.Length; i++)
					sb.AppendFormat(CultureInfo.InvariantCulture, "{0} ", keywords[i]);
			}
			if (sb.Length > 1)
				sb.Length -= 1;
			sb.Append(')');
			return sb;
		}

		/// <summary>
		/// Expands a comma-separated list of numbers and "lo:hi" ranges in order, keeping
		/// duplicates; "2:4,7" yields 2,3,4,7. Zero, "*", reversed ranges, empty parts and totals
		/// above int.MaxValue throw ImapException.
		/// </summary>
		internal static uint [] ParseIntSet(string setDef)
		{
			if (setDef == null || setDef.Length == 0)
				throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);

			System.Collections.Generic.List<UInt32> resultList = new System.Collections.Generic.List<UInt32>();
			ulong total = 0;
			foreach (string part in setDef.Split(','))
			{
				if (part.Length == 0)
					throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
				string [] pair = part.Split(':');
				if (pair.Length < 1 || pair.Length > 2)
					throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
				uint lo = ParseUInt(pair[0], 0);
					if (lo <= 0)
						throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
				uint hi;
				if (pair.Length == 2)
				{
					hi = ParseUInt(pair[1], 0);
					if (hi <= 0)
						throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
				}
				else 
					hi = lo;
				if (lo > hi)
					throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
				total += (ulong)(hi - lo) + 1;
				if (total > int.MaxValue)
					throw new ImapException(ImapExceptionMessages.ImapParsingError, ImapExceptionStatus.ParsingError);
				// The loop stops on i == hi instead of i <= hi, so hi = uint.MaxValue ends without
				// i wrapping to 0.
				for (uint i = lo; ; i++)
				{
					resultList.Add(i);
					if (i == hi)
						break;
				}
			}
			return resultList.ToArray();
		}
	}
}
