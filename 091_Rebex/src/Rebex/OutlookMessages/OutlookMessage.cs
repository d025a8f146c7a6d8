using System;
using System.IO;
using System.Text;
using Rebex.IO;

namespace Rebex.OutlookMessages
{
	/// <summary>
	/// The Outlook message (MS-OXMSG) as the .msg collections (TQO, JQO, RecipientCollection) read it: the message
	/// (TKO), its attachments (RQO), recipients (GKO) and MAPI properties (KKO, MessagePropertyCollection),
	/// read from the compound file (EJO) streams "__properties_version1.0" and "__substg1.0_TTTTTTTT".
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
	internal enum QQO
	{
		To = 1,
		Cc = 2,
		Bcc = 3,
	}

	/// <summary>
	/// A MAPI property: its tag and value (PC).
	/// </summary>
	internal class KKO
	{
		public KKO(PropertyTag tag, object value)
		{
			this.Tag = tag;
			this.PC = value;
		}

		public PropertyTag Tag { get; private set; }

		public object PC { get; internal set; }

		public override string ToString()
		{
			return string.Format("{0:X8}={1}", (int)this.Tag, this.PC);
		}
	}

	/// <summary>
	/// The properties of a message, recipient or attachment.
	/// </summary>
	internal class MessagePropertyCollection : TQO<KKO>
	{
		private const string PropertiesStream = "__properties_version1.0";
		private const string ValueStreamPrefix = "__substg1.0_";

		internal MessagePropertyCollection(TKO owner) : base(owner)
		{
		}

		/// <summary>
		/// Sets the property, replacing its former value.
		/// </summary>
		public KKO U(PropertyTag tag, object value)
		{
			foreach (KKO property in this.V)
			{
				if (property.Tag == tag)
				{
					property.PC = value;
					this.IsChanged = true;
					return property;
				}
			}
			return this.U(new KKO(tag, value));
		}

		/// <summary>
		/// The properties of the given tag.
		/// </summary>
		public TQO<KKO> Find(PropertyTag tag)
		{
			TQO<KKO> found = new TQO<KKO>(this.N);
			foreach (KKO property in this.V)
			{
				if (property.Tag == tag)
				{
					found.U(property);
				}
			}
			return found;
		}

		public string GetString(PropertyTag tag)
		{
			return TQO<KKO>.I(this.Find(tag));
		}

		public object GetValue(PropertyTag tag)
		{
			KKO property = TQO<KKO>.Z(this.Find(tag));
			return property == null ? null : property.PC;
		}

		/// <summary>
		/// Reads the property stream of a storage: a header of headerSize bytes (32 for the top message,
		/// 24 for an embedded one, 8 for recipients and attachments), then 16 bytes a property: tag, flags
		/// and the value, or for the variable-size types the value's length, the value in its own stream.
		/// Multi-valued and object properties are not read into the list.
		/// </summary>
		internal void Load(EJO storage, string path, int headerSize)
		{
			NJO entry = storage.GetEntry(CompoundFileStorage.CombinePath(path, PropertiesStream));
			if (entry == null)
			{
				throw new CompoundFileException("The '{0}' storage has no property stream.", path);
			}
			byte[] data;
			using (ZJO stream = entry.FC())
			{
				data = stream.ToArray();
			}
			for (int offset = headerSize; offset + 16 <= data.Length; offset += 16)
			{
				int tag = (int)DKO.A(data, offset);
				int type = tag & 0xFFFF;
				object value;
				switch (type)
				{
					case 0x0002: value = DKO.O(data, offset + 8); break;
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
					this.U(new KKO((PropertyTag)tag, value));
				}
			}
		}

		private static object ReadValue(EJO storage, string path, int tag, int type)
		{
			NJO entry = storage.GetEntry(CompoundFileStorage.CombinePath(path, ValueStreamPrefix + tag.ToString("X8")));
			if (entry == null)
			{
				return null;
			}
			byte[] data;
			using (ZJO stream = entry.FC())
			{
				data = stream.ToArray();
			}
			switch (type)
			{
				case 0x001E: return Encoding.Latin1.GetString(data).TrimEnd('\0');
				case 0x001F: return Encoding.Unicode.GetString(data).TrimEnd('\0');
				case 0x0048: return data.Length >= 16 ? (object)new Guid(data) : null;
				default: return data;
			}
		}
	}

	/// <summary>
	/// An Outlook message.
	/// </summary>
	internal class TKO
	{
		private const string RecipientPrefix = "__recip_version1.0_#";
		private const string AttachmentPrefix = "__attach_version1.0_#";

		private readonly MessagePropertyCollection properties;
		private readonly RecipientCollection recipients;
		private readonly JQO attachments;

		public TKO()
		{
			this.properties = new MessagePropertyCollection(this);
			this.recipients = new RecipientCollection(this);
			this.attachments = new JQO(this);
		}

		/// <summary>
		/// Reads a .msg file.
		/// </summary>
		public TKO(string path) : this()
		{
			using (EJO storage = new EJO(path))
			{
				this.Load(storage, string.Empty, 32);
			}
		}

		/// <summary>
		/// Reads a .msg from the stream's position; the stream stays open.
		/// </summary>
		public TKO(Stream stream) : this()
		{
			using (EJO storage = new EJO(stream, true))
			{
				this.Load(storage, string.Empty, 32);
			}
		}

		internal TKO(EJO storage, string path) : this()
		{
			this.Load(storage, path, 24);
		}

		public MessagePropertyCollection N { get { return this.properties; } }
		public RecipientCollection Recipients { get { return this.recipients; } }
		public JQO Attachments { get { return this.attachments; } }

		public string Subject { get { return this.N.GetString(PropertyTag.Subject); } }
		public string Body { get { return this.N.GetString(PropertyTag.Body); } }
		public byte[] BodyHtml { get { return this.N.GetValue(PropertyTag.BodyHtml) as byte[]; } }
		public string SenderName { get { return this.N.GetString(PropertyTag.SenderName); } }
		public string SenderEmailAddress { get { return this.N.GetString(PropertyTag.SenderEmailAddress); } }

		private void Load(EJO storage, string path, int headerSize)
		{
			this.N.Load(storage, path, headerSize);
			foreach (NJO entry in storage.GetEntries(path))
			{
				string entryPath = CompoundFileStorage.CombinePath(path, entry.YC);
				if (entry.YC.StartsWith(RecipientPrefix, StringComparison.Ordinal))
				{
					this.recipients.U(new GKO(this, storage, entryPath));
				}
				else if (entry.YC.StartsWith(AttachmentPrefix, StringComparison.Ordinal))
				{
					this.attachments.U(new RQO(this, storage, entryPath));
				}
			}
			this.N.IsChanged = false;
			this.recipients.IsChanged = false;
			this.attachments.IsChanged = false;
		}
	}

	/// <summary>
	/// A recipient: Q is its type, L its display name.
	/// </summary>
	internal class GKO
	{
		private readonly TKO owner;
		private readonly MessagePropertyCollection properties;

		public GKO(TKO owner, QQO type, string addressType, string name, string address, int index)
		{
			this.owner = owner;
			this.properties = new MessagePropertyCollection(owner);
			this.N.U(PropertyTag.RowId, index);
			this.N.U(PropertyTag.RecipientType, (int)type);
			SetString(this.N, PropertyTag.AddressType, addressType);
			SetString(this.N, PropertyTag.DisplayName, name);
			SetString(this.N, PropertyTag.EmailAddress, address);
		}

		internal GKO(TKO owner, EJO storage, string path)
		{
			this.owner = owner;
			this.properties = new MessagePropertyCollection(owner);
			this.N.Load(storage, path, 8);
		}

		internal static void SetString(MessagePropertyCollection properties, PropertyTag tag, string value)
		{
			if (value != null)
			{
				properties.U(tag, value);
			}
		}

		public TKO Owner { get { return this.owner; } }
		public MessagePropertyCollection N { get { return this.properties; } }

		public QQO Q
		{
			get
			{
				object type = this.N.GetValue(PropertyTag.RecipientType);
				// the high bits carry flags (e.g. 0x10000000 for a resent recipient)
				return type is int ? (QQO)((int)type & 0xF) : QQO.To;
			}
		}

		public string L { get { return this.N.GetString(PropertyTag.DisplayName); } }
		public string Address { get { return this.N.GetString(PropertyTag.EmailAddress); } }
		public string AddressType { get { return this.N.GetString(PropertyTag.AddressType); } }

		public override string ToString()
		{
			return this.L;
		}
	}

	/// <summary>
	/// An attachment: a file (its data in AttachDataBinary) or an embedded message (AttachMethod 5).
	/// </summary>
	internal class RQO
	{
		private const int AttachByValue = 1;
		private const int AttachEmbeddedMessage = 5;

		private readonly TKO owner;
		private readonly MessagePropertyCollection properties;
		private TKO message;

		private RQO(TKO owner, int index)
		{
			this.owner = owner;
			this.properties = new MessagePropertyCollection(owner);
			this.N.U(PropertyTag.AttachNumber, index);
		}

		public RQO(TKO owner, TKO message, int index, string displayName) : this(owner, index)
		{
			this.message = message;
			this.N.U(PropertyTag.AttachMethod, AttachEmbeddedMessage);
			GKO.SetString(this.N, PropertyTag.DisplayName, displayName);
		}

		public RQO(TKO owner, Stream data, int index, string fileName, string displayName)
			: this(owner, data, index, fileName, displayName, null, null, null, null)
		{
		}

		public RQO(TKO owner, Stream data, int index, string fileName, string displayName, string mimeTag, string contentId, string contentLocation)
			: this(owner, data, index, fileName, displayName, mimeTag, contentId, contentLocation, null)
		{
		}

		public RQO(TKO owner, Stream data, int index, string fileName, string displayName, string mimeTag, string contentId, string contentLocation, string contentBase)
			: this(owner, index)
		{
			MemoryStream copy = new MemoryStream();
			data.CopyTo(copy);
			this.N.U(PropertyTag.AttachMethod, AttachByValue);
			this.N.U(PropertyTag.AttachDataBinary, copy.ToArray());
			GKO.SetString(this.N, PropertyTag.AttachLongFilename, fileName);
			GKO.SetString(this.N, PropertyTag.DisplayName, displayName ?? fileName);
			GKO.SetString(this.N, PropertyTag.AttachMimeTag, mimeTag);
			GKO.SetString(this.N, PropertyTag.AttachContentId, contentId);
			GKO.SetString(this.N, PropertyTag.AttachContentLocation, contentLocation);
			GKO.SetString(this.N, PropertyTag.AttachContentBase, contentBase);
		}

		internal RQO(TKO owner, EJO storage, string path)
		{
			this.owner = owner;
			this.properties = new MessagePropertyCollection(owner);
			this.N.Load(storage, path, 8);
			string embedded = CompoundFileStorage.CombinePath(path, "__substg1.0_3701000D");
			if (storage.GetEntry(embedded) != null)
			{
				this.message = new TKO(storage, embedded);
			}
		}

		public TKO Owner { get { return this.owner; } }
		public MessagePropertyCollection N { get { return this.properties; } }

		/// <summary>
		/// The embedded message, or null for a file attachment.
		/// </summary>
		public TKO Message { get { return this.message; } }

		public string FileName { get { return this.N.GetString(PropertyTag.AttachLongFilename); } }
		public string DisplayName { get { return this.N.GetString(PropertyTag.DisplayName); } }
		public string ContentId { get { return this.N.GetString(PropertyTag.AttachContentId); } }
		public byte[] Data { get { return this.N.GetValue(PropertyTag.AttachDataBinary) as byte[]; } }

		public bool Hidden
		{
			get
			{
				object hidden = this.N.GetValue(PropertyTag.AttachmentHidden);
				return hidden is bool && (bool)hidden;
			}
		}

		public override string ToString()
		{
			return this.DisplayName;
		}
	}
}
