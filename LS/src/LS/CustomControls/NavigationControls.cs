using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.Enums;

namespace LS.CustomControls
{
    // The left menu of the new layout (ApplicationProperties.IsUiModernizationEnabled): the pages write
    // these controls where the old layout wrote its menu tables, and css/navigation.css.aspx styles
    // them (#navigationLeft > .navigation-frame > span + .navigation-link > a > table, .navigation-zoom,
    // .navigation-popup).

    /// <summary>A titled block of menu links, shown when the user holds its permission and any link is shown.</summary>
    public class NavigationFrameControl : LsControl
    {
        public string Text;
        public Permission? Permission;
        public LsControl[] Links = new LsControl[0];

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (Permission.HasValue && !User.Current().IsInRole(Permission.Value))
                return;
            var shown = Links.Where(x => !(x is NavigationLinkControl link) || link.IsShown()).ToList();
            if (shown.Count == 0)
                return;
            writer.Write("<div class=\"navigation-frame\"><span>" + HttpUtility.HtmlEncode(Text) + "</span>");
            foreach (LsControl link in shown)
                link.RenderControl(writer);
            writer.Write("</div>");
        }
    }

    /// <summary>
    /// One menu link: icon, text and, when it opens a hover popup (PopupId, the id of a
    /// NavigationPopupControl), the chevron; IsButton draws it as a small button.
    /// </summary>
    public class NavigationLinkControl : LsControl
    {
        public string Image;
        /// <summary>Folder of the site the image is in ("actions" for the action icons).</summary>
        public string ImageLocation = "images";
        public string Text;
        public string Link;
        public Permission? Permission;
        /// <summary>Extra condition of the page; the link is left out when false.</summary>
        public bool SpecialRequirements = true;
        public bool IsButton;
        public string CypressAttribute;
        public string PopupId;
        public bool PopupBottomDrop;
        public Dictionary<string, string> ExtraAttributes;
        /// <summary>Rows of the report the link opens, written after the text; none when negative.</summary>
        public int AmountOfRowsInReport = -1;
        /// <summary>Written hidden, for the page's script to show.</summary>
        public bool DefaultHidden;

        public bool IsShown()
        {
            return SpecialRequirements && (!Permission.HasValue || User.Current().IsInRole(Permission.Value));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!IsShown())
                return;
            string css = ((CssClass ?? "") + (IsButton ? " Button-sm" : "")).Trim();
            writer.Write("<div class=\"navigation-link\"" + (DefaultHidden ? " style=\"display: none;\"" : "") + "><a href=\"" + HttpUtility.HtmlAttributeEncode(Link ?? "#") + "\"");
            WriteAttribute(writer, "id", ID);
            WriteAttribute(writer, "class", css);
            WriteAttribute(writer, "data-cy", CypressAttribute);
            WriteAttribute(writer, "data-popup", PopupId);
            if (!string.IsNullOrEmpty(PopupId) && PopupBottomDrop)
                WriteAttribute(writer, "data-popup-bottomdrop", "true");
            if (ExtraAttributes != null)
                foreach (var attribute in ExtraAttributes)
                    WriteAttribute(writer, attribute.Key, attribute.Value);
            writer.Write("><table cellpadding=\"0\" cellspacing=\"0\"><tr><td>");
            if (!string.IsNullOrEmpty(Image))
                writer.Write("<img src=\"" + General.PathPrefix() + ImageLocation + "/" + HttpUtility.HtmlAttributeEncode(Image) + "\" width=\"16\" height=\"16\" alt=\"\" />");
            writer.Write("</td><td>" + HttpUtility.HtmlEncode(Text));
            if (AmountOfRowsInReport >= 0)
                writer.Write("<span class=\"navigation-amount\">" + AmountOfRowsInReport + "</span>");
            writer.Write("</td>");
            if (!IsButton)
            {
                writer.Write("<td>");
                if (!string.IsNullOrEmpty(PopupId))
                    writer.Write("<img class=\"left-menu-chevron\" src=\"" + General.PathPrefix() + "images/arrow_right.png\" width=\"16\" height=\"16\" alt=\"\" />");
                writer.Write("</td>");
            }
            writer.Write("</tr></table></a></div>");
        }

        private static void WriteAttribute(HtmlTextWriter writer, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
                writer.Write(" " + name + "=\"" + HttpUtility.HtmlAttributeEncode(value) + "\"");
        }
    }

    /// <summary>The hover popup of a menu link (its id is the link's PopupId): one link per entry, text to address.</summary>
    public class NavigationPopupControl : LsControl
    {
        public string Image;
        public Dictionary<string, string> Links = new Dictionary<string, string>();

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"navigation-popup\" id=\"" + HttpUtility.HtmlAttributeEncode(ID) + "\">");
            foreach (var link in Links)
                writer.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(link.Value) + "\" title=\"" + HttpUtility.HtmlAttributeEncode(link.Key) + "\"><img src=\""
                    + General.PathPrefix() + "images/" + HttpUtility.HtmlAttributeEncode(Image) + "\" width=\"16\" height=\"16\" alt=\"\" />" + HttpUtility.HtmlEncode(link.Key) + "</a>");
            writer.Write("</div>");
        }
    }

    /// <summary>The zoom slider of a location map (the map page's script drives #slider-range, #sliderdata and #restslider).</summary>
    public class NavigationZoomControl : LsControl
    {
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"navigation-zoom\">" + Tr.Do("Image zoom", Tr.TranslationEncoding.Html) + " <a href=\"#\" id=\"restslider\">"
                + Tr.Do("reset", Tr.TranslationEncoding.Html) + "</a><div id=\"slider-range\"></div><div id=\"sliderdata\">100%</div></div>");
        }
    }

    /// <summary>A square icon from images/ in the given size, with inline style and class.</summary>
    public class LsIconControl : LsControl
    {
        public string Image;
        public string Style;
        public int Size;

        public LsIconControl(string image, string style, int size, string cssClass = "")
        {
            Image = image;
            Style = style;
            Size = size;
            CssClass = cssClass;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<img src=\"" + General.PathPrefix() + "images/" + HttpUtility.HtmlAttributeEncode(Image) + "\" width=\"" + Size + "\" height=\"" + Size + "\" alt=\"\"");
            if (!string.IsNullOrEmpty(Style))
                writer.Write(" style=\"" + HttpUtility.HtmlAttributeEncode(Style) + "\"");
            if (!string.IsNullOrEmpty(CssClass))
                writer.Write(" class=\"" + HttpUtility.HtmlAttributeEncode(CssClass) + "\"");
            writer.Write(" />");
        }
    }
}
