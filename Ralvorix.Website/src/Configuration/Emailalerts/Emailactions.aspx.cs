/*
 * Page code-behind that, on each load, requires the current user to hold the AdminSettings
 * permission and then fills the Result table through Emailactions.Load. The page takes read-only
 * session state, so its requests do not hold the exclusive session lock.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS.NoViewState;
using LS;
using LS.Localization;

using LS.Enums;
using LS.CF;
using LS.RF.Manual;
using LsKeyValidations;

public partial class Configuration_Emailalerts_Emailactions: LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    public int AlertID;
    /// <summary>
    /// Filled by Page_Load through an out parameter and stays null until Page_Load has run.
    /// </summary>
    public System.Data.DataTable Result;
    public System.Data.DataTable dt;
    #region Codebehind designer fields

    protected global::System.Web.UI.WebControls.TextBox Mailgroup;
    protected global::System.Web.UI.WebControls.TextBox Members;
    protected global::System.Web.UI.HtmlControls.HtmlForm frmaddmailreport;
    protected global::System.Web.UI.WebControls.ListView lstreports;
    protected global::System.Web.UI.HtmlControls.HtmlForm frmAddeventlogalert;
    protected global::System.Web.UI.WebControls.ListView lstAlertDetails;
    protected global::System.Web.UI.WebControls.TextBox Filter;
    protected global::System.Web.UI.HtmlControls.HtmlForm frmAddfilter;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
    /// <summary>
    /// Hides the base Profile with a typed view of Context.Profile; the cast throws
    /// InvalidCastException if the profile has another type.
    /// </summary>
    protected new global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected new global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    #endregion
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // The check comes first, so Emailactions.Load is reached only after this call returns.
        LS.User.Current().CheckRoleRedirect(Permission.AdminSettings);
		Emailactions.Load(out Result);
    }
}
