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
    internal class RestrictionXmlWriter : XmlObjectWriter<Restriction>
    {

        OrXmlWriter GR = null;
        IsEqualToXmlWriter LR = null;
        ObjectNotXmlWriter NR = null;
        IsGreaterThanXmlWriter ER = null;
        SearchExpressionXmlWriter SR = null;
        IsGreaterThanOrEqualToXmlWriter VR = null;
        IsNotEqualToXmlWriter ZR = null;
        AndXmlWriter HR = null;
        ContainsExpressionXmlWriter PR = null;
        ExcludesXmlWriter IR = null;
        ExistsXmlWriter BR = null;
        IsLessThanXmlWriter FR = null;
        IsLessThanOrEqualToXmlWriter XR = null;

        public RestrictionXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
        }
        public static RestrictionXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            RestrictionXmlWriter serializer = XmlWriterCache.Find<RestrictionXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new RestrictionXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, Restriction value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // A null expression writes an empty Restriction element.
            if (value.Item != null)
            {
                // Exact-type matching means a subclass of any listed type matches no branch and
                // writes nothing. The types are distinct, so at most one branch applies.
                if (value.Item.GetType() == typeof(Or))
                {
                    GR = OrXmlWriter.GetWriter("Or", "http://schemas.microsoft.com/exchange/services/2006/types");
                    GR.Write(xw, (Or)value.Item);
                }
                if (value.Item.GetType() == typeof(IsEqualTo))
                {
                    LR = IsEqualToXmlWriter.GetWriter("IsEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                    LR.Write(xw, (IsEqualTo)value.Item);
                }
                if (value.Item.GetType() == typeof(ObjectNot))
                {
                    NR = ObjectNotXmlWriter.GetWriter("Not", "http://schemas.microsoft.com/exchange/services/2006/types");
                    NR.Write(xw, (ObjectNot)value.Item);
                }
                if (value.Item.GetType() == typeof(IsGreaterThan))
                {
                    ER = IsGreaterThanXmlWriter.GetWriter("IsGreaterThan", "http://schemas.microsoft.com/exchange/services/2006/types");
                    ER.Write(xw, (IsGreaterThan)value.Item);
                }
                // SearchExpression is the base expression type; a plain SearchExpression writes an empty SearchExpression
                // element.
                if (value.Item.GetType() == typeof(SearchExpression))
                {
                    SR = SearchExpressionXmlWriter.GetWriter("SearchExpression", "http://schemas.microsoft.com/exchange/services/2006/types");
                    SR.Write(xw, value.Item);
                }
                if (value.Item.GetType() == typeof(IsGreaterThanOrEqualTo))
                {
                    VR = IsGreaterThanOrEqualToXmlWriter.GetWriter("IsGreaterThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                    VR.Write(xw, (IsGreaterThanOrEqualTo)value.Item);
                }
                if (value.Item.GetType() == typeof(IsNotEqualTo))
                {
                    ZR = IsNotEqualToXmlWriter.GetWriter("IsNotEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                    ZR.Write(xw, (IsNotEqualTo)value.Item);
                }
                if (value.Item.GetType() == typeof(And))
                {
                    HR = AndXmlWriter.GetWriter("And", "http://schemas.microsoft.com/exchange/services/2006/types");
                    HR.Write(xw, (And)value.Item);
                }
                if (value.Item.GetType() == typeof(ContainsExpression))
                {
                    PR = ContainsExpressionXmlWriter.GetWriter("Contains", "http://schemas.microsoft.com/exchange/services/2006/types");
                    PR.Write(xw, (ContainsExpression)value.Item);
                }
                if (value.Item.GetType() == typeof(Excludes))
                {
                    IR = ExcludesXmlWriter.GetWriter("Excludes", "http://schemas.microsoft.com/exchange/services/2006/types");
                    IR.Write(xw, (Excludes)value.Item);
                }
                if (value.Item.GetType() == typeof(Exists))
                {
                    BR = ExistsXmlWriter.GetWriter("Exists", "http://schemas.microsoft.com/exchange/services/2006/types");
                    BR.Write(xw, (Exists)value.Item);
                }
                if (value.Item.GetType() == typeof(IsLessThan))
                {
                    FR = IsLessThanXmlWriter.GetWriter("IsLessThan", "http://schemas.microsoft.com/exchange/services/2006/types");
                    FR.Write(xw, (IsLessThan)value.Item);
                }
                if (value.Item.GetType() == typeof(IsLessThanOrEqualTo))
                {
                    XR = IsLessThanOrEqualToXmlWriter.GetWriter("IsLessThanOrEqualTo", "http://schemas.microsoft.com/exchange/services/2006/types");
                    XR.Write(xw, (IsLessThanOrEqualTo)value.Item);
                }
            }

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
