using System.Xml;


namespace Rebex.Exchange
{
	/// <summary>
	/// Writes one conversation node: its message ids, then its items wrapped in Items.
	/// </summary>
	internal class FFC: XmlObjectWriter<YWY>
	{

		
		private XFC itemsSerializer;
		public FFC(string elementName, string xmlNamespace): 
				base(elementName, xmlNamespace)
		{
		}

		public static FFC YE (string elementName, string xmlNamespace)
		{
			FFC result = XmlWriterCache.Find<FFC>(xmlNamespace + "/" + elementName);

			if (result == null)
			{
				result = new FFC(elementName, xmlNamespace);

				XmlWriterCache.Add (result);
			}

			return result;
		}
		
		public override void Write(System.Xml.XmlWriter writer, YWY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement (XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			
            ValueWriter.Write(writer, value.D, "InternetMessageId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
            ValueWriter.Write(writer, value.C, "ParentInternetMessageId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// The items object writes its own Items element through XFC, so nothing else wraps it
			// here.
			if (value.O != null)
			{
				itemsSerializer = XFC.YE("Items", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				itemsSerializer.Write(writer, value.O);
			}
			
			if (ElementName != null)
			{
				writer.WriteEndElement ();
			}
		}
	}
}
