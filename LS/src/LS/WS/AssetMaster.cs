using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Models.Citrix;
using LS.Utility;

namespace LS.WS
{
    /// <summary>Code for the asset page's master (Asset/asset.master).</summary>
    public static class AssetMaster
    {
        /// <summary>
        /// The address of an asset action (a tsysactions row) for the asset: a call of runApp for
        /// an action the console runs, else the action's link with the asset's values filled in
        /// (http:// added when it names no protocol).
        /// </summary>
        public static string MakeAssetAction(DataRow action, string actionPath, DataRow asset)
        {
            if (!Utils.FixDbNull<bool>(action["ishyperlink"]))
                return "javascript:runApp(1, " + action["ActionID"] + ", " + asset["assetid"] + ", '', '', '" + Strings.LCase(action["confirmation"].ToString()) + "');";
            string href = General.Getaction(action["action"].ToString(), asset["assetname"].ToString(), asset["domain"].ToString(), asset["username"].ToString(),
                asset["userdomain"].ToString(), asset["serialnumber"].ToString(), asset["ip address"].ToString(), asset["fqdn"].ToString(), asset["scanserver"].ToString(),
                asset["mac"].ToString(), asset["dnsname"].ToString(), asset["assettype"].ToString(), actionPath, asset["assetid"].ToString(), true).Trim();
            string lower = href.ToLower();
            return lower.Contains("://") || Constants.UrlProtocols.Any(protocol => lower.StartsWith(protocol)) ? href : "http://" + href;
        }

        /// <summary>
        /// The rescan address of the asset (rescan.aspx, run by its scan server), or "" when it can't be rescanned: a Windows
        /// asset by type 2, others by type 1 through their IP address; a XenServer pool (71) through its master host, a guest
        /// with no IP address through its host, and the types scanned without an IP address (68, 73, 76, 91, 200, 204-206) directly.
        /// </summary>
        public static string MakeRescanLink(int assetId, string ipAddress, AssetType assetType, string scanserver, List<CitrixHost> hosts, int hostAssetIdFromCurrentGuest)
        {
            int type = (int)assetType;
            if (string.IsNullOrEmpty(scanserver) || type == 66)
                return "";
            int target = assetId;
            if (type != -1 && string.IsNullOrEmpty(ipAddress))
            {
                if (type == 71)
                    target = hosts.Where(x => x.IsMaster).Select(x => x.AssetId).FirstOrDefault();
                else if (hostAssetIdFromCurrentGuest > 0)
                    target = hostAssetIdFromCurrentGuest;
                else if (!new[] { 76, 73, 200, 206, 204, 68, 205, 91 }.Contains(type))
                    target = 0;
                if (target == 0)
                    return "";
            }
            return General.PathPrefix() + "rescan.aspx?type=" + (type == -1 ? 2 : 1) + "&scantarget=" + target + "&scanserver=" + HttpUtility.UrlEncode(scanserver);
        }

        /// <summary>The "Rescan Asset" row of the classic asset menu for a rescan link; "" with no link or no rescan right.</summary>
        public static string MakeRescanButtonHtml(string rescanLink)
        {
            if (string.IsNullOrEmpty(rescanLink) || !User.Current().IsInRole(Permission.ScanAssets))
                return "";
            return "<tr><td width=\"16\" align=\"center\" valign=\"middle\"><img src=\"" + General.PathPrefix() + "actions/fullscan.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>"
                + "<td width=\"100%\" align=\"left\" class=\"stippel\"><a class=\"clicklink rescan\" href=\"" + HttpUtility.HtmlAttributeEncode(rescanLink) + "\" target=\"frm\">Rescan Asset</a></td></tr>";
        }
    }
}
