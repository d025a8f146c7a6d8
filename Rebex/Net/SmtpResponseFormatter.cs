/*
 * Removes SMTP reply-code prefixes and trailing blanks from a raw multi-line response, leaving
 * only its text.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Rebex.Net
{
	internal sealed class SmtpResponseFormatter
	{
		private SmtpResponseFormatter()
		{
		}

		/// <summary>
		/// With code 250 the pattern becomes "(?:^250(?:-| )|[ \t\r]*$)", and because of Multiline,
		/// "250-First\r\n250 Second" turns into "First\nSecond". Lines carrying another code keep
		/// their prefix, and a null Raw gives null.
		/// </summary>
		public static string GetText(SmtpResponse response)
		{
			if (response.Raw == null)
			{
				return null;
			}
			CultureInfo invariantCulture = CultureInfo.InvariantCulture;
			string format = "(?:^{0}(?:-{1}| )|[ \t\r]*$)";
			object[] args = new object[]
			{
				response.Code,
				""
			};
			string pattern = string.Format(invariantCulture, format, args);
			Regex regex = new Regex(pattern, RegexOptions.Multiline);
			string text = regex.Replace(response.Raw, "");
			return text;
		}
	}
}
