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
            JTW serializer = (JTW)VE.T<JTW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new JTW(ElementName, XmlNamespace);
                VE.J(serializer);
            }
            return serializer;
        }
        public void WE(XmlWriter xw, LKY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);

            J.WE(xw, value);

            // A null or empty operand list yields an element with no children. Operands are
            // written in list order, and types that match no branch are dropped.
            if (value.D != null)
            {
                foreach (GKY o in value.D)
                {
                    if (o.GetType() == typeof(ZKY))
                    {
                        IR = GTW.YE("Excludes", "http://schemas.microsoft.com/exchange/services/2006/types");
                        IR.WE(xw, (ZKY)o);
                    }

                    if (o.GetType() == typeof(WUY))
                    {
                        ZR = BTW.YE("IsNotEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                        ZR.WE(xw, (WUY)o);
                    }

                    if (o.GetType() == typeof(XKY))
                    {
                        XR = ZTW.YE("IsLessThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                        XR.WE(xw, (XKY)o);
                    }

                    if (o.GetType() == typeof(BKY))
                    {
                        LR = STW.YE("IsEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                        LR.WE(xw, (BKY)o);
                    }

                    if (o.GetType() == typeof(CUY))
                    {
                        ER = ITW.YE("IsGreaterThan", "http://schemas.microsoft.com/exchange/services/2006/types");
                        ER.WE(xw, (CUY)o);
                    }

                    if (o.GetType() == typeof(VKY))
                    {
                        NR = UTW.YE("Not", "http://schemas.microsoft.com/exchange/services/2006/types");
                        NR.WE(xw, (VKY)o);
                    }

                    if (o.GetType() == typeof(YUY))
                    {
                        GR = FTW.YE("Or", "http://schemas.microsoft.com/exchange/services/2006/types");
                        GR.WE(xw, (YUY)o);
                    }

                    if (o.GetType() == typeof(GKY))
                    {
                        SR = TTW.YE("SearchExpression", "http://schemas.microsoft.com/exchange/services/2006/types");
                        SR.WE(xw, (GKY)o);
                    }

                    if (o.GetType() == typeof(DUY))
                    {
                        VR = PTW.YE("IsGreaterThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                        VR.WE(xw, (DUY)o);
                    }

                    if (o.GetType() == typeof(MKY))
                    {
                        FR = HTW.YE("IsLessThan", "http://schemas.microsoft.com/exchange/services/2006/types");
                        FR.WE(xw, (MKY)o);
                    }

                    if (o.GetType() == typeof(NKY))
                    {
                        HR = RTW.YE("And", "http://schemas.microsoft.com/exchange/services/2006/types");
                        HR.WE(xw, (NKY)o);
                    }

                    if (o.GetType() == typeof(EKY))
                    {
                        PR = QTW.YE("Contains", "http://schemas.microsoft.com/exchange/services/2006/types");
                        PR.WE(xw, (EKY)o);
                    }

                    if (o.GetType() == typeof(PKY))
                    {
                        BR = NTW.YE("Exists", "http://schemas.microsoft.com/exchange/services/2006/types");
                        BR.WE(xw, (PKY)o);
                    }
                }
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
