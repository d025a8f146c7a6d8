/*
 * Runs a permission check, then hands its load event to LS.CF.ItemwaitTimeActions.Load; the class
 * has no other logic.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using LS;

public class Scanning_Itemwaittime_ItemwaitTimeActions : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)base.Context.Profile;
        }
    }
    /// <summary>
    /// Hides the base member with a cast to the typed application class, which throws
    /// InvalidCastException if the context holds another type.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)base.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect((LS.Enums.Permission) 4);
        // Passes the page's own sender and event arguments through unchanged.
        LS.CF.ItemwaitTimeActions.Load(sender, e);
    }
}
