/*
 * Loads the scan server names, picks the requested server or else the first by name, and fetches
 * up to 1000 log entries for that server. The newest entries come first, since they are sorted by
 * Errorid descending. Error types 20 and 21 are left out. Each row gets an icon name: one for
 * error type 5 and another for every other type.
 */
using System.Data;
using System.Web;
using LS.Models;

namespace LS.CF
{
    public static class ServerLog
    {
        public static void Load(ref DataTable servers, ref string scanserver, ref DataTable result)
        {
            HttpContext context = HttpContext.Current;

            servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers" +
                                            " ORDER BY Servername");
            scanserver = context.Request["Server"];

            if (scanserver == null)
            {
                scanserver = servers.Rows[0]["Servername"].ToString();
            }

            result =
                DB.ExecuteDataset("SELECT top 1000 " +
                               "CASE tsyserrors.errortype WHEN 5 THEN 'evinformationsm.png' ELSE 'everrorsm.png' END AS icon, " +
                               "tsyserrortype.Errorname AS Type, tsyserrors.Errormsg AS [Message], " +
                               "tsyserrors.Added FROM " +
                               "tsyserrors INNER JOIN " +
                               "tsyserrortype ON tsyserrors.Errortype = tsyserrortype.ErrorType " +
                               "WHERE Scanserver=@scanserver AND tsyserrors.Errortype <> 20 AND tsyserrors.Errortype <> 21 " +
                               "ORDER BY tsyserrors.Errorid DESC",
                               DB.NewDBParameter("@scanserver", scanserver));
        }
    }
}
