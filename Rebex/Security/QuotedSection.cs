using System;

namespace Rebex.Security
{
	/// <summary>
	/// Quoted section of a string.
	/// </summary>
	internal class QuotedSection
	{
		private int _start;

		private int _end;

		public QuotedSection()
		{
		}

		/// <summary>
		/// Returns null when no opening quote is found at or after start. Throws UnclosedQuoteException when the
		/// opening quote has no matching closing quote.
		/// </summary>
		public static QuotedSection Read(string source, int start)
		{
			int num = QuotedSection.Find(source, start);
			if (num < 0)
			{
				return null;
			}
			QuotedSection st = new QuotedSection();
			st._start = num;
			// The search starts after the opening quote so that quote is not found again. A result
			// of -1 also fails the check below.
			st._end = QuotedSection.Find(source, num + 1);
			if (st._end <= st._start)
			{
				throw new UnclosedQuoteException("Provided data string is not in correct format, unclosed string quotes found.");
			}
			return st;
		}

		private static int Find(string source, int start)
		{
			if (start >= source.Length)
			{
				return -1;
			}
			int num = start;
			while (num < source.Length)
			{
				num = source.IndexOf('\"', num);
				// A quote here counts as a delimiter. Quotes escaped with a backslash, or doubled,
				// are skipped, so "a""b" stays one section.
				if (num < 0 || num == 0 || (num == source.Length - 1 && !QuotedSection.IETF(source, num)) || (!QuotedSection.Legacy(source, num) && !QuotedSection.IETF(source, num)))
				{
					return num;
				}
				if (QuotedSection.IETF(source, num))
				{
					num++;
				}
				else if (QuotedSection.Legacy(source, num))
				{
					// Skips both quotes of a doubled pair.
					num += 2;
				}
			}
			return -1;
		}

		/// <summary>
		/// Checks if the quote at the defined character is escaped by a preceding backslash.
		/// </summary>
		/// <param name="data">Full string data.</param>
		/// <param name="index">Position of a character to be checked.</param>
		/// <returns>true if the preceding character is a backslash. Otherwise <c>False</c>.</returns>
		private static bool IETF(string data, int index)
		{
			int num = index - 1;
			if (num >= 0)
			{
				return data[num] == '\\';
			}
			return false;
		}

		/// <summary>
		/// Checks if the quote at the defined character is followed by another quote.
		/// </summary>
		/// <param name="data">Full string data.</param>
		/// <param name="index">Position of a character to be checked.</param>
		/// <returns>True if the following character is a quote. Otherwise <c>False</c>.</returns>
		private static bool Legacy(string data, int index)
		{
			int num = index + 1;
			if (num < data.Length)
			{
				return data[num] == '\"';
			}
			return false;
		}

		public bool ContainsPosition(int i)
		{
			if (this._start > i)
			{
				return false;
			}
			return i <= this._end;
		}

		/// <summary>
		/// True once position i lies after the closing quote.
		/// </summary>
		public bool Closed(int i)
		{
			return this._end < i;
		}

		public QuotedSection Read(string source)
		{
			// Looks for the next section starting after this section's closing quote.
			return QuotedSection.Read(source, this._end + 1);
		}
	}
}
