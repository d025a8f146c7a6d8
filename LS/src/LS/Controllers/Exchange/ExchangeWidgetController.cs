/*
 * Reads Exchange inventory summaries from the database, with each static method running one SQL
 * query and shaping the rows into model lists or a dictionary. Every query joins an Exchange
 * server to its asset row and keeps only servers whose asset Domain contains the filter text,
 * which is wrapped in % wildcards for LIKE. An empty filter becomes "%%", which matches any
 * non-null domain. The methods share no state and can be called in any order.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Models.Exchange;
namespace LS.Controllers.Exchange
{
    public class ExchangeWidgetController
    {
        public ExchangeWidgetController()
        {
        }

        /// <summary>
        /// Returns one row per server, ordered by name. Mailbox, user, group and ActiveSync device
        /// counts are each computed in a grouped subquery and left-joined, so a server with no rows
        /// in one of those tables gets a null count instead of being dropped. The inner join to
        /// tblAssets does drop servers that have no matching asset. For example, "corp" becomes
        /// "%corp%", which matches both "corp.local" and "mycorp".
        /// </summary>
        public static List<ExchangeServer> GetAllServers(string domainfilter = "")
        {
            return Utils.DataTableToList<ExchangeServer>(
                    DB.ExecuteDataset(@"SELECT tblExchangeServer.ServerId, tblExchangeServer.AssetId, tblExchangeServer.Name, tblExchangeServer.Edition, 
                                        tblExchangeServer.ExchangeVersion, tblExchangeServer.ServerRole, mailboxes.MailboxCount, users.UserCount, groups.GroupCount, 
                                        devices.DeviceCount, tblExchangeServer.WhenCreatedUTC, tblExchangeServer.WhenChangedUTC, tblExchangeServer.LastScanned FROM tblExchangeServer 
                                        LEFT OUTER JOIN (SELECT ServerId, COUNT(MailboxId) AS MailboxCount FROM tblExchangeMailbox GROUP BY ServerId) 
                                        mailboxes ON mailboxes.ServerId = tblExchangeServer.ServerId
                                        LEFT OUTER JOIN (SELECT ServerId, COUNT(UserId) AS UserCount FROM tblExchangeUser GROUP BY ServerId) 
                                        users ON users.ServerId = tblExchangeServer.ServerId
                                        LEFT OUTER JOIN (SELECT ServerId, COUNT(GroupId) AS GroupCount FROM tblExchangeGroup GROUP BY ServerId)
                                        groups ON groups.ServerId = tblExchangeServer.ServerId
                                        LEFT OUTER JOIN (SELECT ServerId, COUNT(ActiveSyncDeviceId) AS DeviceCount FROM tblExchangeActiveSyncDevice GROUP BY ServerId)
                                        devices ON devices.ServerId = tblExchangeServer.ServerId
                                        INNER JOIN tblAssets ON tblAssets.AssetID = tblExchangeServer.AssetId
                                        WHERE tblAssets.Domain LIKE @domainfilter ORDER BY tblExchangeServer.Name ASC", new [] { DB.NewDBParameter("@domainfilter", "%" + domainfilter + "%") })
                );
        }

        public static Dictionary<string, int> GetUserLicenses(string domainfilter = "")
        {
            // Counts licensed users per license name, only for licenses whose UnitLabel is 'CAL'.
            // Grouping is by name alone, so same-named licenses on different servers add up to one
            // total. Because of that grouping, each LicenseName appears once and can serve as the
            // dictionary key.
            return DB.ExecuteDataset(
                @"SELECT tblExchangeLicense.LicenseName, COUNT(tblExchangeUser.UserId) AS UserCount FROM tblExchangeLicense
                    INNER JOIN tblExchangeUserLicense ON tblExchangeUserLicense.LicenseId = tblExchangeLicense.LicenseId
                    INNER JOIN tblExchangeUser ON tblExchangeUser.USerId = tblExchangeUserLicense.UserId
                    INNER JOIN tblExchangeServer ON tblExchangeServer.ServerId = tblExchangeLicense.ServerId
                    INNER JOIN tblAssets ON tblAssets.AssetID = tblExchangeServer.AssetId
                    WHERE UnitLabel = 'CAL' AND tblAssets.Domain LIKE @domainfilter GROUP BY tblExchangeLicense.LicenseName ORDER BY tblExchangeLicense.LicenseName",
                DB.NewDBParameter("@domainfilter", "%" + domainfilter + "%")).AsEnumerable().ToDictionary(
                    x => x.Field<string>("LicenseName"),
                    x => x.Field<int>("UserCount"));
        }

        /// <summary>
        /// Returns the amount most recently synced devices, newest LastSuccessSync first. The int
        /// is concatenated into TOP, so 5 yields "SELECT TOP 5". The device name is the Intune
        /// managed name when an Intune row shares the IMEI, and otherwise the ActiveSync friendly
        /// name. AssetId comes from the Intune row, so it is null when there is no match.
        /// </summary>
        public static List<ExchangeActiveSyncDevice> GetLastSyncedDevices(int amount = 5, string domainfilter = "")
        {
            return Utils.DataTableToList<ExchangeActiveSyncDevice>(DB.ExecuteDataset(
                @"SELECT TOP " + amount +
                    @" 
                    CASE WHEN tblIntuneDevice.ManagedDeviceName IS NULL THEN tblExchangeActiveSyncDevice.DeviceFriendlyName ELSE tblIntuneDevice.ManagedDeviceName END AS DeviceFriendlyName,
                    tblIntuneDevice.AssetId, tblExchangeActiveSyncDevice.DeviceModel, 
                    tblExchangeActiveSyncDevice.DeviceOs, tblExchangeActiveSyncDevice.ClientType, 
                    tblExchangeActiveSyncDevice.DeviceaccessState, tblExchangeActiveSyncDevice.FirstSyncTime, tblExchangeActiveSyncDevice.LastSuccessSync, 
                    tblExchangeActiveSyncDevice.Mailbox, tblExchangeServer.AssetId AS ServerAssetId, tblExchangeServer.Name AS ExchangeServer
                    FROM tblExchangeActiveSyncDevice 
                    INNER JOIN tblExchangeServer ON tblExchangeServer.ServerId = tblExchangeActiveSyncDevice.ServerId
                    INNER JOIN tblAssets ON tblAssets.AssetID = tblExchangeServer.AssetId
                    LEFT OUTER JOIN tblIntuneDevice ON tblIntuneDevice.Imei = tblExchangeActiveSyncDevice.DeviceImei
                    WHERE tblAssets.Domain LIKE @domainfilter ORDER BY tblExchangeActiveSyncDevice.LastSuccessSync DESC", new [] { DB.NewDBParameter("@domainfilter", "%" + domainfilter + "%") }));
        }


        /// <summary>
        /// Returns the amount largest mailboxes by TotalBytes, biggest first. Unlike the other
        /// methods, both parameters must be supplied. EmailAddress is the lowest address by MIN
        /// ordering for each mailbox, or null when the mailbox has none. The inner join to
        /// tblExchangeMailboxStatistics leaves out mailboxes that have no statistics row.
        /// </summary>
        public static List<ExchangeMailbox> GetFullestMailboxes(int amount, string domainfilter)
        {
            return Utils.DataTableToList<ExchangeMailbox>(DB.ExecuteDataset(
                @"SELECT TOP " + amount +
                    @" tblExchangeMailbox.DisplayName, tblExchangeMailbox.Alias, tblExchangeMailbox.RecipientType, 
                    tblExchangeMailbox.RecipientTypeDetails, addresses.Email AS EmailAddress, 
                    tblExchangeServer.AssetId AS ServerAssetId, tblExchangeServer.Name AS ExchangeServer,
                    tblExchangeMailboxStatistics.TotalBytes
                    FROM tblExchangeMailbox
                    LEFT OUTER JOIN (SELECT MIN([Address]) AS email, MailboxId FROM tblExchangeMailboxAddress GROUP BY MailboxId) addresses
                    ON addresses.MailboxId = tblExchangeMailbox.MailboxId
                    INNER JOIN tblExchangeServer ON tblExchangeServer.ServerId = tblExchangeMailbox.ServerId
                    INNER JOIN tblAssets ON tblAssets.AssetID = tblExchangeServer.AssetId
                    INNER JOIN tblExchangeMailboxStatistics ON tblExchangeMailboxStatistics.MailboxId = tblExchangeMailbox.MailboxId
                    WHERE tblAssets.Domain LIKE @domainfilter 
                    ORDER BY tblExchangeMailboxStatistics.TotalBytes DESC",
                DB.NewDBParameter("@domainfilter", "%"+domainfilter+"%")));
        }

    }
}
