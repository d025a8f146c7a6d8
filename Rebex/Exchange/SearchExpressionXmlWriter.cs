using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes only the element for a search expression. The base expression carries no fields, so
    /// the output is an empty element, or nothing when ElementName is null.
    /// </summary>
    internal class SearchExpressionXmlWriter : XmlObjectWriter
    {

        public SearchExpressionXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        public static SearchExpressionXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            SearchExpressionXmlWriter serializer = XmlWriterCache.Find<SearchExpressionXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new SearchExpressionXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public void Write(XmlWriter xw, SearchExpression value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
