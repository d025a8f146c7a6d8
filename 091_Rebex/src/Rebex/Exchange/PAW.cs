using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a calendar permission set: a list of calendar permissions followed by unknown
    /// entries.
    /// </summary>
    internal class PAW : XmlObjectWriter<DKY>
    {

        private BAW JR;

        public PAW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        public static PAW YE(string ElementName, string XmlNamespace)
        {
            PAW serializer = (PAW)XmlWriterCache.Find<PAW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new PAW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, DKY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // A null list omits the wrapper, while an empty list still writes an empty
            // CalendarPermissions element.
            if (value.D != null)
            {
                xw.WriteStartElement("t", "CalendarPermissions", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (WKY o in value.D)
                {
                    // The lookup is repeated per item but always resolves to the same pooled
                    // instance.
                    JR = BAW.YE("CalendarPermission", "http://schemas.microsoft.com/exchange/services/2006/types");
                    JR.Write(xw, o);
                }

                xw.WriteEndElement();
            }

            // Each string becomes its own UnknownEntry child in list order; duplicates are written
            // as given.
            if (value.C != null)
            {
                xw.WriteStartElement("t", "UnknownEntries", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (string s in value.C)
                    ValueWriter.Write(xw, s, "UnknownEntry", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

                xw.WriteEndElement();
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
