/*
 * Serves the helpdesk ticket notes page. On load it checks the current user's website access, then
 * passes its public fields by reference to a shared loader that fills the notes, ticket data,
 * subtype and page size.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASP;
using LS;
public class helpdesk_TicketNotes : NoViewStatePage, IRequiresSessionState
{
    public DataTable notes;

    public DataTable ticketdata;

    public int subtype;

    /// <summary>
    /// Starts at 50. It is passed by ref, so the loader may overwrite it.
    /// </summary>
    public int maxnotesperpage = 50;

    protected new global_asax ApplicationInstance
    {
        get
        {
            return (global_asax)Context.ApplicationInstance;
        }
    }

    protected new DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)Context.Profile;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        LS.WS.TicketNotes.Load(sender, e, ref notes, ref ticketdata, ref subtype, ref maxnotesperpage);
    }
}
