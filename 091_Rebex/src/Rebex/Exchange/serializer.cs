using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
namespace Rebex.Exchange {
	#region Serializer classes

	abstract class BE<TValue> : HE where TValue : new()
	{
		public abstract void WE(XmlReader reader, TValue value);
		public BE(string name) : base(name)
		{
		}
		public override object CE(XmlReader reader)
		{
			return WE(reader);
		}
		public TValue WE(XmlReader reader)
		{
			// For reference types default(TValue) is null, so a new instance is created; for value
			// types the zero value is used directly. The new() constraint guarantees a public
			// parameterless constructor exists.
			TValue value = default(TValue) == null ? Activator.CreateInstance<TValue>() : default(TValue);
			WE(reader, value);
			return value;
		}
	}
	class FE : BE<UQY>
	{
		private CS responseMessageSerializer;
		private XDC publicFolderIdSerializer;
		private MDC publicFolderItemIdSerializer;
		private DCC alternateIdSerializer;
		public FE(string name) : base(name)
		{
			// Built once with no element name, so it reads fields of the current element rather
			// than expecting its own wrapper.
			this.responseMessageSerializer = CS.UE(null);
		}
		public static FE UE(string name)
		{
			// Writers are cached by name; a new one is created and registered only on the first
			// request for that name.
			FE fe = ZE.R<FE>(name);
			if (fe == null)
			{
				fe = new FE(name);
				ZE.Q(fe);
			}
			return fe;
		}
		/// <summary>
		/// Reads an alternate identifier reply, picking the identifier reader by the xsi:type of
		/// the AlternateId element.
		/// </summary>
		public override void WE(XmlReader reader, UQY message)
		{
			if (this.OE(reader))
			{
				this.AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					if (reader.LocalName == "AlternateId")
					{
						string typeName = reader.GetAttribute("type", "http://www.w3.org/2001/XMLSchema-instance");
						// The xsi:type value may carry a namespace prefix such as
						// "t:AlternateIdType"; only the part after the first colon is matched, so
						// a reply using a different prefix still selects the right reader. A
						// missing xsi:type attribute makes this call fail.
						int separator = typeName.IndexOf(':');
						if (separator >= 0)
						{
							typeName = typeName.Substring(separator + 1);
						}
						// An unrecognised type name leaves the alternate identifier unset, but the
						// element is still skipped below so reading continues with the next
						// sibling.
						switch (typeName)
						{
						case "AlternatePublicFolderIdType":
							this.publicFolderIdSerializer = XDC.UE("AlternateId");
							message.WY = this.publicFolderIdSerializer.WE(reader.ReadSubtree());
							break;
						case "AlternatePublicFolderItemIdType":
							this.publicFolderItemIdSerializer = MDC.UE("AlternateId");
							message.WY = this.publicFolderItemIdSerializer.WE(reader.ReadSubtree());
							break;
						case "AlternateIdType":
							this.alternateIdSerializer = DCC.UE("AlternateId");
							message.WY = this.alternateIdSerializer.WE(reader.ReadSubtree());
							break;
						}
						// ReadSubtree leaves the outer reader on the AlternateId start tag; this
						// step moves past the element so the loop does not read it twice.
						this.TE(reader, "AlternateId");
					}
					else
					{
						// Any element other than AlternateId goes to the shared response message
						// reader, which fills status, code and message details on the same object.
						this.responseMessageSerializer.WE(reader, message);
					}
				}
				if (this.YE)
				{
					this.AE(reader);
				}
			}
			while (this.RE(reader));
		}
	}
	class XE : HE
	{
		private XE(string name) : base(name)
		{
		}
		public static XE UE(string name)
		{
			XE xe = ZE.R<XE>(name);
			if (xe == null)
			{
				xe = new XE(name);
				ZE.Q(xe);
			}
			return xe;
		}
		public XmlElement WE(XmlReader reader)
		{
			XmlDocument xmlDocument = new XmlDocument();
			// ReadOuterXml consumes the whole current element, including its children, and
			// advances the reader past it; the caller must not advance past it again before
			// checking the next node.
			xmlDocument.LoadXml(reader.ReadOuterXml());
			return xmlDocument.DocumentElement;
		}
	}
	class ME : BE<VXW>
	{
		public ME(string name) : base(name)
		{
		}
		public static ME UE(string name)
		{
			ME me = ZE.R<ME>(name);
			if (me == null)
			{
				me = new ME(name);
				ZE.Q(me);
			}
			return me;
		}
		/// <summary>
		/// Reads the mailbox culture as the text content of its element.
		/// </summary>
		public override void WE(XmlReader reader, VXW culture)
		{
			if (this.OE(reader))
			{
				this.AE(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == XmlNodeType.Text)
				{
					// Only text nodes carry the culture name; if several text nodes appear, the
					// last one wins.
					culture.C = reader.Value;
				}
				if (this.YE)
				{
					this.AE(reader);
				}
				more = this.RE(reader);
			}
			while (more);
		}
	}
	class DS : BE<ZXW>
	{
		private CS responseMessageSerializer;
		public DS(string name) : base(name)
		{
		}
		public static DS UE(string name)
		{
			DS ds = ZE.R<DS>(name);
			if (ds == null)
			{
				ds = new DS(name);
				ZE.Q(ds);
			}
			return ds;
		}
		/// <summary>
		/// Reads a reply whose only field of interest is the nested ResponseMessage element; other
		/// elements are passed over.
		/// </summary>
		public override void WE(XmlReader reader, ZXW response)
		{
			if (this.OE(reader))
			{
				this.AE(reader);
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
							this.responseMessageSerializer = CS.UE("ResponseMessage");
							// Only the last ResponseMessage element read is kept; an earlier one
							// is overwritten.
							response.D = this.responseMessageSerializer.WE(reader.ReadSubtree());
							// Moves the outer reader past the element consumed through
							// ReadSubtree, so the next sibling is examined.
							this.TE(reader, "ResponseMessage");
						}
					}
				}
				if (this.YE)
				{
					this.AE(reader);
				}
				more = this.RE(reader);
			}
			while (more);
		}
	}
	class CS : BE<HXW>
	{
		private WS messageXmlSerializer;
		public CS(string name) : base(name)
		{
		}
		public static CS UE(string name)
		{
			CS cs = ZE.R<CS>(name);
			if (cs == null)
			{
				cs = new CS(name);
				ZE.Q(cs);
			}
			return cs;
		}
		/// <summary>
		/// Reads status fields of a response message: text, code, link key, class and any raw
		/// detail XML.
		/// </summary>
		public override void WE(XmlReader reader, HXW message)
		{
			if (this.OE(reader))
			{
				this.AE(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "MessageText":
						// An empty element such as <MessageText/> has no text node; reading
						// without this check would take the value of the following node instead.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string messageText = reader.Value;
							message.D = messageText;
						}
						break;
					case "ResponseCode":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string responseCode = reader.Value;
							// The presence flag is set only when a code was actually read, so
							// callers can tell an absent code from a default enum value.
							message.C = TEC.D(responseCode);
							message.O = true;
						}
						break;
					case "DescriptiveLinkKey":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string linkKey = reader.Value;
							// Convert.ToInt32 throws on non-numeric text, so a malformed link key
							// aborts reading the whole message.
							message.A = Convert.ToInt32(linkKey);
							message.T = true;
						}
						break;
					case "MessageXml":
						this.messageXmlSerializer = WS.UE("MessageXml");
						message.J = this.messageXmlSerializer.WE(reader.ReadSubtree());
						// ReadSubtree does not advance the outer reader; this step skips the
						// MessageXml element so its children are not parsed again as message
						// fields.
						this.TE(reader, "MessageXml");
						break;
					case "ResponseClass":
						// ReadContentAsString is used here because ResponseClass is read where the
						// reader stands, which includes when it is positioned on an attribute.
						string responseClass = reader.ReadContentAsString();
						message.R = JEC.D(responseClass);
						break;
					}
				}
				if (this.YE)
				{
					this.AE(reader);
				}
				more = this.RE(reader);
			}
			while (more);
		}
	}
	class WS : BE<PXW>
	{
		private XE elementSerializer;
		public WS(string name) : base(name)
		{
			this.elementSerializer = XE.UE(null);
		}
		public static WS UE(string name)
		{
			WS ws = ZE.R<WS>(name);
			if (ws == null)
			{
				ws = new WS(name);
				ZE.Q(ws);
			}
			return ws;
		}
		public override void WE(XmlReader reader, PXW messageXml)
		{
			if (this.OE(reader))
			{
				this.AE(reader);
			}
			List<XmlElement> list;
			// Elements already present on the object are kept and new ones are appended after
			// them, so reading into the same object twice accumulates rather than replaces.
			if (messageXml.D == null)
			{
				list = new List<XmlElement>();
			}
			else
			{
				list = new List<XmlElement>(messageXml.D);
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
					subtree.MoveToContent();
					list.Add(this.elementSerializer.WE(subtree));
					subtree.Close();
				}
				if (this.YE)
				{
					this.AE(reader);
				}
				more = this.RE(reader);
			}
			while (more);
			// The array is rebuilt on each read; an element with no child elements adds nothing.
			messageXml.D = list.ToArray();
		}
	}
	class YS : BE<IXW>
	{
		private CS responseMessageSerializer;
		public YS(string name) : base(name)
		{
			this.responseMessageSerializer = CS.UE(null);
		}
		public static YS UE(string name)
		{
			YS ys = ZE.R<YS>(name);
			if (ys == null)
			{
				ys = new YS(name);
				ZE.Q(ys);
			}
			return ys;
		}
		/// <summary>
		/// Reads voicemail and out-of-office flags and the greeting, passing every other element to
		/// the response message reader.
		/// </summary>
		public override void WE(XmlReader reader, IXW response)
		{
			if (this.OE(reader))
			{
				this.AE(reader);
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
							// Convert.ToBoolean accepts only "True" or "False" in any case; the
							// XML schema forms "1" and "0" make it throw.
							response.Q = Convert.ToBoolean(reader.Value);
						}
						break;
					case "IsTranscriptionEnabledInMailboxConfig":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							response.U = UMMailboxTranscriptionEnabledSettingParser.Parse(value);
						}
						break;
					case "IsMailboxQuotaExceeded":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							response.L = Convert.ToBoolean(reader.Value);
						}
						break;
					case "Greeting":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// The greeting arrives as base64 text; invalid base64 throws a
							// FormatException and stops the read.
							response.N = Convert.FromBase64String(reader.Value);
						}
						break;
					case "GreetingName":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							response.V = value2;
						}
						break;
					case "TaskTimedOut":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							response.Z = Convert.ToBoolean(reader.Value);
						}
						break;
					default:
						// Unrecognised elements fall through to the shared response message
						// reader, so status, code and message text are read onto the same object.
						this.responseMessageSerializer.WE(reader, response);
						break;
					}
				}
				if (this.YE)
				{
					this.AE(reader);
				}
				more = this.RE(reader);
			}
			while (more);
		}
	}
	#endregion

}
