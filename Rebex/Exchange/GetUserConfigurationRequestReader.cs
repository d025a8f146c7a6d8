using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a user configuration request by its name and the set of properties it asks for.
	/// </summary>
	internal class GetUserConfigurationRequestReader : Rebex.Exchange.XmlObjectReader<Rebex.Exchange.GetUserConfigurationType>
	{
		private Rebex.Exchange.BaseRequestReader baseSerializer;

		private Rebex.Exchange.UserConfigurationNameReader configurationNameSerializer;

		public GetUserConfigurationRequestReader(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.BaseRequestReader.GetReader(null);
		}

		public static Rebex.Exchange.GetUserConfigurationRequestReader GetReader(string name)
		{
			Rebex.Exchange.GetUserConfigurationRequestReader instance = Rebex.Exchange.XmlReaderCache.Find<Rebex.Exchange.GetUserConfigurationRequestReader>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.GetUserConfigurationRequestReader(name);
				Rebex.Exchange.XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Rebex.Exchange.GetUserConfigurationType request)
		{
			if (base.IsAtStart(reader))
			{
				base.Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "UserConfigurationName")
					{
						this.configurationNameSerializer = Rebex.Exchange.UserConfigurationNameReader.GetReader("UserConfigurationName");
						// The name element has structure of its own, so it is read from a subtree
						// by UserConfigurationNameReader rather than as text.
						request.UserConfigurationName = this.configurationNameSerializer.Read(reader.ReadSubtree());
						base.SkipToEndElement(reader, "UserConfigurationName");
					}
					else if (localName == "UserConfigurationProperties")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// The properties text is converted by UserConfigurationPropertyTypeParser.Parse. If the element is empty,
							// UserConfigurationProperties is left at its previous value.
							request.UserConfigurationProperties = UserConfigurationPropertyTypeParser.Parse(value);
						}
					}
					else
					{
						this.baseSerializer.Read(reader, request);
					}
				}
				if (NeedsAdvance)
				{
					base.Advance(reader);
				}
				if (!base.HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
}
