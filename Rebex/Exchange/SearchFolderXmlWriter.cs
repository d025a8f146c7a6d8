using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a search folder: the FolderXmlWriter folder fields followed by its search parameters.
    /// </summary>
    internal class SearchFolderXmlWriter : XmlObjectWriter<SearchFolder>
    {

        FolderXmlWriter J = null;

        SearchParametersXmlWriter KR = null;

        public SearchFolderXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            J = FolderXmlWriter.GetWriter(null, XmlNamespace);
        }
        public static SearchFolderXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            SearchFolderXmlWriter serializer = XmlWriterCache.Find<SearchFolderXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new SearchFolderXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, SearchFolder value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The base folder fields must come before SearchParameters.
            J.Write(xw, value);

            if (value.SearchParameters != null)
            {
                KR = SearchParametersXmlWriter.GetWriter("SearchParameters", "http://schemas.microsoft.com/exchange/services/2006/types");
                KR.Write(xw, value.SearchParameters);
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
