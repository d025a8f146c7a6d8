using System.Data;
using System.Linq;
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
    }
}
