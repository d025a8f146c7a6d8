using System.Collections.Generic;
using System.Linq;
using LS.Models;
using Criticality = LS.Enums.Notification.Criticality;
using Category = LS.Enums.Notification.Category;

namespace LS
{
    /// <summary>
    /// The scan-server notifications of the top bar, made from the scan-server rows the helpdesk cache loop keeps in
    /// Application["scanserverlist"] (RefreshScanServers: { server name, online "1"/"0", key matches "1"/"0" } for a
    /// server that is offline or holds another credential key, or { "", code, code } for a stored password (2
    /// credentials, 3 location shares, 4 mail accounts, 5 SMTP, 6 proxy, 7 default share, 8 attachment folder) that
    /// the current key didn't encrypt). The notification of an offline server reads as the first-run wizard's; the
    /// other titles are placeholders.
    /// </summary>
    public static class ScanServerNotifications
    {
        private const string OfflineKb = "https://support.example/knowledgebase/scanserver-unavailable-or-scanning-server-not-listed-in-web-console/";

        /// <summary>The scan server that syncs with the cloud (the cloud configuration's) is offline.</summary>
        public static readonly Notification SyncServerDown = new Notification
        {
            Category = Category.CloudConfig, Criticality = Criticality.Critical, Icon = "alert.png",
            Title = "[lost: sync server down]", FullDescription = "[lost: sync server down description]", KbUrl = OfflineKb
        };

        public static List<Notification> From(IEnumerable<string[]> scanServers, IEnumerable<string> syncServers)
        {
            var notifications = new List<Notification>();
            foreach (string[] row in scanServers)
            {
                if (row[0] == "")
                    notifications.Add(new Notification
                    {
                        Category = Category.Security, Criticality = Criticality.Error, Icon = "alert.png",
                        Title = "[lost: scan server notification " + row[1] + "]", FullDescription = "[lost: scan server notification " + row[1] + " description]"
                    });
                else if (row[1] == "0")
                    notifications.Add(new Notification
                    {
                        Category = Category.Config, Criticality = Criticality.Critical, Icon = "alert.png",
                        Title = "Scanserver " + row[0] + " is offline", FullDescription = "Scanserver <em>" + row[0] + "</em> is offline.", KbUrl = OfflineKb
                    });
                else
                    notifications.Add(new Notification
                    {
                        Category = Category.Security, Criticality = Criticality.Error, Icon = "alert.png",
                        Title = "[lost: scan server key change required]", FullDescription = row[0]
                    });
            }
            // The row's name is HTML-encoded as the loop stores it.
            if (scanServers.Any(row => row[0] != "" && row[1] == "0" && syncServers.Any(name => System.Web.HttpUtility.HtmlEncode(name ?? "") == row[0])))
                notifications.Add(SyncServerDown);
            return notifications;
        }
    }
}
