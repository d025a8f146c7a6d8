using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a request that carries one UserConfiguration element.
	/// </summary>
	internal class UpdateUserConfigurationRequestReader : Rebex.Exchange.XmlObjectReader<Rebex.Exchange.UpdateUserConfigurationType>
	{
		private Rebex.Exchange.BaseRequestReader baseSerializer;

		private Rebex.Exchange.UserConfigurationReader userConfigurationSerializer;

		public UpdateUserConfigurationRequestReader(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.BaseRequestReader.GetReader(null);
		}

		public static Rebex.Exchange.UpdateUserConfigurationRequestReader GetReader(string name)
		{
			Rebex.Exchange.UpdateUserConfigurationRequestReader instance = Rebex.Exchange.XmlReaderCache.Find<Rebex.Exchange.UpdateUserConfigurationRequestReader>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.UpdateUserConfigurationRequestReader(name);
				Rebex.Exchange.XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Rebex.Exchange.UpdateUserConfigurationType request)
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
					if (localName != null && localName == "UserConfiguration")
					{
						this.userConfigurationSerializer = Rebex.Exchange.UserConfigurationReader.GetReader("UserConfiguration");
						// The whole UserConfiguration subtree is read by UserConfigurationReader, which is registered
						// under that name.
						request.UserConfiguration = this.userConfigurationSerializer.Read(reader.ReadSubtree());
						base.SkipToEndElement(reader, "UserConfiguration");
					}
					else
					{
						// Elements with any other name are left to the shared base reader.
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
