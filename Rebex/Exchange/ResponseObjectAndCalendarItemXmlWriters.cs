/*
 * Turns Exchange response objects, attachments, calendar items and their parts into XML, with one
 * writer class per data type. Each writer comes from a static factory. The factory looks it up in
 * a shared cache under the namespace, a "/" and the local name, and creates and registers one on a
 * miss, so each name gets one reused instance. A writer whose element name is null writes only its
 * type's members, into an element the caller has already opened. Writers for derived types hold
 * such a writer for the base type and call it first, then append their own members. Optional
 * values are written only when their Specified flag is set, and child objects only when non-null.
 * The order of calls in each Write sets the order of the child elements in the output.
 */
namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	using Rebex;

	/// <summary>
	/// Writes the core of a response object: the members it shares with a message, followed by the
	/// optional reference item id. It is the innermost link of the response-object chain and is
	/// normally built with a null element name, so its output lands inside an element opened by an
	/// outer writer.
	/// </summary>
	internal class ResponseObjectCoreXmlWriter:XmlObjectWriter
	{
		/// <summary>
		/// Message writer with a null element name, fetched once in the constructor, so the message
		/// members are written straight into whatever element is open when Write runs.
		/// </summary>
		private MessageXmlWriter _message;
		/// <summary>
		/// Reassigned on every Write that has a reference item id, so it only ever holds the last
		/// writer fetched. Nothing carries over between calls.
		/// </summary>
		private ItemIdXmlWriter _referenceItemIdXmlWriter;

		/// <summary>
		/// Passes the same namespace on to the inner message writer, so base and derived members
		/// share one namespace.
		/// </summary>
		public ResponseObjectCoreXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			// A null name here means the message writer opens no element of its own and only adds
			// children.
			_message=MessageXmlWriter.GetWriter(null,ns);
		}

		/// <summary>
		/// Hides the base factory with a typed one so callers get a ResponseObjectCoreXmlWriter
		/// without a cast. Repeated calls with the same name and namespace return the same cached
		/// object.
		/// </summary>
		public new static ResponseObjectCoreXmlWriter GetObjectXmlWriter(string localName, string ns)
		{
			// The key joins namespace and name. For localName "Foo" the key is ns + "/Foo". A null
			// localName concatenates as an empty string, giving ns + "/", which is how the unnamed
			// base writers are found again.
			ResponseObjectCoreXmlWriter output = XmlWriterCache.Find<ResponseObjectCoreXmlWriter>(ns+"/"+localName);
			if (output == null)
			{
				output = new ResponseObjectCoreXmlWriter(localName,ns);
				// Registering the new instance means the next lookup with the same key finds it
				// and skips construction.
				XmlWriterCache.Add(output);
			}
			return output;
		}

		/// <summary>
		/// Writes message content first and the reference item id after it, so the reference id
		/// always follows every message child.
		/// </summary>
		public void Write(XmlWriter writer, ResponseObjectCore data)
		{
			// With a null element name nothing is opened, and the content joins the element the
			// caller is writing.
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);
				
			// The whole object is handed to the message writer, which writes the members inherited
			// from the message part.
			_message.Write(writer,data);

			// A missing reference item id produces no element at all, rather than an empty one.
			if (data.ReferenceItemId!=null)
			{
				// The element name is fixed as ReferenceItemId in the types namespace, whatever
				// namespace this writer was built with.
				_referenceItemIdXmlWriter=ItemIdXmlWriter.GetWriter("ReferenceItemId","http://schemas.microsoft.com/exchange/services/2006/types");
				_referenceItemIdXmlWriter.Write(writer,data.ReferenceItemId);
			}

			// Checks the same condition as the start, so open and close stay paired. Opening
			// without closing would leave the caller's element structure unbalanced.
			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes a response object: the core content through the unnamed core writer, followed by the
	/// ObjectName value as an attribute.
	/// </summary>
	internal class ResponseObjectXmlWriter:XmlObjectWriter
	{
		/// <summary>
		/// Core writer obtained once with a null name, so its output goes inside this writer's
		/// element or the caller's.
		/// </summary>
		private ResponseObjectCoreXmlWriter _responseObjectCore;

		public ResponseObjectXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			// Fetched through the cache, so every response-object writer in a namespace shares the
			// one unnamed core writer stored under ns + "/".
			_responseObjectCore=ResponseObjectCoreXmlWriter.GetObjectXmlWriter(null,ns);
		}

		/// <summary>
		/// Typed factory with the same lookup-or-create pattern and key scheme as the other writers
		/// here.
		/// </summary>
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

		/// <summary>
		/// Delegates base members first, then adds the ObjectName value requested as an attribute.
		/// The attribute targets whichever element is open at that moment.
		/// </summary>
		public void Write(XmlWriter writer, ResponseObject data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			// Passes data unchanged, since a response object is handled as its core part by the
			// inner writer.
			_responseObjectCore.Write(writer,data);
			// Written as an attribute (XmlValueKind.Attribute), not as a child element, in the
			// types namespace.
			ValueWriter.Write(writer, data.ObjectName, "ObjectName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes a well-known response object. It adds no members of its own and only puts the
	/// response-object content inside its optional element.
	/// </summary>
	internal class WellKnownResponseObjectXmlWriter:XmlObjectWriter<WellKnownResponseObject>
	{
		/// <summary>
		/// Unnamed response-object writer that produces all of this type's content.
		/// </summary>
		private ResponseObjectXmlWriter _responseObject;

		/// <summary>
		/// Resolves the inner writer from the cache at construction, so Write does no lookup for
		/// it.
		/// </summary>
		public WellKnownResponseObjectXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			_responseObject=ResponseObjectXmlWriter.GetObjectXmlWriter(null,ns);
		}

		/// <summary>
		/// Typed factory that caches one instance per namespace and name pair.
		/// </summary>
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

		/// <summary>
		/// With a null element name this writer passes the content through unchanged. With a name
		/// it wraps that content in one element.
		/// </summary>
		public override void Write(XmlWriter writer, WellKnownResponseObject data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			_responseObject.Write(writer,data);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes a meeting registration response: well-known response content followed by the optional
	/// proposed start and end times.
	/// </summary>
	internal class MeetingRegistrationResponseObjectXmlWriter:XmlObjectWriter<MeetingRegistrationResponseObject>
	{
		/// <summary>
		/// Unnamed writer for the base part, so the inherited members appear before the proposed
		/// times.
		/// </summary>
		private WellKnownResponseObjectXmlWriter _wellKnownResponseObject;

		/// <summary>
		/// Builds the chain down to the message writer through cached unnamed writers, one level
		/// per base type.
		/// </summary>
		public MeetingRegistrationResponseObjectXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			_wellKnownResponseObject=WellKnownResponseObjectXmlWriter.GetObjectXmlWriter(null,ns);
		}

		/// <summary>
		/// Typed factory. Repeated calls for the same name reuse one instance.
		/// </summary>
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

		/// <summary>
		/// Writes inherited content, then ProposedStart, then ProposedEnd, each only when its flag
		/// is set.
		/// </summary>
		public override void Write(XmlWriter writer, MeetingRegistrationResponseObject data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			_wellKnownResponseObject.Write(writer,data);

			// ProposedStart is emitted only when ProposedStartSpecified is true. Otherwise the
			// element is left out, whatever ProposedStart holds.
			if (data.ProposedStartSpecified)
				ValueWriter.Write(writer, data.ProposedStart, "ProposedStart", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// Checked separately from the start, so either time can appear without the other.
			if (data.ProposedEndSpecified)
				ValueWriter.Write(writer, data.ProposedEnd, "ProposedEnd", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes an accept item. All of its content comes from the meeting registration writer, and
	/// this writer only supplies the outer element.
	/// </summary>
	internal class AcceptItemXmlWriter:XmlObjectWriter<AcceptItem>
	{
		/// <summary>
		/// Unnamed writer for the base type, which writes every member an accept item outputs.
		/// </summary>
		private MeetingRegistrationResponseObjectXmlWriter _meetingRegistrationResponseObject;

		public AcceptItemXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			_meetingRegistrationResponseObject=MeetingRegistrationResponseObjectXmlWriter.GetObjectXmlWriter(null,ns);
		}

		/// <summary>
		/// Typed factory under the usual namespace/name key.
		/// </summary>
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

		/// <summary>
		/// With ElementName set, the output is one element that holds the full inherited chain of
		/// members.
		/// </summary>
		public override void Write(XmlWriter writer, AcceptItem data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			_meetingRegistrationResponseObject.Write(writer,data);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes a single recipient whose mailbox is written as a Mailbox child element.
	/// </summary>
	internal class SingleRecipientXmlWriter:XmlObjectWriter<SingleRecipient>
	{
		/// <summary>
		/// Assigned only when a mailbox of the expected exact type is written, so it holds the last
		/// such writer.
		/// </summary>
		private EmailAddressXmlWriter _mailboxXmlWriter;

		public SingleRecipientXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		/// <summary>
		/// Typed factory with cache lookup and registration on a miss.
		/// </summary>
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

		/// <summary>
		/// Writes the optional Mailbox. An absent mailbox leaves an empty recipient element, or
		/// nothing at all when unnamed.
		/// </summary>
		public override void Write(XmlWriter writer, SingleRecipient data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			// A null mailbox writes nothing and skips the type test below.
			if (data.Mailbox!=null)
			{
				// Exact type comparison: the mailbox is written only when its runtime type is
				// exactly EwsEmailAddress, so an instance of any other type is skipped with no
				// output.
				if (data.Mailbox.GetType()==typeof(EwsEmailAddress))
				{
					_mailboxXmlWriter=EmailAddressXmlWriter.GetWriter("Mailbox","http://schemas.microsoft.com/exchange/services/2006/types");
					_mailboxXmlWriter.Write(writer,data.Mailbox);
				}
			}

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes approval request data as up to four child elements in a fixed order.
	/// </summary>
	internal class ApprovalRequestDataXmlWriter:XmlObjectWriter<ApprovalRequestData>
	{
		public ApprovalRequestDataXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		/// <summary>
		/// Typed factory using the shared cache.
		/// </summary>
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

		/// <summary>
		/// Value-type members are gated by their Specified flags. ApprovalDecisionMaker has no flag
		/// and is always passed to the value writer.
		/// </summary>
		public override void Write(XmlWriter writer, ApprovalRequestData data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			// Left out unless IsUndecidedApprovalRequestSpecified is set, even if the value itself
			// is meaningful.
			if (data.IsUndecidedApprovalRequestSpecified)
				ValueWriter.Write(writer, data.IsUndecidedApprovalRequest, "IsUndecidedApprovalRequest", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.ApprovalDecisionSpecified)
				ValueWriter.Write(writer, data.ApprovalDecision, "ApprovalDecision", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// Passed without any Specified check, so whatever ValueWriter does with this value
			// decides the output.
			ValueWriter.Write(writer, data.ApprovalDecisionMaker, "ApprovalDecisionMaker", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// The decision time follows the decision maker. Moving this call would change the
			// element order.
			if (data.ApprovalDecisionTimeSpecified)
				ValueWriter.Write(writer, data.ApprovalDecisionTime, "ApprovalDecisionTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes voting information: a UserOptions list, followed by the voting response.
	/// </summary>
	internal class VotingInformationXmlWriter:XmlObjectWriter<VotingInformation>
	{
		/// <summary>
		/// Holds the option writer last fetched inside the loop. It is reassigned on every option.
		/// </summary>
		private VotingOptionDataXmlWriter _userOptionsXmlWriter;

		public VotingInformationXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		/// <summary>
		/// Typed factory, cached per namespace and name.
		/// </summary>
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

		/// <summary>
		/// A null option list writes no UserOptions element. An empty list writes an empty
		/// UserOptions element.
		/// </summary>
		public override void Write(XmlWriter writer, VotingInformation data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			if (data.UserOptions!=null)
			{
				// The wrapper uses the literal prefix "t" rather than looking one up, unlike the
				// writer's own element.
				writer.WriteStartElement("t","UserOptions","http://schemas.microsoft.com/exchange/services/2006/types");
				// Example: three options produce one UserOptions element with three
				// VotingOptionData children, in list order.
				foreach(VotingOptionData option in data.UserOptions)
				{
					// The lookup runs on each pass, but every call after the first returns the
					// same cached instance.
					_userOptionsXmlWriter=VotingOptionDataXmlWriter.GetObjectXmlWriter("VotingOptionData","http://schemas.microsoft.com/exchange/services/2006/types");
					_userOptionsXmlWriter.Write(writer,option);
				}
				// Closes UserOptions before VotingResponse is written, so the response is a
				// sibling of the list and not inside it.
				writer.WriteEndElement();
			}

			// VotingResponse is written without a Specified check, right after the list.
			ValueWriter.Write(writer, data.VotingResponse, "VotingResponse", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes one voting option: its display name, followed by the optional send-prompt value.
	/// </summary>
	internal class VotingOptionDataXmlWriter:XmlObjectWriter<VotingOptionData>
	{
		public VotingOptionDataXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		/// <summary>
		/// Typed factory with cache registration. The voting writer asks for it under the name
		/// VotingOptionData.
		/// </summary>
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

		/// <summary>
		/// DisplayName is always passed to the value writer. SendPrompt is added only when its flag
		/// is set.
		/// </summary>
		public override void Write(XmlWriter writer, VotingOptionData data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			ValueWriter.Write(writer, data.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.SendPromptSpecified)
				ValueWriter.Write(writer, data.SendPrompt, "SendPrompt", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes reminder message data: text and location, then the optional start and end times.
	/// </summary>
	internal class ReminderMessageDataXmlWriter:XmlObjectWriter<ReminderMessageData>
	{
		public ReminderMessageDataXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		/// <summary>
		/// Typed factory keyed by namespace and local name.
		/// </summary>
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

		/// <summary>
		/// ReminderText and Location are written unconditionally. StartTime and EndTime depend on
		/// their own flags.
		/// </summary>
		public override void Write(XmlWriter writer, ReminderMessageData data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			ValueWriter.Write(writer, data.ReminderText, "ReminderText", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.Location, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// StartTime and EndTime are gated independently, so either may appear alone.
			if (data.StartTimeSpecified)
				ValueWriter.Write(writer, data.StartTime, "StartTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.EndTimeSpecified)
				ValueWriter.Write(writer, data.EndTime, "EndTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes MIME content as an element that carries a CharacterSet attribute and the value as its
	/// text content.
	/// </summary>
	internal class MimeContentXmlWriter:XmlObjectWriter<MimeContent>
	{
		public MimeContentXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		/// <summary>
		/// Typed factory that reuses one instance per key.
		/// </summary>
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

		/// <summary>
		/// The attribute has to be written before the text. XmlWriter only accepts attributes while
		/// the start tag is still open.
		/// </summary>
		public override void Write(XmlWriter writer, MimeContent data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			// CharacterSet goes on the element opened just above, or on the caller's element when
			// this writer is unnamed.
			ValueWriter.Write(writer, data.CharacterSet, "CharacterSet", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			// The value becomes the element's text content and not a child element.
			ValueWriter.WriteContent(writer, data.Value);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes a message body as an element with a BodyType attribute, an optional IsTruncated
	/// attribute and the body text as its content.
	/// </summary>
	internal class BodyXmlWriter:XmlObjectWriter<Body>
	{
		public BodyXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		/// <summary>
		/// Typed factory with cache lookup.
		/// </summary>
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

		/// <summary>
		/// Both attributes come before WriteContent, because once text has been written the start
		/// tag is closed and can take no more attributes.
		/// </summary>
		public override void Write(XmlWriter writer, Body data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			ValueWriter.Write(writer, data.BodyType, "BodyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			// IsTruncated appears only when IsTruncatedSpecified is set. BodyType has no such
			// check.
			if (data.IsTruncatedSpecified)
				ValueWriter.Write(writer, data.IsTruncated, "IsTruncated", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			// The body text is written as content after the attributes, inside the same element.
			ValueWriter.WriteContent(writer, data.Value);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes the members shared by every attachment kind. The file, reference and item attachment
	/// writers call it unnamed as their base part.
	/// </summary>
	internal class AttachmentXmlWriter:XmlObjectWriter<EwsAttachment>
	{
		/// <summary>
		/// Holds the attachment id writer from the most recent Write that had an id.
		/// </summary>
		private AttachmentIdXmlWriter _attachmentIdXmlWriter;

		public AttachmentXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		/// <summary>
		/// Typed factory. The derived attachment writers fetch it with a null name, under key ns +
		/// "/".
		/// </summary>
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

		/// <summary>
		/// AttachmentId comes first, followed by the name and content fields and then the optional
		/// size, time and inline flag.
		/// </summary>
		public override void Write(XmlWriter writer, EwsAttachment data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			// A null AttachmentId writes no element at all.
			if (data.AttachmentId!=null)
			{
				_attachmentIdXmlWriter=AttachmentIdXmlWriter.GetWriter("AttachmentId","http://schemas.microsoft.com/exchange/services/2006/types");
				_attachmentIdXmlWriter.Write(writer,data.AttachmentId);
			}

			// These four members are passed without Specified checks, in this fixed order.
			ValueWriter.Write(writer, data.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.ContentType, "ContentType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.ContentId, "ContentId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.ContentLocation, "ContentLocation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// Size, LastModifiedTime and IsInline each depend on their own flag, so any subset may
			// appear.
			if (data.SizeSpecified)
				ValueWriter.Write(writer, data.Size, "Size", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.LastModifiedTimeSpecified)
				ValueWriter.Write(writer, data.LastModifiedTime, "LastModifiedTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.IsInlineSpecified)
				ValueWriter.Write(writer, data.IsInline, "IsInline", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes a file attachment: the shared attachment members, then IsContactPhoto and Content.
	/// </summary>
	internal class FileAttachmentXmlWriter:XmlObjectWriter<FileAttachment>
	{
		/// <summary>
		/// Unnamed base writer, so the shared members come before the file-specific ones inside the
		/// same element.
		/// </summary>
		private AttachmentXmlWriter _attachment;

		public FileAttachmentXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			_attachment=AttachmentXmlWriter.GetObjectXmlWriter(null,ns);
		}

		/// <summary>
		/// Typed factory keyed by namespace and name.
		/// </summary>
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

		/// <summary>
		/// Content is written last, after the optional contact-photo flag.
		/// </summary>
		public override void Write(XmlWriter writer, FileAttachment data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			_attachment.Write(writer,data);

			// IsContactPhoto is emitted only when its flag is set.
			if (data.IsContactPhotoSpecified)
				ValueWriter.Write(writer, data.IsContactPhoto, "IsContactPhoto", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// Content is passed without a Specified check.
			ValueWriter.Write(writer, data.Content, "Content", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes a reference attachment: the shared attachment members followed by AttachLongPathName.
	/// </summary>
	internal class ReferenceAttachmentXmlWriter:XmlObjectWriter<ReferenceAttachment>
	{
		/// <summary>
		/// Unnamed base writer shared through the cache with the other attachment kinds.
		/// </summary>
		private AttachmentXmlWriter _attachment;

		public ReferenceAttachmentXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			_attachment=AttachmentXmlWriter.GetObjectXmlWriter(null,ns);
		}

		/// <summary>
		/// Typed factory with the usual lookup-or-create pattern.
		/// </summary>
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

		/// <summary>
		/// Adds a single member after the base content, with no condition on it.
		/// </summary>
		public override void Write(XmlWriter writer, ReferenceAttachment data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			_attachment.Write(writer,data);
			ValueWriter.Write(writer, data.AttachLongPathName, "AttachLongPathName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes an item attachment: the shared attachment members, then the attached item written by
	/// a writer picked from the item's exact runtime type.
	/// </summary>
	internal class ItemAttachmentXmlWriter:XmlObjectWriter<ItemAttachment>
	{
		/// <summary>
		/// Unnamed base writer for the shared attachment members.
		/// </summary>
		private AttachmentXmlWriter _attachment;
		/// <summary>
		/// Each of these item writers is assigned only in its matching branch. Each keeps the last
		/// writer fetched and holds no other state.
		/// </summary>
		private MeetingMessageXmlWriter _meetingMessageXmlWriter;
		private MeetingCancellationXmlWriter _meetingCancellationXmlWriter;
		private CalendarItemXmlWriter _calendarItemXmlWriter;
		private ContactXmlWriter _contactXmlWriter;
		private ItemXmlWriter _itemXmlWriter;
		private MeetingResponseXmlWriter _meetingResponseXmlWriter;
		private MeetingRequestXmlWriter _meetingRequestXmlWriter;
		private MessageXmlWriter _messageXmlWriter;
		private PostItemXmlWriter _postItemXmlWriter;
		private TaskXmlWriter _taskXmlWriter;

		/// <summary>
		/// Only the base writer is resolved up front. The item writers are looked up when an item
		/// of their type is written.
		/// </summary>
		public ItemAttachmentXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			_attachment=AttachmentXmlWriter.GetObjectXmlWriter(null,ns);
		}

		/// <summary>
		/// Typed factory cached per namespace and name.
		/// </summary>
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
		/// Writes the base members, then at most one item element whose name follows the item's
		/// type.
		/// </summary>
		public override void Write(XmlWriter writer, ItemAttachment data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			_attachment.Write(writer,data);

			// A null Item leaves the attachment with only its base members.
			if (data.Item!=null)
			{
				// Every test uses GetType() equality, so subclasses do not match their base-type
				// branch. An item matches at most one branch. A runtime type not listed writes no
				// item element.
				if (data.Item.GetType()==typeof(MeetingMessage))
				{
					_meetingMessageXmlWriter=MeetingMessageXmlWriter.GetWriter("MeetingMessage","http://schemas.microsoft.com/exchange/services/2006/types");
					_meetingMessageXmlWriter.Write(writer,(MeetingMessage)data.Item);
				}
				if (data.Item.GetType()==typeof(MeetingCancellation))
				{
					_meetingCancellationXmlWriter=MeetingCancellationXmlWriter.GetWriter("MeetingCancellation","http://schemas.microsoft.com/exchange/services/2006/types");
					_meetingCancellationXmlWriter.Write(writer,(MeetingCancellation)data.Item);
				}
				if (data.Item.GetType()==typeof(CalendarItem))
				{
					_calendarItemXmlWriter=CalendarItemXmlWriter.GetObjectXmlWriter("CalendarItem","http://schemas.microsoft.com/exchange/services/2006/types");
					_calendarItemXmlWriter.Write(writer,(CalendarItem)data.Item);
				}
				if (data.Item.GetType()==typeof(Contact))
				{
					_contactXmlWriter=ContactXmlWriter.GetWriter("Contact","http://schemas.microsoft.com/exchange/services/2006/types");
					_contactXmlWriter.Write(writer,(Contact)data.Item);
				}
				// Only an object whose runtime type is exactly Item reaches the generic Item
				// writer. Derived items take their own branch or none.
				if (data.Item.GetType()==typeof(Item))
				{
					_itemXmlWriter=ItemXmlWriter.GetWriter("Item","http://schemas.microsoft.com/exchange/services/2006/types");
					_itemXmlWriter.Write(writer,data.Item);
				}
				if (data.Item.GetType()==typeof(MeetingResponse))
				{
					_meetingResponseXmlWriter=MeetingResponseXmlWriter.GetWriter("MeetingResponse","http://schemas.microsoft.com/exchange/services/2006/types");
					_meetingResponseXmlWriter.Write(writer,(MeetingResponse)data.Item);
				}
				if (data.Item.GetType()==typeof(MeetingRequest))
				{
					_meetingRequestXmlWriter=MeetingRequestXmlWriter.GetWriter("MeetingRequest","http://schemas.microsoft.com/exchange/services/2006/types");
					_meetingRequestXmlWriter.Write(writer,(MeetingRequest)data.Item);
				}
				if (data.Item.GetType()==typeof(Message))
				{
					_messageXmlWriter=MessageXmlWriter.GetWriter("Message","http://schemas.microsoft.com/exchange/services/2006/types");
					_messageXmlWriter.Write(writer,(Message)data.Item);
				}
				if (data.Item.GetType()==typeof(PostItem))
				{
					_postItemXmlWriter=PostItemXmlWriter.GetWriter("PostItem","http://schemas.microsoft.com/exchange/services/2006/types");
					_postItemXmlWriter.Write(writer,(PostItem)data.Item);
				}
				// A TaskItem is written under the element name Task, not TaskItem.
				if (data.Item.GetType()==typeof(TaskItem))
				{
					_taskXmlWriter=TaskXmlWriter.GetWriter("Task","http://schemas.microsoft.com/exchange/services/2006/types");
					_taskXmlWriter.Write(writer,(TaskItem)data.Item);
				}
			}

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes a calendar item: the general item members first, then the calendar-specific members
	/// in a fixed sequence. The sequence covers times, flags, attendee groups, conflict data,
	/// recurrence and occurrences, time zones and online-meeting details.
	/// </summary>
	internal class CalendarItemXmlWriter:XmlObjectWriter<CalendarItem>
	{
		/// <summary>
		/// Unnamed item writer, so the general item members precede all calendar members inside the
		/// same element.
		/// </summary>
		private ItemXmlWriter _item;
		private SingleRecipientXmlWriter _organizerXmlWriter;
		private AttendeeXmlWriter _attendeeXmlWriter;
		/// <summary>
		/// Used for both ConflictingMeetings and AdjacentMeetings. It is refetched under each name,
		/// so it holds the last one used.
		/// </summary>
		private ArrayOfItemsXmlWriter _meetingsXmlWriter;
		private RecurrenceSerializer _recurrenceXmlWriter;
		/// <summary>
		/// Reused for FirstOccurrence, LastOccurrence and each modified occurrence. Each use
		/// refetches it under the name needed.
		/// </summary>
		private OccurrenceInfoSerializer _occurrenceXmlWriter;
		private DeletedOccurrenceSerializer _deletedOccurrenceXmlWriter;
		private TimeZoneSerializer _meetingTimeZoneXmlWriter;
		/// <summary>
		/// Shared by StartTimeZone and EndTimeZone, fetched under each name in turn.
		/// </summary>
		private TimeZoneDefinitionSerializer _timeZoneDefinitionXmlWriter;
		private AnnotatedPostalAddressSerializer _enhancedLocationXmlWriter;
		private OnlineMeetingSettingsXmlWriter _onlineMeetingSettingsXmlWriter;

		/// <summary>
		/// Only the item writer is resolved at construction. Every other child writer is looked up
		/// when its member is present.
		/// </summary>
		public CalendarItemXmlWriter(string elementName, string ns):base(elementName,ns)
		{
			_item=ItemXmlWriter.GetWriter(null,ns);
		}

		/// <summary>
		/// Typed factory. The item attachment writer fetches it under the name CalendarItem.
		/// </summary>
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

		/// <summary>
		/// Writes the item members, then every calendar member in the sequence below. Reordering
		/// calls reorders the child elements in the output.
		/// </summary>
		public override void Write(XmlWriter writer, CalendarItem data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);
				
			_item.Write(writer,data);

			// UID has no Specified flag and is always passed to the value writer.
			ValueWriter.Write(writer, data.UID, "UID", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.RecurrenceIdSpecified)
				ValueWriter.Write(writer, data.RecurrenceId, "RecurrenceId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.DateTimeStampSpecified)
				ValueWriter.Write(writer, data.DateTimeStamp, "DateTimeStamp", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.StartSpecified)
				ValueWriter.Write(writer, data.Start, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.EndSpecified)
				ValueWriter.Write(writer, data.End, "End", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.OriginalStartSpecified)
				ValueWriter.Write(writer, data.OriginalStart, "OriginalStart", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.IsAllDayEventSpecified)
				ValueWriter.Write(writer, data.IsAllDayEvent, "IsAllDayEvent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.LegacyFreeBusyStatusSpecified)
				ValueWriter.Write(writer, data.LegacyFreeBusyStatus, "LegacyFreeBusyStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// Location and When are written without flags, between the free/busy status and
			// IsMeeting.
			ValueWriter.Write(writer, data.Location, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.When, "When", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.IsMeetingSpecified)
				ValueWriter.Write(writer, data.IsMeeting, "IsMeeting", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.IsCancelledSpecified)
				ValueWriter.Write(writer, data.IsCancelled, "IsCancelled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.IsRecurringSpecified)
				ValueWriter.Write(writer, data.IsRecurring, "IsRecurring", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.MeetingRequestWasSentSpecified)
				ValueWriter.Write(writer, data.MeetingRequestWasSent, "MeetingRequestWasSent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.IsResponseRequestedSpecified)
				ValueWriter.Write(writer, data.IsResponseRequested, "IsResponseRequested", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.CalendarItemTypeSpecified)
				ValueWriter.Write(writer, data.CalendarItemType, "CalendarItemType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.MyResponseTypeSpecified)
				ValueWriter.Write(writer, data.MyResponseType, "MyResponseType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// A null organizer writes no Organizer element.
			if (data.Organizer!=null)
			{
				_organizerXmlWriter=SingleRecipientXmlWriter.GetObjectXmlWriter("Organizer","http://schemas.microsoft.com/exchange/services/2006/types");
				_organizerXmlWriter.Write(writer,data.Organizer);
			}

			// Each attendee group is wrapped in its own element with prefix "t". A null group
			// writes nothing and an empty group writes an empty wrapper. Example: two required
			// attendees give RequiredAttendees with two Attendee children.
			if (data.RequiredAttendees!=null)
			{
				writer.WriteStartElement("t","RequiredAttendees","http://schemas.microsoft.com/exchange/services/2006/types");
				// The cached attendee writer is fetched on each pass. Every call returns the
				// instance stored under the Attendee key.
				foreach(Attendee attendee in data.RequiredAttendees)
				{
					_attendeeXmlWriter=AttendeeXmlWriter.GetObjectXmlWriter("Attendee","http://schemas.microsoft.com/exchange/services/2006/types");
					_attendeeXmlWriter.Write(writer,attendee);
				}
				writer.WriteEndElement();
			}

			if (data.OptionalAttendees!=null)
			{
				writer.WriteStartElement("t","OptionalAttendees","http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(Attendee attendee in data.OptionalAttendees)
				{
					_attendeeXmlWriter=AttendeeXmlWriter.GetObjectXmlWriter("Attendee","http://schemas.microsoft.com/exchange/services/2006/types");
					_attendeeXmlWriter.Write(writer,attendee);
				}
				writer.WriteEndElement();
			}

			// Resources use the same attendee writer and Attendee element name as the two attendee
			// groups.
			if (data.Resources!=null)
			{
				writer.WriteStartElement("t","Resources","http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(Attendee resource in data.Resources)
				{
					_attendeeXmlWriter=AttendeeXmlWriter.GetObjectXmlWriter("Attendee","http://schemas.microsoft.com/exchange/services/2006/types");
					_attendeeXmlWriter.Write(writer,resource);
				}
				writer.WriteEndElement();
			}

			// The counts are written before the meeting lists. Each count depends only on its own
			// flag, not on whether a list is present.
			if (data.ConflictingMeetingCountSpecified)
				ValueWriter.Write(writer, data.ConflictingMeetingCount, "ConflictingMeetingCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.AdjacentMeetingCountSpecified)
				ValueWriter.Write(writer, data.AdjacentMeetingCount, "AdjacentMeetingCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// The list writer takes the element name, so ConflictingMeetings and AdjacentMeetings
			// come from one writer type under two names.
			if (data.ConflictingMeetings!=null)
			{
				_meetingsXmlWriter=ArrayOfItemsXmlWriter.GetWriter("ConflictingMeetings","http://schemas.microsoft.com/exchange/services/2006/types");
				_meetingsXmlWriter.Write(writer,data.ConflictingMeetings);
			}

			if (data.AdjacentMeetings!=null)
			{
				_meetingsXmlWriter=ArrayOfItemsXmlWriter.GetWriter("AdjacentMeetings","http://schemas.microsoft.com/exchange/services/2006/types");
				_meetingsXmlWriter.Write(writer,data.AdjacentMeetings);
			}

			// Duration and TimeZone have no flags and are always passed to the value writer.
			ValueWriter.Write(writer, data.Duration, "Duration", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.TimeZone, "TimeZone", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.AppointmentReplyTimeSpecified)
				ValueWriter.Write(writer, data.AppointmentReplyTime, "AppointmentReplyTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.AppointmentSequenceNumberSpecified)
				ValueWriter.Write(writer, data.AppointmentSequenceNumber, "AppointmentSequenceNumber", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.AppointmentStateSpecified)
				ValueWriter.Write(writer, data.AppointmentState, "AppointmentState", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// Recurrence is written only when non-null, through a serializer fetched under the
			// name Recurrence.
			if (data.Recurrence!=null)
			{
				_recurrenceXmlWriter=RecurrenceSerializer.GetInstance("Recurrence","http://schemas.microsoft.com/exchange/services/2006/types");
				_recurrenceXmlWriter.Write(writer,data.Recurrence);
			}

			// First and last occurrences use the same serializer type under different element
			// names.
			if (data.FirstOccurrence!=null)
			{
				_occurrenceXmlWriter=OccurrenceInfoSerializer.GetInstance("FirstOccurrence","http://schemas.microsoft.com/exchange/services/2006/types");
				_occurrenceXmlWriter.Write(writer,data.FirstOccurrence);
			}

			if (data.LastOccurrence!=null)
			{
				_occurrenceXmlWriter=OccurrenceInfoSerializer.GetInstance("LastOccurrence","http://schemas.microsoft.com/exchange/services/2006/types");
				_occurrenceXmlWriter.Write(writer,data.LastOccurrence);
			}

			// Each modified occurrence becomes an Occurrence element inside one
			// ModifiedOccurrences wrapper. A null list writes no wrapper.
			if (data.ModifiedOccurrences!=null)
			{
				writer.WriteStartElement("t","ModifiedOccurrences","http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(OccurrenceInfo occurrence in data.ModifiedOccurrences)
				{
					_occurrenceXmlWriter=OccurrenceInfoSerializer.GetInstance("Occurrence","http://schemas.microsoft.com/exchange/services/2006/types");
					_occurrenceXmlWriter.Write(writer,occurrence);
				}
				writer.WriteEndElement();
			}

			// Deleted occurrences get their own wrapper and serializer, with a DeletedOccurrence
			// element per entry.
			if (data.DeletedOccurrences!=null)
			{
				writer.WriteStartElement("t","DeletedOccurrences","http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(DeletedOccurrence occurrence in data.DeletedOccurrences)
				{
					_deletedOccurrenceXmlWriter=DeletedOccurrenceSerializer.GetInstance("DeletedOccurrence","http://schemas.microsoft.com/exchange/services/2006/types");
					_deletedOccurrenceXmlWriter.Write(writer,occurrence);
				}
				writer.WriteEndElement();
			}

			// MeetingTimeZone uses a different serializer from the start and end time-zone
			// definitions below.
			if (data.MeetingTimeZone!=null)
			{
				_meetingTimeZoneXmlWriter=TimeZoneSerializer.GetInstance("MeetingTimeZone","http://schemas.microsoft.com/exchange/services/2006/types");
				_meetingTimeZoneXmlWriter.Write(writer,data.MeetingTimeZone);
			}

			// StartTimeZone and EndTimeZone are each written only when non-null, under their own
			// element names.
			if (data.StartTimeZone!=null)
			{
				_timeZoneDefinitionXmlWriter=TimeZoneDefinitionSerializer.GetInstance("StartTimeZone","http://schemas.microsoft.com/exchange/services/2006/types");
				_timeZoneDefinitionXmlWriter.Write(writer,data.StartTimeZone);
			}

			if (data.EndTimeZone!=null)
			{
				_timeZoneDefinitionXmlWriter=TimeZoneDefinitionSerializer.GetInstance("EndTimeZone","http://schemas.microsoft.com/exchange/services/2006/types");
				_timeZoneDefinitionXmlWriter.Write(writer,data.EndTimeZone);
			}

			if (data.ConferenceTypeSpecified)
				ValueWriter.Write(writer, data.ConferenceType, "ConferenceType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.AllowNewTimeProposalSpecified)
				ValueWriter.Write(writer, data.AllowNewTimeProposal, "AllowNewTimeProposal", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.IsOnlineMeetingSpecified)
				ValueWriter.Write(writer, data.IsOnlineMeeting, "IsOnlineMeeting", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// Both URLs are written without any check.
			ValueWriter.Write(writer, data.MeetingWorkspaceUrl, "MeetingWorkspaceUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.NetShowUrl, "NetShowUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// EnhancedLocation is written only when present, through an address serializer fetched
			// under that name.
			if (data.EnhancedLocation!=null)
			{
				_enhancedLocationXmlWriter=AnnotatedPostalAddressSerializer.GetInstance("EnhancedLocation","http://schemas.microsoft.com/exchange/services/2006/types");
				_enhancedLocationXmlWriter.Write(writer,data.EnhancedLocation);
			}

			if (data.StartWallClockSpecified)
				ValueWriter.Write(writer, data.StartWallClock, "StartWallClock", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.EndWallClockSpecified)
				ValueWriter.Write(writer, data.EndWallClock, "EndWallClock", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// The time-zone ids are passed unconditionally, after the wall-clock times.
			ValueWriter.Write(writer, data.StartTimeZoneId, "StartTimeZoneId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, data.EndTimeZoneId, "EndTimeZoneId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.IntendedFreeBusyStatusSpecified)
				ValueWriter.Write(writer, data.IntendedFreeBusyStatus, "IntendedFreeBusyStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			ValueWriter.Write(writer, data.JoinOnlineMeetingUrl, "JoinOnlineMeetingUrl", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// Online meeting settings are written only when non-null, just before the closing
			// IsOrganizer flag.
			if (data.OnlineMeetingSettings!=null)
			{
				_onlineMeetingSettingsXmlWriter=OnlineMeetingSettingsXmlWriter.GetWriter("OnlineMeetingSettings","http://schemas.microsoft.com/exchange/services/2006/types");
				_onlineMeetingSettingsXmlWriter.Write(writer,data.OnlineMeetingSettings);
			}

			// IsOrganizer is the last calendar member, so anything added after it follows it in
			// the output.
			if (data.IsOrganizerSpecified)
				ValueWriter.Write(writer, data.IsOrganizer, "IsOrganizer", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}


	/// <summary>
	/// Writes one attendee: an optional mailbox, then the response type, the last response time and
	/// the proposed times.
	/// </summary>
	internal class AttendeeXmlWriter:XmlObjectWriter<Attendee>
	{
		/// <summary>
		/// Assigned whenever a mailbox is present. Unlike the single-recipient writer, there is no
		/// exact-type test.
		/// </summary>
		private EmailAddressXmlWriter _mailboxXmlWriter;

		public AttendeeXmlWriter(string elementName, string ns):base(elementName,ns)
		{
		}

		/// <summary>
		/// Typed factory. The calendar writer fetches it under the name Attendee for all three
		/// attendee groups.
		/// </summary>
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

		/// <summary>
		/// The mailbox comes first, and the four optional values follow in fixed order, each gated
		/// by its own flag.
		/// </summary>
		public override void Write(XmlWriter writer, Attendee data)
		{
			if (ElementName!=null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace),ElementName,XmlNamespace);

			// Any non-null mailbox is handed to the email address writer, whatever its runtime
			// type.
			if (data.Mailbox!=null)
			{
				_mailboxXmlWriter=EmailAddressXmlWriter.GetWriter("Mailbox","http://schemas.microsoft.com/exchange/services/2006/types");
				_mailboxXmlWriter.Write(writer,data.Mailbox);
			}

			if (data.ResponseTypeSpecified)
				ValueWriter.Write(writer, data.ResponseType, "ResponseType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.LastResponseTimeSpecified)
				ValueWriter.Write(writer, data.LastResponseTime, "LastResponseTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// The proposed times are independent of the response type. Either can appear when its
			// own flag is set.
			if (data.ProposedStartSpecified)
				ValueWriter.Write(writer, data.ProposedStart, "ProposedStart", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (data.ProposedEndSpecified)
				ValueWriter.Write(writer, data.ProposedEnd, "ProposedEnd", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName!=null)
				writer.WriteEndElement();
		}
	}
}
