using System;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a SubscribeRequest from XML. Push, pull and streaming children all write
	/// SubscriptionRequest, so when several appear, the last one read wins.
	/// </summary>
	internal class SubscribeRequestReader : BE<NIY> {
		FQC fallbackReader;
		PushSubscriptionRequestReader pushReader;
		PullSubscriptionRequestReader pullReader;
		StreamingSubscriptionRequestReader streamingReader;
		
		public SubscribeRequestReader(string elementName) : base(elementName) {
			// The fallback reader is fetched once per instance, with a null element name.
			this.fallbackReader = FQC.UE(null);
		}
		
		/// <summary>
		/// Returns the cached reader for this element name, or creates one and caches it on first
		/// use.
		/// </summary>
		public static SubscribeRequestReader UE(string elementName) {
			SubscribeRequestReader instance = ZE.R<SubscribeRequestReader>(elementName);
			if (instance == null)
			{
				instance = new SubscribeRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, NIY request)
		{
			// When positioned on the element's own start, step inside so the loop begins at its
			// first child.
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "PushSubscriptionRequest":
							this.pushReader = PushSubscriptionRequestReader.UE("PushSubscriptionRequest");
							// The child reader gets its own subtree. SkipToEndElement then moves
							// the outer reader past the closing tag so the loop resumes at the
							// next sibling.
							request.RJ = this.pushReader.WE(reader.ReadSubtree());
							TE(reader, "PushSubscriptionRequest");
							break;
						case "PullSubscriptionRequest":
							this.pullReader = PullSubscriptionRequestReader.UE("PullSubscriptionRequest");
							request.RJ = this.pullReader.WE(reader.ReadSubtree());
							TE(reader, "PullSubscriptionRequest");
							break;
						case "StreamingSubscriptionRequest":
							this.streamingReader = StreamingSubscriptionRequestReader.UE("StreamingSubscriptionRequest");
							request.RJ = this.streamingReader.WE(reader.ReadSubtree());
							TE(reader, "StreamingSubscriptionRequest");
							break;
						default:
							// Any name not listed is handed to the shared fallback on the same
							// reader.
							this.fallbackReader.WE(reader, request);
							break;
					}
				}
				
				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}
}
