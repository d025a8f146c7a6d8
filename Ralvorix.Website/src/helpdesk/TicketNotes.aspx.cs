/*
 * Code-behind for a helpdesk ticket-notes page that checks the current user's website access, then
 * passes its public fields by reference to TicketNotes.Load to be filled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;

public class helpdesk_TicketNotes : NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Hides the inherited Profile with one cast from the context's profile.
    /// </summary>
    new protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    new protected ASP.global_asax ApplicationInstance
    {
        get {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    public DataTable Notes;
    public DataTable Ticketdata;
    public int Subtype;
    public bool IsAgent = false;
    public bool ShowInternal = false;
    /// <summary>
    /// Starts at 50 but is passed by reference, so Load may change it.
    /// </summary>
    public int MaxNotesPerPage = 50;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        LS.WS.TicketNotes.Load(sender, e, ref Notes, ref Ticketdata, ref Subtype, ref MaxNotesPerPage, ref IsAgent, ref ShowInternal);
    }
}
