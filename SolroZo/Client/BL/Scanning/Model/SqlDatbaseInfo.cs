/*
 * Holds the size figures and name of one database and renders them as a DATABASE block.
 * SqlServerInfo nests these blocks inside its SERVER block.
 */
using Ralvorix.Echo.Client.Tools;
using System.Text;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
	public class SqlDatbaseInfo : IScanResult
	{
		public string DataFilesSizeKb { get; set; }

		public string LogFilesSizeKb { get; set; }

		public string LogFilesUsedSizeKb { get; set; }

		public string Name { get; set; }

		public string ToXml()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("<DATABASE>");
			// The three sizes are strings written without trimming, so their format comes from
			// whoever filled them. Only Name is trimmed.
			stringBuilder.AppendLine("<dataFilesSizeKb value=\"" + MyStrings.XMLEncode(DataFilesSizeKb) + "\"/>");
			stringBuilder.AppendLine("<logFilesSizeKb value=\"" + MyStrings.XMLEncode(LogFilesSizeKb) + "\"/>");
			stringBuilder.AppendLine("<logFilesUsedSizeKb value=\"" + MyStrings.XMLEncode(LogFilesUsedSizeKb) + "\"/>");
			stringBuilder.AppendLine("<name value=\"" + MyStrings.XMLEncode(MyStrings.Trim(Name)) + "\"/>");
			stringBuilder.AppendLine("</DATABASE>");
			return stringBuilder.ToString();
		}
	}
}
