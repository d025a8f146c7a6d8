using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes fractional paging: the shared field comes first, then Numerator and Denominator.
	/// </summary>
	internal class FractionalPageViewXmlWriter : XmlObjectWriter<FractionalPageViewType>
	{
		private BasePagingXmlWriter baseWriter;
		public FractionalPageViewXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BasePagingXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static FractionalPageViewXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			FractionalPageViewXmlWriter instance = XmlWriterCache.Find<FractionalPageViewXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new FractionalPageViewXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, FractionalPageViewType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			// The two values are written as given, and the code checks neither their range nor a
			// zero Denominator.
			ValueWriter.Write(writer, value.Numerator, "Numerator", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.Denominator, "Denominator", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
