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
    internal class ATW : XmlObjectWriter<UKY>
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
            ATW serializer = (ATW)XmlWriterCache.Find<ATW>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new ATW(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, UKY value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // A null expression writes an empty Restriction element.
            if (value.D != null)
            {
                // Exact-type matching means a subclass of any listed type matches no branch and
                // writes nothing. The types are distinct, so at most one branch applies.
                if (value.D.GetType() == typeof(Or))
                {
                    GR = FTW.YE("Or", "http://schemas.microsoft.com/exchange/services/2006/types");
                    GR.Write(xw, (Or)value.D);
                }
                if (value.D.GetType() == typeof(BKY))
                {
                    LR = STW.YE("IsEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                    LR.Write(xw, (BKY)value.D);
                }
                if (value.D.GetType() == typeof(ObjectNot))
                {
                    NR = UTW.YE("Not", "http://schemas.microsoft.com/exchange/services/2006/types");
                    NR.Write(xw, (ObjectNot)value.D);
                }
                if (value.D.GetType() == typeof(CUY))
                {
                    ER = ITW.YE("IsGreaterThan", "http://schemas.microsoft.com/exchange/services/2006/types");
                    ER.Write(xw, (CUY)value.D);
                }
                // GKY is the base expression type; a plain GKY writes an empty SearchExpression
                // element.
                if (value.D.GetType() == typeof(SearchExpression))
                {
                    SR = TTW.YE("SearchExpression", "http://schemas.microsoft.com/exchange/services/2006/types");
                    SR.WE(xw, value.D);
                }
                if (value.D.GetType() == typeof(IsGreaterThanOrEqualTo))
                {
                    VR = PTW.YE("IsGreaterThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                    VR.Write(xw, (IsGreaterThanOrEqualTo)value.D);
                }
                if (value.D.GetType() == typeof(WUY))
                {
                    ZR = BTW.YE("IsNotEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                    ZR.Write(xw, (WUY)value.D);
                }
                if (value.D.GetType() == typeof(And))
                {
                    HR = RTW.YE("And", "http://schemas.microsoft.com/exchange/services/2006/types");
                    HR.Write(xw, (And)value.D);
                }
                if (value.D.GetType() == typeof(ContainsExpression))
                {
                    PR = QTW.YE("Contains", "http://schemas.microsoft.com/exchange/services/2006/types");
                    PR.Write(xw, (ContainsExpression)value.D);
                }
                if (value.D.GetType() == typeof(ZKY))
                {
                    IR = GTW.YE("Excludes", "http://schemas.microsoft.com/exchange/services/2006/types");
                    IR.Write(xw, (ZKY)value.D);
                }
                if (value.D.GetType() == typeof(Exists))
                {
                    BR = NTW.YE("Exists", "http://schemas.microsoft.com/exchange/services/2006/types");
                    BR.Write(xw, (Exists)value.D);
                }
                if (value.D.GetType() == typeof(IsLessThan))
                {
                    FR = HTW.YE("IsLessThan", "http://schemas.microsoft.com/exchange/services/2006/types");
                    FR.Write(xw, (IsLessThan)value.D);
                }
                if (value.D.GetType() == typeof(IsLessThanOrEqualTo))
                {
                    XR = ZTW.YE("IsLessThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                    XR.Write(xw, (IsLessThanOrEqualTo)value.D);
                }
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
