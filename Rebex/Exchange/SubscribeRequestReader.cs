/*
 * Fills a SubscribeType. A PushSubscriptionRequest, PullSubscriptionRequest or
 * StreamingSubscriptionRequest element is parsed by its matching cached reader and stored in the
 * single SubscriptionRequest property. Every other element or attribute goes to a
 * BaseRequestReader. GetReader shares one instance per element name through XmlReaderCache.
 */
using System;
using System.Xml;

namespace Rebex.Exchange {
	internal class SubscribeRequestReader : XmlObjectReader<SubscribeType> {
		BaseRequestReader fallbackReader;
		PushSubscriptionRequestReader pushReader;
		PullSubscriptionRequestReader pullReader;
		StreamingSubscriptionRequestReader streamingReader;
		
		public SubscribeRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static SubscribeRequestReader GetReader(string elementName) {
			SubscribeRequestReader instance = XmlReaderCache.Find<SubscribeRequestReader>(elementName);
			if (instance == null)
			{
				instance = new SubscribeRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, SubscribeType request)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						// All three cases write the same property, so when several subscription
						// elements appear the last one read wins. For example, Pull followed by
						// Push leaves SubscriptionRequest holding the push result.
						case "PushSubscriptionRequest":
							this.pushReader = PushSubscriptionRequestReader.GetReader("PushSubscriptionRequest");
							// Read receives only this element's subtree; SkipToEndElement is then
							// called on the outer reader with the same name.
							request.SubscriptionRequest = this.pushReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "PushSubscriptionRequest");
							break;
						case "PullSubscriptionRequest":
							this.pullReader = PullSubscriptionRequestReader.GetReader("PullSubscriptionRequest");
							request.SubscriptionRequest = this.pullReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "PullSubscriptionRequest");
							break;
						case "StreamingSubscriptionRequest":
							this.streamingReader = StreamingSubscriptionRequestReader.GetReader("StreamingSubscriptionRequest");
							request.SubscriptionRequest = this.streamingReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "StreamingSubscriptionRequest");
							break;
						default:
							this.fallbackReader.Read(reader, request);
							break;
					}
				}
				
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}
}
