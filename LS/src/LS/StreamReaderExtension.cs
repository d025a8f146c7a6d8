/*
 * Reads one logical record from a text stream. Lines keep being joined with "\n" while the count
 * of double quotes is odd, so a quoted field that spans line breaks stays whole.
 */
using System;
using System.IO;

namespace LS
{
	public static class StreamReaderExtension
	{
		public static string ReadEntry(this StreamReader sr)
		{
			string readString = string.Empty;

			readString += sr.ReadLine();

			// Example: the line `a,"b` has one quote, so "\nc" is appended to give `a,"b\nc`.
			while (GetNumberOf(readString, "\"").IsOdd() && !sr.EndOfStream)
			{
				string next = "\n" + sr.ReadLine();
				readString += next;
			}

			// Both the end of the stream and an empty line give null here.
			if (readString != string.Empty)
			{
				return readString;
			}

			return null;
		}

		public static int GetNumberOf(this string s, string strSearchString)
		{
			// The count is the number of characters removed, which equals the number of matches
			// only for a one-character search such as the quote above.
			return s.Length - (s.Replace(strSearchString, string.Empty)).Length;
		}

		public static bool IsOdd(this int i)
		{
			return i % 2 != 0;
		}
	}
}
