using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	internal static class SubscriptionRequestReaderParts
	{
		public static bool Read(XmlObjectReader owner, XmlReader reader, SubscriptionRequestBase value)
		{
			switch (reader.LocalName)
			{
			case "SubscribeToAllFolders":
				value.SubscribeToAllFolders = XmlConvert.ToBoolean(reader.ReadContentAsString());
				value.SubscribeToAllFoldersSpecified = true;
				return true;
			case "FolderIds":
			{
				XmlReader subtree = reader.ReadSubtree();
				List<BaseFolderId> folderIds = new List<BaseFolderId>();
				while (owner.HasSubtreeNodes(subtree))
				{
					if (subtree.NodeType == XmlNodeType.Element && subtree.LocalName == "DistinguishedFolderId")
					{
						folderIds.Add(DistinguishedFolderIdReader.GetReader("DistinguishedFolderId").Read(subtree.ReadSubtree()));
						owner.SkipToEndElement(subtree, "DistinguishedFolderId");
					}
					else if (subtree.NodeType == XmlNodeType.Element && subtree.LocalName == "FolderId")
					{
						folderIds.Add(FolderIdReader.GetReader("FolderId").Read(subtree.ReadSubtree()));
						owner.SkipToEndElement(subtree, "FolderId");
					}
					subtree.Read();
				}
				value.FolderIds = folderIds.ToArray();
				owner.SkipToEndElement(reader, "FolderIds");
				return true;
			}
			case "EventTypes":
			{
				XmlReader subtree = reader.ReadSubtree();
				List<NotificationEventTypeType> eventTypes = new List<NotificationEventTypeType>();
				while (owner.HasSubtreeNodes(subtree))
				{
					if (subtree.NodeType == XmlNodeType.Element && subtree.LocalName == "EventType" && !subtree.IsEmptyElement)
					{
						subtree.Read();
						eventTypes.Add(NotificationEventTypeTypeParser.Parse(subtree.Value));
					}
					subtree.Read();
				}
				value.EventTypes = eventTypes.ToArray();
				owner.SkipToEndElement(reader, "EventTypes");
				return true;
			}
			}
			return false;
		}
	}

	/// <summary>
	/// Reads a PushSubscriptionRequest (PushSubscriptionRequestType), the opposite of PushSubscriptionRequestWriter.
	/// </summary>
	internal class PushSubscriptionRequestReader : XmlObjectReader<PushSubscriptionRequestType>
	{
		public PushSubscriptionRequestReader(string name) : base(name)
		{
		}

		public static PushSubscriptionRequestReader GetReader(string name)
		{
			PushSubscriptionRequestReader instance = XmlReaderCache.Find<PushSubscriptionRequestReader>(name);
			if (instance == null)
			{
				instance = new PushSubscriptionRequestReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, PushSubscriptionRequestType request)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if ((reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) && !SubscriptionRequestReaderParts.Read(this, reader, request) && !reader.IsEmptyElement)
				{
					switch (reader.LocalName)
					{
					case "Watermark":
						reader.Read();
						request.Watermark = reader.Value;
						break;
					case "StatusFrequency":
						reader.Read();
						request.StatusFrequency = XmlConvert.ToInt32(reader.Value);
						break;
					case "URL":
						reader.Read();
						request.Url = reader.Value;
						break;
					case "CallerData":
						reader.Read();
						request.CallerData = reader.Value;
						break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Reads a PullSubscriptionRequest (PullSubscriptionRequestType), the opposite of PullSubscriptionRequestWriter.
	/// </summary>
	internal class PullSubscriptionRequestReader : XmlObjectReader<PullSubscriptionRequestType>
	{
		public PullSubscriptionRequestReader(string name) : base(name)
		{
		}

		public static PullSubscriptionRequestReader GetReader(string name)
		{
			PullSubscriptionRequestReader instance = XmlReaderCache.Find<PullSubscriptionRequestReader>(name);
			if (instance == null)
			{
				instance = new PullSubscriptionRequestReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, PullSubscriptionRequestType request)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if ((reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) && !SubscriptionRequestReaderParts.Read(this, reader, request) && !reader.IsEmptyElement)
				{
					switch (reader.LocalName)
					{
					case "Watermark":
						reader.Read();
						request.Watermark = reader.Value;
						break;
					case "Timeout":
						reader.Read();
						request.Timeout = XmlConvert.ToInt32(reader.Value);
						break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}
}
