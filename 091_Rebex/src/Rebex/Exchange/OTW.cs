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
    internal class OTW : XmlObjectWriter<KKY>
    {

        private ATW UR = null;

        IBC UT = null;
        HBC LC = null;

        public OTW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        public static OTW YE(string ElementName, string XmlNamespace)
        {
            OTW serializer = (OTW)XmlWriterCache.Find<OTW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new OTW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, KKY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The traversal is written with XmlValueKind.Attribute, unlike the D used by the folder
            // writers.
            if (value.A)
                ValueWriter.Write(xw, value.O, "Traversal", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            if (value.D != null)
            {
                UR = ATW.YE("Restriction", "http://schemas.microsoft.com/exchange/services/2006/types");
                UR.Write(xw, value.D);
            }

            if (value.C != null)
            {
                xw.WriteStartElement("t", "BaseFolderIds", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (XDY o in value.C)
                {
                    // Only the two exact types are written; any other XDY subtype in the list is
                    // skipped, which may leave BaseFolderIds empty.
                    if (o.GetType() == typeof(CCY))
                    {
                        UT = IBC.YE("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        UT.Write(xw, (CCY)o);
                    }

                    if (o.GetType() == typeof(MDY))
                    {
                        LC = HBC.YE("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
                        LC.Write(xw, (MDY)o);
                    }
                }

                xw.WriteEndElement();
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
