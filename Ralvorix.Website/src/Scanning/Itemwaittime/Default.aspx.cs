/*
 * Loads scan item wait-time settings for display. Page_Load runs a permission check and then fills
 * Waittime and Waitinfo through by-ref arguments. It also chooses the tooltip text from a feature
 * toggle. IsHistoryEnabled only reads Waitinfo, so its answers reflect loaded data only after
 * Page_Load has run; until then the dictionary is empty and it returns false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using LS;
using System.Linq;
using Ralvorix.FeatureToggles;

public class Scanning_Itemwaittime_Default : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    public DataTable Waittime;
    public string Tooltip;
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)base.Context.Profile;
        }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)base.Context.ApplicationInstance;
        }
    }
    public Dictionary<string, string[]> Waitinfo = new Dictionary<string, string[]>();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before loading, so the data is fetched only after this check.
        LS.User.Current().CheckRoleRedirect((LS.Enums.Permission) 4);
        LS.CF.ItemWaittime.Load(ref Waittime, ref Waitinfo);
        Tooltip = FeatureTogglesProvider.IsNewLinuxScanningEnabled ? 
            "Scanned item intervals determine how often specific data is rescanned when a scan takes place." :
            "Item intervals determine how often specific Windows computer data is rescanned, when a computer scan takes place.";
    }

    public bool IsHistoryEnabled(string cfgName)
    {
        string[] SpecialCaseCFGNames = new string[]
        {
            LS.Enums.WaitTimeType.DIRSIZES.ToString().ToUpper(),
            LS.Enums.WaitTimeType.FILES.ToString().ToUpper(),
            LS.Enums.WaitTimeType.FILESEARCH.ToString().ToUpper()
        };

        // ContainsKey comes first so the indexer cannot throw for unknown names; the key lookup
        // itself uses the dictionary's default case-sensitive comparison. Example: an entry
        // "FILES" whose fourth element is "1" still returns false, because the special-case test
        // ignores case.
        return Waitinfo.ContainsKey(cfgName) && Waitinfo[cfgName][3] == "1" && !SpecialCaseCFGNames.Contains(cfgName, StringComparer.InvariantCultureIgnoreCase);
    }
}
