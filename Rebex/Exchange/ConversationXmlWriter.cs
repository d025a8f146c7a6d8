using System.Xml;


namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a conversation: its id, sync state and the list of its nodes.
	/// </summary>
	internal class ConversationXmlWriter: XmlObjectWriter<Conversation>
	{
		
		private ItemIdXmlWriter conversationIdSerializer;
		
		private ConversationNodeXmlWriter conversationNodeSerializer;
		public ConversationXmlWriter(string elementName, string xmlNamespace): 
				base(elementName, xmlNamespace)
		{
		}

		public static ConversationXmlWriter GetWriter (string elementName, string xmlNamespace)
		{
			ConversationXmlWriter result = XmlWriterCache.Find<ConversationXmlWriter>(xmlNamespace + "/" + elementName);

			if (result == null)
			{
				result = new ConversationXmlWriter(elementName, xmlNamespace);

				XmlWriterCache.Add (result);
			}

			return result;
		}
		
		public override void Write(System.Xml.XmlWriter writer, Conversation value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement (XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// Element order follows the schema: ConversationId, then SyncState, then
			// ConversationNodes.
			if (value.ConversationId != null)
			{
				conversationIdSerializer = ItemIdXmlWriter.GetWriter("ConversationId", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				conversationIdSerializer.Write(writer, value.ConversationId);
			}
			
            ValueWriter.Write(writer, value.SyncState, "SyncState", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			
			// A null node list writes no wrapper. An empty list writes an empty ConversationNodes
			// element.
			if (value.ConversationNodes != null)
			{
				writer.WriteStartElement ("t", "ConversationNodes", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (ConversationNode node in value.ConversationNodes )
				{
					conversationNodeSerializer = ConversationNodeXmlWriter.GetWriter("ConversationNode", "http://schemas.microsoft.com/exchange/services/2006/types");
					
					conversationNodeSerializer.Write(writer, node);
				}
				
				writer.WriteEndElement ();
			}
			
			if (ElementName != null)
			{
				writer.WriteEndElement ();
			}
		}
	}
}
