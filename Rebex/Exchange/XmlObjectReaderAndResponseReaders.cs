/*
 * Turns response XML into objects, with one reader class per object type. Each reader comes from a
 * static GetReader, which returns the instance cached in XmlReaderCache under the given name.
 * Readers are therefore shared, and the sub-reader fields are reassigned during reads. A Read pass
 * steps through the nodes of one element and matches each element or attribute by local name. It
 * either stores the text into the target object or hands a subtree to a nested reader. Readers for
 * responses that extend ResponseMessage pass unmatched nodes to ResponseMessageReader, so the
 * common fields land in the same object.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
namespace Rebex.Exchange {
	#region Serializer classes

	/// <summary>
	/// Typed base for the readers: subclasses fill an existing object, and Read(XmlReader) creates
	/// that object, fills it and returns it.
	/// </summary>
	abstract class XmlObjectReader<TValue> : XmlObjectReader where TValue : new()
	{
		public abstract void Read(XmlReader reader, TValue value);
		public XmlObjectReader(string name) : base(name)
		{
		}
		/// <summary>
		/// Untyped entry for callers that hold only the non-generic base; the typed result is
		/// returned as object, boxed for a value type.
		/// </summary>
		public override object ReadObject(XmlReader reader)
		{
			return Read(reader);
		}
		public TValue Read(XmlReader reader)
		{
			// For a reference type default is null, so a new instance comes from the parameterless
			// constructor that the new() constraint guarantees; for a value type the zero value is
			// the starting point.
			TValue value = default(TValue) == null ? Activator.CreateInstance<TValue>() : default(TValue);
			Read(reader, value);
			return value;
		}
	}
	/// <summary>
	/// Fills a ConvertIdResponseMessage: AlternateId elements go to a reader chosen by their
	/// xsi:type, and any other element or attribute goes to the shared ResponseMessageReader, which
	/// accepts this object because the message type is a ResponseMessage.
	/// </summary>
	class ConvertIdResponseMessageReader : XmlObjectReader<ConvertIdResponseMessage>
	{
		private ResponseMessageReader responseMessageSerializer;
		private AlternatePublicFolderIdReader publicFolderIdSerializer;
		private AlternatePublicFolderItemIdReader publicFolderItemIdSerializer;
		private AlternateIdReader alternateIdSerializer;
		public ConvertIdResponseMessageReader(string name) : base(name)
		{
			this.responseMessageSerializer = ResponseMessageReader.GetReader(null);
		}
		/// <summary>
		/// One instance per name lives in XmlReaderCache; the first call for a name creates and
		/// registers it, and later calls return that same object.
		/// </summary>
		public static ConvertIdResponseMessageReader GetReader(string name)
		{
			ConvertIdResponseMessageReader fe = XmlReaderCache.Find<ConvertIdResponseMessageReader>(name);
			if (fe == null)
			{
				fe = new ConvertIdResponseMessageReader(name);
				XmlReaderCache.Add(fe);
			}
			return fe;
		}
		public override void Read(XmlReader reader, ConvertIdResponseMessage message)
		{
			if (this.IsAtStart(reader))
			{
				this.Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					if (reader.LocalName == "AlternateId")
					{
						// A prefixed value such as "t:AlternateIdType" has its colon at index 1
						// and becomes "AlternateIdType"; a value without a colon is kept as it is.
						// With no type attribute GetAttribute returns null and IndexOf throws
						// NullReferenceException.
						string typeName = reader.GetAttribute("type", "http://www.w3.org/2001/XMLSchema-instance");
						int separator = typeName.IndexOf(':');
						if (separator >= 0)
						{
							typeName = typeName.Substring(separator + 1);
						}
						// A type name that matches no case leaves AlternateId unassigned, but
						// SkipToEndElement below still runs for the element.
						switch (typeName)
						{
						case "AlternatePublicFolderIdType":
							this.publicFolderIdSerializer = AlternatePublicFolderIdReader.GetReader("AlternateId");
							message.AlternateId = this.publicFolderIdSerializer.Read(reader.ReadSubtree());
							break;
						case "AlternatePublicFolderItemIdType":
							this.publicFolderItemIdSerializer = AlternatePublicFolderItemIdReader.GetReader("AlternateId");
							message.AlternateId = this.publicFolderItemIdSerializer.Read(reader.ReadSubtree());
							break;
						case "AlternateIdType":
							this.alternateIdSerializer = AlternateIdReader.GetReader("AlternateId");
							message.AlternateId = this.alternateIdSerializer.Read(reader.ReadSubtree());
							break;
						}
						this.SkipToEndElement(reader, "AlternateId");
					}
					else
					{
						// Other names, such as ResponseCode or MessageText, are filled into this
						// same object by the shared ResponseMessageReader.
						this.responseMessageSerializer.Read(reader, message);
					}
				}
				if (this.NeedsAdvance)
				{
					this.Advance(reader);
				}
			}
			while (this.HasMoreNodes(reader));
		}
	}
	/// <summary>
	/// Copies one element with all its content into a standalone XmlDocument; with its private
	/// constructor, instances come only from GetReader.
	/// </summary>
	class XmlElementReader : XmlObjectReader
	{
		private XmlElementReader(string name) : base(name)
		{
		}
		public static XmlElementReader GetReader(string name)
		{
			XmlElementReader xe = XmlReaderCache.Find<XmlElementReader>(name);
			if (xe == null)
			{
				xe = new XmlElementReader(name);
				XmlReaderCache.Add(xe);
			}
			return xe;
		}
		public XmlElement Read(XmlReader reader)
		{
			XmlDocument xmlDocument = new XmlDocument();
			// ReadOuterXml returns the current element's markup and moves the reader past it; each
			// call builds its own document, so the returned elements belong to separate documents.
			xmlDocument.LoadXml(reader.ReadOuterXml());
			return xmlDocument.DocumentElement;
		}
	}
	/// <summary>
	/// Takes the text content of a culture element; if several text nodes are met, the value of the
	/// last one is kept.
	/// </summary>
	class MailboxCultureReader : XmlObjectReader<MailboxCultureType>
	{
		public MailboxCultureReader(string name) : base(name)
		{
		}
		public static MailboxCultureReader GetReader(string name)
		{
			MailboxCultureReader me = XmlReaderCache.Find<MailboxCultureReader>(name);
			if (me == null)
			{
				me = new MailboxCultureReader(name);
				XmlReaderCache.Add(me);
			}
			return me;
		}
		public override void Read(XmlReader reader, MailboxCultureType culture)
		{
			if (this.IsAtStart(reader))
			{
				this.Advance(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == XmlNodeType.Text)
				{
					culture.Value = reader.Value;
				}
				if (this.NeedsAdvance)
				{
					this.Advance(reader);
				}
				more = this.HasMoreNodes(reader);
			}
			while (more);
		}
	}
	/// <summary>
	/// Only a ResponseMessage child is read, through a ResponseMessageReader from the cache; other
	/// elements and attributes are passed over.
	/// </summary>
	class SetUserOofSettingsResponseReader : XmlObjectReader<SetUserOofSettingsResponse>
	{
		private ResponseMessageReader responseMessageSerializer;
		public SetUserOofSettingsResponseReader(string name) : base(name)
		{
		}
		public static SetUserOofSettingsResponseReader GetReader(string name)
		{
			SetUserOofSettingsResponseReader ds = XmlReaderCache.Find<SetUserOofSettingsResponseReader>(name);
			if (ds == null)
			{
				ds = new SetUserOofSettingsResponseReader(name);
				XmlReaderCache.Add(ds);
			}
			return ds;
		}
		public override void Read(XmlReader reader, SetUserOofSettingsResponse response)
		{
			if (this.IsAtStart(reader))
			{
				this.Advance(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
						if (localName == "ResponseMessage")
						{
							this.responseMessageSerializer = ResponseMessageReader.GetReader("ResponseMessage");
							response.ResponseMessage = this.responseMessageSerializer.Read(reader.ReadSubtree());
							this.SkipToEndElement(reader, "ResponseMessage");
						}
					}
				}
				if (this.NeedsAdvance)
				{
					this.Advance(reader);
				}
				more = this.HasMoreNodes(reader);
			}
			while (more);
		}
	}
	/// <summary>
	/// Fills the fields shared by all responses; readers of derived responses also call it
	/// directly, passing the reader while it stands on a node they did not match.
	/// </summary>
	class ResponseMessageReader : XmlObjectReader<ResponseMessage>
	{
		private MessageXmlReader messageXmlSerializer;
		public ResponseMessageReader(string name) : base(name)
		{
		}
		public static ResponseMessageReader GetReader(string name)
		{
			ResponseMessageReader cs = XmlReaderCache.Find<ResponseMessageReader>(name);
			if (cs == null)
			{
				cs = new ResponseMessageReader(name);
				XmlReaderCache.Add(cs);
			}
			return cs;
		}
		public override void Read(XmlReader reader, ResponseMessage message)
		{
			if (this.IsAtStart(reader))
			{
				this.Advance(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "MessageText":
						// For a non-empty element, one Read moves onto its first child, whose
						// Value is taken as the text; an empty element leaves the field unset.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string messageText = reader.Value;
							message.MessageText = messageText;
						}
						break;
					case "ResponseCode":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string responseCode = reader.Value;
							message.ResponseCode = ResponseCodeTypeParser.Parse(responseCode);
							// An empty ResponseCode does not set this flag, so a received code can
							// be told apart from the enum's default value.
							message.ResponseCodeSpecified = true;
						}
						break;
					case "DescriptiveLinkKey":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string linkKey = reader.Value;
							// For example "42" gives 42; text that is not a number throws
							// FormatException.
							message.DescriptiveLinkKey = Convert.ToInt32(linkKey);
							message.DescriptiveLinkKeySpecified = true;
						}
						break;
					case "MessageXml":
						this.messageXmlSerializer = MessageXmlReader.GetReader("MessageXml");
						// The subtree reader keeps MessageXmlReader within this one element.
						message.MessageXml = this.messageXmlSerializer.Read(reader.ReadSubtree());
						this.SkipToEndElement(reader, "MessageXml");
						break;
					case "ResponseClass":
						// ReadContentAsString works on attribute and text nodes and throws
						// InvalidOperationException on an element, so this case serves a
						// ResponseClass attribute.
						string responseClass = reader.ReadContentAsString();
						message.ResponseClass = JEC.Parse(responseClass);
						break;
					}
				}
				if (this.NeedsAdvance)
				{
					this.Advance(reader);
				}
				more = this.HasMoreNodes(reader);
			}
			while (more);
		}
	}
	/// <summary>
	/// Collects the child elements of a MessageXml element as XmlElement copies and appends them to
	/// any array the object already holds.
	/// </summary>
	class MessageXmlReader : XmlObjectReader<MessageXml>
	{
		private XmlElementReader elementSerializer;
		public MessageXmlReader(string name) : base(name)
		{
			this.elementSerializer = XmlElementReader.GetReader(null);
		}
		public static MessageXmlReader GetReader(string name)
		{
			MessageXmlReader ws = XmlReaderCache.Find<MessageXmlReader>(name);
			if (ws == null)
			{
				ws = new MessageXmlReader(name);
				XmlReaderCache.Add(ws);
			}
			return ws;
		}
		public override void Read(XmlReader reader, MessageXml messageXml)
		{
			if (this.IsAtStart(reader))
			{
				this.Advance(reader);
			}
			List<XmlElement> list;
			if (messageXml.Elements == null)
			{
				list = new List<XmlElement>();
			}
			else
			{
				// Starting from a copy of the existing array keeps earlier elements: an object
				// that holds 2 elements and reads 1 more ends with 3.
				list = new List<XmlElement>(messageXml.Elements);
			}
			bool more;
			do
			{
				// Every element visited at this level becomes a separate element; other nodes such
				// as whitespace are passed over.
				if (reader.NodeType == XmlNodeType.Element)
				{
					// Reading through a subtree leaves the outer reader on the element's end, so
					// the advance below moves to the next sibling without skipping it.
					XmlReader subtree = reader.ReadSubtree();
					// A new subtree reader starts before the element; MoveToContent places it on
					// the element, so ReadOuterXml returns that element rather than an empty
					// string, which LoadXml would reject.
					subtree.MoveToContent();
					list.Add(this.elementSerializer.Read(subtree));
					subtree.Close();
				}
				if (this.NeedsAdvance)
				{
					this.Advance(reader);
				}
				more = this.HasMoreNodes(reader);
			}
			while (more);
			// The array is rebuilt on each read; an element with no child elements adds nothing.
			messageXml.Elements = list.ToArray();
		}
	}
	/// <summary>
	/// Reads the unified-messaging fields and hands every other element or attribute to the shared
	/// ResponseMessageReader, so the same object also receives the common response fields.
	/// </summary>
	class UnifiedMessagingResponseReader : XmlObjectReader<UnifiedMessagingResponse>
	{
		private ResponseMessageReader responseMessageSerializer;
		public UnifiedMessagingResponseReader(string name) : base(name)
		{
			this.responseMessageSerializer = ResponseMessageReader.GetReader(null);
		}
		public static UnifiedMessagingResponseReader GetReader(string name)
		{
			UnifiedMessagingResponseReader ys = XmlReaderCache.Find<UnifiedMessagingResponseReader>(name);
			if (ys == null)
			{
				ys = new UnifiedMessagingResponseReader(name);
				XmlReaderCache.Add(ys);
			}
			return ys;
		}
		public override void Read(XmlReader reader, UnifiedMessagingResponse response)
		{
			if (this.IsAtStart(reader))
			{
				this.Advance(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "IsOOF":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// Convert.ToBoolean accepts "true" or "false" in any letter case with
							// surrounding whitespace, while "1" or "0" throw FormatException; the
							// same holds for the other flags below.
							response.IsOOF = Convert.ToBoolean(reader.Value);
						}
						break;
					case "IsTranscriptionEnabledInMailboxConfig":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							response.IsTranscriptionEnabledInMailboxConfig = UMMailboxTranscriptionEnabledSettingParser.Parse(value);
						}
						break;
					case "IsMailboxQuotaExceeded":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							response.IsMailboxQuotaExceeded = Convert.ToBoolean(reader.Value);
						}
						break;
					case "Greeting":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// Base64 text becomes raw bytes, e.g. "AQI=" gives {1, 2}; malformed
							// text throws FormatException.
							response.Greeting = Convert.FromBase64String(reader.Value);
						}
						break;
					case "GreetingName":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							response.GreetingName = value2;
						}
						break;
					case "TaskTimedOut":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							response.TaskTimedOut = Convert.ToBoolean(reader.Value);
						}
						break;
					default:
						// Any element or attribute name not listed above lands here, including
						// ResponseCode and ResponseClass.
						this.responseMessageSerializer.Read(reader, response);
						break;
					}
				}
				if (this.NeedsAdvance)
				{
					this.Advance(reader);
				}
				more = this.HasMoreNodes(reader);
			}
			while (more);
		}
	}
	#endregion

}
