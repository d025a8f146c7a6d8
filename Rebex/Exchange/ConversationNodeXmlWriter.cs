using System.Xml;


namespace Rebex.Exchange
{
	/// <summary>
	/// Writes one conversation node: its message ids, then its items wrapped in Items.
	/// </summary>
	internal class ConversationNodeXmlWriter: XmlObjectWriter<ConversationNode>
	{

		
		private ArrayOfItemsXmlWriter itemsSerializer;
		public ConversationNodeXmlWriter(string elementName, string xmlNamespace): 
				base(elementName, xmlNamespace)
		{
		}

		public static ConversationNodeXmlWriter GetWriter (string elementName, string xmlNamespace)
		{
			ConversationNodeXmlWriter result = XmlWriterCache.Find<ConversationNodeXmlWriter>(xmlNamespace + "/" + elementName);

			if (result == null)
			{
				result = new ConversationNodeXmlWriter(elementName, xmlNamespace);

				XmlWriterCache.Add (result);
			}

			return result;
		}
		
		public override void Write(System.Xml.XmlWriter writer, ConversationNode value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement (XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			
            ValueWriter.Write(writer, value.InternetMessageId, "InternetMessageId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
            ValueWriter.Write(writer, value.ParentInternetMessageId, "ParentInternetMessageId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// The items object writes its own Items element through ArrayOfItemsXmlWriter, so nothing else wraps it
			// here.
			if (value.Items != null)
			{
				itemsSerializer = ArrayOfItemsXmlWriter.GetWriter("Items", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				itemsSerializer.Write(writer, value.Items);
			}
			
			if (ElementName != null)
			{
				writer.WriteEndElement ();
			}
		}
	}
}
