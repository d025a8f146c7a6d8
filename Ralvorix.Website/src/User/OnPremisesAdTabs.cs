using System;
using System.Data;
using System.Web;
using System.Web.UI;
using LS.Enums;
using LS.Models;

/// <summary>
/// The user page's on-premises AD tabs (User/Tabs/OnPremisesAd/*.aspx, which the user page runs with the user's
/// username and userdomain). The audit tab's page is 026's precompiled one; each of the others shows the user's
/// tblADusers fields of its kind, as the audit tab lays out its fields (the tab's block under the user page's
/// data-parent-id/data-id, a heading with the last change, a table of the fields that hold a value).
/// </summary>
public abstract class User_Tabs_OnPremisesAdTab : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public AdUserInfo AdUser;

    protected abstract OnPremisesAdUserDataType Tab { get; }
    protected abstract string Heading { get; }
    /// <summary>The fields shown: { label, tblADusers column }.</summary>
    protected abstract string[][] Fields { get; }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        DataRow user = LS.WS.UserTabs.GetAdUser(Request["username"], Request["userdomain"]);
        AdUser = user == null ? null : new AdUserInfo(user);
    }

    protected override void Render(HtmlTextWriter w)
    {
        w.Write("<div data-parent-id=\"" + (int)UserDataType.OnPremisesAd + "\" data-id=\"" + (int)Tab + "\" class=\"userdataTab\">");
        w.Write("<div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px; margin-top: -1px;\"><img src=\"" + LS.General.PathPrefix() + "images/" +
            HttpUtility.HtmlEncode(OnPremisesAdUserDataTypeMethods.GetIcon(Tab)) + "\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;" +
            HttpUtility.HtmlEncode(Heading) + "<span id=\"lastuserscan\" class=\"lastuserscan\">");
        if (AdUser != null && AdUser.LastChanged != null)
            w.Write("&nbsp;-&nbsp;Last scan attempt:&nbsp;" + HttpUtility.HtmlEncode(AdUser.LastChanged.Value.ToString(LS.User.Current().DateTimeFormat)));
        w.Write("</span></div>");
        if (AdUser != null)
        {
            w.Write("<div class=\"inline-block\"><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" class=\"tabTable\">");
            foreach (string[] field in Fields)
            {
                object value = AdUser.Row[field[1]];
                if (value == DBNull.Value || value.ToString() == "")
                    continue;
                string text = value is DateTime date ? date.ToString(LS.User.Current().DateTimeFormat) : value.ToString();
                WriteRow(w, field[0], HttpUtility.HtmlEncode(text));
            }
            RenderMore(w);
            w.Write("</table></div>");
        }
        w.Write("</div>");
    }

    /// <summary>Rows a tab adds after its fields.</summary>
    protected virtual void RenderMore(HtmlTextWriter w)
    {
    }

    protected static void WriteRow(HtmlTextWriter w, string label, string html)
    {
        w.Write("<tr><td width=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>" + HttpUtility.HtmlEncode(label) +
            ":</strong>&nbsp;</td><td align=\"left\" class=\"stippel\">" + html + "</td></tr>");
    }

    protected static string UserLink(DataRow user)
    {
        string name = user["Displayname"].ToString();
        return "<a href=\"" + LS.General.PathPrefix() + "user.aspx?username=" + HttpUtility.UrlEncode(user["Username"].ToString()) + "&amp;userdomain=" +
            HttpUtility.UrlEncode(user["Userdomain"].ToString()) + "\">" + HttpUtility.HtmlEncode(name != "" ? name : user["Userdomain"] + "\\" + user["Username"]) + "</a>";
    }
}

public class User_Tabs_OnPremisesAd_General : User_Tabs_OnPremisesAdTab
{
    protected override OnPremisesAdUserDataType Tab => OnPremisesAdUserDataType.General;
    protected override string Heading => "Active Directory General Information";
    protected override string[][] Fields => new[]
    {
        new[] { "Display name", "Displayname" }, new[] { "First name", "Firstname" }, new[] { "Initials", "Initials" }, new[] { "Last name", "Lastname" },
        new[] { "Name", "Name" }, new[] { "Description", "Description" }, new[] { "Email", "Email" }, new[] { "UPN", "UPN" }, new[] { "OU", "OU" },
        new[] { "Web page", "HomePage" }, new[] { "Notes", "Info" }, new[] { "Created", "whenCreated" }, new[] { "Changed", "whenChanged" }
    };
}

public class User_Tabs_OnPremisesAd_Address : User_Tabs_OnPremisesAdTab
{
    protected override OnPremisesAdUserDataType Tab => OnPremisesAdUserDataType.Address;
    protected override string Heading => "Active Directory Address Information";
    protected override string[][] Fields => new[]
    {
        new[] { "Street", "Street" }, new[] { "P.O. box", "PostOfficeBox" }, new[] { "City", "City" }, new[] { "State", "State" },
        new[] { "Zip", "Zip" }, new[] { "Country", "Country" }
    };
}

public class User_Tabs_OnPremisesAd_Phones : User_Tabs_OnPremisesAdTab
{
    protected override OnPremisesAdUserDataType Tab => OnPremisesAdUserDataType.Phones;
    protected override string Heading => "Active Directory Phone Information";
    protected override string[][] Fields => new[]
    {
        new[] { "Telephone", "Telephone" }, new[] { "Home", "HomePhone" }, new[] { "Mobile", "Mobile" }, new[] { "Fax", "Fax" },
        new[] { "Pager", "Pager" }, new[] { "IP phone", "IpPhone" }
    };
}

public class User_Tabs_OnPremisesAd_Organization : User_Tabs_OnPremisesAdTab
{
    protected override OnPremisesAdUserDataType Tab => OnPremisesAdUserDataType.Organization;
    protected override string Heading => "Active Directory Organization Information";
    protected override string[][] Fields => new[]
    {
        new[] { "Job title", "Title" }, new[] { "Department", "Department" }, new[] { "Company", "Company" }, new[] { "Division", "Division" },
        new[] { "Office", "Office" }, new[] { "Employee ID", "EmployeeID" }, new[] { "Employee number", "EmployeeNumber" }, new[] { "Employee type", "EmployeeType" }
    };

    protected override void RenderMore(HtmlTextWriter w)
    {
        foreach (DataRow manager in LS.WS.UserTabs.GetManager(Request["username"], Request["userdomain"]).Rows)
            WriteRow(w, "Manager", UserLink(manager));
        DataTable reports = LS.WS.UserTabs.GetDirectReports(Request["username"], Request["userdomain"]);
        if (reports.Rows.Count == 0)
            return;
        var links = new System.Collections.Generic.List<string>();
        foreach (DataRow report in reports.Rows)
            links.Add(UserLink(report));
        WriteRow(w, "Direct reports", string.Join("<br />", links));
    }
}

public class User_Tabs_OnPremisesAd_ExtensionAttributes : User_Tabs_OnPremisesAdTab
{
    private static readonly string[][] Attributes = BuildAttributes();

    protected override OnPremisesAdUserDataType Tab => OnPremisesAdUserDataType.ExtensionAttributes;
    protected override string Heading => "Active Directory Extension Attributes";
    protected override string[][] Fields => Attributes;

    private static string[][] BuildAttributes()
    {
        var fields = new string[15][];
        for (int i = 0; i < fields.Length; i++)
            fields[i] = new[] { "extensionAttribute" + (i + 1), "ExtensionAttribute" + (i + 1) };
        return fields;
    }
}

/// <summary>Code-behind of the AD audit tab (026's precompiled page): the user's row and its audit fields.</summary>
public class User_Tabs_OnPremisesAd_Audit : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public AdUserInfo AdUser;
    public AdUserAudit Audit;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        DataRow user = LS.WS.UserTabs.GetAdUser(Request["username"], Request["userdomain"]);
        if (user == null)
            return;
        AdUser = new AdUserInfo(user);
        Audit = new AdUserAudit(user);
    }
}
