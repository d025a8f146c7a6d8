using System.IO;

namespace Rebex
{
	internal static partial class PlatformHelper
	{
		/// <summary>
		/// The drive separator of Windows paths ("C:").
		/// </summary>
		public const char DriveSeparator = ':';

		/// <summary>
		/// The wildcard characters of file masks.
		/// </summary>
		public static readonly char[] WildcardChars = new char[] { '*', '?' };
	}

	/// <summary>
	/// String searches of the path helpers.
	/// </summary>
	internal static class StringHelper
	{
		/// <summary>
		/// Position of the last of the given characters in text, or -1.
		/// </summary>
		public static int LastIndexOfAny(string text, char[] chars)
		{
			return text.LastIndexOfAny(chars);
		}

		/// <summary>
		/// Position of the last c in text, or -1.
		/// </summary>
		public static int LastIndexOf(string text, char c)
		{
			return text.LastIndexOf(c);
		}

		/// <summary>
		/// Parses a decimal number (the numeric HTML entities).
		/// </summary>
		public static bool TryParseInt32(string text, out int value)
		{
			return int.TryParse(text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value);
		}
	}

	/// <summary>
	/// Local file system paths.
	/// </summary>
	internal static class LocalPathHelper
	{
		/// <summary>
		/// The full path of a local path; a bare drive ("C:") gives that drive's current directory.
		/// </summary>
		public static string GetFullPath(string path)
		{
			return Path.GetFullPath(path);
		}

		/// <summary>
		/// The file name of a file stream, or null for another stream.
		/// </summary>
		public static string GetFileName(Stream stream)
		{
			FileStream file = stream as FileStream;
			return file == null ? null : Path.GetFileName(file.Name);
		}
	}
}
