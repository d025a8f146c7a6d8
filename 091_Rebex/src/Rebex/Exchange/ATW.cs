using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a restriction containing a single filter expression, choosing the element name from
    /// the expression's exact runtime type.
    /// </summary>
    internal class ATW : TPC<UKY>
    {

        FTW GR = null;
        STW LR = null;
        UTW NR = null;
        ITW ER = null;
        TTW SR = null;
        PTW VR = null;
        BTW ZR = null;
        RTW HR = null;
        QTW PR = null;
        GTW IR = null;
        NTW BR = null;
        HTW FR = null;
        ZTW XR = null;

        public ATW(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        public static ATW YE(string ElementName, string XmlNamespace)
        {
            ATW serializer = (ATW)VE.T<ATW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new ATW(ElementName, XmlNamespace);
                VE.J(serializer);
            }
            return serializer;
        }
        public override void WE(XmlWriter xw, UKY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);

            // A null expression writes an empty Restriction element.
            if (value.D != null)
            {
                // Exact-type matching means a subclass of any listed type matches no branch and
                // writes nothing. The types are distinct, so at most one branch applies.
                if (value.D.GetType() == typeof(YUY))
                {
                    GR = FTW.YE("Or", "http://schemas.microsoft.com/exchange/services/2006/types");
                    GR.WE(xw, (YUY)value.D);
                }
                if (value.D.GetType() == typeof(BKY))
                {
                    LR = STW.YE("IsEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                    LR.WE(xw, (BKY)value.D);
                }
                if (value.D.GetType() == typeof(VKY))
                {
                    NR = UTW.YE("Not", "http://schemas.microsoft.com/exchange/services/2006/types");
                    NR.WE(xw, (VKY)value.D);
                }
                if (value.D.GetType() == typeof(CUY))
                {
                    ER = ITW.YE("IsGreaterThan", "http://schemas.microsoft.com/exchange/services/2006/types");
                    ER.WE(xw, (CUY)value.D);
                }
                // GKY is the base expression type; a plain GKY writes an empty SearchExpression
                // element.
                if (value.D.GetType() == typeof(GKY))
                {
                    SR = TTW.YE("SearchExpression", "http://schemas.microsoft.com/exchange/services/2006/types");
                    SR.WE(xw, value.D);
                }
                if (value.D.GetType() == typeof(DUY))
                {
                    VR = PTW.YE("IsGreaterThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                    VR.WE(xw, (DUY)value.D);
                }
                if (value.D.GetType() == typeof(WUY))
                {
                    ZR = BTW.YE("IsNotEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                    ZR.WE(xw, (WUY)value.D);
                }
                if (value.D.GetType() == typeof(NKY))
                {
                    HR = RTW.YE("And", "http://schemas.microsoft.com/exchange/services/2006/types");
                    HR.WE(xw, (NKY)value.D);
                }
                if (value.D.GetType() == typeof(EKY))
                {
                    PR = QTW.YE("Contains", "http://schemas.microsoft.com/exchange/services/2006/types");
                    PR.WE(xw, (EKY)value.D);
                }
                if (value.D.GetType() == typeof(ZKY))
                {
                    IR = GTW.YE("Excludes", "http://schemas.microsoft.com/exchange/services/2006/types");
                    IR.WE(xw, (ZKY)value.D);
                }
                if (value.D.GetType() == typeof(PKY))
                {
                    BR = NTW.YE("Exists", "http://schemas.microsoft.com/exchange/services/2006/types");
                    BR.WE(xw, (PKY)value.D);
                }
                if (value.D.GetType() == typeof(MKY))
                {
                    FR = HTW.YE("IsLessThan", "http://schemas.microsoft.com/exchange/services/2006/types");
                    FR.WE(xw, (MKY)value.D);
                }
                if (value.D.GetType() == typeof(XKY))
                {
                    XR = ZTW.YE("IsLessThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                    XR.WE(xw, (XKY)value.D);
                }
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
