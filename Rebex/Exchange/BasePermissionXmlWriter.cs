using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the permission fields shared by calendar and folder permissions; each boolean is
    /// written only when its paired flag is set.
    /// </summary>
    internal class BasePermissionXmlWriter : XmlObjectWriter
    {

        private UserIdXmlWriter userIdWriter = null;

        public BasePermissionXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        public static BasePermissionXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            BasePermissionXmlWriter serializer = XmlWriterCache.Find<BasePermissionXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new BasePermissionXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        /// <summary>
        /// There is no wrapper when ElementName is null, which is how the calendar and folder
        /// permission writers embed these fields.
        /// </summary>
        public void Write(XmlWriter xw, BasePermission value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The user reference is written first because the shared fields open with the user
            // identity.
            if (value.UserId != null)
            {
                userIdWriter = UserIdXmlWriter.GetWriter("UserId", "http://schemas.microsoft.com/exchange/services/2006/types");
                userIdWriter.Write(xw, value.UserId);
            }

            // Each flag decides whether its element appears, so a false value is only sent when
            // the flag says it was set.
            if (value.CanCreateItemsSpecified)
                ValueWriter.Write(xw, value.CanCreateItems, "CanCreateItems", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.CanCreateSubFoldersSpecified)
                ValueWriter.Write(xw, value.CanCreateSubFolders, "CanCreateSubFolders", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.IsFolderOwnerSpecified)
                ValueWriter.Write(xw, value.IsFolderOwner, "IsFolderOwner", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.IsFolderVisibleSpecified)
                ValueWriter.Write(xw, value.IsFolderVisible, "IsFolderVisible", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.IsFolderContactSpecified)
                ValueWriter.Write(xw, value.IsFolderContact, "IsFolderContact", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.EditItemsSpecified)
                ValueWriter.Write(xw, value.EditItems, "EditItems", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.DeleteItemsSpecified)
                ValueWriter.Write(xw, value.DeleteItems, "DeleteItems", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
