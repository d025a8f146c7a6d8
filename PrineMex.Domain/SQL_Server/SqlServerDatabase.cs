/*
 * One database on a scanned SQL Server, with its data and log file sizes. It refers back to the
 * server through SqlServerId and SqlServer. ToXml writes it as a DATABASE element that
 * SqlServer.ToXml nests inside the server.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using PrineMex.Utilities.Strings;

namespace PrineMex.Domain.SQL_Server
{
    [ComVisible(false)]
    public class SqlServerDatabase : IScanResult
    {
        public SqlServer SqlServer { get; set; }
        public long SqlDatabaseId { get; set; }
        public long SqlServerId { get; set; }
        public int? DataFilesSizeKb { get; set; }
        public int? LogFilesSizeKb { get; set; }
        public int? LogFilesUsedSizeKb { get; set; }
        public string Name { get; set; }
        public DateTime? Lastchanged { get; set; }

        /// <summary>
        /// The sizes are written as plain integers. For example, DataFilesSizeKb 2048 gives
        /// dataFilesSizeKb value="2048", and a null size gives value="". Only Name is trimmed and
        /// encoded. Ids and Lastchanged are left out.
        /// </summary>
        public string ToXml()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<DATABASE>");
            sb.AppendLine($"<dataFilesSizeKb value=\"{DataFilesSizeKb}\"/>");
            sb.AppendLine($"<logFilesSizeKb value=\"{LogFilesSizeKb}\"/>");
            sb.AppendLine($"<logFilesUsedSizeKb value=\"{LogFilesUsedSizeKb}\"/>");
            sb.AppendLine($"<name value=\"{MyStrings.XmlEncode(MyStrings.Trim(Name))}\"/>");
            sb.AppendLine("</DATABASE>");

            var res = sb.ToString();

            return res;
        }

        public override string ToString()
        {
            // Returns Name, which may be null.
            var name = Name;

            return name;
        }
    }
}
