using System;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a GetUMPromptNamesRequest with the configuration object and the age filter in hours.
	/// </summary>
	internal class GetUMPromptNamesRequestReader : BE<HIY> {
		FQC fallbackReader;
		
		public GetUMPromptNamesRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static GetUMPromptNamesRequestReader UE(string elementName) {
			GetUMPromptNamesRequestReader instance = ZE.R<GetUMPromptNamesRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetUMPromptNamesRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, HIY request)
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
						case "ConfigurationObject":
						{
							// An empty element leaves the property untouched.
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string configurationObject = reader.Value;
							request.LJ = configurationObject;
							break;
						}
						case "HoursElapsedSinceLastModified":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string hours = reader.Value;
							// The text is parsed as a 32-bit integer, for example "24" gives 24.
							// Non-numeric or out-of-range text throws.
							request.EJ = Convert.ToInt32(hours);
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
