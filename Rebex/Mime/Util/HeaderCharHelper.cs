using System;
using System.Text;

namespace Rebex.Mime.Util
{
	/// <summary>
	/// Character helpers for header values: hex digits, tokens, quoting, Q encoding (RFC 2045/2047).
	/// </summary>
	internal static class HeaderCharHelper
	{
		private const string TSpecials = "()<>@,;:\\\"/[]?=";

		/// <summary>Value of a hex digit, or -1.</summary>
		public static int HexValue(byte b)
		{
			if (b >= '0' && b <= '9') return b - '0';
			if (b >= 'A' && b <= 'F') return b - 'A' + 10;
			if (b >= 'a' && b <= 'f') return b - 'a' + 10;
			return -1;
		}

		/// <summary>True for a character that may stand in an RFC 2045 token.</summary>
		public static bool IsTokenChar(char ch)
		{
			return ch > ' ' && ch < 127 && TSpecials.IndexOf(ch) < 0;
		}

		/// <summary>Encloses the text in the given quotes, escaping quotes and backslashes.</summary>
		public static string Quote(string text, char open, char close)
		{
			var sb = new StringBuilder(text.Length + 2);
			sb.Append(open);
			foreach (char c in text)
			{
				if (c == '"' || c == '\\' || (c == close && close != open)) sb.Append('\\');
				sb.Append(c);
			}
			sb.Append(close);
			return sb.ToString();
		}

		/// <summary>
		/// Chooses the charset for the text (the preferred one if it can hold the text, else the
		/// fallback, else US-ASCII for plain text and UTF-8 otherwise) and returns the encoded bytes.
		/// </summary>
		public static Encoding ChooseCharset(Encoding preferred, Encoding fallback, string text, out byte[] bytes)
		{
			foreach (var enc in new[] { preferred, fallback })
			{
				if (enc == null) continue;
				byte[] b = enc.GetBytes(text);
				if (enc.GetString(b) == text)
				{
					bytes = b;
					return enc;
				}
			}
			bool ascii = true;
			foreach (char c in text)
				if (c > 127) { ascii = false; break; }
			Encoding e = ascii ? Encoding.ASCII : Encoding.UTF8;
			bytes = e.GetBytes(text);
			return e;
		}

		/// <summary>RFC 2047 "Q" encoding of the bytes.</summary>
		public static string QEncode(byte[] data, int offset, int count)
		{
			var sb = new StringBuilder(count * 3);
			for (int i = offset; i < offset + count; i++)
			{
				byte b = data[i];
				if (b == ' ')
					sb.Append('_');
				else if (b > ' ' && b < 127 && b != '=' && b != '?' && b != '_' && b != '"' && TSpecials.IndexOf((char)b) < 0)
					sb.Append((char)b);
				else
					sb.Append('=').Append(b.ToString("X2"));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Checks a value written into a header as it is: no line breaks, no control characters and,
		/// unless allowed, no characters beyond ASCII.
		/// </summary>
		public static void CheckHeaderValue(string value, string paramName, bool allowNonAscii)
		{
			foreach (char c in value)
			{
				if (c < ' ' || c == 127 || (!allowNonAscii && c > 127))
					throw new ArgumentException(MimeErrorTexts.InvalidCharacter, paramName);
			}
		}

		/// <summary>Removes leading and trailing whitespace and line breaks.</summary>
		public static string TrimWhitespace(string value)
		{
			return value.Trim(' ', '\t', '\r', '\n');
		}
	}
}
