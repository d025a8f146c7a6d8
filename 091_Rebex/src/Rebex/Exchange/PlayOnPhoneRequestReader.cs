using System;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a PlayOnPhoneRequest with the item to play and the number to dial.
	/// </summary>
	internal class PlayOnPhoneRequestReader : BE<XIY> {
		FQC fallbackReader;
		JS itemIdReader;
		
		public PlayOnPhoneRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static PlayOnPhoneRequestReader UE(string elementName) {
			PlayOnPhoneRequestReader instance = ZE.R<PlayOnPhoneRequestReader>(elementName);
			if (instance == null)
			{
				instance = new PlayOnPhoneRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, XIY request)
		{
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
						case "ItemId":
							this.itemIdReader = JS.UE("ItemId");
							// The item id subtree is parsed, then the outer reader moves past
							// ItemId.
							request.ZJ = this.itemIdReader.WE(reader.ReadSubtree());
							TE(reader, "ItemId");
							break;
						case "DialString":
						{
							// An empty DialString leaves the property unset. Otherwise the text
							// node supplies the value.
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string dialString = reader.Value;
							request.HJ = dialString;
							break;
						}
						default:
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
