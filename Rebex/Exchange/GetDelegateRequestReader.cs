using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the UserIds list and the IncludePermissions flag.
	/// </summary>
	internal class GetDelegateRequestReader : XmlObjectReader<GetDelegateType>
	{
		private BaseDelegateRequestReader baseSerializer;

		private UserIdReader userIdSerializer;

		public GetDelegateRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseDelegateRequestReader.GetReader(null);
		}

		public static GetDelegateRequestReader GetReader(string elementName)
		{
			GetDelegateRequestReader serializer = XmlReaderCache.Find<GetDelegateRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new GetDelegateRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, GetDelegateType target)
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
					switch (reader.LocalName)
					{
					case "UserIds":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<UserId> list = new List<UserId>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text != null && text == "UserId")
								{
									this.userIdSerializer = UserIdReader.GetReader("UserId");
									list.Add(this.userIdSerializer.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "UserId");
								}
							}
							Advance(xmlReader);
						}
						target.UserIds = list.ToArray();
						break;
					}
					case "IncludePermissions":
						// ReadContentAsBoolean accepts only xsd boolean forms ("true", "false",
						// "1", "0") and throws on anything else.
						target.IncludePermissions = reader.ReadContentAsBoolean();
						break;
					default:
						this.baseSerializer.Read(reader, target);
						break;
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
