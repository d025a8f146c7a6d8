/*
 * Reports the result of looking up one file: whether it was found, plus its path, version,
 * company, size and three timestamps. ToXml renders these as eight XML elements.
 */
using Ralvorix.Echo.Client.Tools;
using System.Text;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
	public class ScanFileInfo : IScanResult
	{
		public bool IsFound { get; set; }

		public string FullPath { get; set; }

		public string Version { get; set; }

		public string CompanyName { get; set; }

		public string Filesize { get; set; }

		public string CreationDate { get; set; }

		public string LastAccessed { get; set; }

		public string LastModified { get; set; }

		public string ToXml()
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Found is written directly as 1 or 0, so it needs no encoding.
			stringBuilder.AppendLine("<Found value=\"" + ((!IsFound) ? "0" : "1") + "\"/>");
			stringBuilder.AppendLine("<FilePathFull value=\"" + MyStrings.XMLEncode(MyStrings.Trim(FullPath)) + "\"/>");
			// Size and the three dates are trimmed but not XML-encoded. They must not
			// hold quotes, ampersands or angle brackets, or the fragment breaks.
			stringBuilder.AppendLine("<FileVersion value=\"" + MyStrings.XMLEncode(MyStrings.Trim(Version)) + "\"/>");
			stringBuilder.AppendLine("<CompanyName value=\"" + MyStrings.XMLEncode(MyStrings.Trim(CompanyName)) + "\"/>");
			// Size and dates are strings, so whatever format the scanner stored reaches the output
			// unchanged apart from trimming.
			stringBuilder.AppendLine("<Filesize value=\"" + MyStrings.Trim(Filesize) + "\"/>");
			stringBuilder.AppendLine("<CreationDate value=\"" + MyStrings.Trim(CreationDate) + "\"/>");
			stringBuilder.AppendLine("<LastAccessed value=\"" + MyStrings.Trim(LastAccessed) + "\"/>");
			stringBuilder.AppendLine("<LastModified value=\"" + MyStrings.Trim(LastModified) + "\"/>");
			return stringBuilder.ToString();
		}
	}
}
