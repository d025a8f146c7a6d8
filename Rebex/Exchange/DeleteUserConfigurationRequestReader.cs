using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the UserConfigurationName child into target.UserConfigurationName; every other element goes to the shared
	/// fallback reader.
	/// </summary>
	internal class DeleteUserConfigurationRequestReader : XmlObjectReader<DeleteUserConfigurationType>
	{
		private BaseRequestReader baseSerializer;

		private UserConfigurationNameReader configurationNameSerializer;

		public DeleteUserConfigurationRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		/// <summary>
		/// Returns the instance cached by XmlReaderCache for this element name, or builds one and registers it
		/// there, so repeated calls share a single instance.
		/// </summary>
		public static DeleteUserConfigurationRequestReader GetReader(string elementName)
		{
			DeleteUserConfigurationRequestReader serializer = XmlReaderCache.Find<DeleteUserConfigurationRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new DeleteUserConfigurationRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, DeleteUserConfigurationType target)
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
					// The name is matched on its local part only, so a namespace prefix does not
					// change which branch is taken.
					if ((localName = reader.LocalName) != null && localName == "UserConfigurationName")
					{
						this.configurationNameSerializer = UserConfigurationNameReader.GetReader("UserConfigurationName");
						// ReadSubtree confines the child reader to this element, so it cannot read
						// past its end; SkipToEndElement then moves the outer reader on from the element.
						target.UserConfigurationName = this.configurationNameSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "UserConfigurationName");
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
