using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a folder that adds no fields of its own beyond the CTW folder fields, wrapped in this
    /// element.
    /// </summary>
    internal class WTW : TPC<RKY>
    {

        CTW J = null;

        public WTW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            J = CTW.YE(null, XmlNamespace);
        }
        public static WTW YE(string ElementName, string XmlNamespace)
        {
            WTW serializer = (WTW)VE.T<WTW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new WTW(ElementName, XmlNamespace);
                VE.J(serializer);
            }
            return serializer;
        }
        public override void WE(XmlWriter xw, RKY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);

            // The cast routes the value through the CTW fields, which are inlined because that
            // writer was created with a null element name.
            J.WE(xw, (JKY)value);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
