using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a constant operand as a single Value element.
    /// </summary>
    internal class ConstantValueXmlWriter : XmlObjectWriter<ConstantValue>
    {

        public ConstantValueXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        public static ConstantValueXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            ConstantValueXmlWriter serializer = XmlWriterCache.Find<ConstantValueXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new ConstantValueXmlWriter(ElementName, XmlNamespace);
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
