using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a Contains expression: the containment options, then the field reference, then the
    /// constant.
    /// </summary>
    internal class QTW : XmlObjectWriter<ContainsExpression>
    {

        TTW J = null;

        JBC RC = null;
        QBC MR = null;
        KBC DQ = null;
        KTW CQ = null;

        public QTW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            J = TTW.YE(null, XmlNamespace);
        }
        public static QTW YE(string ElementName, string XmlNamespace)
        {
            QTW serializer = (QTW)XmlWriterCache.Find<QTW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new QTW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, ContainsExpression value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            J.WE(xw, value);

            // Containment options use XmlValueKind.Attribute and appear only when their flags are set.
            if (value.T)
                ValueWriter.Write(xw, value.A, "ContainmentMode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            if (value.R)
                ValueWriter.Write(xw, value.J, "ContainmentComparison", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            // Only the three exact field-reference types are written; other types produce no field
            // element.
            if (value.Field != null)
            {
                if (value.Field.GetType() == typeof(PathToExtendedField))
                {
                    RC = JBC.YE("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    RC.Write(xw, (PathToExtendedField)value.Field);
                }
                if (value.Field.GetType() == typeof(EDY))
                {
                    MR = QBC.YE("IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    MR.Write(xw, (EDY)value.Field);
                }
                if (value.Field.GetType() == typeof(PathToUnindexedField))
                {
                    DQ = KBC.YE("FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    DQ.Write(xw, (PathToUnindexedField)value.Field);
                }
            }

            // The constant is written after the field reference, following the schema's element
            // order.
            if (value.Constant != null)
            {
                CQ = KTW.YE("Constant", "http://schemas.microsoft.com/exchange/services/2006/types");
                CQ.Write(xw, value.Constant);
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
