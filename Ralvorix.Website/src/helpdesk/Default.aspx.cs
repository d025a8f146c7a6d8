using System;
using System.Collections.Generic;
using System.Data;
using LS.Models;
using LS.WS.Exclude;

/// <summary>
/// The helpdesk's start page (helpdesk/Default.aspx), as
/// LS.CF.HelpdeskDefault builds it: agents get the helpdesk tab's widget dashboard (the tab from the query string's
/// tabID, else the first of the user's helpdesk tabs), end users their tickets, recent changes, ticket types and the
/// latest knowledge base articles.
/// </summary>
public partial class helpdesk_Default : ViewPage
{
    public DataTable dsTabs;
    public JsReturnObject mytickets = new JsReturnObject();
    public JsReturnObject recentchanges = new JsReturnObject();
    public DataTable clienttickettypes = new DataTable();
    public DataTable tickettypeicons = new DataTable();
    public bool kbenabled;
    public Dictionary<int, KBArticle> lastkb = new Dictionary<int, KBArticle>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.HelpdeskDefault.Load(sender, e, ref tabID, ref TemplateID, out NumberOfWidgets, ref Loadertext, ref dsTabs, template, pageHeader,
            mainWidgets, listDiv, ref mytickets, ref recentchanges, ref clienttickettypes, ref tickettypeicons, ref kbenabled, ref lastkb);
        body.Visible = LS.User.Current().IsAgent();
    }
}
