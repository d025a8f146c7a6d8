/*
 * Describes one SQL Server instance and its databases. ToXml produces a single SERVER block
 * holding the instance fields, followed by one DATABASE block per entry in Databases.
 */
using Ralvorix.Echo.Client.Tools;
using System.Collections.Generic;
using System.Text;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
	public class SqlServerInfo : IScanResult
	{
		public string DataPath { get; set; }

		public string FileVersion { get; set; }

		public string InstallPath { get; set; }

		public string isWow64 { get; set; }

		public string Language { get; set; }

		public string SkuName { get; set; }

		public string SpLevel { get; set; }

		public string Version { get; set; }

		public string DisplayVersion { get; set; }

		public string ServiceName { get; set; }

		/// <summary>
		/// Starts empty, so an instance with no databases still renders a complete SERVER block
		/// containing just its ten fields.
		/// </summary>
		public List<SqlDatbaseInfo> Databases { get; set; } = new List<SqlDatbaseInfo>();

		public string ToXml()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("<SERVER>");
			// DataPath, FileVersion and InstallPath are encoded but not trimmed, while the
			// remaining fields are trimmed first. Note that isWow64 is a string, not a flag.
			stringBuilder.AppendLine("<dataPath value=\"" + MyStrings.XMLEncode(DataPath) + "\"/>");
			stringBuilder.AppendLine("<fileVersion value=\"" + MyStrings.XMLEncode(FileVersion) + "\"/>");
			stringBuilder.AppendLine("<installPath value=\"" + MyStrings.XMLEncode(InstallPath) + "\"/>");
			stringBuilder.AppendLine("<isWow64 value=\"" + MyStrings.XMLEncode(MyStrings.Trim(isWow64)) + "\"/>");
			stringBuilder.AppendLine("<language value=\"" + MyStrings.XMLEncode(MyStrings.Trim(Language)) + "\"/>");
			stringBuilder.AppendLine("<skuName value=\"" + MyStrings.XMLEncode(MyStrings.Trim(SkuName)) + "\"/>");
			stringBuilder.AppendLine("<spLevel value=\"" + MyStrings.XMLEncode(MyStrings.Trim(SpLevel)) + "\"/>");
			stringBuilder.AppendLine("<version value=\"" + MyStrings.XMLEncode(MyStrings.Trim(Version)) + "\"/>");
			stringBuilder.AppendLine("<displayVersion value=\"" + MyStrings.XMLEncode(MyStrings.Trim(DisplayVersion)) + "\"/>");
			stringBuilder.AppendLine("<serviceName value=\"" + MyStrings.XMLEncode(MyStrings.Trim(ServiceName)) + "\"/>");
			// Databases are appended in list order before the closing tag. The output is <SERVER>,
			// the ten field lines, one <DATABASE>…</DATABASE> block per database, then </SERVER>.
			foreach (SqlDatbaseInfo database in Databases)
			{
				stringBuilder.Append(database.ToXml());
			}
			stringBuilder.AppendLine("</SERVER>");
			return stringBuilder.ToString();
		}
	}
}
