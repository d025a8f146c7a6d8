using System;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a TargetUserConfiguration. Only the external directory object id is read here; other
	/// elements go to the fallback.
	/// </summary>
	internal class TargetUserConfigurationReader : BE<JBY> {
		FQC fallbackReader;
		
		public TargetUserConfigurationReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static TargetUserConfigurationReader UE(string elementName) {
			TargetUserConfigurationReader instance = ZE.R<TargetUserConfigurationReader>(elementName);
			if (instance == null)
			{
				instance = new TargetUserConfigurationReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, JBY request)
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
						case "ExternalDirectoryObjectId":
						{
							// An empty element has no text node, so the id stays unset.
							if (reader.IsEmptyElement)
							{
								break;
							}
							// Moves from the start tag onto the text whose Value becomes the id.
							reader.Read();
							string externalDirectoryObjectId = reader.Value;
							request.QR = externalDirectoryObjectId;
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
