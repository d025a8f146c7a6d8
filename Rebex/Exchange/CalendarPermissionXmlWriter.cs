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
    internal class CalendarPermissionXmlWriter : XmlObjectWriter<CalendarPermission>
    {

        private BasePermissionXmlWriter basePermissionWriter;

        public CalendarPermissionXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            basePermissionWriter = BasePermissionXmlWriter.GetWriter(null, XmlNamespace);
        }
        public static CalendarPermissionXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            CalendarPermissionXmlWriter serializer = XmlWriterCache.Find<CalendarPermissionXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new CalendarPermissionXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, CalendarPermission value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The shared fields must precede ReadItems and the level to keep schema order.
            basePermissionWriter.Write(xw, value);

            if (value.ReadItemsSpecified)
                ValueWriter.Write(xw, value.ReadItems, "ReadItems", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // The level is written without a guard, unlike the preceding optional fields.
            ValueWriter.Write(xw, value.CalendarPermissionLevel, "CalendarPermissionLevel", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
