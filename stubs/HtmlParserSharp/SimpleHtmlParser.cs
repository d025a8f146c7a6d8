// Stand-in for HtmlParserSharp's SimpleHtmlParser (not on NuGet): parses HTML into an XmlDocument
// (elements, attributes, text), here on HtmlAgilityPack. The console reads <img> elements from it.
using System.Xml;
using HtmlAgilityPack;

namespace HtmlParserSharp
{
    public class SimpleHtmlParser
    {
        public XmlDocument ParseString(string html)
        {
            var source = new HtmlDocument();
            source.LoadHtml(html ?? "");
            var document = new XmlDocument();
            XmlElement root = document.CreateElement("html");
            document.AppendChild(root);
            Copy(source.DocumentNode, root, document);
            return document;
        }

        private static void Copy(HtmlNode from, XmlNode to, XmlDocument document)
        {
            foreach (HtmlNode child in from.ChildNodes)
            {
                if (child.NodeType == HtmlNodeType.Text)
                {
                    to.AppendChild(document.CreateTextNode(HtmlEntity.DeEntitize(child.InnerText)));
                    continue;
                }
                if (child.NodeType != HtmlNodeType.Element)
                    continue;
                XmlElement element;
                try
                {
                    element = document.CreateElement(child.Name.ToLowerInvariant());
                }
                catch (XmlException)
                {
                    // A tag name XML can't hold: keep its content only.
                    Copy(child, to, document);
                    continue;
                }
                foreach (HtmlAttribute attribute in child.Attributes)
                {
                    try
                    {
                        element.SetAttribute(attribute.Name.ToLowerInvariant(), HtmlEntity.DeEntitize(attribute.Value));
                    }
                    catch (XmlException)
                    {
                        // An attribute name XML can't hold is left out.
                    }
                }
                to.AppendChild(element);
                Copy(child, element, document);
            }
        }
    }
}
