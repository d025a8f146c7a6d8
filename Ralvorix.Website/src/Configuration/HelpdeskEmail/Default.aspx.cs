/*
 * Gates the page on the Setup permission, then fills the public fields with helpdesk email
 * configuration through one call that assigns each field by reference; ConvertChecked turns a
 * boolean string into an HTML checked attribute.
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

using Models = LS.Models.Helpdesk;

public partial class configuration_HelpdeskSetup_Default : LS.NoViewStatePage
{
    public DataTable DsEmailAccounts;
    public DataRow DsSetup;
    public DataTable DsFilters;
    public Dictionary<Int32, LS.Models.EmailTemplate> DsTemplates;
    public DataTable DsRules;
    public Dictionary<Int32, LS.Models.AutomaticClosingRule> DsAutomaticClose;
    public DataTable scanservers;
    public bool hasherror;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Setup);

        LS.WS.HelpdeskEmail.Load(ref DsEmailAccounts, ref DsSetup, ref DsFilters, ref DsTemplates, ref DsRules, ref DsAutomaticClose, ref scanservers, ref hasherror);
    }

    public string ConvertChecked(string s)
    {
        // bool.Parse accepts "True" or "false" in any letter case and throws on null or any other
        // text, such as "1".
        bool b = bool.Parse(s);
        if (b) return "checked='checked'";

        return "";
    }
}
