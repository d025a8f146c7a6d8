using System;
using System.Data;
using System.Web;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// configuration/Emailalerts/Emailactions.aspx (019): the e-mail alerts' actions its callers post (the scanning
    /// server page's event dialog: geteventdetails; the server mail options: testmailconfig) and, for its own dialogs,
    /// the mail groups (tsysMailgroups) their Mailgroup/Members fields edit.
    /// </summary>
    public static class Emailactions
    {
        public static void Load(out DataTable result)
        {
            HttpContext context = HttpContext.Current;
            result = null;
            switch (context.Request["action"])
            {
                case "geteventdetails":
                    context.Response.Write(EventDetails(context.Request["EventID"], context.Request["SourcenameID"]));
                    context.Response.End();
                    return;
                case "testmailconfig":
                    context.Response.Write(MailTestState(context.Request["servername"]).GetJson());
                    context.Response.End();
                    return;
            }
            result = DB.ExecuteDataset("SELECT MailGroup, Members FROM tsysMailgroups ORDER BY MailGroup");
        }

        /// <summary>The text of the newest scanned event of that event code and source (tblNtlog, tblNtlogMessage).</summary>
        private static string EventDetails(string eventId, string sourcenameId)
        {
            int code, source;
            if (!int.TryParse(eventId, out code) || !int.TryParse(sourcenameId, out source))
                return "";
            object message = DB.ExecuteScalar(@"SELECT TOP 1 tblNtlogMessage.Message FROM tblNtlog INNER JOIN tblNtlogMessage ON tblNtlogMessage.MessageID = tblNtlog.MessageID
                WHERE tblNtlog.Eventcode = @code AND tblNtlog.SourcenameID = @source ORDER BY tblNtlog.TimeGenerated DESC",
                DB.NewDBParameter("@code", code), DB.NewDBParameter("@source", source));
            return message == null || message == DBNull.Value ? "" : message.ToString();
        }

        /// <summary>
        /// The server's mail test as the service's alert mailing leaves it in tsysMailConfig (Error -1: requested, the
        /// service tests then; 0: sent; else failed with CurrentError), answered as the mail options' script reads it:
        /// {state ("-1", "0" or "1"), last tried (LastMailTime), error, whether the server is Gmail's}.
        /// </summary>
        private static JsReturnObject MailTestState(string servername)
        {
            var rObj = new JsReturnObject();
            DataTable config = DB.ExecuteDataset("SELECT Error, LastMailTime, CurrentError, MailServer FROM tsysMailConfig WHERE Servername = @servername",
                DB.NewDBParameter("@servername", servername ?? ""));
            if (config.Rows.Count == 0)
            {
                rObj.Error = true;
                rObj.Emsg = "No mail configuration for this scanning server.";
                return rObj;
            }
            DataRow row = config.Rows[0];
            int error = row["Error"] == DBNull.Value ? -1 : Convert.ToInt32(row["Error"]);
            string state = error == -1 ? "-1" : error == 0 ? "0" : "1";
            string lastTried = row["LastMailTime"] == DBNull.Value ? "" : Convert.ToDateTime(row["LastMailTime"]).ToString("yyyy-MM-dd HH:mm:ss");
            bool gmail = row["MailServer"].ToString().IndexOf("gmail", StringComparison.OrdinalIgnoreCase) >= 0;
            rObj.AddedRows.Add(new[] { state, lastTried, HttpUtility.HtmlEncode(row["CurrentError"].ToString()), (state == "1" && gmail) ? "true" : "false" });
            return rObj;
        }
    }
}
