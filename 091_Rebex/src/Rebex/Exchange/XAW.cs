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
    internal class XAW : XmlObjectWriter<OKY>
    {

        public XAW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        public static XAW YE(string ElementName, string XmlNamespace)
        {
            XAW serializer = (XAW)XmlWriterCache.Find<XAW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new XAW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, OKY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // Each flag controls whether its element appears, so a value of false or zero is still
            // written when the flag is set.
            if (value.C)
                ValueWriter.Write(xw, value.D, "CanDelete", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.A)
                ValueWriter.Write(xw, value.O, "CanRenameOrMove", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.J)
                ValueWriter.Write(xw, value.T, "MustDisplayComment", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.Q)
                ValueWriter.Write(xw, value.R, "HasQuota", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.L)
                ValueWriter.Write(xw, value.U, "IsManagedFoldersRoot", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // The id and comment go through the value writer unconditionally, between the flagged
            // fields, keeping the schema's element order.
            ValueWriter.Write(xw, value.N, "ManagedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(xw, value.V, "Comment", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // The quota and size appear only when their flags are set, so a zero size is written
            // only if it was explicitly marked present.
            if (value.I)
                ValueWriter.Write(xw, value.Z, "StorageQuota", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.M)
                ValueWriter.Write(xw, value.B, "FolderSize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(xw, value.DC, "HomePage", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
