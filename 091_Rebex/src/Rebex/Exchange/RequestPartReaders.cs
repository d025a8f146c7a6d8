using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	internal static class SubscriptionRequestReaderParts
	{
		public static bool Read(HE owner, XmlReader reader, SubscriptionRequestBase value)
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
				List<XDY> folderIds = new List<XDY>();
				while (owner.JE(subtree))
				{
					if (subtree.NodeType == XmlNodeType.Element && subtree.LocalName == "DistinguishedFolderId")
					{
						folderIds.Add(GZ.UE("DistinguishedFolderId").WE(subtree.ReadSubtree()));
						owner.TE(subtree, "DistinguishedFolderId");
					}
					else if (subtree.NodeType == XmlNodeType.Element && subtree.LocalName == "FolderId")
					{
						folderIds.Add(KZ.UE("FolderId").WE(subtree.ReadSubtree()));
						owner.TE(subtree, "FolderId");
					}
					subtree.Read();
				}
				value.FolderIds = folderIds.ToArray();
				owner.TE(reader, "FolderIds");
				return true;
			}
			case "EventTypes":
			{
				XmlReader subtree = reader.ReadSubtree();
				List<NotificationEventTypeType> eventTypes = new List<NotificationEventTypeType>();
				while (owner.JE(subtree))
				{
					if (subtree.NodeType == XmlNodeType.Element && subtree.LocalName == "EventType" && !subtree.IsEmptyElement)
					{
						subtree.Read();
						eventTypes.Add(NotificationEventTypeTypeParser.Parse(subtree.Value));
					}
					subtree.Read();
				}
				value.EventTypes = eventTypes.ToArray();
				owner.TE(reader, "EventTypes");
				return true;
			}
			}
			return false;
		}
	}

	/// <summary>
	/// Reads a PushSubscriptionRequest (CVY), the opposite of IGW.
	/// </summary>
	internal class PushSubscriptionRequestReader : BE<CVY>
	{
		public PushSubscriptionRequestReader(string name) : base(name)
		{
		}

		public static PushSubscriptionRequestReader UE(string name)
		{
			PushSubscriptionRequestReader instance = ZE.R<PushSubscriptionRequestReader>(name);
			if (instance == null)
			{
				instance = new PushSubscriptionRequestReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, CVY request)
		{
			if (OE(reader))
			{
				AE(reader);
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
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads a PullSubscriptionRequest (DVY), the opposite of PGW.
	/// </summary>
	internal class PullSubscriptionRequestReader : BE<DVY>
	{
		public PullSubscriptionRequestReader(string name) : base(name)
		{
		}

		public static PullSubscriptionRequestReader UE(string name)
		{
			PullSubscriptionRequestReader instance = ZE.R<PullSubscriptionRequestReader>(name);
			if (instance == null)
			{
				instance = new PullSubscriptionRequestReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, DVY request)
		{
			if (OE(reader))
			{
				AE(reader);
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
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}
}
