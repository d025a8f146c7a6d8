using System.Text;

namespace Rebex.TerminalEmulation
{
	internal static class RebexSpecific
	{
		/// <summary>
		/// Returns the sequence to request the window (console) properties.
		/// </summary>
		public static string ConsolePropertiesRequest(int windowName)
		{
			// The number is written with the current culture's formatting, because no format
			// provider is given.
			return string.Format("\x1B[37;{0}]", windowName);
		}

		/// <summary>
		/// Returns the sequence to set the window (console) encoding.
		/// </summary>
		/// <param name="windowEncoding">The encoding whose code page is sent.</param>
		public static string ConsoleSetEncoding(Encoding windowEncoding)
		{
			int windowCp = windowEncoding.CodePage;

			// Sends the code page number of the encoding, e.g. 65001 for UTF-8.
			return string.Format("\x1B[37;1;{0}]", windowCp);
		}

		/// <summary>
		/// Returns the sequence to disable window (console) echo.
		/// </summary>
		public static string ConsoleDisableEcho
		{
			get { return "\x1B[37;2;0]"; }
		}

		/// <summary>
		/// Returns the sequence to enable window (console) echo.
		/// </summary>
		public static string ConsoleEnableEcho
		{
			get { return "\x1B[37;2;1]"; }
		}
	}
}
