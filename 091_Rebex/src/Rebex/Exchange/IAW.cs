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
    internal class IAW : APC
    {

        private MOW EJ = null;

        public IAW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        public static IAW YE(string ElementName, string XmlNamespace)
        {
            IAW serializer = (IAW)XmlWriterCache.Find<IAW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new IAW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        /// <summary>
        /// There is no wrapper when ElementName is null, which is how the calendar and folder
        /// permission writers embed these fields.
        /// </summary>
        public void WE(XmlWriter xw, CKY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The user reference is written first because the shared fields open with the user
            // identity.
            if (value.D != null)
            {
                EJ = MOW.YE("UserId", "http://schemas.microsoft.com/exchange/services/2006/types");
                EJ.Write(xw, value.D);
            }

            // Each flag decides whether its element appears, so a false value is only sent when
            // the flag says it was set.
            if (value.O)
                ValueWriter.Write(xw, value.C, "CanCreateItems", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.T)
                ValueWriter.Write(xw, value.A, "CanCreateSubFolders", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.R)
                ValueWriter.Write(xw, value.J, "IsFolderOwner", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.U)
                ValueWriter.Write(xw, value.Q, "IsFolderVisible", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.N)
                ValueWriter.Write(xw, value.L, "IsFolderContact", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.Z)
                ValueWriter.Write(xw, value.V, "EditItems", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.B)
                ValueWriter.Write(xw, value.I, "DeleteItems", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
