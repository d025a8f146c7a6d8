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
			SoapEnvelopeWriter.serializers.Add(typeof(GetImItemListType), GetImItemListRequestSerializer.GetInstance("GetImItemList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetImItemsType), GetImItemsRequestSerializer.GetInstance("GetImItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(RemoveContactFromImListType), RemoveContactFromImListRequestSerializer.GetInstance("RemoveContactFromImList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(RemoveDistributionGroupFromImListType), RemoveDistributionGroupFromImListRequestSerializer.GetInstance("RemoveDistributionGroupFromImList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(RemoveImGroupType), RemoveImGroupRequestSerializer.GetInstance("RemoveImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(SetImGroupType), SetImGroupRequestSerializer.GetInstance("SetImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(SetImListMigrationCompletedType), SetImListMigrationCompletedRequestSerializer.GetInstance("SetImListMigrationCompleted", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetUserRetentionPolicyTagsType), EmptyRequestSerializer1.GetInstance("GetUserRetentionPolicyTags", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(InstallAppType), InstallAppRequestSerializer.GetInstance("InstallApp", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(UninstallAppType), UninstallAppRequestSerializer.GetInstance("UninstallApp", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(DisableAppType), DisableAppRequestSerializer.GetInstance("DisableApp", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetAppMarketplaceUrlType), EmptyRequestSerializer2.GetInstance("GetAppMarketplaceUrl", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetUserPhotoType), GetUserPhotoRequestSerializer.GetInstance("GetUserPhoto", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetRoomListsType), GetRoomListsRequestSerializer.GetWriter("GetRoomLists", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetRoomsType), GetRoomsRequestSerializer.GetWriter("GetRooms", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(FindMessageTrackingReportRequestType), FindMessageTrackingReportRequestSerializer.GetWriter("FindMessageTrackingReport", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetMessageTrackingReportRequestType), GetMessageTrackingReportRequestSerializer.GetWriter("GetMessageTrackingReport", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(FindConversationType), FindConversationRequestSerializer.GetWriter("FindConversation", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(ApplyConversationActionType), ApplyConversationActionRequestSerializer.GetWriter("ApplyConversationAction", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetConversationItemsType), GetConversationItemsRequestSerializer.GetInstance("GetConversationItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(FindPeopleType), FindPeopleRequestSerializer.GetWriter("FindPeople", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetPersonaType), GetPersonaRequestSerializer.GetWriter("GetPersona", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetInboxRulesType), GetInboxRulesRequestSerializer.GetWriter("GetInboxRules", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(UpdateInboxRulesType), UpdateInboxRulesRequestSerializer.GetWriter("UpdateInboxRules", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetPasswordExpirationDateType), GetPasswordExpirationDateRequestSerializer.GetWriter("GetPasswordExpirationDate", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetSearchableMailboxesType), GetSearchableMailboxesRequestSerializer.GetWriter("GetSearchableMailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(SearchMailboxesType), SearchMailboxesRequestSerializer.GetWriter("SearchMailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetDiscoverySearchConfigurationType), GetDiscoverySearchConfigurationRequestSerializer.GetWriter("GetDiscoverySearchConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetHoldOnMailboxesType), GetHoldOnMailboxesRequestSerializer.GetWriter("GetHoldOnMailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(SetHoldOnMailboxesType), SetHoldOnMailboxesRequestSerializer.GetWriter("SetHoldOnMailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetNonIndexableItemStatisticsType), GetNonIndexableItemStatisticsRequestSerializer.GetWriter("GetNonIndexableItemStatistics", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetNonIndexableItemDetailsType), GetNonIndexableItemDetailsRequestSerializer.GetWriter("GetNonIndexableItemDetails", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(MarkAllItemsAsReadType), MarkAllItemsAsReadRequestSerializer.GetWriter("MarkAllItemsAsRead", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(MarkAsJunkType), MarkAsJunkRequestSerializer.GetInstance("MarkAsJunk", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetAppManifestsType), EmptyRequestSerializer3.GetInstance("GetAppManifests", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(AddNewImContactToGroupType), AddNewImContactToGroupRequestSerializer.GetInstance("AddNewImContactToGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(AddNewTelUriContactToGroupType), AddNewTelUriContactToGroupRequestSerializer.GetInstance("AddNewTelUriContactToGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(AddImContactToGroupType), AddImContactToGroupRequestSerializer.GetInstance("AddImContactToGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(RemoveImContactFromGroupType), RemoveImContactFromGroupRequestSerializer.GetInstance("RemoveImContactFromGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(AddImGroupType), AddImGroupRequestSerializer.GetInstance("AddImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(AddDistributionGroupToImListType), AddDistributionGroupToImListRequestSerializer.GetInstance("AddDistributionGroupToImList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(SendItemType), SendItemRequestSerializer.GetWriter("SendItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(MoveItemType), MoveItemRequestSerializer.GetInstance("MoveItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(CopyItemType), CopyItemRequestSerializer.GetInstance("CopyItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(ArchiveItemType), ArchiveItemRequestSerializer.GetInstance("ArchiveItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(CreateAttachmentType), CreateAttachmentRequestSerializer.GetWriter("CreateAttachment", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(DeleteAttachmentType), DeleteAttachmentRequestSerializer.GetWriter("DeleteAttachment", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetAttachmentType), GetAttachmentRequestSerializer.GetWriter("GetAttachment", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetClientAccessTokenType), GetClientAccessTokenRequestSerializer.GetWriter("GetClientAccessToken", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetDelegateType), GetDelegateRequestSerializer.GetWriter("GetDelegate", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(AddDelegateType), AddDelegateRequestSerializer.GetWriter("AddDelegate", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(RemoveDelegateType), RemoveDelegateRequestSerializer.GetWriter("RemoveDelegate", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(UpdateDelegateType), UpdateDelegateRequestSerializer.GetWriter("UpdateDelegate", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(CreateUserConfigurationType), CreateUserConfigurationRequestSerializer.GetWriter("CreateUserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(DeleteUserConfigurationType), DeleteUserConfigurationRequestSerializer.GetWriter("DeleteUserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetUserConfigurationType), GetUserConfigurationRequestSerializer.GetWriter("GetUserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(UpdateUserConfigurationType), UpdateUserConfigurationRequestSerializer.GetWriter("UpdateUserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetUserAvailabilityRequestType), GetUserAvailabilityRequestSerializer.GetWriter("GetUserAvailabilityRequestType", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetUserOofSettingsRequestType), GetUserOofSettingsRequestSerializer.GetWriter("GetUserOofSettingsRequest", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(SetUserOofSettingsRequestType), SetUserOofSettingsRequestSerializer.GetWriter("SetUserOofSettingsRequest", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetServiceConfigurationType), GetServiceConfigurationRequestSerializer.GetWriter("GetServiceConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetMailTipsType), GetMailTipsRequestSerializer.GetWriter("GetMailTips", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(PlayOnPhoneType), PlayOnPhoneRequestSerializer.GetWriter("PlayOnPhone", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetPhoneCallInformationType), GetPhoneCallInformationRequestSerializer.GetWriter("GetPhoneCallInformation", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(DisconnectPhoneCallType), DisconnectPhoneCallRequestSerializer.GetWriter("DisconnectPhoneCall", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetSharingMetadataType), GetSharingMetadataRequestSerializer.GetWriter("GetSharingMetadata", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(RefreshSharingFolderType), RefreshSharingFolderRequestSerializer.GetWriter("RefreshSharingFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetSharingFolderType), GetSharingFolderRequestSerializer.GetWriter("GetSharingFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(SetTeamMailboxType), SetTeamMailboxRequestSerializer.GetWriter("SetTeamMailbox", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(UnpinTeamMailboxType), UnpinTeamMailboxRequestSerializer.GetWriter("UnpinTeamMailbox", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(ResolveNamesType), ResolveNamesRequestSerializer.GetWriter("ResolveNames", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(ExpandDLType), ExpandDLRequestSerializer.GetWriter("ExpandDL", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetServerTimeZonesType), GetServerTimeZonesRequestSerializer.GetWriter("GetServerTimeZones", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(FindFolderType), FindFolderRequestSerializer.GetInstance("FindFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(FindItemType), FindItemRequestSerializer.GetWriter("FindItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetFolderType), FolderRequestWriter.GetInstance("GetFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(UploadItemsType), ItemsRequestWriter.GetInstance("UploadItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(ExportItemsType), ItemIdsRequestWriter.GetInstance("ExportItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(ConvertIdType), ConvertIdRequestSerializer.GetWriter("ConvertId", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(CreateFolderType), CreateFolderRequestSerializer.GetInstance("CreateFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(CreateFolderPathType), CreateFolderPathRequestSerializer.GetInstance("CreateFolderPath", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(DeleteFolderType), DeleteFolderRequestSerializer.GetInstance("DeleteFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(EmptyFolderType), EmptyFolderRequestSerializer.GetInstance("EmptyFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(UpdateFolderType), UpdateFolderRequestSerializer.GetInstance("UpdateFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(MoveFolderType), MoveFolderRequestSerializer.GetInstance("MoveFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(CopyFolderType), CopyFolderRequestSerializer.GetInstance("CopyFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(SubscribeType), SubscribeRequestSerializer.GetWriter("Subscribe", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(UnsubscribeType), UnsubscribeRequestSerializer.GetWriter("Unsubscribe", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetEventsType), GetEventsRequestSerializer.GetWriter("GetEvents", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetStreamingEventsType), GetStreamingEventsRequestSerializer.GetWriter("GetStreamingEvents", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(SyncFolderHierarchyType), SyncFolderHierarchyRequestSerializer.GetWriter("SyncFolderHierarchy", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(SyncFolderItemsType), SyncFolderItemsRequestSerializer.GetWriter("SyncFolderItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(CreateManagedFolderType), CreateManagedFolderRequestSerializer.GetWriter("CreateManagedFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(GetItemType), GetItemRequestSerializer.GetInstance("GetItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(CreateItemType), CreateItemRequestSerializer.GetInstance("CreateItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(DeleteItemType), DeleteItemRequestSerializer.GetInstance("DeleteItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(UpdateItemType), UpdateItemRequestSerializer.GetInstance("UpdateItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			SoapEnvelopeWriter.serializers.Add(typeof(UpdateItemInRecoverableItemsType), UpdateItemInRecoverableItemsRequestSerializer.GetInstance("UpdateItemInRecoverableItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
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
			SoapEnvelopeWriter.serializers.Add(typeof(Message), MessageXmlWriter.GetWriter("Message", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(PostItem), PostItemXmlWriter.GetWriter("PostItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(PostReplyItem), PostReplyItemXmlWriter.GetWriter("PostReplyItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(RemoveItem), RemoveItemXmlWriter.GetWriter("RemoveItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(ReplyAllToItem), ReplyAllToItemXmlWriter.GetWriter("ReplyAllToItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(ReplyToItem), ReplyToItemXmlWriter.GetWriter("ReplyToItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(SuppressReadReceipt), SuppressReadReceiptXmlWriter.GetWriter("SuppressReadReceipt", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(TaskItem), TaskXmlWriter.GetWriter("Task", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(TentativelyAcceptItem), TentativelyAcceptItemXmlWriter.GetWriter("TentativelyAcceptItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(Contact), ContactXmlWriter.GetWriter("Contact", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(MeetingRequest), MeetingRequestXmlWriter.GetWriter("MeetingRequest", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(CancelCalendarItem), CancelCalendarItemXmlWriter.GetWriter("CancelCalendarItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(DeclineItem), DeclineItemXmlWriter.GetWriter("DeclineItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(DistributionList), DistributionListXmlWriter.GetWriter("DistributionList", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(ForwardItem), ForwardItemXmlWriter.GetWriter("ForwardItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			SoapEnvelopeWriter.serializers.Add(typeof(Item), ItemXmlWriter.GetWriter("Item", "http://schemas.microsoft.com/exchange/services/2006/types"));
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
