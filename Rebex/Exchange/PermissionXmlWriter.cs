using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes one folder permission: the shared permission fields, then the read setting and the
    /// permission level.
    /// </summary>
    internal class PermissionXmlWriter : XmlObjectWriter<Permission>
    {

        private BasePermissionXmlWriter basePermissionWriter;

        public PermissionXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            basePermissionWriter = BasePermissionXmlWriter.GetWriter(null, XmlNamespace);
        }
        public static PermissionXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            PermissionXmlWriter serializer = XmlWriterCache.Find<PermissionXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new PermissionXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, Permission value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The shared fields must precede ReadItems and the level to keep schema order.
            basePermissionWriter.Write(xw, value);

            if (value.ReadItemsSpecified)
                ValueWriter.Write(xw, value.ReadItems, "ReadItems", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // The level is written without a guard, unlike the preceding optional fields.
            ValueWriter.Write(xw, value.PermissionLevel, "PermissionLevel", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
