using System;
using System.Data;
using System.Web;
using LS.Enums;
using LS.Models.ActiveDirectory;

namespace LS.CF
{
    /// <summary>
    /// Scanning/ScanningMethods/ScanningScope.aspx (027/114): the scanning scope of the server in the request's "Server"
    /// (the first server without one). action=saveoptions stores the posted check boxes (the page's field names; a
    /// box is on when posted as "on") and renders nothing; the remove options are the server options page's and are
    /// only shown here. The Azure AD boxes are saved only when the page shows them (the MS Graph Azure AD scanning toggle;
    /// of them, the page in force (114's render) posts only the users' two: the device and merge rows are commented out).
    /// </summary>
    public static class ScanningScope
    {
        /// <summary>The options' columns in tsysASServers, in the order of the page's field names below.</summary>
        private static readonly string[] Columns = { "SADDCOMP", "SADDUSER", "ScanLastLogon", "REFRADCOMP", "REFRADUSERS",
            "ScanDisabledAzureAdUsers", "RefreshAzureAdUserDetails" };

        private static readonly string[] Fields = { "ScanDisabledComputers", "ScanDisabledUsers", "ScanLastLogon", "RefreshComputerDetails", "RefreshUserDetails",
            "ScanDisabledAzureAdUsers", "RefreshAzureAdUserDetails" };

        /// <summary>How many of Columns the page posts: the on-premises five, and the Azure AD ones with the toggle on.</summary>
        private static int PostedColumns
        {
            get { return Ralvorix.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled ? Columns.Length : 5; }
        }

        public static void Load(ref AdScanningOptions options)
        {
            HttpContext context = HttpContext.Current;
            User.Current().CheckRoleRedirect(Permission.Configuration);
            string server = context.Request["Server"];
            if (string.IsNullOrEmpty(server))
                server = Convert.ToString(DB.ExecuteScalar("SELECT TOP 1 Servername FROM tsysASServers ORDER BY Servername"));

            if (string.Equals(context.Request["action"], "saveoptions", StringComparison.InvariantCultureIgnoreCase))
            {
                Save(context.Request, server);
                return;
            }

            DataTable dt = DB.ExecuteDataset("SELECT * FROM tsysASServers WHERE Servername = @server", DB.NewDBParameter("@server", server ?? ""));
            DataRow row = dt.Rows.Count > 0 ? dt.Rows[0] : null;
            options = new AdScanningOptions
            {
                Servername = server,
                ScanDisabledComputers = Flag(row, "SADDCOMP"),
                RemoveDisabledComputers = Flag(row, "RMDICOMP"),
                ScanDisabledUsers = Flag(row, "SADDUSER"),
                RemoveDisabledUsers = Flag(row, "RMDIUSER"),
                ScanLastLogon = Flag(row, "ScanLastLogon"),
                RefreshComputerDetails = Flag(row, "REFRADCOMP"),
                RefreshUserDetails = Flag(row, "REFRADUSERS"),
                ScanDisabledAzureAdDevices = Flag(row, "ScanDisabledAzureAdDevices"),
                RemoveDisabledAzureAdDevices = Flag(row, "RemoveDisabledAzureAdDevices"),
                ScanDisabledAzureAdUsers = Flag(row, "ScanDisabledAzureAdUsers"),
                RemoveDisabledAzureAdUsers = Flag(row, "RemoveDisabledAzureAdUsers"),
                RefreshAzureAdDeviceDetails = Flag(row, "RefreshAzureAdDeviceDetails"),
                RefreshAzureAdUserDetails = Flag(row, "RefreshAzureAdUserDetails"),
                MergeAzureAdDevice = Flag(row, "MergeAzureAdDevice")
            };
        }

        private static void Save(HttpRequest request, string server)
        {
            int count = PostedColumns;
            var parameters = new IDbDataParameter[count + 1];
            string set = "";
            for (int i = 0; i < count; i++)
            {
                set += (i > 0 ? ", " : "") + Columns[i] + " = @p" + i;
                parameters[i] = DB.NewDBParameter("@p" + i, request[Fields[i]] == "on");
            }
            parameters[count] = DB.NewDBParameter("@server", server ?? "");
            DB.ExecuteNonQuery("UPDATE tsysASServers SET " + set + " WHERE Servername = @server", parameters);
        }

        private static bool Flag(DataRow row, string column)
        {
            return row != null && row[column] != DBNull.Value && Convert.ToBoolean(row[column]);
        }
    }
}
