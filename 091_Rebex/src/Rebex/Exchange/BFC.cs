using System.Xml;


namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a conversation: its id, sync state and the list of its nodes.
	/// </summary>
	internal class BFC: TPC<WWY>
	{
		
		private ZPC conversationIdSerializer;
		
		private FFC conversationNodeSerializer;
		public BFC(string elementName, string xmlNamespace): 
				base(elementName, xmlNamespace)
		{
		}

		public static BFC YE (string elementName, string xmlNamespace)
		{
			BFC result = VE.T<BFC>(xmlNamespace + "/" + elementName);

			if (result == null)
			{
				result = new BFC(elementName, xmlNamespace);

				VE.J (result);
			}

			return result;
		}
		
		public override void WE(System.Xml.XmlWriter writer, WWY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement (QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			// Element order follows the schema: ConversationId, then SyncState, then
			// ConversationNodes.
			if (value.D != null)
			{
				conversationIdSerializer = ZPC.YE("ConversationId", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				conversationIdSerializer.WE(writer, value.D);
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
					
					conversationNodeSerializer.WE(writer, node);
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
