using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
namespace Rebex.Exchange {
	/// <summary>
	/// Maps each request, header and item type to the reader/writer that emits its element, and
	/// writes complete SOAP envelopes from them.
	/// </summary>
	class SoapEnvelopeWriter
	{
		private static Dictionary<Type, XmlObjectWriter> serializers = new Dictionary<Type, XmlObjectWriter>();
		/// <summary>
		/// Each type may be registered once; Dictionary.Add throws on a duplicate key, which would
		/// make the type initializer fail and the whole class unusable.
		/// </summary>
		static SoapEnvelopeWriter()
		{
			// Operation requests live in the messages namespace, written with the "m" prefix
			// declared on the envelope.
			SoapEnvelopeWriter.serializers.Add(typeof(JHY), GetImItemListRequestSerializer.GetInstance("GetImItemList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(THY), GetImItemsRequestSerializer.GetInstance("GetImItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(AHY), RemoveContactFromImListRequestSerializer.GetInstance("RemoveContactFromImList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(OHY), RemoveDistributionGroupFromImListRequestSerializer.GetInstance("RemoveDistributionGroupFromImList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(YHY), RemoveImGroupRequestSerializer.GetInstance("RemoveImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(WHY), SetImGroupRequestSerializer.GetInstance("SetImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(CHY), SetImListMigrationCompletedRequestSerializer.GetInstance("SetImListMigrationCompleted", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(DHY), EmptyRequestSerializer1.GetInstance("GetUserRetentionPolicyTags", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(SHY), InstallAppRequestSerializer.GetInstance("InstallApp", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(EHY), UninstallAppRequestSerializer.GetInstance("UninstallApp", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(NHY), DisableAppRequestSerializer.GetInstance("DisableApp", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(ZHY), EmptyRequestSerializer2.GetInstance("GetAppMarketplaceUrl", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(MZY), GetUserPhotoRequestSerializer.GetInstance("GetUserPhoto", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(SPY), GetRoomListsRequestSerializer.GetWriter("GetRoomLists", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(EPY), GetRoomsRequestSerializer.GetWriter("GetRooms", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(UPY), FindMessageTrackingReportRequestSerializer.GetWriter("FindMessageTrackingReport", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(KPY), GetMessageTrackingReportRequestSerializer.GetWriter("GetMessageTrackingReport", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GBY), FindConversationRequestSerializer.GetWriter("FindConversation", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(UBY), ApplyConversationActionRequestSerializer.GetWriter("ApplyConversationAction", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(XHY), GetConversationItemsRequestSerializer.GetInstance("GetConversationItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(KBY), FindPeopleRequestSerializer.GetWriter("FindPeople", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(QBY), GetPersonaRequestSerializer.GetWriter("GetPersona", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(QPY), GetInboxRulesRequestSerializer.GetWriter("GetInboxRules", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(RPY), UpdateInboxRulesRequestSerializer.GetWriter("UpdateInboxRules", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(DBY), GetPasswordExpirationDateRequestSerializer.GetWriter("GetPasswordExpirationDate", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(TPY), GetSearchableMailboxesRequestSerializer.GetWriter("GetSearchableMailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(APY), SearchMailboxesRequestSerializer.GetWriter("SearchMailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(OPY), GetDiscoverySearchConfigurationRequestSerializer.GetWriter("GetDiscoverySearchConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(YPY), GetHoldOnMailboxesRequestSerializer.GetWriter("GetHoldOnMailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(WPY), SetHoldOnMailboxesRequestSerializer.GetWriter("SetHoldOnMailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(CPY), GetNonIndexableItemStatisticsRequestSerializer.GetWriter("GetNonIndexableItemStatistics", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(DPY), GetNonIndexableItemDetailsRequestSerializer.GetWriter("GetNonIndexableItemDetails", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(MHY), MarkAllItemsAsReadRequestSerializer.GetWriter("MarkAllItemsAsRead", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(VHY), MarkAsJunkRequestSerializer.GetInstance("MarkAsJunk", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(HHY), EmptyRequestSerializer3.GetInstance("GetAppManifests", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(LHY), AddNewImContactToGroupRequestSerializer.GetInstance("AddNewImContactToGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GHY), AddNewTelUriContactToGroupRequestSerializer.GetInstance("AddNewTelUriContactToGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(UHY), RemoveImContactFromGroupRequestSerializer.GetInstance("AddImContactToGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(KHY), AddImContactToGroupRequestSerializer.GetInstance("RemoveImContactFromGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(QHY), AddImGroupRequestSerializer.GetInstance("AddImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(RHY), AddDistributionGroupToImListRequestSerializer.GetInstance("AddDistributionGroupToImList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(NBY), SendItemRequestSerializer.GetWriter("SendItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(ZBY), CopyItemRequestSerializer.GetInstance("MoveItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(VBY), MoveItemRequestSerializer.GetInstance("CopyItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(EBY), ArchiveItemRequestSerializer.GetInstance("ArchiveItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(ABY), CreateAttachmentRequestSerializer.GetWriter("CreateAttachment", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(OBY), DeleteAttachmentRequestSerializer.GetWriter("DeleteAttachment", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(YBY), GetAttachmentRequestSerializer.GetWriter("GetAttachment", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(WBY), GetClientAccessTokenRequestSerializer.GetWriter("GetClientAccessToken", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(OIY), GetDelegateRequestSerializer.GetWriter("GetDelegate", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(YIY), AddDelegateRequestSerializer.GetWriter("AddDelegate", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(WIY), RemoveDelegateRequestSerializer.GetWriter("RemoveDelegate", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(CIY), UpdateDelegateRequestSerializer.GetWriter("UpdateDelegate", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(BPY), CreateUserConfigurationRequestSerializer.GetWriter("CreateUserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(IPY), DeleteUserConfigurationRequestSerializer.GetWriter("DeleteUserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(PPY), GetUserConfigurationRequestSerializer.GetWriter("GetUserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(HPY), UpdateUserConfigurationRequestSerializer.GetWriter("UpdateUserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(RIY), GetUserAvailabilityRequestSerializer.GetWriter("GetUserAvailabilityRequestType", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(JIY), GetUserOofSettingsRequestSerializer.GetWriter("GetUserOofSettingsRequest", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(TIY), SetUserOofSettingsRequestSerializer.GetWriter("SetUserOofSettingsRequest", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GPY), GetServiceConfigurationRequestSerializer.GetWriter("GetServiceConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(MIY), GetMailTipsRequestSerializer.GetWriter("GetMailTips", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(XIY), PlayOnPhoneRequestSerializer.GetWriter("PlayOnPhone", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(FIY), GetPhoneCallInformationRequestSerializer.GetWriter("GetPhoneCallInformation", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(BIY), DisconnectPhoneCallRequestSerializer.GetWriter("DisconnectPhoneCall", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(MPY), GetSharingMetadataRequestSerializer.GetWriter("GetSharingMetadata", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(XPY), RefreshSharingFolderRequestSerializer.GetWriter("RefreshSharingFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(FPY), GetSharingFolderRequestSerializer.GetWriter("GetSharingFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(ZPY), SetTeamMailboxRequestSerializer.GetWriter("SetTeamMailbox", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(VPY), UnpinTeamMailboxRequestSerializer.GetWriter("UnpinTeamMailbox", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(CBY), ResolveNamesRequestSerializer.GetWriter("ResolveNames", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(VIY), ExpandDLRequestSerializer.GetWriter("ExpandDL", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(SIY), GetServerTimeZonesRequestSerializer.GetWriter("GetServerTimeZones", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(AFY), FindFolderRequestSerializer.GetInstance("FindFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(LBY), FindItemRequestSerializer.GetWriter("FindItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(QFY), FolderRequestWriter.GetInstance("GetFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(RFY), ItemsRequestWriter.GetInstance("UploadItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(JFY), ItemIdsRequestWriter.GetInstance("ExportItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(AIY), ConvertIdRequestSerializer.GetWriter("ConvertId", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(TFY), CreateFolderRequestSerializer.GetInstance("CreateFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(XBY), CreateFolderPathRequestSerializer.GetInstance("CreateFolderPath", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(OFY), DeleteFolderRequestSerializer.GetInstance("DeleteFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(YFY), EmptyFolderRequestSerializer.GetInstance("EmptyFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(MBY), UpdateFolderRequestSerializer.GetInstance("UpdateFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(WFY), CopyFolderRequestSerializer.GetInstance("MoveFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(CFY), MoveFolderRequestSerializer.GetInstance("CopyFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(NIY), SubscribeRequestSerializer.GetWriter("Subscribe", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(LIY), UnsubscribeRequestSerializer.GetWriter("Unsubscribe", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GIY), GetEventsRequestSerializer.GetWriter("GetEvents", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(UIY), GetStreamingEventsRequestSerializer.GetWriter("GetStreamingEvents", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(KIY), SyncFolderHierarchyRequestSerializer.GetWriter("SyncFolderHierarchy", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(QIY), SyncFolderItemsRequestSerializer.GetWriter("SyncFolderItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(EIY), CreateManagedFolderRequestSerializer.GetWriter("CreateManagedFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(FBY), GetItemRequestSerializer.GetInstance("GetItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(BBY), CreateItemRequestSerializer.GetInstance("CreateItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(HBY), DeleteItemRequestSerializer.GetInstance("DeleteItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(IBY), UpdateItemRequestSerializer.GetInstance("UpdateItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(PBY), UpdateItemInRecoverableItemsRequestSerializer.GetInstance("UpdateItemInRecoverableItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			// Headers and item types live in the types namespace, written with the "t" prefix
			// declared on the envelope.
			SoapEnvelopeWriter.serializers.Add(typeof(MailboxCultureType), TextElementSerializer.GetInstance("MailboxCulture", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(ServerVersionInfo), ServerVersionInfoWriter.GetInstance("ServerVersionInfo", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(TimeZoneContextType), TimeZoneContextWriter.GetInstance("TimeZoneContext", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(ExchangeImpersonationType), ImpersonationWriter.GetInstance("ExchangeImpersonation", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(RequestServerVersion), RequestServerVersionWriter.GetInstance("RequestServerVersion", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(ManagementRoleType), ManagementRoleWriter.GetInstance("ManagementRoleType", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(DateTimePrecisionType), StringArrayWriter.GetInstance("DateTimePrecisionType", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(MeetingMessage), MeetingMessageXmlWriter.GetWriter("MeetingMessage", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(CalendarItem), CalendarItemXmlWriter.GetObjectXmlWriter("CalendarItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(AcceptSharingInvitation), AcceptSharingInvitationXmlWriter.GetWriter("AcceptSharingInvitation", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(MeetingResponse), MeetingResponseXmlWriter.GetWriter("MeetingResponse", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(TWY), MessageXmlWriter.GetWriter("Message", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(PostItem), PostItemXmlWriter.GetWriter("PostItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(PostReplyItem), PostReplyItemXmlWriter.GetWriter("PostReplyItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(RemoveItem), RemoveItemXmlWriter.GetWriter("RemoveItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(ReplyAllToItem), ReplyAllToItemXmlWriter.GetWriter("ReplyAllToItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(ReplyToItem), ReplyToItemXmlWriter.GetWriter("ReplyToItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(SuppressReadReceipt), SuppressReadReceiptXmlWriter.GetWriter("SuppressReadReceipt", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(ZOY), TaskXmlWriter.GetWriter("Task", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(TentativelyAcceptItem), TentativelyAcceptItemXmlWriter.GetWriter("TentativelyAcceptItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(TOY), ContactXmlWriter.GetWriter("Contact", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(MeetingRequest), MeetingRequestXmlWriter.GetWriter("MeetingRequest", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(CancelCalendarItem), CancelCalendarItemXmlWriter.GetWriter("CancelCalendarItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(AAY), DeclineItemXmlWriter.GetWriter("DeclineItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(DistributionList), DistributionListXmlWriter.GetWriter("DistributionList", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(ForwardItem), ForwardItemXmlWriter.GetWriter("ForwardItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(AWY), ItemXmlWriter.GetWriter("Item", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(MeetingCancellation), MeetingCancellationXmlWriter.GetWriter("MeetingCancellation", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(AcceptItem), AcceptItemXmlWriter.GetObjectXmlWriter("AcceptItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
		}
		/// <summary>
		/// Writes the envelope into the builder as UTF-8 without a byte order mark and without an
		/// XML declaration, so the text can be sent as is.
		/// </summary>
		public void WriteEnvelope(StringBuilder builder, object body, params SoapHeader[] headers)
		{
			XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
			xmlWriterSettings.Encoding = new UTF8Encoding(false);
			xmlWriterSettings.OmitXmlDeclaration = true;
			XmlWriter xmlWriter = XmlWriter.Create(builder, xmlWriterSettings);
			try
			{
				this.WriteEnvelope(xmlWriter, body, headers);
			}
			finally
			{
				if (xmlWriter != null)
				{
					((IDisposable)xmlWriter).Dispose();
				}
			}
		}
		public static XmlObjectWriter FindWriter(Type type)
		{
			// Throws KeyNotFoundException for a type with no registered writer, including
			// subclasses of a registered type, because lookup uses the exact runtime type.
			return SoapEnvelopeWriter.serializers[type];
		}
		/// <summary>
		/// The namespace declarations go on the Envelope so the writers for body and headers can
		/// use the "xsi", "m" and "t" prefixes without redeclaring them.
		/// </summary>
		public void WriteEnvelope(XmlWriter writer, object body, params SoapHeader[] headers)
		{
			writer.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
			writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
			writer.WriteAttributeString("xmlns", "m", null, "http://schemas.microsoft.com/exchange/services/2006/messages");
			writer.WriteAttributeString("xmlns", "t", null, "http://schemas.microsoft.com/exchange/services/2006/types");
			// A null header array omits the Header element entirely; an empty array still writes
			// an empty Header.
			if (headers != null)
			{
				writer.WriteStartElement("soap", "Header", "http://schemas.xmlsoap.org/soap/envelope/");
				SoapHeader[] array = headers;
				int i = 0;
				while (i < array.Length)
				{
					SoapHeader header = array[i];
					// Each header is written by the writer registered for its exact runtime type,
					// in the order given.
					XmlObjectWriter headerSerializer = SoapEnvelopeWriter.FindWriter(header.GetType());
					headerSerializer.WriteObject(writer, header);
					i++;
				}
				writer.WriteEndElement();
			}
			writer.WriteStartElement("soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
			// The body must not be null, since its runtime type selects the writer.
			XmlObjectWriter bodySerializer = SoapEnvelopeWriter.FindWriter(body.GetType());
			bodySerializer.WriteObject(writer, body);
			// Closes Body, then Envelope; the flush pushes buffered output to the underlying
			// target before returning.
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.Flush();
		}
	}
}
