using System;
using System.Xml;


namespace Rebex.Exchange
{
	/// <summary>
	/// Writes every property of a generic item in schema order. Derived serializers such as MessageXmlWriter
	/// reuse it with a null element name and then add their own fields.
	/// </summary>
	internal class ItemXmlWriter: XmlObjectWriter<Item>
	{
		
		private MimeContentXmlWriter mimeContentSerializer;
		
		private ItemIdXmlWriter itemIdSerializer;
		
		private FolderIdXmlWriter folderIdSerializer;
		
		private BodyXmlWriter bodySerializer;
		
		private ItemAttachmentXmlWriter itemAttachmentSerializer;
		
		private FileAttachmentXmlWriter fileAttachmentSerializer;
		
		private InternetMessageHeaderXmlWriter internetMessageHeaderSerializer;
		
		private RemoveItemXmlWriter removeItemSerializer;
		
		private CancelCalendarItemXmlWriter cancelCalendarItemSerializer;
		
		private TentativelyAcceptItemXmlWriter tentativelyAcceptItemSerializer;
		
		private ForwardItemXmlWriter forwardItemSerializer;
		
		private AcceptSharingInvitationXmlWriter acceptSharingInvitationSerializer;
		
		private SuppressReadReceiptXmlWriter suppressReadReceiptSerializer;
		
		private AcceptItemXmlWriter acceptItemSerializer;
		
		private AddItemToMyCalendarXmlWriter addItemToMyCalendarSerializer;
		
		private ReplyAllToItemXmlWriter replyAllToItemSerializer;
		
        private PostReplyItemXmlWriter postReplyItemSerializer;
		
		private DeclineItemXmlWriter declineItemSerializer;
 		
        private ReplyToItemXmlWriter replyToItemSerializer;
		
		private ProposeNewTimeXmlWriter proposeNewTimeSerializer;
		
		private ExtendedPropertyWriter extendedPropertySerializer;
		
        private EffectiveRightsXmlWriter effectiveRightsSerializer;
		
		private FlagXmlWriter flagSerializer;
		
		private EntityExtractionResultXmlWriter entityExtractionResultSerializer;
		
		private RetentionTagXmlWriter retentionTagSerializer;

        private RightsManagementLicenseDataXmlWriter rightsManagementLicenseDataSerializer;
		public ItemXmlWriter(string elementName, string xmlNamespace): 
				base(elementName, xmlNamespace)
		{
		}

		public static ItemXmlWriter GetWriter (string elementName, string xmlNamespace)
		{
			ItemXmlWriter result = XmlWriterCache.Find<ItemXmlWriter>(xmlNamespace + "/" + elementName);

			if (result == null)
			{
				result = new ItemXmlWriter(elementName, xmlNamespace);

				XmlWriterCache.Add (result);
			}

			return result;
		}
		
		public override void Write(System.Xml.XmlWriter writer, Item value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement (XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			
			// This order is the schema sequence for items. Reordering these blocks gives XML the
			// server may reject.
			if (value.MimeContent != null)
			{
				mimeContentSerializer = MimeContentXmlWriter.GetObjectXmlWriter("MimeContent", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				mimeContentSerializer.Write(writer, value.MimeContent);
			}
			
			if (value.ItemId != null)
			{
				itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				itemIdSerializer.Write(writer, value.ItemId);
			}
			
			if (value.ParentFolderId != null)
			{
				folderIdSerializer = FolderIdXmlWriter.GetWriter("ParentFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				folderIdSerializer.Write(writer, value.ParentFolderId);
			}
			
			ValueWriter.Write(writer, value.ItemClass, "ItemClass", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
            ValueWriter.Write(writer, value.Subject, "Subject", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			// Value-type properties carry a flag for whether they were set, so unset values are
			// omitted rather than written as zero or false.
			if (value.SensitivitySpecified)
				ValueWriter.Write(writer, value.Sensitivity, "Sensitivity", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.Body != null)
			{
				bodySerializer = BodyXmlWriter.GetObjectXmlWriter("Body", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				bodySerializer.Write(writer, value.Body);
			}
			
			// Only item and file attachments are written. Any other attachment type is skipped,
			// though the Attachments wrapper is still written.
			if (value.Attachments != null)
			{
				writer.WriteStartElement ("t", "Attachments", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (EwsAttachment attachment in value.Attachments )
				{
					// Exact-type matching means an attachment subclass matches neither branch.
					if (attachment.GetType() == typeof(ItemAttachment))
					{
						itemAttachmentSerializer = ItemAttachmentXmlWriter.GetObjectXmlWriter("ItemAttachment", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						itemAttachmentSerializer.Write(writer, (ItemAttachment)attachment);
					}
					
					if (attachment.GetType() == typeof(FileAttachment))
					{
						fileAttachmentSerializer = FileAttachmentXmlWriter.GetObjectXmlWriter("FileAttachment", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						fileAttachmentSerializer.Write(writer, (FileAttachment)attachment);
					}
					
				}
				
				
				writer.WriteEndElement ();
			}
			
			
			if (value.DateTimeReceivedSpecified)
				ValueWriter.Write(writer, value.DateTimeReceived, "DateTimeReceived", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.SizeSpecified)
				ValueWriter.Write(writer, value.Size, "Size", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			// A null category list writes nothing. An empty list writes an empty Categories
			// element.
			if (value.Categories != null)
			{
				writer.WriteStartElement ("t", "Categories", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (string category in value.Categories)
				{
					ValueWriter.Write(writer, category, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
					
				}
				
				
				writer.WriteEndElement ();
			}
			
			
			if (value.ImportanceSpecified)
				ValueWriter.Write(writer, value.Importance, "Importance", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			
			
			
			ValueWriter.Write(writer, value.InReplyTo, "InReplyTo", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (value.IsSubmittedSpecified)
				ValueWriter.Write(writer, value.IsSubmitted, "IsSubmitted", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.IsDraftSpecified)
				ValueWriter.Write(writer, value.IsDraft, "IsDraft", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.IsFromMeSpecified)
				ValueWriter.Write(writer, value.IsFromMe, "IsFromMe", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.IsResendSpecified)
				ValueWriter.Write(writer, value.IsResend, "IsResend", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.IsUnmodifiedSpecified)
				ValueWriter.Write(writer, value.IsUnmodified, "IsUnmodified", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.InternetMessageHeaders != null)
			{
				writer.WriteStartElement ("t", "InternetMessageHeaders", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (InternetMessageHeader header in value.InternetMessageHeaders )
				{
					internetMessageHeaderSerializer = InternetMessageHeaderXmlWriter.GetWriter("InternetMessageHeader", 
							"http://schemas.microsoft.com/exchange/services/2006/types");
					
					internetMessageHeaderSerializer.Write(writer, header);
				}
				
				
				writer.WriteEndElement ();
			}
			
			
			if (value.DateTimeSentSpecified)
				ValueWriter.Write(writer, value.DateTimeSent, "DateTimeSent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.DateTimeCreatedSpecified)
				ValueWriter.Write(writer, value.DateTimeCreated, "DateTimeCreated", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			// Response objects are matched by exact type, like the item list. Unlisted types are
			// dropped inside the ResponseObjects wrapper.
			if (value.ResponseObjects != null)
			{
				writer.WriteStartElement ("t", "ResponseObjects", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (ResponseObject responseObject in value.ResponseObjects )
				{
					if (responseObject.GetType() == typeof(RemoveItem))
					{
						removeItemSerializer = RemoveItemXmlWriter.GetWriter("RemoveItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						removeItemSerializer.Write(writer, (RemoveItem)responseObject);
					}
					
					if (responseObject.GetType() == typeof(CancelCalendarItem))
					{
						cancelCalendarItemSerializer = CancelCalendarItemXmlWriter.GetWriter("CancelCalendarItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						cancelCalendarItemSerializer.Write(writer, (CancelCalendarItem)responseObject);
					}
					
					if (responseObject.GetType() == typeof(TentativelyAcceptItem))
					{
						tentativelyAcceptItemSerializer = TentativelyAcceptItemXmlWriter.GetWriter("TentativelyAcceptItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						tentativelyAcceptItemSerializer.Write(writer, (TentativelyAcceptItem)responseObject);
					}
					
					if (responseObject.GetType() == typeof(ForwardItem))
					{
						forwardItemSerializer = ForwardItemXmlWriter.GetWriter("ForwardItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						forwardItemSerializer.Write(writer, (ForwardItem)responseObject);
					}
					
					if (responseObject.GetType() == typeof(AcceptSharingInvitation))
					{
						acceptSharingInvitationSerializer = AcceptSharingInvitationXmlWriter.GetWriter("AcceptSharingInvitation", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						acceptSharingInvitationSerializer.Write(writer, (AcceptSharingInvitation)responseObject);
					}
					
					if (responseObject.GetType() == typeof(SuppressReadReceipt))
					{
						suppressReadReceiptSerializer = SuppressReadReceiptXmlWriter.GetWriter("SuppressReadReceipt", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						suppressReadReceiptSerializer.Write(writer, (SuppressReadReceipt)responseObject);
					}
					
					if (responseObject.GetType() == typeof(AcceptItem))
					{
						acceptItemSerializer = AcceptItemXmlWriter.GetObjectXmlWriter("AcceptItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						acceptItemSerializer.Write(writer, (AcceptItem)responseObject);
					}
					
					if (responseObject.GetType() == typeof(AddItemToMyCalendar))
					{
						addItemToMyCalendarSerializer = AddItemToMyCalendarXmlWriter.GetWriter("AddItemToMyCalendar", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						addItemToMyCalendarSerializer.Write(writer, (AddItemToMyCalendar)responseObject);
					}


					if (responseObject.GetType() == typeof(ReplyAllToItem))
					{
						replyAllToItemSerializer = ReplyAllToItemXmlWriter.GetWriter("ReplyAllToItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						replyAllToItemSerializer.Write(writer, (ReplyAllToItem)responseObject);
					}
					
					if (responseObject.GetType() == typeof(PostReplyItem))
					{
						postReplyItemSerializer = PostReplyItemXmlWriter.GetWriter("PostReplyItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						postReplyItemSerializer.Write(writer, (PostReplyItem)responseObject);
					}
					
					if (responseObject.GetType() == typeof(DeclineItem))
					{
						declineItemSerializer = DeclineItemXmlWriter.GetWriter("DeclineItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						declineItemSerializer.Write(writer, (DeclineItem)responseObject);
					}

					
					if (responseObject.GetType() == typeof(ReplyToItem))
					{
						replyToItemSerializer = ReplyToItemXmlWriter.GetWriter("ReplyToItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						replyToItemSerializer.Write(writer, (ReplyToItem)responseObject);
					}
					
					if (responseObject.GetType() == typeof(ProposeNewTime))
					{
						proposeNewTimeSerializer = ProposeNewTimeXmlWriter.GetWriter("ProposeNewTime", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						proposeNewTimeSerializer.Write(writer, (ProposeNewTime)responseObject);
					}
					
				}
				
				
				writer.WriteEndElement ();
			}
			
			
			if (value.ReminderDueBySpecified)
				ValueWriter.Write(writer, value.ReminderDueBy, "ReminderDueBy", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.ReminderIsSetSpecified)
				ValueWriter.Write(writer, value.ReminderIsSet, "ReminderIsSet", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.ReminderNextTimeSpecified)
				ValueWriter.Write(writer, value.ReminderNextTime, "ReminderNextTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			// These values have no flag and go to the value writer unconditionally.
			ValueWriter.Write(writer, value.ReminderMinutesBeforeStart, "ReminderMinutesBeforeStart", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			ValueWriter.Write(writer, value.DisplayCc, "DisplayCc", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			ValueWriter.Write(writer, value.DisplayTo, "DisplayTo", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (value.HasAttachmentsSpecified)
				ValueWriter.Write(writer, value.HasAttachments, "HasAttachments", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				
			// Extended properties go in one after another with no wrapper. The exact-type test
			// skips subclasses of ExtendedProperty.
			if (value.ExtendedProperties != null)
			{
				foreach (ExtendedProperty property in value.ExtendedProperties)
				{
					if (property.GetType() == typeof(ExtendedProperty))
					{
						extendedPropertySerializer = ExtendedPropertyWriter.GetWriter("ExtendedProperty",
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						extendedPropertySerializer.Write(writer, property);
					}
				}

			}
			
			ValueWriter.Write(writer, value.Culture, "Culture", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			if (value.EffectiveRights != null)
			{
				effectiveRightsSerializer = EffectiveRightsXmlWriter.GetWriter("EffectiveRights", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				effectiveRightsSerializer.Write(writer, value.EffectiveRights);
			}
			
		
			ValueWriter.Write(writer, value.LastModifiedName, "LastModifiedName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.LastModifiedTimeSpecified)
				ValueWriter.Write(writer, value.LastModifiedTime, "LastModifiedTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.IsAssociatedSpecified)
				ValueWriter.Write(writer, value.IsAssociated, "IsAssociated", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			ValueWriter.Write(writer, value.WebClientReadFormQueryString, "WebClientReadFormQueryString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			ValueWriter.Write(writer, value.WebClientEditFormQueryString, "WebClientEditFormQueryString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			// The conversation id reuses the item id serializer type under another element name.
			// The field keeps whichever instance was fetched last.
			if (value.ConversationId != null)
			{
				itemIdSerializer = ItemIdXmlWriter.GetWriter("ConversationId", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				itemIdSerializer.Write(writer, value.ConversationId);
			}
			
			// UniqueBody, NormalizedBody and TextBody all use the body serializer and differ only
			// in element name.
			if (value.UniqueBody != null)
			{
				bodySerializer = BodyXmlWriter.GetObjectXmlWriter("UniqueBody", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				bodySerializer.Write(writer, value.UniqueBody);
			}
			
			if (value.Flag != null)
			{
				flagSerializer = FlagXmlWriter.GetWriter("Flag", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				flagSerializer.Write(writer, value.Flag);
			}
			
			ValueWriter.Write(writer, value.StoreEntryId, "StoreEntryId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			ValueWriter.Write(writer, value.InstanceKey, "InstanceKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			if (value.NormalizedBody != null)
			{
				bodySerializer = BodyXmlWriter.GetObjectXmlWriter("NormalizedBody", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				bodySerializer.Write(writer, value.NormalizedBody);
			}
			
			if (value.EntityExtractionResult != null)
			{
				entityExtractionResultSerializer = EntityExtractionResultXmlWriter.GetWriter("EntityExtractionResult", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				entityExtractionResultSerializer.Write(writer, value.EntityExtractionResult);
			}
			
			// PolicyTag and ArchiveTag share one retention tag serializer type.
			if (value.PolicyTag != null)
			{
				retentionTagSerializer = RetentionTagXmlWriter.GetWriter("PolicyTag", 
                        "http://schemas.microsoft.com/exchange/services/2006/types");
				
				retentionTagSerializer.Write(writer, value.PolicyTag);
			}
			
			if (value.ArchiveTag != null)
			{
				retentionTagSerializer = RetentionTagXmlWriter.GetWriter("ArchiveTag", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				retentionTagSerializer.Write(writer, value.ArchiveTag);
			}
			
			
			if (value.RetentionDateSpecified)
				ValueWriter.Write(writer, value.RetentionDate, "RetentionDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			
			ValueWriter.Write(writer, value.Preview, "Preview", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.RightsManagementLicenseData != null)
			{
				rightsManagementLicenseDataSerializer = RightsManagementLicenseDataXmlWriter.GetWriter("RightsManagementLicenseData", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				rightsManagementLicenseDataSerializer.Write(writer, value.RightsManagementLicenseData);
			}
			
			
			if (value.NextPredictedActionSpecified)
				ValueWriter.Write(writer, value.NextPredictedAction, "NextPredictedAction", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.GroupingActionSpecified)
				ValueWriter.Write(writer, value.GroupingAction, "GroupingAction", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			// Each reason is written as its own PredictedActionReason element inside the wrapper.
			if (value.PredictedActionReasons != null)
			{
				writer.WriteStartElement ("t", "PredictedActionReasons", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (PredictedActionReasonType reason in value.PredictedActionReasons)
				{
                    ValueWriter.Write(writer, reason, "PredictedActionReason", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
					
				}
				
				
				writer.WriteEndElement ();
			}
			
			
			if (value.IsClutterSpecified)
				ValueWriter.Write(writer, value.IsClutter, "IsClutter", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.BlockStatusSpecified)
				ValueWriter.Write(writer, value.BlockStatus, "BlockStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.HasBlockedImagesSpecified)
				ValueWriter.Write(writer, value.HasBlockedImages, "HasBlockedImages", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.TextBody != null)
			{
				bodySerializer = BodyXmlWriter.GetObjectXmlWriter("TextBody", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				bodySerializer.Write(writer, value.TextBody);
			}
			
			if (value.IconIndexSpecified)
				ValueWriter.Write(writer, value.IconIndex, "IconIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			// This closes the element only when one was opened, matching the start at the top.
			if (ElementName != null)
			{
				writer.WriteEndElement ();
			}
		}
	}
}
