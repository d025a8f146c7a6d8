using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a search folder: the CTW folder fields followed by its search parameters.
    /// </summary>
    internal class YTW : XmlObjectWriter<QKY>
    {

        CTW J = null;

        OTW KR = null;

        public YTW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            J = CTW.YE(null, XmlNamespace);
        }
        public static YTW YE(string ElementName, string XmlNamespace)
        {
            YTW serializer = (YTW)XmlWriterCache.Find<YTW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new YTW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, QKY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The base folder fields must come before SearchParameters.
            J.Write(xw, (JKY)value);

            if (value.AC != null)
            {
                KR = OTW.YE("SearchParameters", "http://schemas.microsoft.com/exchange/services/2006/types");
                KR.Write(xw, value.AC);
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
