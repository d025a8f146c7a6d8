using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;

namespace LS.CustomControls
{
    /// <summary>A link of a page's breadcrumb trail: its text and address (relative to the site's root).</summary>
    public class Link
    {
        public string Text { get; }
        public string Url { get; }

        public Link(string text, string url)
        {
            Text = text;
            Url = url;
        }

        public string ToHtmlString()
        {
            return "<a href=\"" + HttpUtility.HtmlAttributeEncode(General.PathPrefix() + Url) + "\">" + HttpUtility.HtmlEncode(Text) + "</a>";
        }
    }

    /// <summary>A page's error box: a hint of what the user may try, at a top margin, of a width; its texts are placeholders.</summary>
    public class Error
    {
        public enum Hint
        {
            None,
            HintTryClearCache
        }

        public enum MarginTopSize
        {
            None = 0,
            Small = 5,
            Medium = 10,
            Large = 20
        }

        private readonly Hint _hint;
        private readonly MarginTopSize _marginTop;
        private readonly int _width;

        public Error(Hint hint, MarginTopSize marginTop, int width)
        {
            _hint = hint;
            _marginTop = marginTop;
            _width = width;
        }

        public string ToHtmlString()
        {
            return "<div class=\"error\" style=\"margin-top: " + (int)_marginTop + "px; width: " + _width + "px;\">[lost: error]" +
                (_hint == Hint.None ? "" : "<br/>[lost: hint " + _hint + "]") + "</div>";
        }
    }
}

namespace LS
{
    /// <summary>
    /// The header the newer pages give themselves through their master (Master.SetTitle().SetHeader(...).AddBreadcrumb(...)
    /// .AddToolLocation(...)): the header's icon and text, the breadcrumb trail and the page's tool links (their element
    /// ids and addresses). This generation's main master has no header bar to show them in (the pages' markup renders
    /// their own header and tools), so the page takes the trail's last text as its title, when it has none, and
    /// ToHtmlString gives the header for a page that shows it.
    /// </summary>
    public class PageHeader
    {
        private readonly List<CustomControls.Link> _breadcrumbs = new List<CustomControls.Link>();
        private string _header;
        private string _icon;

        public Dictionary<string, string> ToolLocations { get; } = new Dictionary<string, string>();

        internal PageHeader(MasterPage master)
        {
            // The title is set once the page is loaded (Title needs the page's head, which not every page runs at the server).
            master.Page.PreRenderComplete += (sender, e) =>
            {
                if (_breadcrumbs.Count > 0 && master.Page.Header != null && string.IsNullOrEmpty(master.Page.Title))
                    master.Page.Title = _breadcrumbs.Last().Text;
            };
        }

        public PageHeader SetHeader(string text, string icon)
        {
            _header = text;
            _icon = icon;
            return this;
        }

        public PageHeader AddBreadcrumb(params CustomControls.Link[] links)
        {
            _breadcrumbs.AddRange(links);
            return this;
        }

        public PageHeader AddToolLocation(string id, string url)
        {
            ToolLocations[id] = url;
            return this;
        }

        public string ToHtmlString()
        {
            var html = new StringBuilder("<div class=\"pageheader\">");
            if (!string.IsNullOrEmpty(_header))
                html.Append("<span class=\"bigt\"><img src=\"" + HttpUtility.HtmlAttributeEncode(General.PathPrefix() + _icon) + "\" alt=\"\" width=\"16\" height=\"16\" /> " + HttpUtility.HtmlEncode(_header) + "</span>");
            if (_breadcrumbs.Count > 0)
                html.Append("<div id=\"breadcrumbs\">" + string.Join(" &gt; ", _breadcrumbs.Select(link => link.ToHtmlString())) + "</div>");
            return html.Append("</div>").ToString();
        }
    }

    public static class MasterPageExtensions
    {
        /// <summary>Starts the page's header (see PageHeader).</summary>
        public static PageHeader SetTitle(this MasterPage master)
        {
            return new PageHeader(master);
        }
    }

    public static partial class DB
    {
        /// <summary>A value to put between quotes in SQL text: its quotes doubled.</summary>
        public static string PreventSQLInjectionString(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>Database text to write in a page: HTML-encoded.</summary>
        public static string ValidateData(string value)
        {
            return HttpUtility.HtmlEncode(value ?? "");
        }

        public static string ExecuteScalarString(string commandText, params System.Data.IDbDataParameter[] parameterValues)
        {
            object value = ExecuteScalar(commandText, parameterValues);
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }
    }
}
