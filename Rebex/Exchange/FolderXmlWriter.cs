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
    internal class FolderXmlWriter : XmlObjectWriter<Folder>
    {

        BaseFolderXmlWriter J = null;
        PermissionSetXmlWriter RR = null;

        public FolderXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            // The null element name inlines the base folder fields.
            J = BaseFolderXmlWriter.GetWriter(null, XmlNamespace);
        }
        public static FolderXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            FolderXmlWriter serializer = XmlWriterCache.Find<FolderXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new FolderXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, Folder value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The permission set is written before UnreadCount, following the base fields, to keep
            // schema order.
            J.Write(xw, value);
            if (value.PermissionSet != null)
            {
                RR = PermissionSetXmlWriter.GetWriter("PermissionSet", "http://schemas.microsoft.com/exchange/services/2006/types");
                RR.Write(xw, value.PermissionSet);
            }

            // An unread count of zero is written when the flag is set.
            if (value.UnreadCountSpecified)
                ValueWriter.Write(xw, value.UnreadCount, "UnreadCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
