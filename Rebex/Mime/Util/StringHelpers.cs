using System;
using System.Text;

namespace Rebex.Mime.Util
{
	/// <summary>
	/// String helpers of the header code: trimming, checks, unfolding and RFC 2047 decoding.
	/// </summary>
	internal static class StringHelpers
	{
		public static string TrimStringSpaces(string value)
		{
			return value.Trim(' ', '\t');
		}

		/// <summary>
		/// Rejects a value that cannot stand in a header: line breaks, other control characters
		/// except tab and, unless allowed, characters beyond ASCII.
		/// </summary>
		public static void VerifyString(string value, string paramName, bool allowNonAscii)
		{
			foreach (char c in value)
			{
				if ((c < ' ' && c != '\t') || c == 127 || (!allowNonAscii && c > 127))
					throw new ArgumentException("Invalid character.", paramName);
			}
		}

		/// <summary>
		/// Rejects a value that is not plain ASCII; with allowFolding, CR LF followed by
		/// whitespace (a folded line) is accepted.
		/// </summary>
		public static void VerifyStringIsPlainASCII(string value, string paramName, bool allowFolding)
		{
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				if (c == '\r' && allowFolding && i + 2 < value.Length && value[i + 1] == '\n' && (value[i + 2] == ' ' || value[i + 2] == '\t'))
				{
					i++;
					continue;
				}
				if ((c < ' ' && c != '\t') || c > 126)
					throw new ArgumentException("Invalid character.", paramName);
			}
		}

		/// <summary>True for a character of an atom, a dot-atom or a non-ASCII character.</summary>
		public static bool IsMimeFileNameChar(char c)
		{
			return MailCharsOctets.IsAtext(c) || c == '"' || c == '=' || c > 127;
		}

		/// <summary>Removes the line breaks of a folded header value (the whitespace after them stays).</summary>
		public static string Unfold(string value)
		{
			if (value == null) return "";
			return value.Replace("\r", "").Replace("\n", "");
		}

		/// <summary>
		/// Decodes an encoded word "=?charset?B|Q?text?=" starting at index; returns null when there
		/// is none or its charset is unknown.
		/// </summary>
		public static string DecodeEncodedWord(string text, int index, out int end)
		{
			end = index;
			if (index + 1 >= text.Length || text[index] != '=' || text[index + 1] != '?') return null;
			int q1 = text.IndexOf('?', index + 2);
			if (q1 < 0 || q1 + 2 >= text.Length || text[q1 + 2] != '?') return null;
			int q3 = text.IndexOf("?=", q1 + 3, StringComparison.Ordinal);
			if (q3 < 0) return null;
			string charset = text.Substring(index + 2, q1 - index - 2);
			int star = charset.IndexOf('*');
			if (star >= 0) charset = charset.Substring(0, star);
			char kind = char.ToUpperInvariant(text[q1 + 1]);
			string data = text.Substring(q1 + 3, q3 - q1 - 3);
			Encoding enc = GetCharset(charset);
			if (enc == null) return null;
			byte[] bytes;
			try
			{
				if (kind == 'B')
				{
					data = data.Trim();
					int pad = data.Length % 4;
					if (pad != 0) data += new string('=', 4 - pad);
					bytes = Convert.FromBase64String(data);
				}
				else if (kind == 'Q')
				{
					bytes = DecodeQ(data);
				}
				else
					return null;
			}
			catch (FormatException)
			{
				return null;
			}
			end = q3 + 2;
			return enc.GetString(bytes);
		}

		private static byte[] DecodeQ(string data)
		{
			var ms = new System.IO.MemoryStream(data.Length);
			for (int i = 0; i < data.Length; i++)
			{
				char c = data[i];
				if (c == '_')
					ms.WriteByte(32);
				else if (c == '=' && i + 2 < data.Length && HeaderCharHelper.HexValue((byte)data[i + 1]) >= 0 && HeaderCharHelper.HexValue((byte)data[i + 2]) >= 0)
				{
					ms.WriteByte((byte)(HeaderCharHelper.HexValue((byte)data[i + 1]) * 16 + HeaderCharHelper.HexValue((byte)data[i + 2])));
					i += 2;
				}
				else
					ms.WriteByte((byte)c);
			}
			return ms.ToArray();
		}

		/// <summary>
		/// Decodes the encoded words of unstructured text; whitespace between two encoded words is
		/// dropped (RFC 2047, 6.2).
		/// </summary>
		public static string DecodeWords(string text)
		{
			if (text.IndexOf("=?", StringComparison.Ordinal) < 0) return text;
			var sb = new StringBuilder(text.Length);
			int i = 0;
			int lastEncodedEnd = -1;
			while (i < text.Length)
			{
				int end = i;
				string decoded = text[i] == '=' ? DecodeEncodedWord(text, i, out end) : null;
				if (decoded != null)
				{
					if (lastEncodedEnd >= 0 && text.Substring(lastEncodedEnd, i - lastEncodedEnd).Trim(' ', '\t').Length == 0)
						sb.Length -= i - lastEncodedEnd;
					sb.Append(decoded);
					i = end;
					lastEncodedEnd = end;
					continue;
				}
				if (text[i] != ' ' && text[i] != '\t') lastEncodedEnd = -1;
				sb.Append(text[i++]);
			}
			return sb.ToString();
		}

		/// <summary>The encoding of a MIME charset name, or null when it is not known.</summary>
		public static Encoding GetCharset(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			try
			{
				return EncodingTools.GetEncoding(name.Trim('"', ' '));
			}
			catch (ArgumentException)
			{
				return null;
			}
		}
	}

	/// <summary>Character classes of RFC 5322.</summary>
	internal static class MailCharsOctets
	{
		private const string AtextSpecials = "!#$%&'*+-/=?^_`{|}~";

		public static bool IsAtext(char c)
		{
			return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || AtextSpecials.IndexOf(c) >= 0;
		}

		/// <summary>True for a character that starts an atom, a quoted string or a dot-atom.</summary>
		public static bool IsWordStart(char c)
		{
			return IsAtext(c) || c == '"' || c == '.';
		}

		public static string Quote(string text, char open, char close)
		{
			return HeaderCharHelper.Quote(text, open, close);
		}
	}

	internal static class Enumerators
	{
		public static System.Collections.Generic.IEnumerator<T> Cast<T>(System.Collections.IEnumerator source)
		{
			while (source.MoveNext())
				yield return (T)source.Current;
		}
	}
}
