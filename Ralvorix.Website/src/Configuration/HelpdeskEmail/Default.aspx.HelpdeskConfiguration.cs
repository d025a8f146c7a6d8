/*
 * Code-behind for the helpdesk configuration page: it checks the user's permission, then fills the
 * public data fields in one call, and turns boolean strings into checkbox attributes.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.Enums;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.AWS_Helpers.API;
using System.Data;
using LS.Models.Helpdesk;

public partial class configuration_HelpdeskSetup_Default : LS.NoViewStatePage
{
    public DataTable DsEmailAccounts;
    public DataRow DsSetup;
    public DataTable DsFilters;
    public Dictionary<int, EmailTemplate> DsTemplates;
    public DataTable DsRules;
    public Dictionary<int,AutomaticClosingRule> DsAutomaticClose;
    public DataTable scanservers;
    public bool hasherror=false;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs before any data is loaded.
        LS.User.Current().CheckRoleRedirect(Permission.HelpdeskConfiguration);

        // The fields are passed by ref so this single call can assign all of them, including the
        // hasherror flag.
        LS.WS.HelpdeskEmail.Load(ref DsEmailAccounts, ref DsSetup, ref DsFilters, ref DsTemplates, ref DsRules, ref DsAutomaticClose, ref scanservers, ref hasherror);


    }
    public string ConvertChecked(string s)
    {
        // bool.Parse accepts only "true" or "false" in any letter case. Null or other text throws
        // instead of returning "". For example, "True" yields checked='checked'.
        bool b = bool.Parse(s);

        if (b == true)
            return "checked='checked'";
        else
            return "";
    }
}
