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
    internal class CalendarPermissionSetXmlWriter : XmlObjectWriter<CalendarPermissionSet>
    {

        private CalendarPermissionXmlWriter calendarPermissionWriter;

        public CalendarPermissionSetXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        public static CalendarPermissionSetXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            CalendarPermissionSetXmlWriter serializer = XmlWriterCache.Find<CalendarPermissionSetXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new CalendarPermissionSetXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, CalendarPermissionSet value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // A null list omits the wrapper, while an empty list still writes an empty
            // CalendarPermissions element.
            if (value.CalendarPermissions != null)
            {
                xw.WriteStartElement("t", "CalendarPermissions", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (CalendarPermission o in value.CalendarPermissions)
                {
                    // The lookup is repeated per item but always resolves to the same pooled
                    // instance.
                    calendarPermissionWriter = CalendarPermissionXmlWriter.GetWriter("CalendarPermission", "http://schemas.microsoft.com/exchange/services/2006/types");
                    calendarPermissionWriter.Write(xw, o);
                }

                xw.WriteEndElement();
            }

            // Each string becomes its own UnknownEntry child in list order; duplicates are written
            // as given.
            if (value.UnknownEntries != null)
            {
                xw.WriteStartElement("t", "UnknownEntries", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (string s in value.UnknownEntries)
                    ValueWriter.Write(xw, s, "UnknownEntry", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

                xw.WriteEndElement();
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
