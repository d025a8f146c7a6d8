using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the UserConfiguration child into target.UserConfiguration; all other elements go to the fallback
	/// reader.
	/// </summary>
	internal class CreateUserConfigurationRequestReader : XmlObjectReader<CreateUserConfigurationType>
	{
		private BaseRequestReader baseSerializer;

		private UserConfigurationReader userConfigurationSerializer;

		public CreateUserConfigurationRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		/// <summary>
		/// Returns the serializer cached by XmlReaderCache for this name, creating and registering one the
		/// first time.
		/// </summary>
		public static CreateUserConfigurationRequestReader GetReader(string elementName)
		{
			CreateUserConfigurationRequestReader serializer = XmlReaderCache.Find<CreateUserConfigurationRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new CreateUserConfigurationRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, CreateUserConfigurationType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					if ((localName = reader.LocalName) != null && localName == "UserConfiguration")
					{
						this.userConfigurationSerializer = UserConfigurationReader.GetReader("UserConfiguration");
						// The nested reader gets a subtree view, so a malformed child cannot
						// consume the siblings that follow it.
						target.UserConfiguration = this.userConfigurationSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "UserConfiguration");
					}
					else
					{
						this.baseSerializer.Read(reader, target);
					}
				}
				if (base.NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}
}
