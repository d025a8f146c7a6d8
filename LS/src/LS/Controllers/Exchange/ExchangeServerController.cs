/*
 * Reads Exchange server records from tblExchangeServer and turns rows into ExchangeServer objects
 * through the Utils row mappers. The list method returns every server sorted by name. The two
 * lookups return a single server, found by server id or by asset id, or null when no row matches.
 * The asset lookup also attaches per-server counts of related Exchange records; the user
 * controller calls the server-id lookup to fill a user's Server.
 */
using System.Collections.Generic;
using LS.Models.Exchange;
using System.Data;

namespace LS.Controllers.Exchange
{
    public class ExchangeServerController
    {
        /// <summary>
        /// Only ServerId, Name and AssetId are read here, unlike the two lookups below, which
        /// select every server column.
        /// </summary>
        public static List<ExchangeServer> GetAllServers()
        {
            return Utils.DataTableToList<ExchangeServer>(DB.ExecuteDataset(@"SELECT ServerId, Name, AssetId FROM tblExchangeServer ORDER BY Name ASC"));
        }

        public static ExchangeServer GetServerByServerId(int serverId)
        {
            // If more than one row matched, only the first would be mapped below.
            DataTable table = DB.ExecuteDataset(@"SELECT * FROM tblExchangeServer WHERE ServerId = @serverId",
                DB.NewDBParameter("@serverId", serverId));
            if (table.Rows.Count != 0)
            {
                return Utils.DataRowToObject<ExchangeServer>(table.Rows[0]);
            }
            // Null means no server has this id; GetAllUserData stores it in the user's Server as
            // it is.
            return null;
        }

        /// <summary>
        /// Each count comes from a grouped subquery LEFT JOINed on ServerId. A server with no
        /// mailboxes, users, groups, devices or CAL licenses still gets a row, with NULL in that
        /// count column.
        /// </summary>
        public static ExchangeServer GetServerByAssetId(int assetId)
        {
            // Each subquery collapses to one row per server before the join, so the five joins
            // give one row per server instead of multiplying rows against each other. CalCount
            // counts only licenses whose UnitLabel is 'CAL'.
            DataTable table = DB.ExecuteDataset(@"SELECT tblExchangeServer.*, mailboxes.MailboxCount, users.UserCount, groups.GroupCount, 
                                                    devices.DeviceCount, licenses.CalCount FROM tblExchangeServer
                                                    LEFT OUTER JOIN (SELECT ServerId, COUNT(MailboxId) AS MailboxCount FROM tblExchangeMailbox GROUP BY ServerId) 
                                                    mailboxes ON mailboxes.ServerId = tblExchangeServer.ServerId
                                                    LEFT OUTER JOIN (SELECT ServerId, COUNT(UserId) AS UserCount FROM tblExchangeUser GROUP BY ServerId) 
                                                    users ON users.ServerId = tblExchangeServer.ServerId
                                                    LEFT OUTER JOIN (SELECT ServerId, COUNT(GroupId) AS GroupCount FROM tblExchangeGroup GROUP BY ServerId)
                                                    groups ON groups.ServerId = tblExchangeServer.ServerId
                                                    LEFT OUTER JOIN (SELECT ServerId, COUNT(ActiveSyncDeviceId) AS DeviceCount FROM tblExchangeActiveSyncDevice GROUP BY ServerId)
                                                    devices ON devices.ServerId = tblExchangeServer.ServerId
                                                    LEFT OUTER JOIN (SELECT ServerId, COUNT(LicenseId) AS CalCount FROM tblExchangeLicense
                                                    WHERE UnitLabel = 'CAL' GROUP BY ServerId)
                                                    licenses ON licenses.ServerId = tblExchangeServer.ServerId 
                                                    WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));
            // If several servers share an AssetId, only the first row is returned.
            if (table.Rows.Count != 0)
            {
                return Utils.DataRowToObject<ExchangeServer>(table.Rows[0]);
            }
            return null;
        }
    }
}
