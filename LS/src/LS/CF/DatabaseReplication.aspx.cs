/*
 * Loads all remote database entries, and the schedules those entries use, into the two tables the
 * caller passes by reference.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;
using LS;

namespace LS.CF
{
    public class DatabaseReplication
    {
        
        public DatabaseReplication()
        {

        }
        /// <summary>
        /// This method loads the remote databases and the schedules they use
        /// </summary>
        /// <param name="RemoteServers"> All the remoteservers in the system </param>
        /// <param name="Schedules"> The schedules that are linked to a remote database </param>
        public static void Load(ref DataTable RemoteServers, ref DataTable Schedules)
        {
            RemoteServers = DB.ExecuteDataset("SELECT * FROM tsysRemoteDatabases");

            // The inner join drops schedules that no remote database uses, and DISTINCT keeps a
            // schedule shared by several entries to one row.
            Schedules = DB.ExecuteDataset("Select DISTINCT tsysSchedule.ScheduleID, tsysSchedule.ScheduleName,tsysSchedule.StartTime, tsysSchedule.Interval, tsysSchedule.WeekDays,tsysSchedule.MonthDays, tsysSchedule.ExecutionMode from tsysSchedule INNER JOIN tsysRemoteDatabases on tsysRemoteDatabases.[ScheduleID] = tsysSchedule.ScheduleID");

        }

        
    }
}
