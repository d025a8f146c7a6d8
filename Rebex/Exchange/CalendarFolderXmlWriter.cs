using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a folder with the shared folder fields first, then sharing rights and a calendar
    /// permission set.
    /// </summary>
    internal class CalendarFolderXmlWriter : XmlObjectWriter<CalendarFolder>
    {

        BaseFolderXmlWriter J = null;
        CalendarPermissionSetXmlWriter TR = null;

        /// <summary>
        /// The inner folder writer is created with a null element name so its fields land directly
        /// inside this element instead of a nested wrapper.
        /// </summary>
        public CalendarFolderXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            J = BaseFolderXmlWriter.GetWriter(null, XmlNamespace);
        }
        public static CalendarFolderXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            CalendarFolderXmlWriter serializer = XmlWriterCache.Find<CalendarFolderXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new CalendarFolderXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, CalendarFolder value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The base folder fields must come before the extra fields to keep the schema's
            // element order.
            J.Write(xw, value);

            if (value.SharingEffectiveRightsSpecified)
                ValueWriter.Write(xw, value.SharingEffectiveRights, "SharingEffectiveRights", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.PermissionSet != null)
            {
                TR = CalendarPermissionSetXmlWriter.GetWriter("PermissionSet", "http://schemas.microsoft.com/exchange/services/2006/types");
                TR.Write(xw, value.PermissionSet);
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
