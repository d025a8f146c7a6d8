using Rebex;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Xml;
namespace Rebex.Exchange {
	internal class SoapEnvelopeReader : XmlObjectReader {
		Dictionary<Type, XmlObjectReader> serializers;

		public SoapEnvelopeReader()
			: base("Envelope")
		{
			// Keyed by the CLR response type, so callers pick a reader with typeof(T).
			// Dictionary.Add throws ArgumentException on a duplicate key, so each type may be
			// registered only once.
			serializers = new Dictionary<Type, XmlObjectReader>();
			serializers.Add(typeof(GetImItemListResponse), GetImItemListResponseReader.GetReader("GetImItemListResponse"));
			serializers.Add(typeof(GetImItemsResponse), GetImItemsResponseReader.GetReader("GetImItemsResponse"));
			serializers.Add(typeof(RemoveContactFromImListResponse), RemoveContactFromImListResponseReader.GetReader("RemoveContactFromImListResponse"));
			serializers.Add(typeof(RemoveDistributionGroupFromImListResponse), RemoveDistributionGroupFromImListResponseReader.GetReader("RemoveDistributionGroupFromImListResponse"));
			serializers.Add(typeof(RemoveImGroupResponse), RemoveImGroupResponseReader.GetReader("RemoveImGroupResponse"));
			serializers.Add(typeof(SetImGroupResponse), SetImGroupResponseReader.GetReader("SetImGroupResponse"));
			serializers.Add(typeof(SetImListMigrationCompletedResponse), SetImListMigrationCompletedResponseReader.GetReader("SetImListMigrationCompletedResponse"));
			serializers.Add(typeof(GetUserRetentionPolicyTagsResponse), GetUserRetentionPolicyTagsResponseReader.GetReader("GetUserRetentionPolicyTagsResponse"));
			serializers.Add(typeof(InstallAppResponse), InstallAppResponseReader.GetReader("InstallAppResponse"));
			serializers.Add(typeof(UninstallAppResponse), UninstallAppResponseReader.GetReader("UninstallAppResponse"));
			serializers.Add(typeof(DisableAppResponse), DisableAppResponseReader.GetReader("DisableAppResponse"));
			serializers.Add(typeof(GetAppMarketplaceUrlResponse), GetAppMarketplaceUrlResponseReader.GetReader("GetAppMarketplaceUrlResponse"));
			serializers.Add(typeof(GetUserPhotoResponse), GetUserPhotoResponseReader.GetReader("GetUserPhotoResponse"));
			serializers.Add(typeof(GetRoomListsResponse), GetRoomListsResponseReader.GetReader("GetRoomListsResponse"));
			serializers.Add(typeof(GetRoomsResponse), GetRoomsResponseReader.GetReader("GetRoomsResponse"));
			serializers.Add(typeof(FindMessageTrackingReportResponse), FindMessageTrackingReportResponseReader.GetReader("FindMessageTrackingReportResponse"));
			serializers.Add(typeof(GetMessageTrackingReportResponse), GetMessageTrackingReportResponseReader.GetReader("GetMessageTrackingReportResponse"));
			serializers.Add(typeof(FindConversationResponse), FindConversationResponseReader.GetReader("FindConversationResponse"));
			serializers.Add(typeof(ApplyConversationActionResponse), ApplyConversationActionResponseReader.GetReader("ApplyConversationActionResponse"));
			serializers.Add(typeof(GetConversationItemsResponse), GetConversationItemsResponseReader.GetReader("GetConversationItemsResponse"));
			serializers.Add(typeof(FindPeopleResponse), FindPeopleResponseReader.GetReader("FindPeopleResponse"));
			serializers.Add(typeof(GetPersonaResponse), GetPersonaResponseReader.GetReader("GetPersonaResponseMessage"));
			serializers.Add(typeof(GetInboxRulesResponse), GetInboxRulesResponseReader.GetReader("GetInboxRulesResponse"));
			serializers.Add(typeof(UpdateInboxRulesResponse), UpdateInboxRulesResponseReader.GetReader("UpdateInboxRulesResponse"));
			serializers.Add(typeof(GetPasswordExpirationDateResponse), GetPasswordExpirationDateResponseReader.GetReader("GetPasswordExpirationDateResponse"));
			serializers.Add(typeof(GetSearchableMailboxesResponse), GetSearchableMailboxesResponseReader.GetReader("GetSearchableMailboxesResponse"));
			serializers.Add(typeof(SearchMailboxesResponse), SearchMailboxesResponseReader.GetReader("SearchMailboxesResponse"));
			serializers.Add(typeof(GetDiscoverySearchConfigurationResponseMessage), GetDiscoverySearchConfigurationResponseReader.GetReader("GetDiscoverySearchConfigurationResponse"));
			serializers.Add(typeof(GetHoldOnMailboxesResponseMessage), GetHoldOnMailboxesResponseReader.GetReader("GetHoldOnMailboxesResponse"));
			serializers.Add(typeof(SetHoldOnMailboxesResponseMessage), SetHoldOnMailboxesResponseReader.GetReader("SetHoldOnMailboxesResponse"));
			serializers.Add(typeof(GetNonIndexableItemStatisticsResponseMessage), GetNonIndexableItemStatisticsResponseReader.GetReader("GetNonIndexableItemStatisticsResponse"));
			serializers.Add(typeof(GetNonIndexableItemDetailsResponseMessage), GetNonIndexableItemDetailsResponseReader.GetReader("GetNonIndexableItemDetailsResponse"));
			serializers.Add(typeof(MarkAllItemsAsReadResponse), MarkAllItemsAsReadResponseReader.GetReader("MarkAllItemsAsReadResponse"));
			serializers.Add(typeof(MarkAsJunkResponse), MarkAsJunkResponseReader.GetReader("MarkAsJunkResponse"));
			serializers.Add(typeof(GetAppManifestsResponse), GetAppManifestsResponseReader.GetReader("GetAppManifestsResponse"));
			serializers.Add(typeof(AddNewImContactToGroupResponse), AddNewImContactToGroupResponseReader.GetReader("AddNewImContactToGroupResponse"));
			serializers.Add(typeof(AddNewTelUriContactToGroupResponse), AddNewTelUriContactToGroupResponseReader.GetReader("AddNewTelUriContactToGroupResponse"));
			serializers.Add(typeof(AddImContactToGroupResponse), AddImContactToGroupResponseReader.GetReader("AddImContactToGroupResponse"));
			serializers.Add(typeof(RemoveImContactFromGroupResponse), RemoveImContactFromGroupResponseReader.GetReader("RemoveImContactFromGroupResponse"));
			serializers.Add(typeof(AddImGroupResponse), AddImGroupResponseReader.GetReader("AddImGroupResponse"));
			serializers.Add(typeof(AddDistributionGroupToImListResponse), AddDistributionGroupToImListResponseReader.GetReader("AddDistributionGroupToImListResponse"));
			serializers.Add(typeof(SendItemResponse), SendItemResponseReader.GetReader("SendItemResponse"));
			serializers.Add(typeof(MoveItemResponse), MoveItemResponseReader.GetReader("MoveItemResponse"));
			serializers.Add(typeof(CopyItemResponse), CopyItemResponseReader.GetReader("CopyItemResponse"));
			serializers.Add(typeof(ArchiveItemResponse), ArchiveItemResponseReader.GetReader("ArchiveItemResponse"));
			serializers.Add(typeof(CreateAttachmentResponse), CreateAttachmentResponseReader.GetReader("CreateAttachmentResponse"));
			serializers.Add(typeof(DeleteAttachmentResponse), DeleteAttachmentResponseReader.GetReader("DeleteAttachmentResponse"));
			serializers.Add(typeof(GetAttachmentResponse), GetAttachmentResponseReader.GetReader("GetAttachmentResponse"));
			serializers.Add(typeof(GetClientAccessTokenResponse), GetClientAccessTokenResponseReader.GetReader("GetClientAccessTokenResponse"));
			serializers.Add(typeof(GetDelegateResponse), GetDelegateResponseReader.GetReader("GetDelegateResponse"));
			serializers.Add(typeof(AddDelegateResponse), AddDelegateResponseReader.GetReader("AddDelegateResponse"));
			serializers.Add(typeof(RemoveDelegateResponse), RemoveDelegateResponseReader.GetReader("RemoveDelegateResponse"));
			serializers.Add(typeof(UpdateDelegateResponse), UpdateDelegateResponseReader.GetReader("UpdateDelegateResponse"));
			serializers.Add(typeof(CreateUserConfigurationResponse), CreateUserConfigurationResponseReader.GetReader("CreateUserConfigurationResponse"));
			serializers.Add(typeof(DeleteUserConfigurationResponse), DeleteUserConfigurationResponseReader.GetReader("DeleteUserConfigurationResponse"));
			serializers.Add(typeof(GetUserConfigurationResponse), GetUserConfigurationResponseReader.GetReader("GetUserConfigurationResponse"));
			serializers.Add(typeof(UpdateUserConfigurationResponse), UpdateUserConfigurationResponseReader.GetReader("UpdateUserConfigurationResponse"));
			serializers.Add(typeof(GetUserAvailabilityResponse), GetUserAvailabilityResponseReader.GetReader("GetUserAvailabilityResponse"));
			serializers.Add(typeof(GetUserOofSettingsResponse), GetUserOofSettingsResponseReader.GetReader("GetUserOofSettingsResponse"));
			serializers.Add(typeof(SetUserOofSettingsResponse), SetUserOofSettingsResponseReader.GetReader("SetUserOofSettingsResponse"));
			serializers.Add(typeof(GetServiceConfigurationResponse), GetServiceConfigurationResponseReader.GetReader("GetServiceConfigurationResponse"));
			serializers.Add(typeof(GetMailTipsResponse), GetMailTipsResponseReader.GetReader("GetMailTipsResponse"));
			serializers.Add(typeof(PlayOnPhoneResponse), PlayOnPhoneResponseReader.GetReader("PlayOnPhoneResponse"));
			serializers.Add(typeof(GetPhoneCallInformationResponse), GetPhoneCallInformationResponseReader.GetReader("GetPhoneCallInformationResponse"));
			serializers.Add(typeof(DisconnectPhoneCallResponse), DisconnectPhoneCallResponseReader.GetReader("DisconnectPhoneCallResponse"));
			serializers.Add(typeof(GetSharingMetadataResponse), GetSharingMetadataResponseReader.GetReader("GetSharingMetadataResponse"));
			serializers.Add(typeof(RefreshSharingFolderResponse), RefreshSharingFolderResponseReader.GetReader("RefreshSharingFolderResponse"));
			serializers.Add(typeof(GetSharingFolderResponse), GetSharingFolderResponseReader.GetReader("GetSharingFolderResponse"));
			serializers.Add(typeof(SetTeamMailboxResponse), SetTeamMailboxResponseReader.GetReader("SetTeamMailboxResponse"));
			serializers.Add(typeof(UnpinTeamMailboxResponse), UnpinTeamMailboxResponseReader.GetReader("UnpinTeamMailboxResponse"));
			serializers.Add(typeof(ResolveNamesResponse), ResolveNamesResponseReader.GetReader("ResolveNamesResponse"));
			serializers.Add(typeof(ExpandDLResponse), ExpandDLResponseReader.GetReader("ExpandDLResponse"));
			serializers.Add(typeof(GetServerTimeZonesResponse), GetServerTimeZonesResponseReader.GetReader("GetServerTimeZonesResponse"));
			serializers.Add(typeof(FindFolderResponse), FindFolderResponseReader.GetReader("FindFolderResponse"));
			serializers.Add(typeof(FindItemResponse), FindItemResponseReader.GetReader("FindItemResponse"));
			serializers.Add(typeof(GetFolderResponse), GetFolderResponseReader.GetReader("GetFolderResponse"));
			serializers.Add(typeof(UploadItemsResponse), UploadItemsResponseReader.GetReader("UploadItemsResponse"));
			serializers.Add(typeof(ExportItemsResponse), ExportItemsResponseReader.GetReader("ExportItemsResponse"));
			serializers.Add(typeof(ConvertIdResponse), ConvertIdResponseReader.GetReader("ConvertIdResponse"));
			serializers.Add(typeof(CreateFolderResponse), CreateFolderResponseReader.GetReader("CreateFolderResponse"));
			serializers.Add(typeof(CreateFolderPathResponse), CreateFolderPathResponseReader.GetReader("CreateFolderPathResponse"));
			serializers.Add(typeof(DeleteFolderResponse), DeleteFolderResponseReader.GetReader("DeleteFolderResponse"));
			serializers.Add(typeof(EmptyFolderResponse), EmptyFolderResponseReader.GetReader("EmptyFolderResponse"));
			serializers.Add(typeof(UpdateFolderResponse), UpdateFolderResponseReader.GetReader("UpdateFolderResponse"));
			serializers.Add(typeof(MoveFolderResponse), MoveFolderResponseReader.GetReader("MoveFolderResponse"));
			serializers.Add(typeof(CopyFolderResponse), CopyFolderResponseReader.GetReader("CopyFolderResponse"));
			serializers.Add(typeof(SubscribeResponse), SubscribeResponseReader.GetReader("SubscribeResponse"));
			serializers.Add(typeof(UnsubscribeResponse), UnsubscribeResponseReader.GetReader("UnsubscribeResponse"));
			serializers.Add(typeof(GetEventsResponse), GetEventsResponseReader.GetReader("GetEventsResponse"));
			serializers.Add(typeof(GetStreamingEventsResponse), GetStreamingEventsResponseReader.GetReader("GetStreamingEventsResponse"));
			serializers.Add(typeof(SyncFolderHierarchyResponse), SyncFolderHierarchyResponseReader.GetReader("SyncFolderHierarchyResponse"));
			serializers.Add(typeof(SyncFolderItemsResponse), SyncFolderItemsResponseReader.GetReader("SyncFolderItemsResponse"));
			serializers.Add(typeof(CreateManagedFolderResponse), CreateManagedFolderResponseReader.GetReader("CreateManagedFolderResponse"));
			serializers.Add(typeof(GetItemResponse), GetItemResponseReader.GetReader("GetItemResponse"));
			serializers.Add(typeof(CreateItemResponse), CreateItemResponseReader.GetReader("CreateItemResponse"));
			serializers.Add(typeof(DeleteItemResponse), DeleteItemResponseReader.GetReader("DeleteItemResponse"));
			serializers.Add(typeof(UpdateItemResponse), UpdateItemResponseReader.GetReader("UpdateItemResponse"));
			serializers.Add(typeof(UpdateItemInRecoverableItemsResponse), UpdateItemInRecoverableItemsResponseReader.GetReader("UpdateItemInRecoverableItemsResponse"));
			// The entries from here down are keyed by header types rather than response-body
			// types. The ServerVersionInfo entry must stay a ServerVersionInfoReader, because ReadEnvelope casts to it when reading the
			// Header.
			serializers.Add(typeof(MailboxCultureType), MailboxCultureReader.GetReader("MailboxCultureType"));
			serializers.Add(typeof(ServerVersionInfo), ServerVersionInfoReader.GetReader("ServerVersionInfo"));
			serializers.Add(typeof(TimeZoneContextType), TimeZoneContextReader.GetReader("TimeZoneContextType"));
			serializers.Add(typeof(ExchangeImpersonationType), ExchangeImpersonationReader.GetReader("ExchangeImpersonationType"));
			serializers.Add(typeof(RequestServerVersion), RequestServerVersionReader.GetReader("RequestServerVersion"));
			serializers.Add(typeof(ManagementRoleType), ManagementRoleReader.GetReader("ManagementRoleType"));
			serializers.Add(typeof(DateTimePrecisionType), DateTimePrecisionReader.GetReader("DateTimePrecisionType"));
		}

		/// <summary>
		/// Parses a whole envelope from a raw stream, returning the typed body and the header's
		/// server version.
		/// </summary>
		public T ReadEnvelope<T>(Stream stream, out ServerVersionInfo serverVersion)
		{
			// Disposing the StreamReader also disposes the caller's stream, so the stream cannot
			// be reused after this call.
			using (StreamReader inputStream = new StreamReader(stream))
			{
				// CheckCharacters is false so characters outside the XML character range in text
				// do not abort parsing. DtdProcessing.Ignore skips a DOCTYPE, where the default
				// Prohibit setting would throw.
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.CheckCharacters = false;
				settings.DtdProcessing = DtdProcessing.Ignore;
				using (XmlReader reader = XmlReader.Create(inputStream, settings))
				{
					return ReadEnvelope<T>(reader, out serverVersion);
				}
			}
		}

		/// <summary>
		/// Walks the envelope's nodes and dispatches on the local name, so any namespace prefix is
		/// accepted. The reader may be positioned anywhere at or before the envelope.
		/// </summary>
		public T ReadEnvelope<T>(XmlReader reader, out ServerVersionInfo serverVersion)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			serverVersion = null;
			T result = default(T);
			// The loop ends only when HasMoreNodes returns false; a Header or Body seen before that point
			// has already been captured.
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					// Element names other than Header and Body are passed over without being read.
					switch (reader.LocalName)
					{
					case "Header":
						// The cast through object relies on the ServerVersionInfo entry having been built by
						// ServerVersionInfoReader.GetReader; registering a different reader for ServerVersionInfo would make this cast
						// throw InvalidCastException. Without a Header element, serverVersion
						// stays null.
						serverVersion = ((ServerVersionInfoReader)(object)serializers[typeof(ServerVersionInfo)]).Read(reader.ReadSubtree());
						break;
					case "Body":
						// Throws KeyNotFoundException when T has no entry in the constructor.
						// Without a Body element, the result stays default(T), which is null for
						// reference types. If several Body elements appear, the last one read
						// wins.
						result = (T)serializers[typeof(T)].ReadObject(reader.ReadSubtree());
						break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				if (!HasMoreNodes(reader))
				{
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the text of the first faultstring element in an error envelope, or an empty
		/// string if none is found.
		/// </summary>
		public string ReadFaultString(Stream stream)
		{
			string result = "";
			using (StreamReader streamReader = new StreamReader(stream))
			{
				// The reader uses default XmlReaderSettings, so unlike ReadEnvelope a DOCTYPE or an invalid
				// character here throws XmlException.
				using (XmlReader xmlReader = XmlReader.Create(stream))
				{
					if (IsAtStart(xmlReader))
					{
						Advance(xmlReader);
					}
					do
					{
						if ((xmlReader.NodeType == XmlNodeType.Element || xmlReader.NodeType == XmlNodeType.Attribute) && xmlReader.LocalName == "faultstring")
						{
							// Only the first faultstring is taken. ReadElementContentAsString
							// throws if the element has child elements rather than text.
							result = xmlReader.ReadElementContentAsString();
							break;
						}
						if (NeedsAdvance)
						{
							Advance(xmlReader);
						}
					}
					while (HasMoreNodes(xmlReader));
				}
				// The stream is disposed on leaving the using blocks, so it cannot be read again
				// afterwards.
				return result;
			}
		}
	}
}
