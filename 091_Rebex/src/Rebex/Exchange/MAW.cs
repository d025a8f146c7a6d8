using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a folder with the shared folder fields, sharing rights and a folder permission set.
    /// </summary>
    internal class MAW : XmlObjectWriter<AKY>
    {

        ZAW J = null;
        DTW RR = null;

        public MAW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            // The null element name inlines the base folder fields inside this element.
            J = ZAW.YE(null, XmlNamespace);
        }
        public static MAW YE(string ElementName, string XmlNamespace)
        {
            MAW serializer = (MAW)XmlWriterCache.Find<MAW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new MAW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, AKY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The base folder fields come first, then the sharing rights, then permissions, to
            // keep schema order.
            J.WE(xw, value);
            if (value.DC)
                ValueWriter.Write(xw, value.M, "SharingEffectiveRights", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.WC != null)
            {
                RR = DTW.YE("PermissionSet", "http://schemas.microsoft.com/exchange/services/2006/types");
                RR.Write(xw, value.WC);
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
