using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the UserIds list of delegates to remove; other elements fall back to the
	/// Mailbox-aware reader.
	/// </summary>
	internal class RemoveDelegateRequestReader : XmlObjectReader<RemoveDelegateType>
	{
		private BaseDelegateRequestReader baseSerializer;

		private UserIdReader userIdSerializer;

		public RemoveDelegateRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseDelegateRequestReader.GetReader(null);
		}

		public static RemoveDelegateRequestReader GetReader(string elementName)
		{
			RemoveDelegateRequestReader serializer = XmlReaderCache.Find<RemoveDelegateRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new RemoveDelegateRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, RemoveDelegateType target)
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
					string localName = reader.LocalName;
					if (localName != null && localName == "UserIds")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<UserId> list = new List<UserId>();
						// Only UserId children are collected; GT is never set here, since this
						// request has no delegate user list.
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName;
								if ((childName = xmlReader.LocalName) != null)
								{
									if (childName == "UserId")
									{
										this.userIdSerializer = UserIdReader.GetReader("UserId");
										list.Add(this.userIdSerializer.Read(xmlReader.ReadSubtree()));
										SkipToEndElement(xmlReader, "UserId");
									}
								}
							}
							Advance(xmlReader);
						}
						target.UserIds = list.ToArray();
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
