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
    internal class JTW : APC
    {

        TTW J = null;

        GTW IR = null;
        BTW ZR = null;
        ZTW XR = null;
        STW LR = null;
        ITW ER = null;
        UTW NR = null;
        FTW GR = null;
        TTW SR = null;
        PTW VR = null;
        HTW FR = null;
        RTW HR = null;
        QTW PR = null;
        NTW BR = null;

        public JTW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            // The base expression writer has a null element name and writes nothing, but it keeps
            // the call shape used by the other expression writers.
            J = TTW.YE(null, XmlNamespace);
        }
        public static JTW YE(string ElementName, string XmlNamespace)
        {
            JTW serializer = (JTW)XmlWriterCache.Find<JTW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new JTW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public void WE(XmlWriter xw, MultipleOperandExpression value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            J.WE(xw, value);

            // A null or empty operand list yields an element with no children. Operands are
            // written in list order, and types that match no branch are dropped.
            if (value.Items != null)
            {
                foreach (SearchExpression o in value.Items)
                {
                    if (o.GetType() == typeof(ZKY))
                    {
                        IR = GTW.YE("Excludes", "http://schemas.microsoft.com/exchange/services/2006/types");
                        IR.Write(xw, (ZKY)o);
                    }

                    if (o.GetType() == typeof(WUY))
                    {
                        ZR = BTW.YE("IsNotEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                        ZR.Write(xw, (WUY)o);
                    }

                    if (o.GetType() == typeof(IsLessThanOrEqualTo))
                    {
                        XR = ZTW.YE("IsLessThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                        XR.Write(xw, (IsLessThanOrEqualTo)o);
                    }

                    if (o.GetType() == typeof(BKY))
                    {
                        LR = STW.YE("IsEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                        LR.Write(xw, (BKY)o);
                    }

                    if (o.GetType() == typeof(CUY))
                    {
                        ER = ITW.YE("IsGreaterThan", "http://schemas.microsoft.com/exchange/services/2006/types");
                        ER.Write(xw, (CUY)o);
                    }

                    if (o.GetType() == typeof(ObjectNot))
                    {
                        NR = UTW.YE("Not", "http://schemas.microsoft.com/exchange/services/2006/types");
                        NR.Write(xw, (ObjectNot)o);
                    }

                    if (o.GetType() == typeof(Or))
                    {
                        GR = FTW.YE("Or", "http://schemas.microsoft.com/exchange/services/2006/types");
                        GR.Write(xw, (Or)o);
                    }

                    if (o.GetType() == typeof(SearchExpression))
                    {
                        SR = TTW.YE("SearchExpression", "http://schemas.microsoft.com/exchange/services/2006/types");
                        SR.WE(xw, (SearchExpression)o);
                    }

                    if (o.GetType() == typeof(IsGreaterThanOrEqualTo))
                    {
                        VR = PTW.YE("IsGreaterThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                        VR.Write(xw, (IsGreaterThanOrEqualTo)o);
                    }

                    if (o.GetType() == typeof(IsLessThan))
                    {
                        FR = HTW.YE("IsLessThan", "http://schemas.microsoft.com/exchange/services/2006/types");
                        FR.Write(xw, (IsLessThan)o);
                    }

                    if (o.GetType() == typeof(And))
                    {
                        HR = RTW.YE("And", "http://schemas.microsoft.com/exchange/services/2006/types");
                        HR.Write(xw, (And)o);
                    }

                    if (o.GetType() == typeof(ContainsExpression))
                    {
                        PR = QTW.YE("Contains", "http://schemas.microsoft.com/exchange/services/2006/types");
                        PR.Write(xw, (ContainsExpression)o);
                    }

                    if (o.GetType() == typeof(Exists))
                    {
                        BR = NTW.YE("Exists", "http://schemas.microsoft.com/exchange/services/2006/types");
                        BR.Write(xw, (Exists)o);
                    }
                }
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
