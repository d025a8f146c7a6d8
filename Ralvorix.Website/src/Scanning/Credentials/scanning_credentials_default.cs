/*
 * Calls LS.CF.Credentials.Load with no arguments on every load. Profile and ApplicationInstance
 * hide the base members with typed casts of the current context's profile and application objects.
 */
using System;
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

public class scanning_Credentials_Default : NoViewStatePage, IReadOnlySessionState, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.Credentials.Load();
    }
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
}
