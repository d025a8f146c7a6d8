namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	using Rebex;

	/// <summary>
	/// Writes the response-object core, which is the message content followed by an optional
	/// reference item id. It is the base step of the chain used by the accept writer.
	/// </summary>
	internal class ResponseObjectCoreXmlWriter:APC
	{
		private DXC _message;
		private ItemIdXmlWriter _referenceItemIdXmlWriter;

		public ResponseObjectCoreXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			// The message writer is looked up with a null name, so it writes its elements into
			// whichever element this writer has opened instead of opening one of its own.
			_message=DXC.YE(null,ns);
		}

		/// <summary>
		/// Returns the cached writer for this namespace and name, creating and registering it on
		/// first use. The key is the namespace, a slash and the local name, so a null name yields a
		/// key that simply ends in a slash and is cached like any other.
		/// </summary>
		public new static ResponseObjectCoreXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			ResponseObjectCoreXmlWriter output = XmlWriterCache.Find<ResponseObjectCoreXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new ResponseObjectCoreXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public void WE(XmlWriter writer, JWY data)
		{
			// A null element name marks this writer as a base-type step that is being reused by a
			// derived writer; in that case it writes no start or end tag, and its output merges
			// into the caller's element.
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);
				
			_message.Write(writer,data);

			// The reference id is written after the message elements, which keeps the inherited
			// content first.
			if (data.UO!=null)
			{
				_referenceItemIdXmlWriter=ItemIdXmlWriter.GetWriter("ReferenceItemId","http://schemas.microsoft.com/exchange/services/2006/types");
				_referenceItemIdXmlWriter.Write(writer,data.UO);
			}

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Adds the ObjectName value after the core content.
	/// </summary>
	internal class ResponseObjectXmlWriter:APC
	{
		private ResponseObjectCoreXmlWriter _responseObjectCore;

		public ResponseObjectXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			_responseObjectCore=ResponseObjectCoreXmlWriter.GetObjectXmlWriter(null,ns);
		}

		public new static ResponseObjectXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			ResponseObjectXmlWriter output = XmlWriterCache.Find<ResponseObjectXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new ResponseObjectXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public void WE(XmlWriter writer, RWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			_responseObjectCore.WE(writer,data);
			ValueWriter.Write(writer, data.GO, "ObjectName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Adds nothing of its own; it only passes the data through to the response-object writer.
	/// </summary>
	internal class WellKnownResponseObjectXmlWriter:XmlObjectWriter<QWY>
	{
		private ResponseObjectXmlWriter _responseObject;

		public WellKnownResponseObjectXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			_responseObject=ResponseObjectXmlWriter.GetObjectXmlWriter(null,ns);
		}

		public new static WellKnownResponseObjectXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			WellKnownResponseObjectXmlWriter output = XmlWriterCache.Find<WellKnownResponseObjectXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new WellKnownResponseObjectXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public override void Write(XmlWriter writer, QWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			_responseObject.WE(writer,data);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Extends the well-known response with an optional proposed start and end time, each written
	/// only when its Specified flag is set.
	/// </summary>
	internal class MeetingRegistrationResponseObjectXmlWriter:XmlObjectWriter<KWY>
	{
		private WellKnownResponseObjectXmlWriter _wellKnownResponseObject;

		public MeetingRegistrationResponseObjectXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			_wellKnownResponseObject=WellKnownResponseObjectXmlWriter.GetObjectXmlWriter(null,ns);
		}

		public new static MeetingRegistrationResponseObjectXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			MeetingRegistrationResponseObjectXmlWriter output = XmlWriterCache.Find<MeetingRegistrationResponseObjectXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new MeetingRegistrationResponseObjectXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public override void Write(XmlWriter writer, KWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			_wellKnownResponseObject.Write(writer,data);

			if (data.NO)
				ValueWriter.Write(writer, data.LO, "ProposedStart", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.SO)
				ValueWriter.Write(writer, data.EO, "ProposedEnd", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// An accept item is written through three layers of nameless base writers, so the only tag it
	/// opens is its own.
	/// </summary>
	internal class AcceptItemXmlWriter:XmlObjectWriter<UWY>
	{
		private MeetingRegistrationResponseObjectXmlWriter _meetingRegistrationResponseObject;

		public AcceptItemXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			_meetingRegistrationResponseObject=MeetingRegistrationResponseObjectXmlWriter.GetObjectXmlWriter(null,ns);
		}

		public new static AcceptItemXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			AcceptItemXmlWriter output = XmlWriterCache.Find<AcceptItemXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new AcceptItemXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public override void Write(XmlWriter writer, UWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			_meetingRegistrationResponseObject.Write(writer,data);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	internal class SingleRecipientXmlWriter:XmlObjectWriter<GWY>
	{
		private EmailAddressXmlWriter _mailboxXmlWriter;

		public SingleRecipientXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		public new static SingleRecipientXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			SingleRecipientXmlWriter output = XmlWriterCache.Find<SingleRecipientXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new SingleRecipientXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public override void Write(XmlWriter writer, GWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			// Only a mailbox whose runtime type is exactly EmailAddress is written; any subclass
			// yields an empty recipient element with no Mailbox inside.
			if (data.D!=null)
			{
				if (data.D.GetType()==typeof(BDY))
				{
					_mailboxXmlWriter=EmailAddressXmlWriter.GetWriter("Mailbox","http://schemas.microsoft.com/exchange/services/2006/types");
					_mailboxXmlWriter.Write(writer,data.D);
				}
			}

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Flags and times are written only when their Specified flags are set, while the decision
	/// maker is always passed to ValueWriter.
	/// </summary>
	internal class ApprovalRequestDataXmlWriter:XmlObjectWriter<LWY>
	{
		public ApprovalRequestDataXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		public new static ApprovalRequestDataXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			ApprovalRequestDataXmlWriter output = XmlWriterCache.Find<ApprovalRequestDataXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new ApprovalRequestDataXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public override void Write(XmlWriter writer, LWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			if (data.C)
				ValueWriter.Write(writer, data.D, "IsUndecidedApprovalRequest", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.A)
				ValueWriter.Write(writer, data.O, "ApprovalDecision", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			ValueWriter.Write(writer, data.T, "ApprovalDecisionMaker", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.R)
				ValueWriter.Write(writer, data.J, "ApprovalDecisionTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Voting options go inside a UserOptions wrapper; a null list omits the wrapper, and an empty
	/// list writes an empty one.
	/// </summary>
	internal class VotingInformationXmlWriter:XmlObjectWriter<NWY>
	{
		private VotingOptionDataXmlWriter _userOptionsXmlWriter;

		public VotingInformationXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		public new static VotingInformationXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			VotingInformationXmlWriter output = XmlWriterCache.Find<VotingInformationXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new VotingInformationXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public override void Write(XmlWriter writer, NWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			if (data.D!=null)
			{
				writer.WriteStartElement("t","UserOptions","http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(EWY option in data.D)
				{
					_userOptionsXmlWriter=VotingOptionDataXmlWriter.GetObjectXmlWriter("VotingOptionData","http://schemas.microsoft.com/exchange/services/2006/types");
					_userOptionsXmlWriter.Write(writer,option);
				}
				writer.WriteEndElement();
			}

			ValueWriter.Write(writer, data.C, "VotingResponse", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	internal class VotingOptionDataXmlWriter:XmlObjectWriter<EWY>
	{
		public VotingOptionDataXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		public new static VotingOptionDataXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			VotingOptionDataXmlWriter output = XmlWriterCache.Find<VotingOptionDataXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new VotingOptionDataXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public override void Write(XmlWriter writer, EWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			ValueWriter.Write(writer, data.D, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.O)
				ValueWriter.Write(writer, data.C, "SendPrompt", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// The reminder text and location are always passed to ValueWriter, while the start and end
	/// times depend on their Specified flags.
	/// </summary>
	internal class ReminderMessageDataXmlWriter:XmlObjectWriter<SWY>
	{
		public ReminderMessageDataXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		public new static ReminderMessageDataXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			ReminderMessageDataXmlWriter output = XmlWriterCache.Find<ReminderMessageDataXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new ReminderMessageDataXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public override void Write(XmlWriter writer, SWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			ValueWriter.Write(writer, data.D, "ReminderText", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.C, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.A)
				ValueWriter.Write(writer, data.O, "StartTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.J)
				ValueWriter.Write(writer, data.T, "EndTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// The CharacterSet attribute must be written before the text content, because an XmlWriter
	/// cannot add an attribute once content has started.
	/// </summary>
	internal class MimeContentXmlWriter:XmlObjectWriter<VWY>
	{
		public MimeContentXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		public new static MimeContentXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			MimeContentXmlWriter output = XmlWriterCache.Find<MimeContentXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new MimeContentXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public override void Write(XmlWriter writer, VWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			ValueWriter.Write(writer, data.D, "CharacterSet", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			// The value is written as the element's text rather than as a child element.
			ValueWriter.WriteContent(writer, data.C);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// The BodyType and IsTruncated attributes must both come before the text content, for the same
	/// XmlWriter reason.
	/// </summary>
	internal class BodyXmlWriter:XmlObjectWriter<ZWY>
	{
		public BodyXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		public new static BodyXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			BodyXmlWriter output = XmlWriterCache.Find<BodyXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new BodyXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public override void Write(XmlWriter writer, ZWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			ValueWriter.Write(writer, data.D, "BodyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (data.O)
				ValueWriter.Write(writer, data.C, "IsTruncated", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			ValueWriter.WriteContent(writer, data.A);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes the attachment fields that every attachment kind shares. File, reference and item
	/// attachments reuse this writer with a null name and then add their own elements after it.
	/// </summary>
	internal class AttachmentXmlWriter:XmlObjectWriter<HWY>
	{
		private FPC _attachmentIdXmlWriter;

		public AttachmentXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		public new static AttachmentXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			AttachmentXmlWriter output = XmlWriterCache.Find<AttachmentXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new AttachmentXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public override void Write(XmlWriter writer, HWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			// The id element is written first and only when it is present.
			if (data.D!=null)
			{
				_attachmentIdXmlWriter=FPC.YE("AttachmentId","http://schemas.microsoft.com/exchange/services/2006/types");
				_attachmentIdXmlWriter.Write(writer,data.D);
			}

			ValueWriter.Write(writer, data.C, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.O, "ContentType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.A, "ContentId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.T, "ContentLocation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.R)
				ValueWriter.Write(writer, data.J, "Size", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.U)
				ValueWriter.Write(writer, data.Q, "LastModifiedTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.N)
				ValueWriter.Write(writer, data.L, "IsInline", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// The shared attachment fields come first, followed by the contact-photo flag and the content.
	/// </summary>
	internal class FileAttachmentXmlWriter:XmlObjectWriter<PWY>
	{
		private AttachmentXmlWriter _attachment;

		public FileAttachmentXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			_attachment=AttachmentXmlWriter.GetObjectXmlWriter(null,ns);
		}

		public new static FileAttachmentXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			FileAttachmentXmlWriter output = XmlWriterCache.Find<FileAttachmentXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new FileAttachmentXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public override void Write(XmlWriter writer, PWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			_attachment.Write(writer,data);

			if (data.Z)
				ValueWriter.Write(writer, data.V, "IsContactPhoto", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			ValueWriter.Write(writer, data.I, "Content", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// The long path name follows the shared attachment fields.
	/// </summary>
	internal class ReferenceAttachmentXmlWriter:XmlObjectWriter<IWY>
	{
		private AttachmentXmlWriter _attachment;

		public ReferenceAttachmentXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			_attachment=AttachmentXmlWriter.GetObjectXmlWriter(null,ns);
		}

		public new static ReferenceAttachmentXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			ReferenceAttachmentXmlWriter output = XmlWriterCache.Find<ReferenceAttachmentXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new ReferenceAttachmentXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public override void Write(XmlWriter writer, IWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			_attachment.Write(writer,data);
			ValueWriter.Write(writer, data.B, "AttachLongPathName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	internal class ItemAttachmentXmlWriter:XmlObjectWriter<BWY>
	{
		private AttachmentXmlWriter _attachment;
		private TDW _meetingMessageXmlWriter;
		private JDW _meetingCancellationXmlWriter;
		private CalendarItemXmlWriter _calendarItemXmlWriter;
		private DDW _contactXmlWriter;
		private ItemXmlWriter _itemXmlWriter;
		private RDW _meetingResponseXmlWriter;
		private QDW _meetingRequestXmlWriter;
		private DXC _messageXmlWriter;
		private UDW _postItemXmlWriter;
		private GDW _taskXmlWriter;

		public ItemAttachmentXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			_attachment=AttachmentXmlWriter.GetObjectXmlWriter(null,ns);
		}

		public new static ItemAttachmentXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			ItemAttachmentXmlWriter output = XmlWriterCache.Find<ItemAttachmentXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new ItemAttachmentXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		/// <summary>
		/// Writes the shared attachment elements, then at most one nested item whose element name
		/// depends on the item's runtime type.
		/// </summary>
		public override void Write(XmlWriter writer, BWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			_attachment.Write(writer,data);

			// Types are compared exactly, so a subclass of Message or Item that is not listed
			// below matches no branch and its content is silently left out. The branches are
			// mutually exclusive for that reason, even though none of them uses else.
			if (data.M!=null)
			{
				if (data.M.GetType()==typeof(GOY))
				{
					_meetingMessageXmlWriter=TDW.YE("MeetingMessage","http://schemas.microsoft.com/exchange/services/2006/types");
					_meetingMessageXmlWriter.Write(writer,(GOY)data.M);
				}
				if (data.M.GetType()==typeof(LOY))
				{
					_meetingCancellationXmlWriter=JDW.YE("MeetingCancellation","http://schemas.microsoft.com/exchange/services/2006/types");
					_meetingCancellationXmlWriter.Write(writer,(LOY)data.M);
				}
				if (data.M.GetType()==typeof(FWY))
				{
					_calendarItemXmlWriter=CalendarItemXmlWriter.GetObjectXmlWriter("CalendarItem","http://schemas.microsoft.com/exchange/services/2006/types");
					_calendarItemXmlWriter.Write(writer,(FWY)data.M);
				}
				if (data.M.GetType()==typeof(TOY))
				{
					_contactXmlWriter=DDW.YE("Contact","http://schemas.microsoft.com/exchange/services/2006/types");
					_contactXmlWriter.Write(writer,(TOY)data.M);
				}
				// The Item branch matches only objects whose runtime type is exactly Item, not the
				// derived item types handled by the other branches.
				if (data.M.GetType()==typeof(AWY))
				{
					_itemXmlWriter=ItemXmlWriter.GetWriter("Item","http://schemas.microsoft.com/exchange/services/2006/types");
					_itemXmlWriter.Write(writer,data.M);
				}
				if (data.M.GetType()==typeof(NOY))
				{
					_meetingResponseXmlWriter=RDW.YE("MeetingResponse","http://schemas.microsoft.com/exchange/services/2006/types");
					_meetingResponseXmlWriter.Write(writer,(NOY)data.M);
				}
				if (data.M.GetType()==typeof(EOY))
				{
					_meetingRequestXmlWriter=QDW.YE("MeetingRequest","http://schemas.microsoft.com/exchange/services/2006/types");
					_meetingRequestXmlWriter.Write(writer,(EOY)data.M);
				}
				if (data.M.GetType()==typeof(TWY))
				{
					_messageXmlWriter=DXC.YE("Message","http://schemas.microsoft.com/exchange/services/2006/types");
					_messageXmlWriter.Write(writer,(TWY)data.M);
				}
				if (data.M.GetType()==typeof(VOY))
				{
					_postItemXmlWriter=UDW.YE("PostItem","http://schemas.microsoft.com/exchange/services/2006/types");
					_postItemXmlWriter.Write(writer,(VOY)data.M);
				}
				if (data.M.GetType()==typeof(ZOY))
				{
					_taskXmlWriter=GDW.YE("Task","http://schemas.microsoft.com/exchange/services/2006/types");
					_taskXmlWriter.Write(writer,(ZOY)data.M);
				}
			}

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes a calendar item as an Item followed by the calendar-specific elements. Each element
	/// is emitted in a fixed order, and a maintainer adding a field must slot it into that same
	/// sequence rather than append it at the end.
	/// </summary>
	internal class CalendarItemXmlWriter:XmlObjectWriter<FWY>
	{
		private ItemXmlWriter _item;
		private SingleRecipientXmlWriter _organizerXmlWriter;
		private AttendeeXmlWriter _attendeeXmlWriter;
		private XFC _meetingsXmlWriter;
		private RecurrenceSerializer _recurrenceXmlWriter;
		private OccurrenceInfoSerializer _occurrenceXmlWriter;
		private DeletedOccurrenceSerializer _deletedOccurrenceXmlWriter;
		private TimeZoneSerializer _meetingTimeZoneXmlWriter;
		private TimeZoneDefinitionSerializer _timeZoneDefinitionXmlWriter;
		private AnnotatedPostalAddressSerializer _enhancedLocationXmlWriter;
		private MMC _onlineMeetingSettingsXmlWriter;

		public CalendarItemXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			_item=ItemXmlWriter.GetWriter(null,ns);
		}

		public new static CalendarItemXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			CalendarItemXmlWriter output = XmlWriterCache.Find<CalendarItemXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new CalendarItemXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public override void Write(XmlWriter writer, FWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);
				
			// The inherited Item elements come first, inside the same element, because the shared
			// writer was built with a null element name and so opens no wrapper of its own.
			_item.Write(writer,data);

			// Plain values such as UID are handed to ValueWriter without a null check here;
			// whatever it does with a missing value decides whether the element appears at all.
			ValueWriter.Write(writer, data.VO, "UID", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// Value-type fields carry a separate Specified flag, so a default such as false or
			// zero is written only when the flag says it was set, never merely because the field
			// holds that value.
			if (data.HO)
				ValueWriter.Write(writer, data.ZO, "RecurrenceId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.IO)
				ValueWriter.Write(writer, data.PO, "DateTimeStamp", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.FO)
				ValueWriter.Write(writer, data.BO, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.MO)
				ValueWriter.Write(writer, data.XO, "End", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.WA)
				ValueWriter.Write(writer, data.DA, "OriginalStart", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.OA)
				ValueWriter.Write(writer, data.YA, "IsAllDayEvent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.TA)
				ValueWriter.Write(writer, data.AA, "LegacyFreeBusyStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			ValueWriter.Write(writer, data.JA, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.RA, "When", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.KA)
				ValueWriter.Write(writer, data.QA, "IsMeeting", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.GA)
				ValueWriter.Write(writer, data.UA, "IsCancelled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.NA)
				ValueWriter.Write(writer, data.LA, "IsRecurring", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.SA)
				ValueWriter.Write(writer, data.EA, "MeetingRequestWasSent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.YO)
				ValueWriter.Write(writer, data.WO, "IsResponseRequested", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.ZA)
				ValueWriter.Write(writer, data.VA, "CalendarItemType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.PA)
				ValueWriter.Write(writer, data.HA, "MyResponseType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// The organizer is written through a writer keyed by "Organizer", so its element name
			// comes from the lookup key, not from the SingleRecipient type.
			if (data.IA!=null)
			{
				_organizerXmlWriter=SingleRecipientXmlWriter.GetObjectXmlWriter("Organizer","http://schemas.microsoft.com/exchange/services/2006/types");
				_organizerXmlWriter.Write(writer,data.IA);
			}

			// A null list omits the wrapper entirely, while an empty but non-null list still
			// writes an empty RequiredAttendees element; callers that want nothing sent must pass
			// null.
			if (data.BA!=null)
			{
				writer.WriteStartElement("t","RequiredAttendees","http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(XWY attendee in data.BA)
				{
					// The lookup returns the same cached writer on every pass, so fetching it
					// inside the loop costs a cache hit per attendee but changes no output.
					_attendeeXmlWriter=AttendeeXmlWriter.GetObjectXmlWriter("Attendee","http://schemas.microsoft.com/exchange/services/2006/types");
					_attendeeXmlWriter.Write(writer,attendee);
				}
				writer.WriteEndElement();
			}

			// Optional attendees follow the same null-versus-empty rule as required attendees.
			if (data.FA!=null)
			{
				writer.WriteStartElement("t","OptionalAttendees","http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(XWY attendee in data.FA)
				{
					_attendeeXmlWriter=AttendeeXmlWriter.GetObjectXmlWriter("Attendee","http://schemas.microsoft.com/exchange/services/2006/types");
					_attendeeXmlWriter.Write(writer,attendee);
				}
				writer.WriteEndElement();
			}

			// Resources are written with the attendee writer, so each resource appears as an
			// Attendee element inside Resources.
			if (data.XA!=null)
			{
				writer.WriteStartElement("t","Resources","http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(XWY resource in data.XA)
				{
					_attendeeXmlWriter=AttendeeXmlWriter.GetObjectXmlWriter("Attendee","http://schemas.microsoft.com/exchange/services/2006/types");
					_attendeeXmlWriter.Write(writer,resource);
				}
				writer.WriteEndElement();
			}

			if (data.DT)
				ValueWriter.Write(writer, data.MA, "ConflictingMeetingCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.WT)
				ValueWriter.Write(writer, data.CT, "AdjacentMeetingCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// Conflicting and adjacent meetings share one field but use two lookup keys, so each
			// list gets its own cached writer and its own element name.
			if (data.YT!=null)
			{
				_meetingsXmlWriter=XFC.YE("ConflictingMeetings","http://schemas.microsoft.com/exchange/services/2006/types");
				_meetingsXmlWriter.Write(writer,data.YT);
			}

			if (data.OT!=null)
			{
				_meetingsXmlWriter=XFC.YE("AdjacentMeetings","http://schemas.microsoft.com/exchange/services/2006/types");
				_meetingsXmlWriter.Write(writer,data.OT);
			}

			ValueWriter.Write(writer, data.AT, "Duration", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.TT, "TimeZone", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.RT)
				ValueWriter.Write(writer, data.JT, "AppointmentReplyTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.KT)
				ValueWriter.Write(writer, data.QT, "AppointmentSequenceNumber", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.GT)
				ValueWriter.Write(writer, data.UT, "AppointmentState", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.LT!=null)
			{
				_recurrenceXmlWriter=RecurrenceSerializer.GetInstance("Recurrence","http://schemas.microsoft.com/exchange/services/2006/types");
				_recurrenceXmlWriter.Write(writer,data.LT);
			}

			// First and last occurrences share one field and one writer type; only the key, and
			// therefore the element name, differs between them.
			if (data.NT!=null)
			{
				_occurrenceXmlWriter=OccurrenceInfoSerializer.GetInstance("FirstOccurrence","http://schemas.microsoft.com/exchange/services/2006/types");
				_occurrenceXmlWriter.Write(writer,data.NT);
			}

			if (data.ET!=null)
			{
				_occurrenceXmlWriter=OccurrenceInfoSerializer.GetInstance("LastOccurrence","http://schemas.microsoft.com/exchange/services/2006/types");
				_occurrenceXmlWriter.Write(writer,data.ET);
			}

			// Each modified occurrence is written as an Occurrence element inside
			// ModifiedOccurrences, with the same null-versus-empty rule as the attendee lists.
			if (data.ST!=null)
			{
				writer.WriteStartElement("t","ModifiedOccurrences","http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(VYY occurrence in data.ST)
				{
					_occurrenceXmlWriter=OccurrenceInfoSerializer.GetInstance("Occurrence","http://schemas.microsoft.com/exchange/services/2006/types");
					_occurrenceXmlWriter.Write(writer,occurrence);
				}
				writer.WriteEndElement();
			}

			if (data.VT!=null)
			{
				writer.WriteStartElement("t","DeletedOccurrences","http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(ZYY occurrence in data.VT)
				{
					_deletedOccurrenceXmlWriter=DeletedOccurrenceSerializer.GetInstance("DeletedOccurrence","http://schemas.microsoft.com/exchange/services/2006/types");
					_deletedOccurrenceXmlWriter.Write(writer,occurrence);
				}
				writer.WriteEndElement();
			}

			if (data.ZT!=null)
			{
				_meetingTimeZoneXmlWriter=TimeZoneSerializer.GetInstance("MeetingTimeZone","http://schemas.microsoft.com/exchange/services/2006/types");
				_meetingTimeZoneXmlWriter.Write(writer,data.ZT);
			}

			// Start and end time zones use the same definition writer under different keys; either
			// may be present without the other.
			if (data.HT!=null)
			{
				_timeZoneDefinitionXmlWriter=TimeZoneDefinitionSerializer.GetInstance("StartTimeZone","http://schemas.microsoft.com/exchange/services/2006/types");
				_timeZoneDefinitionXmlWriter.Write(writer,data.HT);
			}

			if (data.PT!=null)
			{
				_timeZoneDefinitionXmlWriter=TimeZoneDefinitionSerializer.GetInstance("EndTimeZone","http://schemas.microsoft.com/exchange/services/2006/types");
				_timeZoneDefinitionXmlWriter.Write(writer,data.PT);
			}

			if (data.BT)
				ValueWriter.Write(writer, data.IT, "ConferenceType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.XT)
				ValueWriter.Write(writer, data.FT, "AllowNewTimeProposal", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.DJ)
				ValueWriter.Write(writer, data.MT, "IsOnlineMeeting", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			ValueWriter.Write(writer, data.CJ, "MeetingWorkspaceUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.WJ, "NetShowUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.YJ!=null)
			{
				_enhancedLocationXmlWriter=AnnotatedPostalAddressSerializer.GetInstance("EnhancedLocation","http://schemas.microsoft.com/exchange/services/2006/types");
				_enhancedLocationXmlWriter.Write(writer,data.YJ);
			}

			if (data.AJ)
				ValueWriter.Write(writer, data.OJ, "StartWallClock", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.JJ)
				ValueWriter.Write(writer, data.TJ, "EndWallClock", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			ValueWriter.Write(writer, data.RJ, "StartTimeZoneId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.QJ, "EndTimeZoneId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.UJ)
				ValueWriter.Write(writer, data.KJ, "IntendedFreeBusyStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			ValueWriter.Write(writer, data.GJ, "JoinOnlineMeetingUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.LJ!=null)
			{
				_onlineMeetingSettingsXmlWriter=MMC.YE("OnlineMeetingSettings","http://schemas.microsoft.com/exchange/services/2006/types");
				_onlineMeetingSettingsXmlWriter.Write(writer,data.LJ);
			}

			if (data.EJ)
				ValueWriter.Write(writer, data.NJ, "IsOrganizer", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes one attendee. Unlike the single-recipient writer, it writes the mailbox whatever its
	/// runtime type, as long as it is not null.
	/// </summary>
	internal class AttendeeXmlWriter:XmlObjectWriter<XWY>
	{
		private EmailAddressXmlWriter _mailboxXmlWriter;

		public AttendeeXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		public new static AttendeeXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			AttendeeXmlWriter output = XmlWriterCache.Find<AttendeeXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new AttendeeXmlWriter(localName,ns);
				XmlWriterCache.Add(output);
			}
			return output;
		}

		public override void Write(XmlWriter writer, XWY data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			if (data.D!=null)
			{
				_mailboxXmlWriter=EmailAddressXmlWriter.GetWriter("Mailbox","http://schemas.microsoft.com/exchange/services/2006/types");
				_mailboxXmlWriter.Write(writer,data.D);
			}

			// The response type, last response time and proposed times are each written only when
			// their Specified flags are set.
			if (data.O)
				ValueWriter.Write(writer, data.C, "ResponseType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.T)
				ValueWriter.Write(writer, data.A, "LastResponseTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.R)
				ValueWriter.Write(writer, data.J, "ProposedStart", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.U)
				ValueWriter.Write(writer, data.Q, "ProposedEnd", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}
}
