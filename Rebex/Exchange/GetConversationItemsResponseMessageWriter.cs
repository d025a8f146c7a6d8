/*
 * Serializes a GetConversationItems response message to XML by optionally opening a wrapper
 * element, writing the common response-message content through a base writer, adding the
 * Conversation child when present, then closing the wrapper.
 */
using System.Xml;


namespace Rebex.Exchange
{
	internal class GetConversationItemsResponseMessageWriter: XmlObjectWriter<GetConversationItemsResponseMessage>
	{

		private ResponseMessageXmlWriter baseSerializer;
		
		private ConversationXmlWriter conversationSerializer;
		public GetConversationItemsResponseMessageWriter(string elementName, string xmlNamespace): 
				base(elementName, xmlNamespace)
		{
			baseSerializer = ResponseMessageXmlWriter.GetWriter (null, xmlNamespace);
		}

		public static GetConversationItemsResponseMessageWriter GetWriter (string elementName, string xmlNamespace)
		{
			// The lookup key joins namespace and element name, so namespace "ns" and element "X"
			// give "ns/X".
			GetConversationItemsResponseMessageWriter result = XmlWriterCache.Find<GetConversationItemsResponseMessageWriter>(xmlNamespace + "/" + elementName);

			if (result == null)
			{
				result = new GetConversationItemsResponseMessageWriter(elementName, xmlNamespace);

				XmlWriterCache.Add (result);
			}

			return result;
		}
		
		public override void Write(System.Xml.XmlWriter writer, GetConversationItemsResponseMessage value)
		{
			// With a null element name, content is written without a wrapper element of its own.
			if (ElementName != null)
			{
				writer.WriteStartElement (XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			
			baseSerializer.Write(writer, value);

			
			// A null Conversation is omitted; otherwise its element uses the messages namespace
			// whatever XmlNamespace is.
			if (value.Conversation != null)
			{
				conversationSerializer = ConversationXmlWriter.GetWriter("Conversation", "http://schemas.microsoft.com/exchange/services/2006/messages");
				
				conversationSerializer.Write(writer, value.Conversation);
			}
			
			// Mirrors the start-element check above; both must agree or the output is unbalanced.
			if (ElementName != null)
			{
				writer.WriteEndElement ();
			}
		}
	}
}
