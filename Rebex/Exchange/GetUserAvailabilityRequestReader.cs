/*
 * Fills a GetUserAvailabilityRequest. A Mailbox element is parsed by a cached EmailAddressReader
 * over its own subtree reader, and every other element or attribute is delegated to a
 * FaultMessageReader. The class derives from Reader<T> and uses ReaderCache.Get and
 * ReaderCache.Add for its per-name instance. Its do-while loop ends when MoveNext returns false.
 */
using System;
using System.Xml;

namespace Rebex.Exchange {
	internal class GetUserAvailabilityRequestReader : Reader<GetUserAvailabilityRequest> {
		FaultMessageReader fallbackReader;
		EmailAddressReader emailAddressReader;
		
		public GetUserAvailabilityRequestReader(string elementName) : base(elementName) {
			// Taken from FaultMessageReader.GetInstance with a null name; it receives every node
			// the switch does not match.
			this.fallbackReader = FaultMessageReader.GetInstance(null);
		}
		
		public static GetUserAvailabilityRequestReader GetInstance(string elementName) {
			GetUserAvailabilityRequestReader instance = ReaderCache.Get<GetUserAvailabilityRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetUserAvailabilityRequestReader(elementName);
				ReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, GetUserAvailabilityRequest request)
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
						case "Mailbox":
							this.emailAddressReader = EmailAddressReader.GetInstance("Mailbox");
							request.Mailbox = this.emailAddressReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Mailbox");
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
			} while (MoveNext(reader));
		}
	}
}
