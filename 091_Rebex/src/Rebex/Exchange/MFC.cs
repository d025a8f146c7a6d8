using System;
using System.Xml;


namespace Rebex.Exchange
{
	/// <summary>
	/// Writes every property of a generic item in schema order. Derived serializers such as DXC
	/// reuse it with a null element name and then add their own fields.
	/// </summary>
	internal class ItemXmlWriter: XmlObjectWriter<AWY>
	{
		
		private MimeContentXmlWriter mimeContentSerializer;
		
		private ItemIdXmlWriter itemIdSerializer;
		
		private HBC folderIdSerializer;
		
		private BodyXmlWriter bodySerializer;
		
		private ItemAttachmentXmlWriter itemAttachmentSerializer;
		
		private FileAttachmentXmlWriter fileAttachmentSerializer;
		
		private NDW internetMessageHeaderSerializer;
		
		private YCW removeItemSerializer;
		
		private IDW cancelCalendarItemSerializer;
		
		private OCW tentativelyAcceptItemSerializer;
		
		private BDW forwardItemSerializer;
		
		private SDW acceptSharingInvitationSerializer;
		
		private VDW suppressReadReceiptSerializer;
		
		private AcceptItemXmlWriter acceptItemSerializer;
		
		private ZDW addItemToMyCalendarSerializer;
		
		private FDW replyAllToItemSerializer;
		
        private CCW postReplyItemSerializer;
		
		private MDW declineItemSerializer;
 		
        private XDW replyToItemSerializer;
		
		private WCW proposeNewTimeSerializer;
		
		private ABC extendedPropertySerializer;
		
        private ACW effectiveRightsSerializer;
		
		private TCW flagSerializer;
		
		private JCW entityExtractionResultSerializer;
		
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
		
		public override void Write(System.Xml.XmlWriter writer, AWY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement (XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			
			// This order is the schema sequence for items. Reordering these blocks gives XML the
			// server may reject.
			if (value.D != null)
			{
				mimeContentSerializer = MimeContentXmlWriter.GetObjectXmlWriter("MimeContent", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				mimeContentSerializer.Write(writer, value.D);
			}
			
			if (value.C != null)
			{
				itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				itemIdSerializer.Write(writer, value.C);
			}
			
			if (value.O != null)
			{
				folderIdSerializer = HBC.YE("ParentFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				folderIdSerializer.Write(writer, value.O);
			}
			
			ValueWriter.Write(writer, value.A, "ItemClass", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
            ValueWriter.Write(writer, value.T, "Subject", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			// Value-type properties carry a flag for whether they were set, so unset values are
			// omitted rather than written as zero or false.
			if (value.R)
				ValueWriter.Write(writer, value.J, "Sensitivity", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.Q != null)
			{
				bodySerializer = BodyXmlWriter.GetObjectXmlWriter("Body", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				bodySerializer.Write(writer, value.Q);
			}
			
			// Only item and file attachments are written. Any other attachment type is skipped,
			// though the Attachments wrapper is still written.
			if (value.U != null)
			{
				writer.WriteStartElement ("t", "Attachments", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (HWY attachment in value.U )
				{
					// Exact-type matching means an attachment subclass matches neither branch.
					if (attachment.GetType() == typeof(BWY))
					{
						itemAttachmentSerializer = ItemAttachmentXmlWriter.GetObjectXmlWriter("ItemAttachment", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						itemAttachmentSerializer.Write(writer, (BWY)attachment);
					}
					
					if (attachment.GetType() == typeof(PWY))
					{
						fileAttachmentSerializer = FileAttachmentXmlWriter.GetObjectXmlWriter("FileAttachment", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						fileAttachmentSerializer.Write(writer, (PWY)attachment);
					}
					
				}
				
				
				writer.WriteEndElement ();
			}
			
			
			if (value.N)
				ValueWriter.Write(writer, value.L, "DateTimeReceived", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.Z)
				ValueWriter.Write(writer, value.V, "Size", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			// A null category list writes nothing. An empty list writes an empty Categories
			// element.
			if (value.I != null)
			{
				writer.WriteStartElement ("t", "Categories", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (string category in value.I)
				{
					ValueWriter.Write(writer, category, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
					
				}
				
				
				writer.WriteEndElement ();
			}
			
			
			if (value.M)
				ValueWriter.Write(writer, value.B, "Importance", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			
			
			
			ValueWriter.Write(writer, value.DC, "InReplyTo", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (value.YC)
				ValueWriter.Write(writer, value.WC, "IsSubmitted", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.AC)
				ValueWriter.Write(writer, value.OC, "IsDraft", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.JC)
				ValueWriter.Write(writer, value.TC, "IsFromMe", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.QC)
				ValueWriter.Write(writer, value.RC, "IsResend", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.UC)
				ValueWriter.Write(writer, value.KC, "IsUnmodified", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.GC != null)
			{
				writer.WriteStartElement ("t", "InternetMessageHeaders", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (POY header in value.GC )
				{
					internetMessageHeaderSerializer = NDW.YE("InternetMessageHeader", 
							"http://schemas.microsoft.com/exchange/services/2006/types");
					
					internetMessageHeaderSerializer.Write(writer, header);
				}
				
				
				writer.WriteEndElement ();
			}
			
			
			if (value.NC)
				ValueWriter.Write(writer, value.LC, "DateTimeSent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.SC)
				ValueWriter.Write(writer, value.EC, "DateTimeCreated", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			// Response objects are matched by exact type, like the item list. Unlisted types are
			// dropped inside the ResponseObjects wrapper.
			if (value.VC != null)
			{
				writer.WriteStartElement ("t", "ResponseObjects", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (RWY responseObject in value.VC )
				{
					if (responseObject.GetType() == typeof(QAY))
					{
						removeItemSerializer = YCW.YE("RemoveItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						removeItemSerializer.Write(writer, (QAY)responseObject);
					}
					
					if (responseObject.GetType() == typeof(CAY))
					{
						cancelCalendarItemSerializer = IDW.YE("CancelCalendarItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						cancelCalendarItemSerializer.Write(writer, (CAY)responseObject);
					}
					
					if (responseObject.GetType() == typeof(KAY))
					{
						tentativelyAcceptItemSerializer = OCW.YE("TentativelyAcceptItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						tentativelyAcceptItemSerializer.Write(writer, (KAY)responseObject);
					}
					
					if (responseObject.GetType() == typeof(WAY))
					{
						forwardItemSerializer = BDW.YE("ForwardItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						forwardItemSerializer.Write(writer, (WAY)responseObject);
					}
					
					if (responseObject.GetType() == typeof(BOY))
					{
						acceptSharingInvitationSerializer = SDW.YE("AcceptSharingInvitation", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						acceptSharingInvitationSerializer.Write(writer, (BOY)responseObject);
					}
					
					if (responseObject.GetType() == typeof(FOY))
					{
						suppressReadReceiptSerializer = VDW.YE("SuppressReadReceipt", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						suppressReadReceiptSerializer.Write(writer, (FOY)responseObject);
					}
					
					if (responseObject.GetType() == typeof(UWY))
					{
						acceptItemSerializer = AcceptItemXmlWriter.GetObjectXmlWriter("AcceptItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						acceptItemSerializer.Write(writer, (UWY)responseObject);
					}
					
					if (responseObject.GetType() == typeof(XOY))
					{
						addItemToMyCalendarSerializer = ZDW.YE("AddItemToMyCalendar", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						addItemToMyCalendarSerializer.Write(writer, (XOY)responseObject);
					}


					if (responseObject.GetType() == typeof(YAY))
					{
						replyAllToItemSerializer = FDW.YE("ReplyAllToItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						replyAllToItemSerializer.Write(writer, (YAY)responseObject);
					}
					
					if (responseObject.GetType() == typeof(JAY))
					{
						postReplyItemSerializer = CCW.YE("PostReplyItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						postReplyItemSerializer.Write(writer, (JAY)responseObject);
					}
					
					if (responseObject.GetType() == typeof(AAY))
					{
						declineItemSerializer = MDW.YE("DeclineItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						declineItemSerializer.Write(writer, (AAY)responseObject);
					}

					
					if (responseObject.GetType() == typeof(OAY))
					{
						replyToItemSerializer = XDW.YE("ReplyToItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						replyToItemSerializer.Write(writer, (OAY)responseObject);
					}
					
					if (responseObject.GetType() == typeof(RAY))
					{
						proposeNewTimeSerializer = WCW.YE("ProposeNewTime", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						proposeNewTimeSerializer.Write(writer, (RAY)responseObject);
					}
					
				}
				
				
				writer.WriteEndElement ();
			}
			
			
			if (value.HC)
				ValueWriter.Write(writer, value.ZC, "ReminderDueBy", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.IC)
				ValueWriter.Write(writer, value.PC, "ReminderIsSet", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.FC)
				ValueWriter.Write(writer, value.BC, "ReminderNextTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			// These values have no flag and go to the value writer unconditionally.
			ValueWriter.Write(writer, value.XC, "ReminderMinutesBeforeStart", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			ValueWriter.Write(writer, value.MC, "DisplayCc", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			ValueWriter.Write(writer, value.DW, "DisplayTo", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (value.WW)
				ValueWriter.Write(writer, value.CW, "HasAttachments", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				
			// Extended properties go in one after another with no wrapper. The exact-type test
			// skips subclasses of UDY.
			if (value.YW != null)
			{
				foreach (UDY property in value.YW)
				{
					if (property.GetType() == typeof(UDY))
					{
						extendedPropertySerializer = ABC.YE("ExtendedProperty",
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						extendedPropertySerializer.Write(writer, property);
					}
				}

			}
			
			ValueWriter.Write(writer, value.OW, "Culture", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			if (value.AW != null)
			{
				effectiveRightsSerializer = ACW.YE("EffectiveRights", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				effectiveRightsSerializer.Write(writer, value.AW);
			}
			
		
			ValueWriter.Write(writer, value.TW, "LastModifiedName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.RW)
				ValueWriter.Write(writer, value.JW, "LastModifiedTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.KW)
				ValueWriter.Write(writer, value.QW, "IsAssociated", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			ValueWriter.Write(writer, value.UW, "WebClientReadFormQueryString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			ValueWriter.Write(writer, value.GW, "WebClientEditFormQueryString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			// The conversation id reuses the item id serializer type under another element name.
			// The field keeps whichever instance was fetched last.
			if (value.LW != null)
			{
				itemIdSerializer = ItemIdXmlWriter.GetWriter("ConversationId", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				itemIdSerializer.Write(writer, value.LW);
			}
			
			// UniqueBody, NormalizedBody and TextBody all use the body serializer and differ only
			// in element name.
			if (value.NW != null)
			{
				bodySerializer = BodyXmlWriter.GetObjectXmlWriter("UniqueBody", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				bodySerializer.Write(writer, value.NW);
			}
			
			if (value.EW != null)
			{
				flagSerializer = TCW.YE("Flag", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				flagSerializer.Write(writer, value.EW);
			}
			
			ValueWriter.Write(writer, value.SW, "StoreEntryId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			ValueWriter.Write(writer, value.VW, "InstanceKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			if (value.ZW != null)
			{
				bodySerializer = BodyXmlWriter.GetObjectXmlWriter("NormalizedBody", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				bodySerializer.Write(writer, value.ZW);
			}
			
			if (value.HW != null)
			{
				entityExtractionResultSerializer = JCW.YE("EntityExtractionResult", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				entityExtractionResultSerializer.Write(writer, value.HW);
			}
			
			// PolicyTag and ArchiveTag share one retention tag serializer type.
			if (value.PW != null)
			{
				retentionTagSerializer = RetentionTagXmlWriter.GetWriter("PolicyTag", 
                        "http://schemas.microsoft.com/exchange/services/2006/types");
				
				retentionTagSerializer.Write(writer, value.PW);
			}
			
			if (value.IW != null)
			{
				retentionTagSerializer = RetentionTagXmlWriter.GetWriter("ArchiveTag", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				retentionTagSerializer.Write(writer, value.IW);
			}
			
			
			if (value.FW)
				ValueWriter.Write(writer, value.BW, "RetentionDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			
			ValueWriter.Write(writer, value.XW, "Preview", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.MW != null)
			{
				rightsManagementLicenseDataSerializer = RightsManagementLicenseDataXmlWriter.GetWriter("RightsManagementLicenseData", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				rightsManagementLicenseDataSerializer.Write(writer, value.MW);
			}
			
			
			if (value.CY)
				ValueWriter.Write(writer, value.DY, "NextPredictedAction", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.YY)
				ValueWriter.Write(writer, value.WY, "GroupingAction", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			// Each reason is written as its own PredictedActionReason element inside the wrapper.
			if (value.OY != null)
			{
				writer.WriteStartElement ("t", "PredictedActionReasons", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (PredictedActionReasonType reason in value.OY)
				{
                    ValueWriter.Write(writer, reason, "PredictedActionReason", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
					
				}
				
				
				writer.WriteEndElement ();
			}
			
			
			if (value.TY)
				ValueWriter.Write(writer, value.AY, "IsClutter", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.RY)
				ValueWriter.Write(writer, value.JY, "BlockStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.KY)
				ValueWriter.Write(writer, value.QY, "HasBlockedImages", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.UY != null)
			{
				bodySerializer = BodyXmlWriter.GetObjectXmlWriter("TextBody", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				bodySerializer.Write(writer, value.UY);
			}
			
			if (value.LY)
				ValueWriter.Write(writer, value.GY, "IconIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			// This closes the element only when one was opened, matching the start at the top.
			if (ElementName != null)
			{
				writer.WriteEndElement ();
			}
		}
	}
}
