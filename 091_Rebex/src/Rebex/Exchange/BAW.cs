using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes one calendar permission: the shared permission fields, then the read setting and the
    /// calendar permission level.
    /// </summary>
    internal class BAW : XmlObjectWriter<WKY>
    {

        private IAW J;

        public BAW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            J = IAW.YE(null, XmlNamespace);
        }
        public static BAW YE(string ElementName, string XmlNamespace)
        {
            BAW serializer = (BAW)XmlWriterCache.Find<BAW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new BAW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, WKY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The shared fields must precede ReadItems and the level to keep schema order.
            J.WE(xw, value);

            if (value.DC)
                ValueWriter.Write(xw, value.M, "ReadItems", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // The level is written without a guard, unlike the preceding optional fields.
            ValueWriter.Write(xw, value.WC, "CalendarPermissionLevel", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
