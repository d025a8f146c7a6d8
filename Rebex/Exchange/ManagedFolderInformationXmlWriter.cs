using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes managed-folder settings. Boolean and numeric fields depend on their presence flags,
    /// while the id, comment and home page are always passed to the value writer.
    /// </summary>
    internal class ManagedFolderInformationXmlWriter : XmlObjectWriter<ManagedFolderInformation>
    {

        public ManagedFolderInformationXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        public static ManagedFolderInformationXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            ManagedFolderInformationXmlWriter serializer = XmlWriterCache.Find<ManagedFolderInformationXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new ManagedFolderInformationXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, ManagedFolderInformation value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // Each flag controls whether its element appears, so a value of false or zero is still
            // written when the flag is set.
            if (value.CanDeleteSpecified)
                ValueWriter.Write(xw, value.CanDelete, "CanDelete", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.CanRenameOrMoveSpecified)
                ValueWriter.Write(xw, value.CanRenameOrMove, "CanRenameOrMove", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.MustDisplayCommentSpecified)
                ValueWriter.Write(xw, value.MustDisplayComment, "MustDisplayComment", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.HasQuotaSpecified)
                ValueWriter.Write(xw, value.HasQuota, "HasQuota", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.IsManagedFoldersRootSpecified)
                ValueWriter.Write(xw, value.IsManagedFoldersRoot, "IsManagedFoldersRoot", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // The id and comment go through the value writer unconditionally, between the flagged
            // fields, keeping the schema's element order.
            ValueWriter.Write(xw, value.ManagedFolderId, "ManagedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(xw, value.Comment, "Comment", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // The quota and size appear only when their flags are set, so a zero size is written
            // only if it was explicitly marked present.
            if (value.StorageQuotaSpecified)
                ValueWriter.Write(xw, value.StorageQuota, "StorageQuota", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.FolderSizeSpecified)
                ValueWriter.Write(xw, value.FolderSize, "FolderSize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(xw, value.HomePage, "HomePage", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
