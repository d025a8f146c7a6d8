using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS.Enums;

/// <summary>
/// The user page's navigation column (User/Navigation.aspx, run with the user's username and userdomain and
/// existsindatabase, islocaluser and hduserid), built on the user page's scripts and the tables the user
/// page's table form (LS.WS.Useraspx.Load) fills for it: the user's picture (#userPicture, which the edit mode's
/// upload dialog replaces), the edit, save (#saveUserChanges), delete (#deleteuser) and make-helpdesk-user
/// (#makehduser) buttons the scripts handle, and the user's AD groups, the computers it logged on to and its assets.
/// </summary>
public class User_Navigation : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public DataTable DsADgroups, LogonComputers, DsAssetUserRelations;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        DataTable dsAdvanced = null, dsBasic = null, dsuser = null, manager = null, underlings = null, hduserdata = null, tickets = null;
        string actionpath = null;
        bool existsInDatabase = false, customimg = false, hasOffice365Data = false, hasExchangeData = false;
        LS.WS.Useraspx.Load(this, e, ref dsAdvanced, ref dsBasic, ref actionpath, ref dsuser, ref LogonComputers, new HtmlHead(), ref DsAssetUserRelations,
            ref existsInDatabase, ref DsADgroups, ref manager, ref underlings, ref hduserdata, ref tickets, ref customimg, ref hasOffice365Data, ref hasExchangeData);
    }

    protected override void Render(HtmlTextWriter w)
    {
        string user = HttpUtility.UrlEncode(Request["username"]), domain = HttpUtility.UrlEncode(Request["userdomain"]);
        bool editing = Request["edit"] == "1";
        w.Write("<div id=\"usernavigation\"><img id=\"userPicture\" src=\"" + LS.General.PathPrefix() + "Thumbnail.aspx?user=" + user + "&amp;domain=" + domain +
            "&amp;size=100\" width=\"100\" height=\"100\" alt=\"\" />");
        if (LS.User.Current().IsInRole(Permission.EditData))
        {
            w.Write("<div class=\"usernavigationbuttons\">");
            if (!editing)
                w.Write("<a href=\"" + LS.General.PathPrefix() + "user.aspx?username=" + user + "&amp;userdomain=" + domain + "&amp;edit=1\" class=\"btn\" id=\"edituser\">Edit</a>");
            else
            {
                w.Write("<a href=\"#\" class=\"btn\" id=\"saveUserChanges\">Save</a> <a href=\"#\" class=\"btn\" id=\"deleteuser\">Delete</a>");
                if (Request["hduserid"] == "0")
                    w.Write(" <a href=\"#\" class=\"btn\" id=\"makehduser\">Make helpdesk user</a>");
            }
            w.Write("</div>");
        }
        if (DsADgroups != null)
            List(w, "Groups", DsADgroups, row => HttpUtility.HtmlEncode(row["groupname"].ToString()));
        if (LogonComputers != null)
            List(w, "Logged on to", LogonComputers, AssetLink);
        if (DsAssetUserRelations != null)
            List(w, "Assets", DsAssetUserRelations, row => AssetLink(row) + " (" + HttpUtility.HtmlEncode(row["Type"].ToString()) + ")");
        w.Write("</div>");
    }

    private static string AssetLink(DataRow row)
    {
        return "<a href=\"" + LS.General.PathPrefix() + "asset.aspx?AssetID=" + row["AssetID"] + "\">" + HttpUtility.HtmlEncode(row["AssetName"].ToString()) + "</a>";
    }

    private static void List(HtmlTextWriter w, string heading, DataTable rows, Func<DataRow, string> item)
    {
        if (rows.Rows.Count == 0)
            return;
        w.Write("<div class=\"cbar\">" + HttpUtility.HtmlEncode(heading) + "</div><ul class=\"usernavigationlist\">");
        foreach (DataRow row in rows.Rows)
            w.Write("<li>" + item(row) + "</li>");
        w.Write("</ul>");
    }
}

/// <summary>
/// The user page's helpdesk tab (User/Tabs/Helpdesk/General.aspx): the tickets the user page's
/// table form finds for the user's helpdesk account, in the columns the user page's script heads #ticketstable with
/// (icon, created, ID, subject, type, state).
/// </summary>
public class User_Tabs_Helpdesk_General : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public DataTable Tickets;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        DataTable dsAdvanced = null, dsBasic = null, dsuser = null, logoncomputers = null, relations = null, groups = null, manager = null, underlings = null, hduserdata = null;
        string actionpath = null;
        bool existsInDatabase = false, customimg = false, hasOffice365Data = false, hasExchangeData = false;
        LS.WS.Useraspx.Load(this, e, ref dsAdvanced, ref dsBasic, ref actionpath, ref dsuser, ref logoncomputers, new HtmlHead(), ref relations,
            ref existsInDatabase, ref groups, ref manager, ref underlings, ref hduserdata, ref Tickets, ref customimg, ref hasOffice365Data, ref hasExchangeData);
    }

    protected override void Render(HtmlTextWriter w)
    {
        w.Write("<div data-parent-id=\"" + (int)UserDataType.Helpdesk + "\" data-id=\"" + (int)HelpdeskUserDataType.Tickets + "\" class=\"userdataTab\">");
        w.Write("<div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px; margin-top: -1px;\"><img src=\"" + LS.General.PathPrefix() + "images/" +
            HelpdeskUserDataTypeMethods.GetIcon(HelpdeskUserDataType.Tickets) + "\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;Tickets</div>");
        if (Tickets != null && Tickets.Rows.Count > 0)
        {
            DataTable types = LS.DB.ExecuteDataset("SELECT tickettypeid, typename FROM htbltickettypes", true);
            DataTable states = LS.DB.ExecuteDataset("SELECT ticketstateid, statename FROM htblticketstates", true);
            w.Write("<div id=\"ticketstablediv\"><table id=\"ticketstable\" class=\"sortable\" width=\"100%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\"><thead><tr>" +
                "<th class=\"tblcell\" data-index=\"0\">&nbsp;</th><th class=\"tblcell\" data-index=\"1\">Created</th><th class=\"tblcell\" data-index=\"2\">ID</th>" +
                "<th class=\"tblcell\" data-index=\"3\">Subject</th><th class=\"tblcell\" data-index=\"4\">Type</th><th class=\"tblcell\" data-index=\"5\">State</th>" +
                "<th class=\"tblcell\" data-index=\"6\">&nbsp;</th></tr></thead><tbody>");
            foreach (DataRow ticket in Tickets.Rows)
                w.Write("<tr><td></td><td>" + HttpUtility.HtmlEncode(Convert.ToDateTime(ticket["date"]).ToString(LS.User.Current().DateTimeFormat)) + "</td><td>" + ticket["ticketid"] +
                    "</td><td><a href=\"" + LS.General.PathPrefix() + "helpdesk/Ticket.aspx?tid=" + ticket["ticketid"] + "\">" + HttpUtility.HtmlEncode(ticket["subject"].ToString()) +
                    "</a></td><td>" + HttpUtility.HtmlEncode(Name(types, "tickettypeid", ticket["tickettypeid"], "typename")) + "</td><td>" +
                    HttpUtility.HtmlEncode(Name(states, "ticketstateid", ticket["ticketstateid"], "statename")) + "</td><td></td></tr>");
            w.Write("</tbody></table></div>");
        }
        w.Write("</div>");
    }

    private static string Name(DataTable names, string idColumn, object id, string nameColumn)
    {
        foreach (DataRow row in names.Rows)
            if (row[idColumn].Equals(id))
                return row[nameColumn].ToString();
        return "";
    }
}

namespace ASP
{
    public class user_navigation_aspx : global::User_Navigation
    {
        public user_navigation_aspx() { AppRelativeVirtualPath = "~/User/Navigation.aspx"; }
    }

    public class user_tabs_helpdesk_general_aspx : global::User_Tabs_Helpdesk_General
    {
        public user_tabs_helpdesk_general_aspx() { AppRelativeVirtualPath = "~/User/Tabs/Helpdesk/General.aspx"; }
    }
}
