using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the delegate users and the meeting-request delivery setting; other elements go to the
	/// Mailbox-aware base reader.
	/// </summary>
	internal class UpdateDelegateRequestReader : XmlObjectReader<UpdateDelegateType>
	{
		private BaseDelegateRequestReader baseSerializer;

		private DelegateUserReader delegateUserSerializer;

		public UpdateDelegateRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseDelegateRequestReader.GetReader(null);
		}

		public static UpdateDelegateRequestReader GetReader(string elementName)
		{
			UpdateDelegateRequestReader serializer = XmlReaderCache.Find<UpdateDelegateRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new UpdateDelegateRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, UpdateDelegateType target)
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
					case "DelegateUsers":
					{
						// Collects DelegateUser children in order and ignores other child names;
						// an empty list becomes a zero-length array.
						XmlReader xmlReader = reader.ReadSubtree();
						List<DelegateUser> list = new List<DelegateUser>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string text = xmlReader.LocalName;
								if (text != null && text == "DelegateUser")
								{
									this.delegateUserSerializer = DelegateUserReader.GetReader("DelegateUser");
									list.Add(this.delegateUserSerializer.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "DelegateUser");
								}
							}
							Advance(xmlReader);
						}
						target.DelegateUsers = list.ToArray();
						break;
					}
					case "DeliverMeetingRequests":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text2 = reader.Value;
							target.DeliverMeetingRequests = DeliverMeetingRequestsTypeParser.Parse(text2);
							// DeliverMeetingRequestsSpecified records that DeliverMeetingRequests was present, so a default
							// enum value is not mistaken for an absent element.
							target.DeliverMeetingRequestsSpecified = true;
						}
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
