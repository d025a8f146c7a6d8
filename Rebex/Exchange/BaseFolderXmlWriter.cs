using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a folder's fields as child elements in a fixed order; the order matches the element
    /// sequence the service's types schema expects, so reordering the blocks changes the request
    /// shape.
    /// </summary>
    internal class BaseFolderXmlWriter : XmlObjectWriter
    {

        FolderIdXmlWriter LC = null;
        ExtendedPropertyWriter JC = null;
        ManagedFolderInformationXmlWriter AR = null;
        EffectiveRightsXmlWriter OY = null;
        RetentionTagXmlWriter JY = null;

        /// <summary>
        /// ElementName may be null, in which case only the child elements are written, with no
        /// wrapper; subclasses rely on this to inline the base folder fields.
        /// </summary>
        public BaseFolderXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        /// <summary>
        /// Returns the pooled serializer keyed by "namespace/element", creating and registering one
        /// on first use, so repeated calls with the same pair share one instance.
        /// </summary>
        public static BaseFolderXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            BaseFolderXmlWriter serializer = XmlWriterCache.Find<BaseFolderXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new BaseFolderXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public void Write(XmlWriter xw, BaseFolder value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // Absent references are skipped entirely rather than written as empty elements.
            if (value.FolderId != null)
            {
                LC = FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                LC.Write(xw, value.FolderId);
            }

            if (value.ParentFolderId != null)
            {
                LC = FolderIdXmlWriter.GetWriter("ParentFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                LC.Write(xw, value.ParentFolderId);
            }

            ValueWriter.Write(xw, value.FolderClass, "FolderClass", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xw, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            // The flag guards the count, so a count of zero is still written when the flag is set
            // and nothing is written when it is clear.
            if (value.TotalCountSpecified)
                ValueWriter.Write(xw, value.TotalCount, "TotalCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.ChildFolderCountSpecified)
                ValueWriter.Write(xw, value.ChildFolderCount, "ChildFolderCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.ExtendedProperty != null)
            {
                foreach (ExtendedProperty o in value.ExtendedProperty)
                {
                    // The exact-type check skips entries whose runtime type is a subclass of ExtendedProperty,
                    // so only plain ExtendedProperty instances are written.
                    if (o.GetType() == typeof(ExtendedProperty))
                    {
                        JC = ExtendedPropertyWriter.GetWriter("ExtendedProperty", "http://schemas.microsoft.com/exchange/services/2006/types");
                        JC.Write(xw, o);
                    }
                }
            }

            if (value.ManagedFolderInformation != null)
            {
                AR = ManagedFolderInformationXmlWriter.GetWriter("ManagedFolderInformation", "http://schemas.microsoft.com/exchange/services/2006/types");
                AR.Write(xw, value.ManagedFolderInformation);
            }

            if (value.EffectiveRights != null)
            {
                OY = EffectiveRightsXmlWriter.GetWriter("EffectiveRights", "http://schemas.microsoft.com/exchange/services/2006/types");
                OY.Write(xw, value.EffectiveRights);
            }

            // The flag gates the element, not the value, so a default value is written whenever
            // the flag is set.
            if (value.DistinguishedFolderIdSpecified)
                ValueWriter.Write(xw, value.DistinguishedFolderId, "DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.PolicyTag != null)
            {
                JY = RetentionTagXmlWriter.GetWriter("PolicyTag", "http://schemas.microsoft.com/exchange/services/2006/types");
                JY.Write(xw, value.PolicyTag);
            }

            if (value.ArchiveTag != null)
            {
                JY = RetentionTagXmlWriter.GetWriter("ArchiveTag", "http://schemas.microsoft.com/exchange/services/2006/types");
                JY.Write(xw, value.ArchiveTag);
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
