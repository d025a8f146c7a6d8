/*
 * Code-behind for the item interval page: it checks the item-interval config permission, fills the
 * interval table and per-config info through ItemWaittime.Load, picks tooltip text by a feature
 * toggle, and answers history checks per config name.
 */
using LS;
using LS.CF;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

public partial class Scanning_Itemwaittime_Default : LS.NoViewStatePage
{
    public DataTable Waittime;
    public Dictionary<string, string[]> Waitinfo = new Dictionary<string, string[]>();
    public string Tooltip;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ItemIntervalsChangeConfig);

        ItemWaittime.Load(ref Waittime, ref Waitinfo);
        Tooltip = Ralvorix.FeatureToggles.FeatureTogglesProvider.IsNewLinuxScanningEnabled ? "Scanned item intervals determine how often specific data is rescanned when a scan takes place." : "Item intervals determine how often specific Windows computer data is rescanned, when a computer scan takes place.";
    }

    public bool IsHistoryEnabled(string cfgName)
    {
        if (!Ralvorix.FeatureToggles.FeatureTogglesProvider.IsDriverScanningEnabled)
        {
            // History is on only when the name has an entry whose fourth element is "1"; an
            // unknown name returns false instead of throwing.
            return Waitinfo.ContainsKey(cfgName) && Waitinfo[cfgName][3] == "1";
        }
        else
        {
            var disablesHitory = new[] {
                Enums.WaitTimeType.ADDSHARE.ToString().ToUpper(),
                Enums.WaitTimeType.ADDPRINTER.ToString().ToUpper(),
                Enums.WaitTimeType.ADDPORT.ToString().ToUpper()
            };
            // With driver scanning on, share, printer and port names always return false, matched
            // ignoring case, so "addprinter" is excluded even when its flag is "1".
            return Waitinfo.ContainsKey(cfgName) && Waitinfo[cfgName][3] == "1" && !disablesHitory.Contains(cfgName, StringComparer.InvariantCultureIgnoreCase);
        }
    }
}
