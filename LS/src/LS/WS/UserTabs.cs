using System;
using System.Data;

namespace LS.WS
{
    /// <summary>
    /// Code for the user page's on-premises AD tabs (User/Tabs/OnPremisesAd/*.aspx) and its navigation
    /// (User/Navigation.aspx): the user's tblADusers row by the username and userdomain the user page runs them with,
    /// its manager and the users it manages.
    /// </summary>
    public static class UserTabs
    {
        /// <summary>The user's row with its AD object's last scan (LastScanned), or null.</summary>
        public static DataRow GetAdUser(string username, string userdomain)
        {
            DataTable user = DB.ExecuteDataset(@"SELECT tblADusers.*, tblADObjects.LastScanned FROM tblADusers
                LEFT OUTER JOIN tblADObjects ON tblADusers.ADObjectID = tblADObjects.ADObjectID
                WHERE tblADusers.Username = @username AND tblADusers.Userdomain = @userdomain", true,
                DB.NewDBParameter("@username", username ?? ""), DB.NewDBParameter("@userdomain", userdomain ?? ""));
            return user.Rows.Count > 0 ? user.Rows[0] : null;
        }

        /// <summary>The user's manager (Username, Userdomain, Displayname), as the user page's table form reads it.</summary>
        public static DataTable GetManager(string username, string userdomain)
        {
            return DB.ExecuteDataset(@"SELECT tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname FROM tblADusers INNER JOIN
                   tblADusers AS tblADusers_1 ON tblADusers.ADObjectID = tblADusers_1.ManagerADObjectId
                   WHERE tblADusers_1.Userdomain = @userdomain AND tblADusers_1.Username = @username", true,
                DB.NewDBParameter("@username", username ?? ""), DB.NewDBParameter("@userdomain", userdomain ?? ""));
        }

        /// <summary>The users whose manager the user is.</summary>
        public static DataTable GetDirectReports(string username, string userdomain)
        {
            return DB.ExecuteDataset(@"SELECT tblADusers_1.Username, tblADusers_1.Userdomain, tblADusers_1.Displayname FROM tblADusers INNER JOIN
                    tblADusers AS tblADusers_1 ON tblADusers.ADObjectID = tblADusers_1.ManagerADObjectId
                    WHERE tblADusers.Username = @username AND tblADusers.Userdomain = @userdomain
                    ORDER BY tblADusers_1.Displayname", true,
                DB.NewDBParameter("@username", username ?? ""), DB.NewDBParameter("@userdomain", userdomain ?? ""));
        }

        public static DateTime? GetDate(DataRow row, string column)
        {
            return row == null || row[column] == DBNull.Value ? null : Convert.ToDateTime(row[column]);
        }

        public static bool? GetBool(DataRow row, string column)
        {
            return row == null || row[column] == DBNull.Value ? null : Convert.ToBoolean(row[column]);
        }
    }
}
