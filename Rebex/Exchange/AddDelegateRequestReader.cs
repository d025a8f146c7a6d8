using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the same DelegateUsers and DeliverMeetingRequests fields as the update reader, with
	/// the Mailbox-aware base as fallback.
	/// </summary>
	internal class AddDelegateRequestReader : XmlObjectReader<AddDelegateType>
	{
		private BaseDelegateRequestReader baseSerializer;

		private DelegateUserReader delegateUserSerializer;

		public AddDelegateRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseDelegateRequestReader.GetReader(null);
		}

		public static AddDelegateRequestReader GetReader(string elementName)
		{
			AddDelegateRequestReader serializer = XmlReaderCache.Find<AddDelegateRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new AddDelegateRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, AddDelegateType target)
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
						XmlReader xmlReader = reader.ReadSubtree();
						List<DelegateUser> list = new List<DelegateUser>();
						string childName;
						while (HasSubtreeNodes(xmlReader))
						{
							// All three checks must pass before the subtree is read; any other
							// node is stepped over by Advance.
							if (reader.NodeType == XmlNodeType.Element && (childName = xmlReader.LocalName) != null && childName == "DelegateUser")
							{
								this.delegateUserSerializer = DelegateUserReader.GetReader("DelegateUser");
								list.Add(this.delegateUserSerializer.Read(xmlReader.ReadSubtree()));
								SkipToEndElement(reader, "DelegateUser");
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
							string text = reader.Value;
							target.DeliverMeetingRequests = DeliverMeetingRequestsTypeParser.Parse(text);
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
