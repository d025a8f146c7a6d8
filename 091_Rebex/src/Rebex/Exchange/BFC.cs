using System.Xml;


namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a conversation: its id, sync state and the list of its nodes.
	/// </summary>
	internal class BFC: XmlObjectWriter<WWY>
	{
		
		private ItemIdXmlWriter conversationIdSerializer;
		
		private FFC conversationNodeSerializer;
		public BFC(string elementName, string xmlNamespace): 
				base(elementName, xmlNamespace)
		{
		}

		public static BFC YE (string elementName, string xmlNamespace)
		{
			BFC result = XmlWriterCache.Find<BFC>(xmlNamespace + "/" + elementName);

			if (result == null)
			{
				result = new BFC(elementName, xmlNamespace);

				XmlWriterCache.Add (result);
			}

			return result;
		}
		
		public override void Write(System.Xml.XmlWriter writer, WWY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement (XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// Element order follows the schema: ConversationId, then SyncState, then
			// ConversationNodes.
			if (value.D != null)
			{
				conversationIdSerializer = ItemIdXmlWriter.GetWriter("ConversationId", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				conversationIdSerializer.Write(writer, value.D);
			}
			
            ValueWriter.Write(writer, value.C, "SyncState", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			
			// A null node list writes no wrapper. An empty list writes an empty ConversationNodes
			// element.
			if (value.O != null)
			{
				writer.WriteStartElement ("t", "ConversationNodes", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (YWY node in value.O )
				{
					conversationNodeSerializer = FFC.YE("ConversationNode", "http://schemas.microsoft.com/exchange/services/2006/types");
					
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
