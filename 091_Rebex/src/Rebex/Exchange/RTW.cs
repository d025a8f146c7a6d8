using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes an And expression by wrapping the shared operand list written by JTW.
    /// </summary>
    internal class RTW : XmlObjectWriter<And>
    {

        JTW J = null;

        public RTW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            // The null element name makes the operands direct children of the And element.
            J = JTW.YE(null, XmlNamespace);
        }
        public static RTW YE(string ElementName, string XmlNamespace)
        {
            RTW serializer = (RTW)XmlWriterCache.Find<RTW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new RTW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, And value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            J.WE(xw, value);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
