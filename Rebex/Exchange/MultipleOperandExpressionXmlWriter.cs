using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes the operands of a multi-operand expression such as And or Or: each child expression
    /// becomes its own element, chosen by its exact type.
    /// </summary>
    internal class MultipleOperandExpressionXmlWriter : XmlObjectWriter
    {

        SearchExpressionXmlWriter J = null;

        ExcludesXmlWriter IR = null;
        IsNotEqualToXmlWriter ZR = null;
        IsLessThanOrEqualToXmlWriter XR = null;
        IsEqualToXmlWriter LR = null;
        IsGreaterThanXmlWriter ER = null;
        ObjectNotXmlWriter NR = null;
        OrXmlWriter GR = null;
        SearchExpressionXmlWriter SR = null;
        IsGreaterThanOrEqualToXmlWriter VR = null;
        IsLessThanXmlWriter FR = null;
        AndXmlWriter HR = null;
        ContainsExpressionXmlWriter PR = null;
        ExistsXmlWriter BR = null;

        public MultipleOperandExpressionXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            // The base expression writer has a null element name and writes nothing, but it keeps
            // the call shape used by the other expression writers.
            J = SearchExpressionXmlWriter.GetWriter(null, XmlNamespace);
        }
        public static MultipleOperandExpressionXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            MultipleOperandExpressionXmlWriter serializer = XmlWriterCache.Find<MultipleOperandExpressionXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new MultipleOperandExpressionXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public void Write(XmlWriter xw, MultipleOperandExpression value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            J.Write(xw, value);

            // A null or empty operand list yields an element with no children. Operands are
            // written in list order, and types that match no branch are dropped.
            if (value.Items != null)
            {
                foreach (SearchExpression o in value.Items)
                {
                    if (o.GetType() == typeof(Excludes))
                    {
                        IR = ExcludesXmlWriter.GetWriter("Excludes", "http://schemas.microsoft.com/exchange/services/2006/types");
                        IR.Write(xw, (Excludes)o);
                    }

                    if (o.GetType() == typeof(IsNotEqualTo))
                    {
                        ZR = IsNotEqualToXmlWriter.GetWriter("IsNotEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                        ZR.Write(xw, (IsNotEqualTo)o);
                    }

                    if (o.GetType() == typeof(IsLessThanOrEqualTo))
                    {
                        XR = IsLessThanOrEqualToXmlWriter.GetWriter("IsLessThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                        XR.Write(xw, (IsLessThanOrEqualTo)o);
                    }

                    if (o.GetType() == typeof(IsEqualTo))
                    {
                        LR = IsEqualToXmlWriter.GetWriter("IsEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                        LR.Write(xw, (IsEqualTo)o);
                    }

                    if (o.GetType() == typeof(IsGreaterThan))
                    {
                        ER = IsGreaterThanXmlWriter.GetWriter("IsGreaterThan", "http://schemas.microsoft.com/exchange/services/2006/types");
                        ER.Write(xw, (IsGreaterThan)o);
                    }

                    if (o.GetType() == typeof(ObjectNot))
                    {
                        NR = ObjectNotXmlWriter.GetWriter("Not", "http://schemas.microsoft.com/exchange/services/2006/types");
                        NR.Write(xw, (ObjectNot)o);
                    }

                    if (o.GetType() == typeof(Or))
                    {
                        GR = OrXmlWriter.GetWriter("Or", "http://schemas.microsoft.com/exchange/services/2006/types");
                        GR.Write(xw, (Or)o);
                    }

                    if (o.GetType() == typeof(SearchExpression))
                    {
                        SR = SearchExpressionXmlWriter.GetWriter("SearchExpression", "http://schemas.microsoft.com/exchange/services/2006/types");
                        SR.Write(xw, o);
                    }

                    if (o.GetType() == typeof(IsGreaterThanOrEqualTo))
                    {
                        VR = IsGreaterThanOrEqualToXmlWriter.GetWriter("IsGreaterThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                        VR.Write(xw, (IsGreaterThanOrEqualTo)o);
                    }

                    if (o.GetType() == typeof(IsLessThan))
                    {
                        FR = IsLessThanXmlWriter.GetWriter("IsLessThan", "http://schemas.microsoft.com/exchange/services/2006/types");
                        FR.Write(xw, (IsLessThan)o);
                    }

                    if (o.GetType() == typeof(And))
                    {
                        HR = AndXmlWriter.GetWriter("And", "http://schemas.microsoft.com/exchange/services/2006/types");
                        HR.Write(xw, (And)o);
                    }

                    if (o.GetType() == typeof(ContainsExpression))
                    {
                        PR = ContainsExpressionXmlWriter.GetWriter("Contains", "http://schemas.microsoft.com/exchange/services/2006/types");
                        PR.Write(xw, (ContainsExpression)o);
                    }

                    if (o.GetType() == typeof(Exists))
                    {
                        BR = ExistsXmlWriter.GetWriter("Exists", "http://schemas.microsoft.com/exchange/services/2006/types");
                        BR.Write(xw, (Exists)o);
                    }
                }
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
