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
    internal class FAW : XmlObjectWriter<YKY>
    {

        private IAW J;

        public FAW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            J = IAW.YE(null, XmlNamespace);
        }
        public static FAW YE(string ElementName, string XmlNamespace)
        {
            FAW serializer = (FAW)XmlWriterCache.Find<FAW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new FAW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, YKY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The shared fields must precede ReadItems and the level to keep schema order.
            J.WE(xw, value);

            if (value.DC)
                ValueWriter.Write(xw, value.M, "ReadItems", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // The level is written without a guard, unlike the preceding optional fields.
            ValueWriter.Write(xw, value.YC, "PermissionLevel", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
