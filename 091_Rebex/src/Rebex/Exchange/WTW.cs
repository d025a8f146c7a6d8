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
    internal class WTW : XmlObjectWriter<RKY>
    {

        CTW J = null;

        public WTW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            J = CTW.YE(null, XmlNamespace);
        }
        public static WTW YE(string ElementName, string XmlNamespace)
        {
            WTW serializer = (WTW)XmlWriterCache.Find<WTW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new WTW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, RKY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The cast routes the value through the CTW fields, which are inlined because that
            // writer was created with a null element name.
            J.Write(xw, (JKY)value);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
