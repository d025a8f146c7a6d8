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
    internal class ZAW : APC
    {

        HBC LC = null;
        ABC JC = null;
        XAW AR = null;
        ACW OY = null;
        RetentionTagXmlWriter JY = null;

        /// <summary>
        /// ElementName may be null, in which case only the child elements are written, with no
        /// wrapper; subclasses rely on this to inline the base folder fields.
        /// </summary>
        public ZAW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        /// <summary>
        /// Returns the pooled serializer keyed by "namespace/element", creating and registering one
        /// on first use, so repeated calls with the same pair share one instance.
        /// </summary>
        public static ZAW YE(string ElementName, string XmlNamespace)
        {
            ZAW serializer = (ZAW)XmlWriterCache.Find<ZAW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new ZAW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public void WE(XmlWriter xw, XQY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // Absent references are skipped entirely rather than written as empty elements.
            if (value.D != null)
            {
                LC = HBC.YE("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                LC.Write(xw, value.D);
            }

            if (value.C != null)
            {
                LC = HBC.YE("ParentFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                LC.Write(xw, value.C);
            }

            ValueWriter.Write(xw, value.O, "FolderClass", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xw, value.A, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            // The flag guards the count, so a count of zero is still written when the flag is set
            // and nothing is written when it is clear.
            if (value.J)
                ValueWriter.Write(xw, value.T, "TotalCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.Q)
                ValueWriter.Write(xw, value.R, "ChildFolderCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.U != null)
            {
                foreach (UDY o in value.U)
                {
                    // The exact-type check skips entries whose runtime type is a subclass of UDY,
                    // so only plain UDY instances are written.
                    if (o.GetType() == typeof(UDY))
                    {
                        JC = ABC.YE("ExtendedProperty", "http://schemas.microsoft.com/exchange/services/2006/types");
                        JC.Write(xw, (UDY)o);
                    }
                }
            }

            if (value.L != null)
            {
                AR = XAW.YE("ManagedFolderInformation", "http://schemas.microsoft.com/exchange/services/2006/types");
                AR.Write(xw, value.L);
            }

            if (value.N != null)
            {
                OY = ACW.YE("EffectiveRights", "http://schemas.microsoft.com/exchange/services/2006/types");
                OY.Write(xw, value.N);
            }

            // The flag gates the element, not the value, so a default value is written whenever
            // the flag is set.
            if (value.Z)
                ValueWriter.Write(xw, value.V, "DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.I != null)
            {
                JY = RetentionTagXmlWriter.GetWriter("PolicyTag", "http://schemas.microsoft.com/exchange/services/2006/types");
                JY.Write(xw, value.I);
            }

            if (value.B != null)
            {
                JY = RetentionTagXmlWriter.GetWriter("ArchiveTag", "http://schemas.microsoft.com/exchange/services/2006/types");
                JY.Write(xw, value.B);
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
