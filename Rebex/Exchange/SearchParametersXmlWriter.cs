using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes search parameters: the traversal mode, the restriction and the base folders to
    /// search.
    /// </summary>
    internal class SearchParametersXmlWriter : XmlObjectWriter<SearchParameters>
    {

        private RestrictionXmlWriter restrictionWriter = null;

        DistinguishedFolderIdXmlWriter UT = null;
        FolderIdXmlWriter LC = null;

        public SearchParametersXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        public static SearchParametersXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            SearchParametersXmlWriter serializer = XmlWriterCache.Find<SearchParametersXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new SearchParametersXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, SearchParameters value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The traversal is written with XmlValueKind.Attribute, unlike the D used by the folder
            // writers.
            if (value.TraversalSpecified)
                ValueWriter.Write(xw, value.Traversal, "Traversal", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            if (value.Restriction != null)
            {
                restrictionWriter = RestrictionXmlWriter.GetWriter("Restriction", "http://schemas.microsoft.com/exchange/services/2006/types");
                restrictionWriter.Write(xw, value.Restriction);
            }

            if (value.BaseFolderIds != null)
            {
                xw.WriteStartElement("t", "BaseFolderIds", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (BaseFolderId o in value.BaseFolderIds)
                {
                    // Only the two exact types are written; any other BaseFolderId subtype in the list is
                    // skipped, which may leave BaseFolderIds empty.
                    if (o.GetType() == typeof(DistinguishedFolderId))
                    {
                        UT = DistinguishedFolderIdXmlWriter.GetWriter("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        UT.Write(xw, (DistinguishedFolderId)o);
                    }

                    if (o.GetType() == typeof(FolderId))
                    {
                        LC = FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        LC.Write(xw, (FolderId)o);
                    }
                }

                xw.WriteEndElement();
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
