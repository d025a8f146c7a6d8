using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a folder with the base folder fields, its permission set and an optional unread
    /// count.
    /// </summary>
    internal class CTW : XmlObjectWriter<JKY>
    {

        ZAW J = null;
        DTW RR = null;

        public CTW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            // The null element name inlines the base folder fields.
            J = ZAW.YE(null, XmlNamespace);
        }
        public static CTW YE(string ElementName, string XmlNamespace)
        {
            CTW serializer = (CTW)XmlWriterCache.Find<CTW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new CTW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, JKY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The permission set is written before UnreadCount, following the base fields, to keep
            // schema order.
            J.WE(xw, value);
            if (value.WC != null)
            {
                RR = DTW.YE("PermissionSet", "http://schemas.microsoft.com/exchange/services/2006/types");
                RR.Write(xw, value.WC);
            }

            // An unread count of zero is written when the flag is set.
            if (value.OC)
                ValueWriter.Write(xw, value.YC, "UnreadCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
