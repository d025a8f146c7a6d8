/*
 * Left, Mid, InStr and similar helpers keep classic string-function names but use .NET zero-based
 * indexes. Many of them treat null input as empty. The remaining helpers format text: they change
 * case, strip enclosing brackets, split on capitals and shorten text with an ellipsis.
 */
using System;
using System.Linq;
using System.Text;

namespace LS
{
	public class Strings
	{
		public Strings()
		{
		}

		public static char Chr(int i)
		{
			return (char)i;
		}

		/// <summary>
		/// Only one slash is removed, so "//a" becomes "/a".
		/// </summary>
		public static string StripLeftSlash(string text)
		{
			if (text == null) text = "";

			if (Left(text, 1) == "/")
			{
				text = Mid(text, 1);
			}
			return text;
		}


		public bool IsDbnullOrEmpty(object obj)
		{
			if (obj == DBNull.Value || string.IsNullOrEmpty(obj.ToString()))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the first byte of the text encoded with Encoding.Default, so a multi-byte
		/// character gives only its first byte.
		/// </summary>
		public static short Asc(string String)
		{
			return System.Text.Encoding.Default.GetBytes(String)[0];
		}

		public static bool IsDBNull(Object o)
		{
			if (o == DBNull.Value)
				return true;
			return false;
		}

		public static bool IsDBNullOrEmpty(Object o)
		{
			if (o == DBNull.Value)
				return true;

			if (o.ToString() == "")
				return true;

			return false;
		}

		/// <summary>
		/// The length is clamped to the text, so Left("abc", 5) returns "abc"; a negative length
		/// throws.
		/// </summary>
		public static string Left(string text, int length)
		{
			if (text == null) text = "";

			if (length < 0)
				throw new ArgumentOutOfRangeException();

			if (length == 0 || text.Length == 0)
				return "";

			if (text.Length <= length)
				return text;

			return text.Substring(0, length);
		}

		/// <summary>
		/// Unlike Left, there is no clamping: the length must not exceed the text length, or
		/// Substring throws.
		/// </summary>
		public static string Right(string param, int length)
		{
			if (param == null) param = "";

			return param.Substring(param.Length - length, length);
		}


		/// <summary>
		/// The start is zero-based, so Mid("abcdef", 2, 3) returns "cde".
		/// </summary>
		public static string Mid(string param, int startIndex, int length)
		{
			if (param == null) param = "";
			return param.Substring(startIndex, length);
		}

		public static string Mid(string param, int startIndex)
		{
			if (param == null) param = "";
			return param.Substring(startIndex);
		}

		public static string UCase(string param)
		{
			return param.ToUpper();
		}

		public static string LCase(string param)
		{
			return param.ToLower();
		}

		public static string Trim(string param)
		{
			return param.Trim();
		}

		/// <summary>
		/// The search is ordinal and zero-based, and returns -1 when there is no match.
		/// </summary>
		public static int InStr(string str, string searchfor)
		{
			if (str == null) str = "";

			return str.IndexOf(searchfor, System.StringComparison.Ordinal);
		}

		public static int InStrRev(string str, string searchfor)
		{
			if (str == null) str = "";

			return str.LastIndexOf(searchfor, System.StringComparison.Ordinal);
		}

		public static string Replace(string str, string search, string replaceby)
		{
			if (str == null) str = "";

			return str.Replace(search, replaceby);
		}

		/// <summary>
		/// Text before the start is left untouched, so Replace("aXaX", "X", "Y", 2) returns "aXaY".
		/// </summary>
		public static string Replace(string str, string search, string replaceby, int start)
		{
			if (str == null) str = "";

			string str1 = Mid(str, 0, start);
			str = Mid(str, start);
			return str1 + str.Replace(search, replaceby);
		}

		public static string ReplaceFirst(string text, string search, string replace)
		{
			if (text == null) text = "";
			int pos = text.IndexOf(search, StringComparison.Ordinal);
			if (pos < 0)
			{
				return text;
			}
			return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
		}

		public static string ReplaceFirst(string text, string search, string replace, StringComparison r)
		{
			if (text == null) text = "";
			int pos = text.IndexOf(search, r);
			if (pos < 0)
			{
				return text;
			}
			// The cut uses search.Length, which assumes the matched text is as long as the search
			// under the given comparison.
			return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
		}

		public static string RemoveBrackets(string input)
		{
			input = input?.Trim();

			if (string.IsNullOrWhiteSpace(input)) return input;

			// Matching outer pairs are peeled off one at a time and the text is trimmed after
			// each, so " ( [x] ) " becomes "x".
			while (
				(input.StartsWith("(") && input.EndsWith(")")) ||
				(input.StartsWith("[") && input.EndsWith("]")) ||
				(input.StartsWith("{") && input.EndsWith("}")))
			{
				input = input.Substring(1, input.Length - 2).Trim();
			}
			return input;
		}

		public static string UCaseFirst(string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				return string.Empty;
			}
			char[] a = s.ToCharArray();
			a[0] = char.ToUpper(a[0]);
			return new string(a);
		}

		/// <summary>
		/// Each space-separated word gets a capital first letter: "hello world" becomes "Hello
		/// World".
		/// </summary>
		public static string CamelCase(string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				return string.Empty;
			}
			string[] split = s.Split(new[] { ' ' });
			string result = "";
			foreach (string sp in split)
			{
				if (result != "")
				{
					result += " ";
				}
				result += UCaseFirst(sp);
			}
			return result;
		}

		public static string CamelCaseSplit(string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				return string.Empty;
			}
			string result = "";
			for (int x = 0; x < s.Length; x++)
			{
				// A space goes only before a capital that follows a non-capital, so "MyHTTPValue"
				// becomes "My HTTPValue".
				if (char.IsUpper(s[x]) && x != 0)
				{
					result = result + ((x > 0 && char.IsUpper(s[x - 1])) ? "" : " ") + s[x].ToString();
				}
				else
				{
					result += s[x].ToString();
				}
			}
			return result;
		}

		public static string Append(params string[] strings)
		{
			var sb = new StringBuilder();
			foreach (string s in strings)
			{
				sb.Append(s);
			}
			return sb.ToString();
		}

		public static string Shorten(string s, int length, int putback = 0)
		{
			// Keeps the first length characters, then "..." and the last putback characters:
			// Shorten("abcdefgh", 3, 2) returns "abc...gh"; text that is not longer than length is
			// returned unchanged.
			return new string(s.Take(length).ToArray()) + (s.Length > length ? "..." + (putback > 0 ? s.Substring(s.Length - putback) : "") : "");
		}
	}
}
