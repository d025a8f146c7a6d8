using System;
using System.Data;
using System.Web;
using System.Web.UI;
using LS;

namespace ASP
{
    /// <summary>
    /// helpdesk/PrintPreview.aspx?tid=, the printable ticket (010's object factory creates it), on the
    /// code-behind's fields: the helpdesk header and logo, the ticket's details
    /// and description, the requester, the notes in order (with their attachments), CC users, assets, custom fields,
    /// files and schedule. A user without access to the ticket gets the refusal only.
    /// </summary>
    public class helpdesk_printpreview_aspx : global::helpdesk_PrintPreview, IHttpHandler
    {
        public helpdesk_printpreview_aspx()
        {
            this.AppRelativeVirtualPath = "~/helpdesk/PrintPreview.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            this.SetRenderMethodDelegate(new RenderMethod(this.__Render));
        }

        private static string T(string text) => Translator.Do(text, Translator.TranslationEncoding.Html);

        private static string H(object value) => HttpUtility.HtmlEncode(value == null ? "" : value.ToString());

        private static string D(object value) => value is DateTime date ? H(date.ToString(LS.User.Current().DateTimeFormat)) : "";

        private static void Row(HtmlTextWriter w, string label, string html) =>
            w.Write("<tr><th>" + T(label) + "</th><td>" + html + "</td></tr>\n");

        private static string Attachment(DataRow file, object noteid) =>
            "<a href=\"HelpdeskActions.aspx?action=getattachement&amp;fileuid=" + H(file["uid"]) + "&amp;nid=" + H(noteid) + "\">" + H(file["filename"]) + "</a>";

        private void __Render(HtmlTextWriter w, Control parameterContainer)
        {
            w.Write("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\" />\n<title>" + T("Print") + "</title>\n"
                + "<style type=\"text/css\">body { font-family: Arial, sans-serif; font-size: 12px; } th { text-align: left; padding-right: 10px; }"
                + " .note { border-top: 1px solid #ccc; padding: 6px 0; } .noteheader { font-weight: bold; }</style>\n</head>\n<body onload=\"window.print();\">\n");
            w.Write("<div id=\"hdheader\">");
            if (!string.IsNullOrEmpty(hdlogo))
                w.Write("<div id=\"hdlogo\"><img src=\"" + H(General.PathPrefix() + "helpdesk/logo/" + hdlogo) + "\" alt=\"\" /></div>");
            // A custom header (the look and feel's customheader) is the logo alone.
            if (hdheader == null || hdheader.Rows.Count == 0 || !(hdheader.Rows[0]["customheader"] is bool custom && custom))
                w.Write("<div id=\"hdtitle\">[lost: helpdesk title]</div>");
            w.Write("</div>\n");
            if (!hasaccess)
            {
                w.Write("<p class=\"noaccess\">[lost: no access to this ticket]</p>\n</body>\n</html>\n");
                return;
            }
            DataRow t = ticketdetails.Rows[0];
            w.Write("<h1>#" + H(t["ticketid"]) + " " + H(t["subject"]) + "</h1>\n<table id=\"ticketdetails\">\n");
            Row(w, "Date", D(t["date"]));
            Row(w, "Last update", D(t["updated"]) + (lastupdater != null && lastupdater.Rows.Count > 0 ? " " + H(lastupdater.Rows[0]["name"]) : ""));
            Row(w, "Deadline", D(t["deadline"]));
            Row(w, "State", H(t["statename"]));
            Row(w, "Type", H(t["typename"]));
            Row(w, "Priority", H(t["priorityname"]));
            Row(w, "Source", H(t["sourcename"]));
            Row(w, "Team", H(t["teamname"]));
            Row(w, "Agent", H(t["agentname"]));
            if (user != null && user.Rows.Count > 0)
            {
                DataRow u = user.Rows[0];
                Row(w, "User", H(u["name"].ToString() != "" ? u["name"] : u["userdomain"] + "\\" + u["username"]) + " " + H(u["email"]));
                foreach (string field in new[] { "company", "department", "telephone", "mobile" })
                    if (u[field].ToString() != "")
                        Row(w, char.ToUpper(field[0]) + field.Substring(1), H(u[field]));
            }
            Row(w, "Tickets", H(nroftickets) + (nroftickets > 1 ? " (" + D(firstticket) + " - " + D(lastticket) + ")" : ""));
            if (ccusers != null && ccusers.Rows.Count > 0)
            {
                string cc = "";
                foreach (DataRow c in ccusers.Rows)
                    cc += (cc == "" ? "" : ", ") + H(c["name"].ToString() != "" ? c["name"] : c["email"]);
                Row(w, "CC", cc);
            }
            foreach (DataRow f in customfields.Rows)
                Row(w, f["labeltext"].ToString() != "" ? f["labeltext"].ToString() : f["name"].ToString(), H(f["data"]));
            w.Write("</table>\n<div id=\"description\">" + t["description"] + "</div>\n");
            if (files.Rows.Count > 0)
            {
                w.Write("<h2>" + T("Files") + "</h2>\n<ul id=\"files\">");
                foreach (DataRow f in files.Rows)
                    w.Write("<li>" + Attachment(f, f["noteid"]) + "</li>");
                w.Write("</ul>\n");
            }
            if (assets.Rows.Count > 0)
            {
                w.Write("<h2>" + T("Assets") + "</h2>\n<ul id=\"assets\">");
                foreach (DataRow a in assets.Rows)
                    w.Write("<li>" + H(a["AssetName"]) + " (" + H(a["AssetTypename"]) + ") " + H(a["IPAddress"]) + "</li>");
                w.Write("</ul>\n");
            }
            if (schedule.Rows.Count > 0)
            {
                w.Write("<h2>" + T("Schedule") + "</h2>\n<table id=\"schedule\">");
                foreach (DataRow s in schedule.Rows)
                {
                    string names = "";
                    foreach (DataRow a in agents.Select("scheduleid = " + s["scheduleid"]))
                        names += (names == "" ? "" : ", ") + H(a["agentname"]);
                    w.Write("<tr><td>" + D(s["date"]) + "</td><td>" + H(s["title"]) + "</td><td>" + H(s["description"]) + "</td><td>"
                        + (names != "" ? names : H(s["agentname"])) + "</td></tr>");
                }
                w.Write("</table>\n");
            }
            w.Write("<h2>" + T("Notes") + "</h2>\n<div id=\"notes\">\n");
            foreach (DataRow n in notes.Rows)
            {
                w.Write("<div class=\"note\" data-type=\"" + H(n["notetype"]) + "\" data-dtype=\"" + H(n["dtype"]) + "\"><div class=\"noteheader\">"
                    + H(n["Displayname"]) + " " + D(n["date"]) + "</div><div class=\"notetext\">" + n["note"] + "</div>" + n["appendage"]);
                foreach (DataRow f in ((DataTable)n["files"]).Rows)
                    w.Write("<div class=\"notefile\">" + Attachment(f, n["noteid"]) + "</div>");
                w.Write("</div>\n");
            }
            w.Write("</div>\n</body>\n</html>\n");
        }
    }
}
