/*
 * One Windows service that belongs to a SQL Server instance, with its optional state and startup
 * type. ToXml writes it as a SQLSERVERSERVICE element that SqlServer.ToXml appends after the
 * databases.
 */
using System.Runtime.InteropServices;
using System.Text;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using PrineMex.Utilities.Strings;

namespace PrineMex.Domain.SQL_Server
{
    [ComVisible(false)]
    public class SqlServerService : IScanResult
    {
        public int Id { get; set; }
        public long SqlServerId { get; set; }
        public SqlServer SqlServer { get; set; }
        public ServiceState? State { get; set; }
        public ServiceStartupType? StartupType { get; set; }
        public string Name { get; set; }
        public string InstanceId { get; set; }

        /// <summary>
        /// The nullable enums are written as their integer value when set, and as an empty string
        /// otherwise. For example, an unset State gives state value="". Name and InstanceId are
        /// trimmed and encoded. Id and SqlServerId are left out.
        /// </summary>
        public string ToXml()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<SQLSERVERSERVICE>");
            sb.AppendLine($"<name value=\"{MyStrings.XmlEncode(MyStrings.Trim(Name))}\"/>");
            sb.AppendLine($"<startupType value=\"{(StartupType.HasValue ? ((int)StartupType).ToString() : string.Empty)}\"/>");
            sb.AppendLine($"<state value=\"{(State.HasValue ? ((int)State).ToString() : string.Empty)}\"/>");
            sb.AppendLine($"<instanceId value=\"{MyStrings.XmlEncode(MyStrings.Trim(InstanceId))}\"/>");
            sb.AppendLine("</SQLSERVERSERVICE>");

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
