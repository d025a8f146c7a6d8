using System;
using System.IO;
using System.Text;
using Rebex.IO;

namespace Rebex.OutlookMessages
{
	/// <summary>
	/// The Outlook message (MS-OXMSG) as the .msg collections (MessageItemCollection, MessageAttachmentCollection, RecipientCollection) read it: the message
	/// (OutlookMessage), its attachments (MessageAttachment), recipients (MessageRecipient) and MAPI properties (MessageProperty, MessagePropertyCollection),
	/// read from the compound file (CompoundFileReader) streams "__properties_version1.0" and "__substg1.0_TTTTTTTT".
	/// </summary>
	internal enum PropertyTag
	{
		MessageClass = 0x001A001F,
		Subject = 0x0037001F,
		ClientSubmitTime = 0x00390040,
		TransportMessageHeaders = 0x007D001F,
		SenderName = 0x0C1A001F,
		SenderEmailAddress = 0x0C1F001F,
		RecipientType = 0x0C150003,
		DisplayBcc = 0x0E02001F,
		DisplayCc = 0x0E03001F,
		DisplayTo = 0x0E04001F,
		MessageDeliveryTime = 0x0E060040,
		AttachNumber = 0x0E210003,
		Body = 0x1000001F,
		BodyHtml = 0x10130102,
		InternetMessageId = 0x1035001F,
		RowId = 0x30000003,
		DisplayName = 0x3001001F,
		AddressType = 0x3002001F,
		EmailAddress = 0x3003001F,
		AttachDataBinary = 0x37010102,
		AttachDataObject = 0x3701000D,
		AttachLongFilename = 0x3707001F,
		AttachMethod = 0x37050003,
		AttachMimeTag = 0x370E001F,
		AttachContentBase = 0x3711001F,
		AttachContentId = 0x3712001F,
		AttachContentLocation = 0x3713001F,
		AttachmentHidden = 0x7FFE000B,
	}

	/// <summary>
	/// Recipient type (PidTagRecipientType).
	/// </summary>
	internal enum MessageRecipientType
	{
		To = 1,
		Cc = 2,
		Bcc = 3,
	}

	/// <summary>
	/// A MAPI property: its Tag and Value.
	/// </summary>
	internal class MessageProperty
	{
		public MessageProperty(PropertyTag tag, object value)
		{
			this.Tag = tag;
			this.Value = value;
		}

		public PropertyTag Tag { get; private set; }

		public object Value { get; internal set; }

		public override string ToString()
		{
			return string.Format("{0:X8}={1}", (int)this.Tag, this.Value);
		}
	}

	/// <summary>
	/// The properties of a message, recipient or attachment.
	/// </summary>
	internal class MessagePropertyCollection : MessageItemCollection<MessageProperty>
	{
		private const string PropertiesStream = "__properties_version1.0";
		private const string ValueStreamPrefix = "__substg1.0_";

		internal MessagePropertyCollection(OutlookMessage owner) : base(owner)
		{
		}

		/// <summary>
		/// Sets the property, replacing its former value.
		/// </summary>
		public MessageProperty Set(PropertyTag tag, object value)
		{
			foreach (MessageProperty property in this.Items)
			{
				if (property.Tag == tag)
				{
					property.Value = value;
					this.IsChanged = true;
					return property;
				}
			}
			return this.Add(new MessageProperty(tag, value));
		}

		/// <summary>
		/// The properties of the given tag.
		/// </summary>
		public MessageItemCollection<MessageProperty> Find(PropertyTag tag)
		{
			MessageItemCollection<MessageProperty> found = new MessageItemCollection<MessageProperty>(this.Owner);
			foreach (MessageProperty property in this.Items)
			{
				if (property.Tag == tag)
				{
					found.Add(property);
				}
			}
			return found;
		}

		public string GetString(PropertyTag tag)
		{
			return MessageItemCollection<MessageProperty>.GetFirstString(this.Find(tag));
		}

		public object GetValue(PropertyTag tag)
		{
			MessageProperty property = MessageItemCollection<MessageProperty>.GetFirst(this.Find(tag));
			return property == null ? null : property.Value;
		}

		/// <summary>
		/// Reads the property stream of a storage: a header of headerSize bytes (32 for the top message,
		/// 24 for an embedded one, 8 for recipients and attachments), then 16 bytes a property: tag, flags
		/// and the value, or for the variable-size types the value's length, the value in its own stream.
		/// Multi-valued and object properties are not read into the list.
		/// </summary>
		internal void Load(CompoundFileReader storage, string path, int headerSize)
		{
			CompoundFileEntry entry = storage.GetEntry(CompoundFileStorage.CombinePath(path, PropertiesStream));
			if (entry == null)
			{
				throw new CompoundFileException("The '{0}' storage has no property stream.", path);
			}
			byte[] data;
			using (CompoundFileEntryStream stream = entry.GetData())
			{
				data = stream.ToArray();
			}
			for (int offset = headerSize; offset + 16 <= data.Length; offset += 16)
			{
				int tag = (int)LittleEndianReader.ReadUInt32(data, offset);
				int type = tag & 0xFFFF;
				object value;
				switch (type)
				{
					case 0x0002: value = LittleEndianReader.ReadInt16(data, offset + 8); break;
					case 0x0003:
					case 0x000A: value = BitConverter.ToInt32(data, offset + 8); break;
					case 0x0004: value = BitConverter.ToSingle(data, offset + 8); break;
					case 0x0005: value = BitConverter.ToDouble(data, offset + 8); break;
					case 0x0006:
					case 0x0014: value = BitConverter.ToInt64(data, offset + 8); break;
					case 0x0007: value = DateTime.FromOADate(BitConverter.ToDouble(data, offset + 8)); break;
					case 0x000B: value = data[offset + 8] != 0; break;
					case 0x0040: value = DateTime.FromFileTimeUtc(BitConverter.ToInt64(data, offset + 8)); break;
					case 0x001E:
					case 0x001F:
					case 0x0048:
					case 0x0102:
						value = ReadValue(storage, path, tag, type);
						break;
					default:
						continue;
				}
				if (value != null)
				{
					this.Add(new MessageProperty((PropertyTag)tag, value));
				}
			}
		}

		private static object ReadValue(CompoundFileReader storage, string path, int tag, int type)
		{
			CompoundFileEntry entry = storage.GetEntry(CompoundFileStorage.CombinePath(path, ValueStreamPrefix + tag.ToString("X8")));
			if (entry == null)
			{
				return null;
			}
			byte[] data;
			using (CompoundFileEntryStream stream = entry.GetData())
			{
				data = stream.ToArray();
			}
			switch (type)
			{
				case 0x001E: return Encoding.Latin1.GetString(data).TrimEnd('\0');
				case 0x001F: return Encoding.Unicode.GetString(data).TrimEnd('\0');
				case 0x0048: return data.Length >= 16 ? new Guid(data) : null;
				default: return data;
			}
		}
	}

	/// <summary>
	/// An Outlook message.
	/// </summary>
	internal class OutlookMessage
	{
		private const string RecipientPrefix = "__recip_version1.0_#";
		private const string AttachmentPrefix = "__attach_version1.0_#";

		private readonly MessagePropertyCollection properties;
		private readonly RecipientCollection recipients;
		private readonly MessageAttachmentCollection attachments;

		public OutlookMessage()
		{
			this.properties = new MessagePropertyCollection(this);
			this.recipients = new RecipientCollection(this);
			this.attachments = new MessageAttachmentCollection(this);
		}

		/// <summary>
		/// Reads a .msg file.
		/// </summary>
		public OutlookMessage(string path) : this()
		{
			using (CompoundFileReader storage = new CompoundFileReader(path))
			{
				this.Load(storage, string.Empty, 32);
			}
		}

		/// <summary>
		/// Reads a .msg from the stream's position; the stream stays open.
		/// </summary>
		public OutlookMessage(Stream stream) : this()
		{
			using (CompoundFileReader storage = new CompoundFileReader(stream, true))
			{
				this.Load(storage, string.Empty, 32);
			}
		}

		internal OutlookMessage(CompoundFileReader storage, string path) : this()
		{
			this.Load(storage, path, 24);
		}

		public MessagePropertyCollection Properties { get { return this.properties; } }
		public RecipientCollection Recipients { get { return this.recipients; } }
		public MessageAttachmentCollection Attachments { get { return this.attachments; } }

		public string Subject { get { return this.Properties.GetString(PropertyTag.Subject); } }
		public string Body { get { return this.Properties.GetString(PropertyTag.Body); } }
		public byte[] BodyHtml { get { return this.Properties.GetValue(PropertyTag.BodyHtml) as byte[]; } }
		public string SenderName { get { return this.Properties.GetString(PropertyTag.SenderName); } }
		public string SenderEmailAddress { get { return this.Properties.GetString(PropertyTag.SenderEmailAddress); } }

		private void Load(CompoundFileReader storage, string path, int headerSize)
		{
			this.Properties.Load(storage, path, headerSize);
			foreach (CompoundFileEntry entry in storage.GetEntries(path))
			{
				string entryPath = CompoundFileStorage.CombinePath(path, entry.Name);
				if (entry.Name.StartsWith(RecipientPrefix, StringComparison.Ordinal))
				{
					this.recipients.Add(new MessageRecipient(this, storage, entryPath));
				}
				else if (entry.Name.StartsWith(AttachmentPrefix, StringComparison.Ordinal))
				{
					this.attachments.Add(new MessageAttachment(this, storage, entryPath));
				}
			}
			this.Properties.IsChanged = false;
			this.recipients.IsChanged = false;
			this.attachments.IsChanged = false;
		}
	}

	/// <summary>
	/// A recipient: Type is its type, DisplayName its display name.
	/// </summary>
	internal class MessageRecipient
	{
		private readonly OutlookMessage owner;
		private readonly MessagePropertyCollection properties;

		public MessageRecipient(OutlookMessage owner, MessageRecipientType type, string addressType, string name, string address, int index)
		{
			this.owner = owner;
			this.properties = new MessagePropertyCollection(owner);
			this.Properties.Set(PropertyTag.RowId, index);
			this.Properties.Set(PropertyTag.RecipientType, (int)type);
			SetString(this.Properties, PropertyTag.AddressType, addressType);
			SetString(this.Properties, PropertyTag.DisplayName, name);
			SetString(this.Properties, PropertyTag.EmailAddress, address);
		}

		internal MessageRecipient(OutlookMessage owner, CompoundFileReader storage, string path)
		{
			this.owner = owner;
			this.properties = new MessagePropertyCollection(owner);
			this.Properties.Load(storage, path, 8);
		}

		internal static void SetString(MessagePropertyCollection properties, PropertyTag tag, string value)
		{
			if (value != null)
			{
				properties.Set(tag, value);
			}
		}

		public OutlookMessage Owner { get { return this.owner; } }
		public MessagePropertyCollection Properties { get { return this.properties; } }

		public MessageRecipientType Type
		{
			get
			{
				object type = this.Properties.GetValue(PropertyTag.RecipientType);
				// the high bits carry flags (e.g. 0x10000000 for a resent recipient)
				return type is int ? (MessageRecipientType)((int)type & 0xF) : MessageRecipientType.To;
			}
		}

		public string DisplayName { get { return this.Properties.GetString(PropertyTag.DisplayName); } }
		public string Address { get { return this.Properties.GetString(PropertyTag.EmailAddress); } }
		public string AddressType { get { return this.Properties.GetString(PropertyTag.AddressType); } }

		public override string ToString()
		{
			return this.DisplayName;
		}
	}

	/// <summary>
	/// An attachment: a file (its data in AttachDataBinary) or an embedded message (AttachMethod 5).
	/// </summary>
	internal class MessageAttachment
	{
		private const int AttachByValue = 1;
		private const int AttachEmbeddedMessage = 5;

		private readonly OutlookMessage owner;
		private readonly MessagePropertyCollection properties;
		private OutlookMessage message;

		private MessageAttachment(OutlookMessage owner, int index)
		{
			this.owner = owner;
			this.properties = new MessagePropertyCollection(owner);
			this.Properties.Set(PropertyTag.AttachNumber, index);
		}

		public MessageAttachment(OutlookMessage owner, OutlookMessage message, int index, string displayName) : this(owner, index)
		{
			this.message = message;
			this.Properties.Set(PropertyTag.AttachMethod, AttachEmbeddedMessage);
			MessageRecipient.SetString(this.Properties, PropertyTag.DisplayName, displayName);
		}

		public MessageAttachment(OutlookMessage owner, Stream data, int index, string fileName, string displayName)
			: this(owner, data, index, fileName, displayName, null, null, null, null)
		{
		}

		public MessageAttachment(OutlookMessage owner, Stream data, int index, string fileName, string displayName, string mimeTag, string contentId, string contentLocation)
			: this(owner, data, index, fileName, displayName, mimeTag, contentId, contentLocation, null)
		{
		}

		public MessageAttachment(OutlookMessage owner, Stream data, int index, string fileName, string displayName, string mimeTag, string contentId, string contentLocation, string contentBase)
			: this(owner, index)
		{
			MemoryStream copy = new MemoryStream();
			data.CopyTo(copy);
			this.Properties.Set(PropertyTag.AttachMethod, AttachByValue);
			this.Properties.Set(PropertyTag.AttachDataBinary, copy.ToArray());
			MessageRecipient.SetString(this.Properties, PropertyTag.AttachLongFilename, fileName);
			MessageRecipient.SetString(this.Properties, PropertyTag.DisplayName, displayName ?? fileName);
			MessageRecipient.SetString(this.Properties, PropertyTag.AttachMimeTag, mimeTag);
			MessageRecipient.SetString(this.Properties, PropertyTag.AttachContentId, contentId);
			MessageRecipient.SetString(this.Properties, PropertyTag.AttachContentLocation, contentLocation);
			MessageRecipient.SetString(this.Properties, PropertyTag.AttachContentBase, contentBase);
		}

		internal MessageAttachment(OutlookMessage owner, CompoundFileReader storage, string path)
		{
			this.owner = owner;
			this.properties = new MessagePropertyCollection(owner);
			this.Properties.Load(storage, path, 8);
			string embedded = CompoundFileStorage.CombinePath(path, "__substg1.0_3701000D");
			if (storage.GetEntry(embedded) != null)
			{
				this.message = new OutlookMessage(storage, embedded);
			}
		}

		public OutlookMessage Owner { get { return this.owner; } }
		public MessagePropertyCollection Properties { get { return this.properties; } }

		/// <summary>
		/// The embedded message, or null for a file attachment.
		/// </summary>
		public OutlookMessage Message { get { return this.message; } }

		public string FileName { get { return this.Properties.GetString(PropertyTag.AttachLongFilename); } }
		public string DisplayName { get { return this.Properties.GetString(PropertyTag.DisplayName); } }
		public string ContentId { get { return this.Properties.GetString(PropertyTag.AttachContentId); } }
		public byte[] Data { get { return this.Properties.GetValue(PropertyTag.AttachDataBinary) as byte[]; } }

		public bool Hidden
		{
			get
			{
				object hidden = this.Properties.GetValue(PropertyTag.AttachmentHidden);
				return hidden is bool && (bool)hidden;
			}
		}

		public override string ToString()
		{
			return this.DisplayName;
		}
	}
}
