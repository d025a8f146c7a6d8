/*
 * Serves credential actions. Page_Load first applies the Credentials permission check. On a first
 * load with action=editcred, it loads the details for the id query value into Credentials, and
 * then hands the request to Credentialsactions.Load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.CF;
using LS.Controllers;
using LS.Enums;

public class configuration_Credentials_credentialsactions : LS.NoViewStatePage, IReadOnlySessionState, IRequiresSessionState {
    #region Web Form Designer generated code
    protected System.Web.UI.HtmlControls.HtmlForm frmEditCredentials;
    
    protected System.Web.UI.WebControls.CheckBox ScanSSHLink;
    
    protected System.Web.UI.HtmlControls.HtmlForm addcredfrm;
    
    protected System.Web.UI.WebControls.FileUpload FileText;
    
    protected System.Web.UI.HtmlControls.HtmlForm importForm;
    
    /// <summary>
    /// Filled only on a first load with action=editcred; otherwise it stays null.
    /// </summary>
    public System.Data.DataTable Credentials;
    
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



    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs ahead of every lookup below.
        LS.User.Current().CheckRoleRedirect(Permission.Credentials);
        if (!IsPostBack && Request["action"] == "editcred")
        { 
           // int.Parse throws when the id query value is missing or is not an integer, for example
           // id=abc, so the details are loaded only for a numeric id.
           Credentials =  LS.CF.Credentialsactions.Loadcreddetails(int.Parse(Request.QueryString["id"]));

        }

        // Load runs for every action, including postbacks, after any edit details are in place.
        // Load fills the add form's scan-server lists by reference; this copy renders no add form.
        DataTable scanServers = null;
        System.Collections.Generic.List<string> servers64Bit = null;
        LS.CF.Credentialsactions.Load(sender, e, ref scanServers, ref servers64Bit);
    }

    #endregion
}
