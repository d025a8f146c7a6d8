using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes an And expression by wrapping the shared operand list written by MultipleOperandExpressionXmlWriter.
    /// </summary>
    internal class AndXmlWriter : XmlObjectWriter<And>
    {

        MultipleOperandExpressionXmlWriter J = null;

        public AndXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            // The null element name makes the operands direct children of the And element.
            J = MultipleOperandExpressionXmlWriter.GetWriter(null, XmlNamespace);
        }
        public static AndXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            AndXmlWriter serializer = XmlWriterCache.Find<AndXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new AndXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, And value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            J.Write(xw, value);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
