using System;
using System.Data;
using System.Web.SessionState;
using LS;

/// <summary>
/// The helpdesk's ticket print page (helpdesk/PrintPreview.aspx?tid=): the fields
/// LS.WS.PrintPreview.Load fills for the ticket, which ASP.helpdesk_printpreview_aspx prints.
/// </summary>
public class helpdesk_PrintPreview : NoViewStatePage, IRequiresSessionState
{
    public bool hasaccess;
    public string hdlogo = "";
    public DataTable hdheader;
    public DataTable user;
    public DataTable notes;
    public DataTable ticketdetails;
    public DataRow hdSettings;
    public int subtype;
    public int nroftickets;
    public DateTime firstticket;
    public DateTime lastticket;
    public DataTable ccusers;
    public DateTime updated;
    public DataTable lastupdater;
    public DataTable assets;
    public DataTable schedule;
    public DataTable agents;
    public DataTable customfields;
    public DataTable files;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.PrintPreview.Load(sender, e, ref hasaccess, ref hdlogo, ref hdheader, ref user, ref notes, ref ticketdetails, ref hdSettings,
            ref subtype, ref nroftickets, ref firstticket, ref lastticket, ref ccusers, ref updated, ref lastupdater, ref assets, ref schedule,
            ref agents, ref customfields, ref files);
    }
}
