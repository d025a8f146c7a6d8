// Stand-in for the HtmlSanitizer class of Vereyon.Web.HtmlSanitizer, which NuGet does not serve
// (the "HtmlSanitizer" package there is another library with another API). The LS library keeps the
// package's enums (SanitizerOperation, HtmlSanitizerCheckType) in its own source; this file is
// compiled into LS next to them. A whitelist sanitizer on HtmlAgilityPack.
using System;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;

namespace Vereyon.Web
{
    public class HtmlSanitizer
    {
        /// <summary>Tags kept, with the attributes each may keep.</summary>
        private readonly Dictionary<string, HashSet<string>> allowedTags = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Tags removed with all their content.</summary>
        private readonly HashSet<string> removedTags = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "script", "style", "iframe", "frame", "frameset", "object", "embed", "applet", "form", "input", "button", "select", "textarea",
            "meta", "link", "base", "head", "title", "svg", "math", "noscript"
        };

        private static readonly string[] urlAttributes = { "href", "src" };
        private static readonly string[] safeSchemes = { "http", "https", "mailto", "cid", "ftp" };

        /// <summary>Cleans text from the rich-text editors with the HTML5 whitelist; blackList names further tags to drop with their content.</summary>
        public static string SanitizeHtml(string html, string[] blackList = null)
        {
            var sanitizer = SimpleHtml5Sanitizer();
            foreach (string tag in blackList ?? new string[0])
            {
                sanitizer.allowedTags.Remove(tag);
                sanitizer.removedTags.Add(tag);
            }
            return sanitizer.Sanitize(html);
        }

        /// <summary>The formatting subset of HTML5: text markup, lists, tables, links and images.</summary>
        public static HtmlSanitizer SimpleHtml5Sanitizer()
        {
            var sanitizer = new HtmlSanitizer();
            foreach (string tag in new[] { "b", "strong", "i", "em", "u", "s", "strike", "sub", "sup", "small", "big", "p", "br", "hr", "div", "span",
                "blockquote", "pre", "code", "ul", "ol", "li", "dl", "dt", "dd", "h1", "h2", "h3", "h4", "h5", "h6", "font", "center",
                "table", "thead", "tbody", "tfoot", "tr", "td", "th", "caption", "colgroup", "col" })
                sanitizer.allowedTags[tag] = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "style", "class", "align", "color", "face", "size", "colspan", "rowspan", "width", "height", "border", "cellpadding", "cellspacing", "valign" };
            sanitizer.allowedTags["a"] = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "href", "title", "target", "style" };
            sanitizer.allowedTags["img"] = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "src", "alt", "title", "width", "height", "style", "border" };
            return sanitizer;
        }

        /// <summary>A sanitizer that keeps no tag at all: markup is flattened to its text.</summary>
        public static HtmlSanitizer CustomHtmlSanitizer()
        {
            return new HtmlSanitizer();
        }

        public string Sanitize(string html)
        {
            if (string.IsNullOrEmpty(html))
                return html;
            var document = new HtmlDocument();
            document.LoadHtml(html);
            SanitizeChildren(document.DocumentNode);
            return document.DocumentNode.InnerHtml;
        }

        private void SanitizeChildren(HtmlNode parent)
        {
            foreach (HtmlNode node in parent.ChildNodes.ToList())
            {
                if (node.NodeType == HtmlNodeType.Comment)
                {
                    node.Remove();
                    continue;
                }
                if (node.NodeType != HtmlNodeType.Element)
                    continue;
                SanitizeChildren(node);
                if (removedTags.Contains(node.Name))
                    node.Remove();
                else if (!allowedTags.TryGetValue(node.Name, out HashSet<string> attributes))
                    Flatten(node);
                else
                    SanitizeAttributes(node, attributes);
            }
        }

        /// <summary>Replaces the element by its children.</summary>
        private static void Flatten(HtmlNode node)
        {
            HtmlNode parent = node.ParentNode;
            foreach (HtmlNode child in node.ChildNodes.ToList())
                parent.InsertBefore(child, node);
            node.Remove();
        }

        private static void SanitizeAttributes(HtmlNode node, HashSet<string> allowed)
        {
            foreach (HtmlAttribute attribute in node.Attributes.ToList())
            {
                bool keep = allowed.Contains(attribute.Name) && !attribute.Name.StartsWith("on", StringComparison.OrdinalIgnoreCase);
                if (keep && urlAttributes.Contains(attribute.Name, StringComparer.OrdinalIgnoreCase))
                    keep = IsSafeUrl(attribute.Value);
                if (keep && string.Equals(attribute.Name, "style", StringComparison.OrdinalIgnoreCase))
                    keep = !ContainsScript(attribute.Value);
                if (!keep)
                    attribute.Remove();
            }
        }

        /// <summary>Relative URLs and the schemes in safeSchemes; data: only for images.</summary>
        private static bool IsSafeUrl(string url)
        {
            string value = HtmlEntity.DeEntitize(url ?? "").Trim();
            string compact = new string(value.Where(c => !char.IsWhiteSpace(c) && !char.IsControl(c)).ToArray());
            int colon = compact.IndexOf(':');
            if (colon < 0 || compact.IndexOfAny(new[] { '/', '?', '#' }) is int stop && stop >= 0 && stop < colon)
                return true;
            string scheme = compact.Substring(0, colon).ToLowerInvariant();
            return safeSchemes.Contains(scheme) || compact.StartsWith("data:image/", StringComparison.OrdinalIgnoreCase);
        }

        private static bool ContainsScript(string style)
        {
            string value = HtmlEntity.DeEntitize(style ?? "").ToLowerInvariant();
            return value.Contains("expression(") || value.Contains("javascript:") || value.Contains("vbscript:") || value.Contains("behavior:") || value.Contains("-moz-binding");
        }
    }
}
