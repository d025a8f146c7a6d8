using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a constant operand as a single Value element.
    /// </summary>
    internal class KTW : TPC<SKY>
    {

        public KTW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        public static KTW YE(string ElementName, string XmlNamespace)
        {
            KTW serializer = (KTW)VE.T<KTW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new KTW(ElementName, XmlNamespace);
                VE.J(serializer);
            }
            return serializer;
        }
        public override void WE(XmlWriter xw, SKY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);

            // The value uses XmlValueKind.Attribute, so date-time constants are encoded the same way
            // as the other filter values.
            ValueWriter.Write(xw, value.D, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
