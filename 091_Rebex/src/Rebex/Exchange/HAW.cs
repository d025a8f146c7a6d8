using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a folder with the shared folder fields first, then sharing rights and a calendar
    /// permission set.
    /// </summary>
    internal class HAW : XmlObjectWriter<MQY>
    {

        ZAW J = null;
        PAW TR = null;

        /// <summary>
        /// The inner folder writer is created with a null element name so its fields land directly
        /// inside this element instead of a nested wrapper.
        /// </summary>
        public HAW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            J = ZAW.YE(null, XmlNamespace);
        }
        public static HAW YE(string ElementName, string XmlNamespace)
        {
            HAW serializer = (HAW)XmlWriterCache.Find<HAW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new HAW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, MQY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The base folder fields must come before the extra fields to keep the schema's
            // element order.
            J.WE(xw, value);

            if (value.DC)
                ValueWriter.Write(xw, value.M, "SharingEffectiveRights", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (value.WC != null)
            {
                TR = PAW.YE("PermissionSet", "http://schemas.microsoft.com/exchange/services/2006/types");
                TR.Write(xw, value.WC);
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
