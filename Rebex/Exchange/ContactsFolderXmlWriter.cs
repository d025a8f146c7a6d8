using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a folder with the shared folder fields, sharing rights and a folder permission set.
    /// </summary>
    internal class ContactsFolderXmlWriter : XmlObjectWriter<ContactsFolder>
    {

        BaseFolderXmlWriter J = null;
        PermissionSetXmlWriter RR = null;

        public ContactsFolderXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            // The null element name inlines the base folder fields inside this element.
            J = BaseFolderXmlWriter.GetWriter(null, XmlNamespace);
        }
        public static ContactsFolderXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            ContactsFolderXmlWriter serializer = XmlWriterCache.Find<ContactsFolderXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new ContactsFolderXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, ContactsFolder value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The base folder fields come first, then the sharing rights, then permissions, to
            // keep schema order.
            J.Write(xw, value);
            if (value.SharingEffectiveRightsSpecified)
                ValueWriter.Write(xw, value.SharingEffectiveRights, "SharingEffectiveRights", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.PermissionSet != null)
            {
                RR = PermissionSetXmlWriter.GetWriter("PermissionSet", "http://schemas.microsoft.com/exchange/services/2006/types");
                RR.Write(xw, value.PermissionSet);
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
