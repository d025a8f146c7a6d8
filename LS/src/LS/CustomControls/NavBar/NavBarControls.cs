using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using LS.Enums;

namespace LS.CustomControls.NavBar
{
    // The top menu of the new layout (MainMaster/NavBar.aspx writes one NavBarLinkControl and one
    // NavBarMenuBoxControl per li.maindropdown). The main master's script opens the .menubox under
    // the hovered tab (highlighting its .wspan), sizes .navbar-frames-holder, shows the flyout list
    // div#FlyoutId of .right-navbar-column when a frame's a[data-flyoutId] is hovered, and filters
    // its rows (> div) with the column's .navbar-search. Texts are written as given: the menu
    // page passes them translated and encoded.

    /// <summary>The tab of a menu: icon and text linking to the section.</summary>
    public class NavBarLinkControl
    {
        public string Image;
        public string Text;
        public string Link;
        public bool OpenInNewTab;

        public NavBarLinkControl(string image, string text, string link, bool openInNewTab)
        {
            Image = image;
            Text = text;
            Link = link;
            OpenInNewTab = openInNewTab;
        }

        public override string ToString()
        {
            return "<a href=\"" + HttpUtility.HtmlAttributeEncode(Link) + "\"" + (OpenInNewTab ? " target=\"_blank\"" : "") + "><span class=\"wspan\"><img src=\""
                + General.PathPrefix() + "images/" + HttpUtility.HtmlAttributeEncode(Image) + "\" alt=\"\" />" + Text + "</span></a>";
        }
    }

    /// <summary>The drop-down of a menu: its frames on the left, the flyout lists of the frames on the right.</summary>
    public class NavBarMenuBoxControl
    {
        public string MenuTitle;
        public List<NavBarFrameControl> Frames = new List<NavBarFrameControl>();
        /// <summary>Lists the frames open by their FlyoutId.</summary>
        public Dictionary<string, List<NavBarFrameLinkControl>> FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>();
        /// <summary>Least height of the box in pixels (the script keeps it within the window); none when negative.</summary>
        public int MinimumListHeight = -1;
        /// <summary>The box as wide as its content instead of the menu's fixed width.</summary>
        public bool HasAutoWidth;

        public override string ToString()
        {
            var html = new StringBuilder("<div class=\"menubox\" style=\"display: none;" + (HasAutoWidth ? " width: auto;" : "") + "\" aria-label=\""
                + HttpUtility.HtmlAttributeEncode(MenuTitle) + "\"" + (MinimumListHeight >= 0 ? " data-minheight=\"" + MinimumListHeight + "\"" : "") + ">");
            html.Append("<table cellpadding=\"0\" cellspacing=\"0\"><tr><td class=\"left-navbar-column\"><div class=\"navbar-frames-holder\">");
            foreach (NavBarFrameControl frame in Frames.Where(x => x.IsShown()))
                html.Append(frame);
            html.Append("</div></td>");
            if (FlyoutLists.Count > 0)
            {
                html.Append("<td class=\"right-navbar-column\" style=\"display: none;\"><input type=\"text\" class=\"navbar-search\" autocomplete=\"off\" />");
                foreach (var list in FlyoutLists)
                {
                    html.Append("<div id=\"" + HttpUtility.HtmlAttributeEncode(list.Key) + "\" style=\"display: none; overflow-y: auto;\">");
                    foreach (NavBarFrameLinkControl link in list.Value.Where(x => x.IsShown()))
                        html.Append(link);
                    html.Append("</div>");
                }
                html.Append("</td>");
            }
            html.Append("</tr></table></div>");
            return html.ToString();
        }
    }

    /// <summary>
    /// A block of a drop-down: a titled list of links, a search box (SearchId), or, with a
    /// FlyoutId, one line that opens the flyout list of that id.
    /// </summary>
    public class NavBarFrameControl
    {
        public string Text;
        public string CssClass;
        public Permission? Permission;
        public bool SpecialRequirements = true;
        public List<NavBarFrameLinkControl> Links = new List<NavBarFrameLinkControl>();
        public string FlyoutId;
        /// <summary>Rows behind the flyout, written after its text; none when negative.</summary>
        public int AmountOfRowsInReport = -1;
        public string SearchId;
        /// <summary>Id of the element the search writes its messages into.</summary>
        public string SearchLabelId;

        public bool IsShown()
        {
            return SpecialRequirements && (!Permission.HasValue || User.Current().IsInRole(Permission.Value));
        }

        public override string ToString()
        {
            var html = new StringBuilder("<div class=\"navbar-frame" + (string.IsNullOrEmpty(CssClass) ? "" : " " + HttpUtility.HtmlAttributeEncode(CssClass)) + "\">");
            if (!string.IsNullOrEmpty(FlyoutId))
            {
                html.Append("<a href=\"#\" data-flyoutId=\"" + HttpUtility.HtmlAttributeEncode(FlyoutId) + "\">" + Text);
                if (AmountOfRowsInReport >= 0)
                    html.Append(" <span class=\"navbar-amount\">" + AmountOfRowsInReport + "</span>");
                html.Append("</a>");
            }
            else
            {
                if (!string.IsNullOrEmpty(Text))
                    html.Append("<span>" + Text + "</span>");
                if (!string.IsNullOrEmpty(SearchId))
                    html.Append("<input type=\"text\" class=\"navbar-search\" id=\"" + HttpUtility.HtmlAttributeEncode(SearchId) + "\" autocomplete=\"off\" />"
                        + (string.IsNullOrEmpty(SearchLabelId) ? "" : "<div id=\"" + HttpUtility.HtmlAttributeEncode(SearchLabelId) + "\"></div>"));
                foreach (NavBarFrameLinkControl link in Links.Where(x => x.IsShown()))
                    html.Append(link);
            }
            html.Append("</div>");
            return html.ToString();
        }
    }

    /// <summary>
    /// One link of a frame or flyout list (a div holding the a, as the list filter expects). A
    /// report link with no rows is written as inactive text, unless KeepEmptyRowsLink (for counts
    /// that may be stale).
    /// </summary>
    public class NavBarFrameLinkControl
    {
        public string ID;
        public string Text;
        public string Image;
        public string Link;
        public Permission? Permission;
        public bool SpecialRequirements = true;
        public bool OpenInNewTab;
        /// <summary>Rows of the report the link opens, written after the text; none when negative.</summary>
        public int AmountOfRowsInReport = -1;
        public bool KeepEmptyRowsLink;
        public string CypressAttribute;

        public bool IsShown()
        {
            return SpecialRequirements && (!Permission.HasValue || User.Current().IsInRole(Permission.Value));
        }

        public override string ToString()
        {
            bool inactive = AmountOfRowsInReport == 0 && !KeepEmptyRowsLink;
            var html = new StringBuilder("<div" + (inactive ? " class=\"inactive-link\"" : "") + "><a");
            if (!inactive)
                html.Append(" href=\"" + HttpUtility.HtmlAttributeEncode(Link ?? "#") + "\"" + (OpenInNewTab ? " target=\"_blank\"" : ""));
            if (!string.IsNullOrEmpty(ID))
                html.Append(" id=\"" + HttpUtility.HtmlAttributeEncode(ID) + "\"");
            if (!string.IsNullOrEmpty(CypressAttribute))
                html.Append(" data-cy=\"" + HttpUtility.HtmlAttributeEncode(CypressAttribute) + "\"");
            html.Append(">");
            if (!string.IsNullOrEmpty(Image))
                html.Append("<img src=\"" + General.PathPrefix() + "images/" + HttpUtility.HtmlAttributeEncode(Image) + "\" width=\"16\" height=\"16\" alt=\"\" />");
            html.Append(Text);
            if (AmountOfRowsInReport >= 0)
                html.Append(" <span class=\"navbar-amount\">" + AmountOfRowsInReport + "</span>");
            html.Append("</a></div>");
            return html.ToString();
        }
    }
}
