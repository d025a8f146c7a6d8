using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a folder permission set: a list of permissions followed by unknown entries.
    /// </summary>
    internal class PermissionSetXmlWriter : XmlObjectWriter<PermissionSet>
    {

        PermissionXmlWriter QR = null;

        public PermissionSetXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        public static PermissionSetXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            PermissionSetXmlWriter serializer = XmlWriterCache.Find<PermissionSetXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new PermissionSetXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, PermissionSet value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // A null list omits the Permissions wrapper, while an empty list writes an empty one.
            if (value.Permissions != null)
            {
                xw.WriteStartElement("t", "Permissions", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (Permission o in value.Permissions)
                {
                    QR = PermissionXmlWriter.GetWriter("Permission", "http://schemas.microsoft.com/exchange/services/2006/types");
                    QR.Write(xw, o);
                }

                xw.WriteEndElement();
            }

            // Each string becomes its own UnknownEntry child in list order.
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
