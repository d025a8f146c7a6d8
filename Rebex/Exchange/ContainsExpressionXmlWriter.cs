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
    internal class ContainsExpressionXmlWriter : XmlObjectWriter<ContainsExpression>
    {

        SearchExpressionXmlWriter J = null;

        PathToExtendedFieldWriter RC = null;
        PathToIndexedFieldWriter MR = null;
        PathToUnindexedFieldWriter DQ = null;
        ConstantValueXmlWriter CQ = null;

        public ContainsExpressionXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            J = SearchExpressionXmlWriter.GetWriter(null, XmlNamespace);
        }
        public static ContainsExpressionXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            ContainsExpressionXmlWriter serializer = XmlWriterCache.Find<ContainsExpressionXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new ContainsExpressionXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, ContainsExpression value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            J.Write(xw, value);

            // Containment options use XmlValueKind.Attribute and appear only when their flags are set.
            if (value.ContainmentModeSpecified)
                ValueWriter.Write(xw, value.ContainmentMode, "ContainmentMode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            if (value.ContainmentComparisonSpecified)
                ValueWriter.Write(xw, value.ContainmentComparison, "ContainmentComparison", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            // Only the three exact field-reference types are written; other types produce no field
            // element.
            if (value.Field != null)
            {
                if (value.Field.GetType() == typeof(PathToExtendedField))
                {
                    RC = PathToExtendedFieldWriter.GetWriter("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    RC.Write(xw, (PathToExtendedField)value.Field);
                }
                if (value.Field.GetType() == typeof(PathToIndexedField))
                {
                    MR = PathToIndexedFieldWriter.GetWriter("IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    MR.Write(xw, (PathToIndexedField)value.Field);
                }
                if (value.Field.GetType() == typeof(PathToUnindexedField))
                {
                    DQ = PathToUnindexedFieldWriter.GetWriter("FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
                    DQ.Write(xw, (PathToUnindexedField)value.Field);
                }
            }

            // The constant is written after the field reference, following the schema's element
            // order.
            if (value.Constant != null)
            {
                CQ = ConstantValueXmlWriter.GetWriter("Constant", "http://schemas.microsoft.com/exchange/services/2006/types");
                CQ.Write(xw, value.Constant);
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
