using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a constant operand as a single Value element.
    /// </summary>
    internal class KTW : XmlObjectWriter<ConstantValue>
    {

        public KTW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        public static KTW YE(string ElementName, string XmlNamespace)
        {
            KTW serializer = (KTW)XmlWriterCache.Find<KTW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new KTW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, ConstantValue value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The value uses XmlValueKind.Attribute, so date-time constants are encoded the same way
            // as the other filter values.
            ValueWriter.Write(xw, value.Value, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
