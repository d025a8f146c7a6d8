/*
 * Sends each request to the replication actions page to one handler, picked by the "action"
 * request value and by whether the request is a postback. A first GET fills the tables for the add
 * or edit form, or runs a one-shot change: delete, enable toggle or scan flag. A postback saves
 * the add or edit form. It then writes a JsReturnObject as JSON: either the table row to show, or
 * an error when the port is not numeric. Every handler reads its inputs from the current
 * HttpContext, not from parameters.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlServerCe;
using LS;
using LS.WS.Exclude;
using System.Web.Script.Serialization;
using System.Linq;

namespace LS.CF
{
    public class DatabaseReplicationActions
    {
        public DatabaseReplicationActions()
        {
        }

        /// <summary>
        /// This method decide in which manner actions should be handled when opening the DatabaseReplication/DatabaseReplicationActions.aspx.cs
        /// </summary>
        /// <param name="timeschedules">The table where the data about the existing schedules is going to be placed</param>
        /// <param name="RemoteDatabase">The table where the data about the specific RemoteDatabase entry is going to be placed. This is only used when the user tries to edit a RemoteDatabase entry</param>
        public static void Load(ref DataTable timeschedules, ref DataTable RemoteDatabase)
        {
            Page p = (Page)HttpContext.Current.Handler;
            string action = HttpContext.Current.Request["action"];

            // The checks are separate ifs, not else-ifs, so "editRemoteDatabase" runs two of them:
            // the schedule list for the dropdown and then the entry being edited.
            if (!p.IsPostBack)
            {
                if (action == "addRemoteDatabase" || action == "editRemoteDatabase")
                    getTimescheduleInfo(ref timeschedules);
                if (action == "actDelRemoteDatabase")
                    delRemoteDatabase();
                if (action == "CHKactDatabaseReplication")
                    toggleEnableRemoteDatabase();
                if (action == "scannow")
                    scanRemoteDatabase();
                if (action == "editRemoteDatabase")
                    getRemoteDatabaseInfo(ref RemoteDatabase);
                
            }
            else
            {
                if (action == "addRemoteDatabase")
                    addRemotedatabase();
                if (action == "editRemoteDatabase")
                    editRemoteDatabase();
            }
        }

        /// <summary>
        /// This action gets all the information about the existing schedules
        /// </summary>
        /// <param name="timeschedules">The table where the data is going to be placed</param>
        private static void getTimescheduleInfo(ref DataTable timeschedules)
        {
            timeschedules = DB.ExecuteDataset("SELECT * from tsysSchedule");
        }

        /// <summary>
        /// Updates the entry named by "id" and writes one JSON row of five cells: scan link,
        /// enabled checkbox, encoded host, port and encoded description.
        /// </summary>
        private static void editRemoteDatabase()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject returnvalue = new JsReturnObject();
            string IPDNS = context.Request["IPDNS"].ToString();
            string port = context.Request["port"].ToString();
            string description = context.Request["description"].ToString();
            // A browser sends a checkbox field only when it is ticked, so the key's presence alone
            // means enabled.
            bool enabled = context.Request["enabled"] != null;
            string password = context.Request["password"].ToString();
            string schedule = context.Request["schedule"].ToString();
            string id = context.Request["id"].ToString();
            int i;
            // The update runs only if the port parses as an integer; for example "1433" gives
            // 1433, while "abc" skips the update and returns the error message.
            if (int.TryParse(port, out i))
            {
                // RunNow is reset to 0 on every save, which clears any pending scan flag set by
                // scanRemoteDatabase.
                DB.ExecuteNonQuery("UPDATE tsysRemoteDatabases SET [IP/DNS]= @ipdns, Port = @port, Password = @password, RunNow = @runnow, Enabled = @enabled, Description = @description, ScheduleID = @ScheduleID WHERE RemoteDatabaseID=@RemoteDatabaseID", DB.NewDBParameter("@ipdns", IPDNS), DB.NewDBParameter("@port", i), DB.NewDBParameter("@password", password), DB.NewDBParameter("@runnow", 0), DB.NewDBParameter("@enabled", enabled), DB.NewDBParameter("@description", description), DB.NewDBParameter("@ScheduleID", schedule), DB.NewDBParameter("@RemoteDatabaseID", id));
                
                string enabledCheckbox;
                if (enabled)
                {
                    enabledCheckbox = "<input title='Enabled' type='checkbox' class='checkenabled' checked='checked' name='chkEnabled'/>";
                }
                else
                {
                    enabledCheckbox = "<input title='Enabled' type='checkbox' class='checkenabled' name='chkEnabled'/>";
                }
                // The id goes into the link URL-encoded, and the host and description are
                // HTML-encoded before they go into the markup.
                returnvalue.AddedRows.Add(new string[]{
                "<a class='btn scannow scanbtn' href='Config/DatabaseReplication/DatabaseReplicationActions.aspx?action=scannow&id="+HttpUtility.UrlEncode(id)+"'><img src='"+General.PathPrefix()+"images/scannow.png' width='10' height='10'/>Scan now</a>",
                enabledCheckbox,
                HttpUtility.HtmlEncode(IPDNS),
                i.ToString(),HttpUtility.HtmlEncode(description)
                });
            }
            else
            {
                returnvalue.Error = true;
                returnvalue.Emsg = "The port was not numeric";
            }


            // The response carries JSON in both cases, so the client tells success from failure by
            // the Error flag, not by the HTTP status.
            p.Response.Write(returnvalue.GetJson());
        }

        /// <summary>
        /// This action adds a new RemoteDatabase entry
        /// </summary>
        private static void addRemotedatabase()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject returnvalue = new JsReturnObject();
            int tmp;
            string IPDNS = context.Request["IPDNS"].ToString();
            string port = context.Request["port"].ToString();
            string description = context.Request["description"].ToString();
            bool enabled = context.Request["enabled"] != null;
            string password = context.Request["password"].ToString();
            string schedule = context.Request["schedule"].ToString();
            int i;
            if (int.TryParse(port, out i))
            {
                tmp = 0;
                
                // tmp receives the value ExecuteInsert reports, and the new row's links, ID cell
                // and schedule link use it as the entry's ID.
                DB.ExecuteInsert("INSERT INTO tsysRemoteDatabases ([IP/DNS], Port, Password, RunNow, Enabled, Description, ScheduleID) VALUES (@ipdns, @port, @password, @runnow, @enabled, @description, @ScheduleID)", out tmp, DB.NewDBParameter("@ipdns", IPDNS), DB.NewDBParameter("@port", i), DB.NewDBParameter("@password", password), DB.NewDBParameter("@runnow", 0), DB.NewDBParameter("@enabled", enabled), DB.NewDBParameter("@description", description), DB.NewDBParameter("@ScheduleID", schedule));
                string enabledCheckbox;
                if (enabled)
                {
                    enabledCheckbox = "<input title='Enabled' type='checkbox' class='checkenabled' checked='checked' name='chkEnabled'/>";
                }
                else
                {
                    enabledCheckbox = "<input title='Enabled' type='checkbox' class='checkenabled' name='chkEnabled'/>";
                }
                returnvalue.AddedRows.Add(new string[]{
                "<a class='btn scannow scanbtn' href='Config/DatabaseReplication/DatabaseReplicationActions.aspx?action=scannow&id="+tmp+"'><img src='"+General.PathPrefix()+"images/scannow.png' width='10' height='10'/>Scan now</a>",
                tmp.ToString(),
                enabledCheckbox,
                "<img src='"+General.PathPrefix()+"images/dbrep.png' width='16' height='16' />",
                HttpUtility.HtmlEncode(IPDNS),
                i.ToString(),
                HttpUtility.HtmlEncode(description),
                "<a href='"+General.PathPrefix()+"ShowSchedule.aspx?ID="+tmp+"' class='ShowSchedule'><img width='9' height='9' src='"+General.PathPrefix()+"images/expand.gif' style='padding-top:1px'/>&nbsp;Show schedule</a>",
                "",
                "<a href='"+General.PathPrefix()+"Scanning/ScanningMethods/ScanningServerActions.aspx?action=editReplicationOptions&amp;&ID="+tmp+"' class='actEditScanTarget'><img src='"+General.PathPrefix()+"images/edit.png' /></a>"
                });
            }
            else
            {
                returnvalue.Error = true;
                returnvalue.Emsg = "The port was not numeric";
            }

            p.Response.Write(returnvalue.GetJson());
        }

        /// <summary>
        /// This method is used to delete entrys
        /// </summary>
        private static void delRemoteDatabase()
        {
            // int.Parse throws if "id" is not a whole number, and ToString throws if the key is
            // absent, so the delete runs only for a parseable id.
            int id = int.Parse(HttpContext.Current.Request["id"].ToString());
            DB.ExecuteNonQuery("Delete from tsysRemoteDatabases WHERE RemoteDatabaseID=@RemoteDatabaseID", DB.NewDBParameter("@RemoteDatabaseID", id));
        }

        /// <summary>
        /// This method toggles the enabling og different RemoteDatabase entrys
        /// </summary>
        private static void toggleEnableRemoteDatabase()
        {
            HttpContext context = HttpContext.Current;
            int enabled = int.Parse(context.Request["Enabled"].ToString());
            int id = int.Parse(context.Request["ID"].ToString());
            DB.ExecuteNonQuery("UPDATE tsysRemoteDatabases SET Enabled=@enabled WHERE RemoteDatabaseID=@RemoteDatabaseID", DB.NewDBParameter("@RemoteDatabaseID", id), DB.NewDBParameter("@enabled", enabled));
        }

        /// <summary>
        /// Marks one entry for an immediate scan by setting its RunNow flag to 1; the add and edit
        /// paths set it back to 0.
        /// </summary>
        private static void scanRemoteDatabase()
        {
            int id = int.Parse(HttpContext.Current.Request["ID"].ToString());
            DB.ExecuteNonQuery("UPDATE tsysRemoteDatabases SET RunNow=1 WHERE RemoteDatabaseID=@RemoteDatabaseID", DB.NewDBParameter("@RemoteDatabaseID", id));
        }

        /// <summary>
        /// This method returns specific information about a RemoteDatabase entry. This method is only called when the user tries to edit a RemoteDatabase entry.
        /// </summary>
        /// <param name="RemoteDatabase"> The table where the information about the RemoteDatabase entry is going to be placed</param>
        private static void getRemoteDatabaseInfo(ref DataTable RemoteDatabase)
        {
            // Returns the single row for the entry being edited, or an empty table when no entry
            // has that id.
            int id = int.Parse(HttpContext.Current.Request["id"].ToString());
            RemoteDatabase = DB.ExecuteDataset("SELECT * from tsysRemoteDatabases WHERE RemoteDatabaseID = @id", DB.NewDBParameter("@id", id));
        }
    }
}
