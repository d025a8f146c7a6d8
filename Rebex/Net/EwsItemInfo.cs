using System.IO;
using System.Text;
using System.Xml;
using Rebex.Exchange;
using Rebex.Mail;

namespace Rebex.Net
{
	/// <summary>
	/// An Exchange item as the server returned it (or as it is to be stored).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class EwsItemInfo
	{
		private const string TypesNamespace = "http://schemas.microsoft.com/exchange/services/2006/types";

		private readonly Item _item;

		internal EwsItemInfo(Item item)
		{
			_item = item;
		}

		/// <summary>
		/// The item in its serializer form (ItemType; MessageType for messages).
		/// </summary>
		internal Item NativeItem
		{
			get { return _item; }
		}

		/// <summary>
		/// Id of the item; null for an item not stored yet.
		/// </summary>
		public EwsItemId Id
		{
			get { return _item.ItemId == null ? null : new EwsItemId(_item.ItemId.Id, _item.ItemId.ChangeKey); }
		}

		public string Subject
		{
			get { return _item.Subject; }
		}

		/// <summary>
		/// The item as its EWS XML element (t:Item, or t:Message for messages).
		/// </summary>
		internal string ToXml()
		{
			StringBuilder xml = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				if (_item is Message)
					MessageXmlWriter.GetWriter("Message", TypesNamespace).Write(writer, (Message)_item);
				else
					ItemXmlWriter.GetWriter("Item", TypesNamespace).Write(writer, _item);
			}
			return xml.ToString();
		}
	}

	/// <summary>
	/// An Exchange item read as a message.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class EwsMessageInfo : EwsItemInfo
	{
		internal EwsMessageInfo(Message message)
			: base(message)
		{
		}

		private EwsMessageInfo(Item item)
			: base(item)
		{
		}

		/// <summary>
		/// Wraps an item that is no message, so that lists of messages keep one element type.
		/// </summary>
		internal static EwsMessageInfo WrapAsMessage(Item item)
		{
			return new EwsMessageInfo(item);
		}
	}

	/// <summary>
	/// Body of a message to send: its text and whether it is plain text or HTML.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class EwsMessageBody
	{
		public EwsMessageBody(string content, EwsBodyFormat format)
		{
			Content = content;
			Format = format;
		}

		public string Content { get; private set; }

		public EwsBodyFormat Format { get; private set; }

		/// <summary>
		/// A string is a plain text body.
		/// </summary>
		public static implicit operator EwsMessageBody(string content)
		{
			return new EwsMessageBody(content, EwsBodyFormat.Text);
		}

		internal void WriteTo(MailMessage message)
		{
			if (Format == EwsBodyFormat.Html)
				message.BodyHtml = Content;
			else
				message.BodyText = Content;
		}
	}
}
