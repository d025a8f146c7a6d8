using System.IO;

namespace Rebex
{
	internal static partial class LQ
	{
		/// <summary>
		/// The drive separator of Windows paths ("C:").
		/// </summary>
		public const char OC = ':';

		/// <summary>
		/// The wildcard characters of file masks.
		/// </summary>
		public static readonly char[] T = new char[] { '*', '?' };
	}

	/// <summary>
	/// String searches of the path helpers.
	/// </summary>
	internal static class DU
	{
		/// <summary>
		/// Position of the last of the given characters in text, or -1.
		/// </summary>
		public static int R(string text, char[] chars)
		{
			return text.LastIndexOfAny(chars);
		}

		/// <summary>
		/// Position of the last c in text, or -1.
		/// </summary>
		public static int J(string text, char c)
		{
			return text.LastIndexOf(c);
		}
	}

	/// <summary>
	/// Local file system paths.
	/// </summary>
	internal static class YK
	{
		/// <summary>
		/// The full path of a local path; a bare drive ("C:") gives that drive's current directory.
		/// </summary>
		public static string T(string path)
		{
			return Path.GetFullPath(path);
		}
	}
}
