namespace Rebex.Exchange
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Exchange Web Services client (internal use only).
    /// </summary>
    internal class EwsSoapClient : IDisposable
    {
        /// <summary>
        /// The cookie prefix is used both to find the value in Set-Cookie and to rebuild the Cookie
        /// header, so both sides use the same name and form.
        /// </summary>
        private const string ExchangeCookiePrefix = "exchangecookie=";
        private readonly Rebex.Net.EwsHttpClient httpRequest;
        private readonly string serviceUrl;
        public ExchangeImpersonationType ExchangeImpersonation;
        public MailboxCultureType MailboxCulture;
        public RequestServerVersion RequestServerVersion;
        public ServerVersionInfo ServerVersionInfo;
        public TimeZoneContextType TimeZoneContext;
        public ManagementRoleType ManagementRole;
        public DateTimePrecisionType DateTimePrecision;
        private ILogWriter logWriter;
        private bool isAuthenticated;
        private string accessToken;
        private string exchangeCookie;

        private static object SyncRoot = new object();
        private static Dictionary<string, SoapHeaderKind[]> ActionHeaders;

        /// <summary>
        /// Initializes a new instance of the <see cref="EwsSoapClient"/> class.
        /// </summary>
        public EwsSoapClient(Rebex.Net.EwsHttpClient http, string url)
        {
            // The operation table is static and shared by every instance. The lock makes sure only
            // the first constructor in the process builds it, and that it is filled before any
            // instance can use it.
            lock (EwsSoapClient.SyncRoot)
            {
                if (EwsSoapClient.ActionHeaders == null)
                {
                    EwsSoapClient.ActionHeaders = new Dictionary<string, SoapHeaderKind[]>();
                    // The table must be filled while the lock is still held. Otherwise another
                    // thread could see a dictionary that is not null but still empty.
                    InitializeActionHeaders();
                }
            }
            this.httpRequest = http;
            this.serviceUrl = url;
        }

        /// <summary>
        /// SyncFolderItems.
        /// </summary>
        public SyncFolderItemsResponse SyncFolderItems(SyncFolderItemsType request)
        {
            // Each wrapper passes its operation name as the table key and as the suffix of
            // SOAPAction. A name without a Register entry fails when the headers are looked up.
            return this.Invoke<SyncFolderItemsResponse>("SyncFolderItems", request);
        }

        /// <summary>
        /// MarkAllItemsAsRead.
        /// </summary>
        public MarkAllItemsAsReadResponse MarkAllItemsAsRead(MarkAllItemsAsReadType request)
        {
            return this.Invoke<MarkAllItemsAsReadResponse>("MarkAllItemsAsRead", request);
        }

        /// <summary>
        /// SetUserOofSettings.
        /// </summary>
        public SetUserOofSettingsResponse SetUserOofSettings(SetUserOofSettingsRequestType request)
        {
            return this.Invoke<SetUserOofSettingsResponse>("SetUserOofSettings", request);
        }

        /// <summary>
        /// MoveItem.
        /// </summary>
        public MoveItemResponse MoveItem(MoveItemType request)
        {
            return this.Invoke<MoveItemResponse>("MoveItem", request);
        }

        /// <summary>
        /// GetRooms.
        /// </summary>
        public GetRoomsResponse GetRooms(GetRoomsType request)
        {
            return this.Invoke<GetRoomsResponse>("GetRooms", request);
        }

        /// <summary>
        /// GetEvents.
        /// </summary>
        public GetEventsResponse GetEvents(GetEventsType request)
        {
            return this.Invoke<GetEventsResponse>("GetEvents", request);
        }

        /// <summary>
        /// CreateManagedFolder.
        /// </summary>
        public CreateManagedFolderResponse CreateManagedFolder(CreateManagedFolderType request)
        {
            return this.Invoke<CreateManagedFolderResponse>("CreateManagedFolder", request);
        }

        /// <summary>
        /// FindPeople.
        /// </summary>
        public FindPeopleResponse FindPeople(FindPeopleType request)
        {
            return this.Invoke<FindPeopleResponse>("FindPeople", request);
        }

        /// <summary>
        /// ConvertId.
        /// </summary>
        public ConvertIdResponse ConvertId(ConvertIdType request)
        {
            return this.Invoke<ConvertIdResponse>("ConvertId", request);
        }

        /// <summary>
        /// ResolveNames.
        /// </summary>
        public ResolveNamesResponse ResolveNames(ResolveNamesType request)
        {
            return this.Invoke<ResolveNamesResponse>("ResolveNames", request);
        }

        /// <summary>
        /// GetRoomLists.
        /// </summary>
        public GetRoomListsResponse GetRoomLists(GetRoomListsType request)
        {
            return this.Invoke<GetRoomListsResponse>("GetRoomLists", request);
        }

        /// <summary>
        /// FindMessageTrackingReport.
        /// </summary>
        public FindMessageTrackingReportResponse FindMessageTrackingReport(FindMessageTrackingReportRequestType request)
        {
            return this.Invoke<FindMessageTrackingReportResponse>("FindMessageTrackingReport", request);
        }

        /// <summary>
        /// GetUserAvailability.
        /// </summary>
        public GetUserAvailabilityResponse GetUserAvailability(GetUserAvailabilityRequestType request)
        {
            return this.Invoke<GetUserAvailabilityResponse>("GetUserAvailability", request);
        }

        /// <summary>
        /// InstallApp.
        /// </summary>
        public InstallAppResponse InstallApp(InstallAppType request)
        {
            return this.Invoke<InstallAppResponse>("InstallApp", request);
        }

        /// <summary>
        /// ExportItems.
        /// </summary>
        public ExportItemsResponse ExportItems(ExportItemsType request)
        {
            return this.Invoke<ExportItemsResponse>("ExportItems", request);
        }

        /// <summary>
        /// RemoveDelegate.
        /// </summary>
        public RemoveDelegateResponse RemoveDelegate(RemoveDelegateType request)
        {
            return this.Invoke<RemoveDelegateResponse>("RemoveDelegate", request);
        }

        /// <summary>
        /// GetDiscoverySearchConfiguration.
        /// </summary>
        public GetDiscoverySearchConfigurationResponseMessage GetDiscoverySearchConfiguration(GetDiscoverySearchConfigurationType request)
        {
            return this.Invoke<GetDiscoverySearchConfigurationResponseMessage>("GetDiscoverySearchConfiguration", request);
        }

        /// <summary>
        /// RemoveImGroup.
        /// </summary>
        public RemoveImGroupResponse RemoveImGroup(RemoveImGroupType request)
        {
            return this.Invoke<RemoveImGroupResponse>("RemoveImGroup", request);
        }

        /// <summary>
        /// DisableApp.
        /// </summary>
        public DisableAppResponse DisableApp(DisableAppType request)
        {
            return this.Invoke<DisableAppResponse>("DisableApp", request);
        }

        /// <summary>
        /// CreateUserConfiguration.
        /// </summary>
        public CreateUserConfigurationResponse CreateUserConfiguration(CreateUserConfigurationType request)
        {
            return this.Invoke<CreateUserConfigurationResponse>("CreateUserConfiguration", request);
        }

        /// <summary>
        /// SendItem.
        /// </summary>
        public SendItemResponse SendItem(SendItemType request)
        {
            return this.Invoke<SendItemResponse>("SendItem", request);
        }

        /// <summary>
        /// CreateFolderPath.
        /// </summary>
        public CreateFolderPathResponse CreateFolderPath(CreateFolderPathType request)
        {
            return this.Invoke<CreateFolderPathResponse>("CreateFolderPath", request);
        }

        /// <summary>
        /// MarkAsJunk.
        /// </summary>
        public MarkAsJunkResponse MarkAsJunk(MarkAsJunkType request)
        {
            return this.Invoke<MarkAsJunkResponse>("MarkAsJunk", request);
        }

        /// <summary>
        /// GetSharingFolder.
        /// </summary>
        public GetSharingFolderResponse GetSharingFolder(GetSharingFolderType request)
        {
            return this.Invoke<GetSharingFolderResponse>("GetSharingFolder", request);
        }

        /// <summary>
        /// UpdateItem.
        /// </summary>
        public UpdateItemResponse UpdateItem(UpdateItemType request)
        {
            return this.Invoke<UpdateItemResponse>("UpdateItem", request);
        }

        /// <summary>
        /// DeleteItem.
        /// </summary>
        public DeleteItemResponse DeleteItem(DeleteItemType request)
        {
            return this.Invoke<DeleteItemResponse>("DeleteItem", request);
        }

        /// <summary>
        /// CopyFolder.
        /// </summary>
        public CopyFolderResponse CopyFolder(CopyFolderType request)
        {
            return this.Invoke<CopyFolderResponse>("CopyFolder", request);
        }

        /// <summary>
        /// GetItem.
        /// </summary>
        public GetItemResponse GetItem(GetItemType request)
        {
            return this.Invoke<GetItemResponse>("GetItem", request);
        }

        /// <summary>
        /// ArchiveItem.
        /// </summary>
        public ArchiveItemResponse ArchiveItem(ArchiveItemType request)
        {
            return this.Invoke<ArchiveItemResponse>("ArchiveItem", request);
        }

        /// <summary>
        /// DeleteUserConfiguration.
        /// </summary>
        public DeleteUserConfigurationResponse DeleteUserConfiguration(DeleteUserConfigurationType request)
        {
            return this.Invoke<DeleteUserConfigurationResponse>("DeleteUserConfiguration", request);
        }

        /// <summary>
        /// RemoveImContactFromGroup.
        /// </summary>
        public RemoveImContactFromGroupResponse RemoveImContactFromGroup(RemoveImContactFromGroupType request)
        {
            return this.Invoke<RemoveImContactFromGroupResponse>("RemoveImContactFromGroup", request);
        }

        /// <summary>
        /// UpdateInboxRules.
        /// </summary>
        public UpdateInboxRulesResponse UpdateInboxRules(UpdateInboxRulesType request)
        {
            return this.Invoke<UpdateInboxRulesResponse>("UpdateInboxRules", request);
        }

        /// <summary>
        /// GetServerTimeZones.
        /// </summary>
        public GetServerTimeZonesResponse GetServerTimeZones(GetServerTimeZonesType request)
        {
            return this.Invoke<GetServerTimeZonesResponse>("GetServerTimeZones", request);
        }

        /// <summary>
        /// ApplyConversationAction.
        /// </summary>
        public ApplyConversationActionResponse ApplyConversationAction(ApplyConversationActionType request)
        {
            return this.Invoke<ApplyConversationActionResponse>("ApplyConversationAction", request);
        }

        /// <summary>
        /// SetHoldOnMailboxes.
        /// </summary>
        public SetHoldOnMailboxesResponseMessage SetHoldOnMailboxes(SetHoldOnMailboxesType request)
        {
            return this.Invoke<SetHoldOnMailboxesResponseMessage>("SetHoldOnMailboxes", request);
        }

        /// <summary>
        /// UploadItems.
        /// </summary>
        public UploadItemsResponse UploadItems(UploadItemsType request)
        {
            return this.Invoke<UploadItemsResponse>("UploadItems", request);
        }

        /// <summary>
        /// RemoveContactFromImList.
        /// </summary>
        public RemoveContactFromImListResponse RemoveContactFromImList(RemoveContactFromImListType request)
        {
            return this.Invoke<RemoveContactFromImListResponse>("RemoveContactFromImList", request);
        }

        /// <summary>
        /// MoveFolder.
        /// </summary>
        public MoveFolderResponse MoveFolder(MoveFolderType request)
        {
            return this.Invoke<MoveFolderResponse>("MoveFolder", request);
        }

        /// <summary>
        /// GetDelegate.
        /// </summary>
        public GetDelegateResponse GetDelegate(GetDelegateType request)
        {
            return this.Invoke<GetDelegateResponse>("GetDelegate", request);
        }

        /// <summary>
        /// Unsubscribe.
        /// </summary>
        public UnsubscribeResponse Unsubscribe(UnsubscribeType request)
        {
            return this.Invoke<UnsubscribeResponse>("Unsubscribe", request);
        }

        /// <summary>
        /// AddDelegate.
        /// </summary>
        public AddDelegateResponse AddDelegate(AddDelegateType request)
        {
            return this.Invoke<AddDelegateResponse>("AddDelegate", request);
        }

        /// <summary>
        /// GetSearchableMailboxes.
        /// </summary>
        public GetSearchableMailboxesResponse GetSearchableMailboxes(GetSearchableMailboxesType request)
        {
            return this.Invoke<GetSearchableMailboxesResponse>("GetSearchableMailboxes", request);
        }

        /// <summary>
        /// Subscribe.
        /// </summary>
        public SubscribeResponse Subscribe(SubscribeType request)
        {
            return this.Invoke<SubscribeResponse>("Subscribe", request);
        }

        /// <summary>
        /// UnpinTeamMailbox.
        /// </summary>
        public UnpinTeamMailboxResponse UnpinTeamMailbox(UnpinTeamMailboxType request)
        {
            return this.Invoke<UnpinTeamMailboxResponse>("UnpinTeamMailbox", request);
        }

        /// <summary>
        /// CreateItem.
        /// </summary>
        public CreateItemResponse CreateItem(CreateItemType request)
        {
            return this.Invoke<CreateItemResponse>("CreateItem", request);
        }

        /// <summary>
        /// SetImGroup.
        /// </summary>
        public SetImGroupResponse SetImGroup(SetImGroupType request)
        {
            return this.Invoke<SetImGroupResponse>("SetImGroup", request);
        }

        /// <summary>
        /// GetPersona.
        /// </summary>
        public GetPersonaResponse GetPersona(GetPersonaType request)
        {
            return this.Invoke<GetPersonaResponse>("GetPersona", request);
        }

        /// <summary>
        /// GetUserOofSettings.
        /// </summary>
        public GetUserOofSettingsResponse GetUserOofSettings(GetUserOofSettingsRequestType request)
        {
            return this.Invoke<GetUserOofSettingsResponse>("GetUserOofSettings", request);
        }

        /// <summary>
        /// CreateFolder.
        /// </summary>
        public CreateFolderResponse CreateFolder(CreateFolderType request)
        {
            return this.Invoke<CreateFolderResponse>("CreateFolder", request);
        }

        /// <summary>
        /// GetAppMarketplaceUrl.
        /// </summary>
        public GetAppMarketplaceUrlResponse GetAppMarketplaceUrl(GetAppMarketplaceUrlType request)
        {
            return this.Invoke<GetAppMarketplaceUrlResponse>("GetAppMarketplaceUrl", request);
        }

        /// <summary>
        /// DisconnectPhoneCall.
        /// </summary>
        public DisconnectPhoneCallResponse DisconnectPhoneCall(DisconnectPhoneCallType request)
        {
            return this.Invoke<DisconnectPhoneCallResponse>("DisconnectPhoneCall", request);
        }

        /// <summary>
        /// GetUserConfiguration.
        /// </summary>
        public GetUserConfigurationResponse GetUserConfiguration(GetUserConfigurationType request)
        {
            return this.Invoke<GetUserConfigurationResponse>("GetUserConfiguration", request);
        }

        /// <summary>
        /// UpdateDelegate.
        /// </summary>
        public UpdateDelegateResponse UpdateDelegate(UpdateDelegateType request)
        {
            return this.Invoke<UpdateDelegateResponse>("UpdateDelegate", request);
        }

        /// <summary>
        /// UpdateUserConfiguration.
        /// </summary>
        public UpdateUserConfigurationResponse UpdateUserConfiguration(UpdateUserConfigurationType request)
        {
            return this.Invoke<UpdateUserConfigurationResponse>("UpdateUserConfiguration", request);
        }

        /// <summary>
        /// AddDistributionGroupToImList.
        /// </summary>
        public AddDistributionGroupToImListResponse AddDistributionGroupToImList(AddDistributionGroupToImListType request)
        {
            return this.Invoke<AddDistributionGroupToImListResponse>("AddDistributionGroupToImList", request);
        }

        /// <summary>
        /// EmptyFolder.
        /// </summary>
        public EmptyFolderResponse EmptyFolder(EmptyFolderType request)
        {
            return this.Invoke<EmptyFolderResponse>("EmptyFolder", request);
        }

        /// <summary>
        /// GetNonIndexableItemStatistics.
        /// </summary>
        public GetNonIndexableItemStatisticsResponseMessage GetNonIndexableItemStatistics(GetNonIndexableItemStatisticsType request)
        {
            return this.Invoke<GetNonIndexableItemStatisticsResponseMessage>("GetNonIndexableItemStatistics", request);
        }

        /// <summary>
        /// SetTeamMailbox.
        /// </summary>
        public SetTeamMailboxResponse SetTeamMailbox(SetTeamMailboxType request)
        {
            return this.Invoke<SetTeamMailboxResponse>("SetTeamMailbox", request);
        }

        /// <summary>
        /// GetSharingMetadata.
        /// </summary>
        public GetSharingMetadataResponse GetSharingMetadata(GetSharingMetadataType request)
        {
            return this.Invoke<GetSharingMetadataResponse>("GetSharingMetadata", request);
        }

        /// <summary>
        /// GetPasswordExpirationDate.
        /// </summary>
        public GetPasswordExpirationDateResponse GetPasswordExpirationDate(GetPasswordExpirationDateType request)
        {
            return this.Invoke<GetPasswordExpirationDateResponse>("GetPasswordExpirationDate", request);
        }

        /// <summary>
        /// GetImItemList.
        /// </summary>
        public GetImItemListResponse GetImItemList(GetImItemListType request)
        {
            return this.Invoke<GetImItemListResponse>("GetImItemList", request);
        }

        /// <summary>
        /// GetInboxRules.
        /// </summary>
        public GetInboxRulesResponse GetInboxRules(GetInboxRulesType request)
        {
            return this.Invoke<GetInboxRulesResponse>("GetInboxRules", request);
        }

        /// <summary>
        /// AddImGroup.
        /// </summary>
        public AddImGroupResponse AddImGroup(AddImGroupType request)
        {
            return this.Invoke<AddImGroupResponse>("AddImGroup", request);
        }

        /// <summary>
        /// UpdateItemInRecoverableItems.
        /// </summary>
        public UpdateItemInRecoverableItemsResponse UpdateItemInRecoverableItems(UpdateItemInRecoverableItemsType request)
        {
            return this.Invoke<UpdateItemInRecoverableItemsResponse>("UpdateItemInRecoverableItems", request);
        }

        /// <summary>
        /// GetClientAccessToken.
        /// </summary>
        public GetClientAccessTokenResponse GetClientAccessToken(GetClientAccessTokenType request)
        {
            return this.Invoke<GetClientAccessTokenResponse>("GetClientAccessToken", request);
        }

        /// <summary>
        /// RefreshSharingFolder.
        /// </summary>
        public RefreshSharingFolderResponse RefreshSharingFolder(RefreshSharingFolderType request)
        {
            return this.Invoke<RefreshSharingFolderResponse>("RefreshSharingFolder", request);
        }

        /// <summary>
        /// UpdateFolder.
        /// </summary>
        public UpdateFolderResponse UpdateFolder(UpdateFolderType request)
        {
            return this.Invoke<UpdateFolderResponse>("UpdateFolder", request);
        }

        /// <summary>
        /// SetImListMigrationCompleted.
        /// </summary>
        public SetImListMigrationCompletedResponse SetImListMigrationCompleted(SetImListMigrationCompletedType request)
        {
            return this.Invoke<SetImListMigrationCompletedResponse>("SetImListMigrationCompleted", request);
        }

        /// <summary>
        /// AddNewImContactToGroup.
        /// </summary>
        public AddNewImContactToGroupResponse AddNewImContactToGroup(AddNewImContactToGroupType request)
        {
            return this.Invoke<AddNewImContactToGroupResponse>("AddNewImContactToGroup", request);
        }

        /// <summary>
        /// GetUserRetentionPolicyTags.
        /// </summary>
        public GetUserRetentionPolicyTagsResponse GetUserRetentionPolicyTags(GetUserRetentionPolicyTagsType request)
        {
            return this.Invoke<GetUserRetentionPolicyTagsResponse>("GetUserRetentionPolicyTags", request);
        }

        /// <summary>
        /// UninstallApp.
        /// </summary>
        public UninstallAppResponse UninstallApp(UninstallAppType request)
        {
            return this.Invoke<UninstallAppResponse>("UninstallApp", request);
        }

        /// <summary>
        /// RemoveDistributionGroupFromImList.
        /// </summary>
        public RemoveDistributionGroupFromImListResponse RemoveDistributionGroupFromImList(RemoveDistributionGroupFromImListType request)
        {
            return this.Invoke<RemoveDistributionGroupFromImListResponse>("RemoveDistributionGroupFromImList", request);
        }

        /// <summary>
        /// GetMailTips.
        /// </summary>
        public GetMailTipsResponse GetMailTips(GetMailTipsType request)
        {
            return this.Invoke<GetMailTipsResponse>("GetMailTips", request);
        }

        /// <summary>
        /// SearchMailboxes.
        /// </summary>
        public SearchMailboxesResponse SearchMailboxes(SearchMailboxesType request)
        {
            return this.Invoke<SearchMailboxesResponse>("SearchMailboxes", request);
        }

        /// <summary>
        /// GetPhoneCallInformation.
        /// </summary>
        public GetPhoneCallInformationResponse GetPhoneCallInformation(GetPhoneCallInformationType request)
        {
            return this.Invoke<GetPhoneCallInformationResponse>("GetPhoneCallInformation", request);
        }

        /// <summary>
        /// GetAppManifests.
        /// </summary>
        public GetAppManifestsResponse GetAppManifests(GetAppManifestsType request)
        {
            return this.Invoke<GetAppManifestsResponse>("GetAppManifests", request);
        }

        /// <summary>
        /// SyncFolderHierarchy.
        /// </summary>
        public SyncFolderHierarchyResponse SyncFolderHierarchy(SyncFolderHierarchyType request)
        {
            return this.Invoke<SyncFolderHierarchyResponse>("SyncFolderHierarchy", request);
        }

        /// <summary>
        /// GetAttachment.
        /// </summary>
        public GetAttachmentResponse GetAttachment(GetAttachmentType request)
        {
            return this.Invoke<GetAttachmentResponse>("GetAttachment", request);
        }

        /// <summary>
        /// DeleteAttachment.
        /// </summary>
        public DeleteAttachmentResponse DeleteAttachment(DeleteAttachmentType request)
        {
            return this.Invoke<DeleteAttachmentResponse>("DeleteAttachment", request);
        }

        /// <summary>
        /// GetHoldOnMailboxes.
        /// </summary>
        public GetHoldOnMailboxesResponseMessage GetHoldOnMailboxes(GetHoldOnMailboxesType request)
        {
            return this.Invoke<GetHoldOnMailboxesResponseMessage>("GetHoldOnMailboxes", request);
        }

        /// <summary>
        /// CreateAttachment.
        /// </summary>
        public CreateAttachmentResponse CreateAttachment(CreateAttachmentType request)
        {
            return this.Invoke<CreateAttachmentResponse>("CreateAttachment", request);
        }

        /// <summary>
        /// GetImItems.
        /// </summary>
        public GetImItemsResponse GetImItems(GetImItemsType request)
        {
            return this.Invoke<GetImItemsResponse>("GetImItems", request);
        }

        /// <summary>
        /// ExpandDL.
        /// </summary>
        public ExpandDLResponse ExpandDL(ExpandDLType request)
        {
            return this.Invoke<ExpandDLResponse>("ExpandDL", request);
        }

        /// <summary>
        /// PlayOnPhone.
        /// </summary>
        public PlayOnPhoneResponse PlayOnPhone(PlayOnPhoneType request)
        {
            return this.Invoke<PlayOnPhoneResponse>("PlayOnPhone", request);
        }

        /// <summary>
        /// DeleteFolder.
        /// </summary>
        public DeleteFolderResponse DeleteFolder(DeleteFolderType request)
        {
            return this.Invoke<DeleteFolderResponse>("DeleteFolder", request);
        }

        /// <summary>
        /// AddNewTelUriContactToGroup.
        /// </summary>
        public AddNewTelUriContactToGroupResponse AddNewTelUriContactToGroup(AddNewTelUriContactToGroupType request)
        {
            return this.Invoke<AddNewTelUriContactToGroupResponse>("AddNewTelUriContactToGroup", request);
        }

        /// <summary>
        /// GetNonIndexableItemDetails.
        /// </summary>
        public GetNonIndexableItemDetailsResponseMessage GetNonIndexableItemDetails(GetNonIndexableItemDetailsType request)
        {
            return this.Invoke<GetNonIndexableItemDetailsResponseMessage>("GetNonIndexableItemDetails", request);
        }

        /// <summary>
        /// GetServiceConfiguration.
        /// </summary>
        public GetServiceConfigurationResponse GetServiceConfiguration(GetServiceConfigurationType request)
        {
            return this.Invoke<GetServiceConfigurationResponse>("GetServiceConfiguration", request);
        }

        /// <summary>
        /// GetMessageTrackingReport.
        /// </summary>
        public GetMessageTrackingReportResponse GetMessageTrackingReport(GetMessageTrackingReportRequestType request)
        {
            return this.Invoke<GetMessageTrackingReportResponse>("GetMessageTrackingReport", request);
        }

        /// <summary>
        /// FindItem.
        /// </summary>
        public FindItemResponse FindItem(FindItemType request)
        {
            return this.Invoke<FindItemResponse>("FindItem", request);
        }

        /// <summary>
        /// AddImContactToGroup.
        /// </summary>
        public AddImContactToGroupResponse AddImContactToGroup(AddImContactToGroupType request)
        {
            return this.Invoke<AddImContactToGroupResponse>("AddImContactToGroup", request);
        }

        /// <summary>
        /// GetUserPhoto.
        /// </summary>
        public GetUserPhotoResponse GetUserPhoto(GetUserPhotoType request)
        {
            return this.Invoke<GetUserPhotoResponse>("GetUserPhoto", request);
        }

        /// <summary>
        /// CopyItem.
        /// </summary>
        public CopyItemResponse CopyItem(CopyItemType request)
        {
            return this.Invoke<CopyItemResponse>("CopyItem", request);
        }

        /// <summary>
        /// FindConversation.
        /// </summary>
        public FindConversationResponse FindConversation(FindConversationType request)
        {
            return this.Invoke<FindConversationResponse>("FindConversation", request);
        }

        /// <summary>
        /// FindFolder.
        /// </summary>
        public FindFolderResponse FindFolder(FindFolderType request)
        {
            return this.Invoke<FindFolderResponse>("FindFolder", request);
        }

        /// <summary>
        /// GetConversationItems.
        /// </summary>
        public GetConversationItemsResponse GetConversationItems(GetConversationItemsType request)
        {
            return this.Invoke<GetConversationItemsResponse>("GetConversationItems", request);
        }

        /// <summary>
        /// GetFolder.
        /// </summary>
        public GetFolderResponse GetFolder(GetFolderType request)
        {
            return this.Invoke<GetFolderResponse>("GetFolder", request);
        }

        /// <summary>
        /// Initialize lookup table.
        /// </summary>
        public static void InitializeActionHeaders()
        {
            // Each name here must match, with the same case, the string passed to Invoke by the
            // wrapper method. Each array lists which header fields are sent for that operation.
            EwsSoapClient.Register("SyncFolderItems", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("MarkAllItemsAsRead", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("SetUserOofSettings", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation });
            EwsSoapClient.Register("MoveItem", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetRooms", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetEvents", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("CreateManagedFolder", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("FindPeople", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("ConvertId", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("ResolveNames", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetRoomLists", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("FindMessageTrackingReport", new SoapHeaderKind[] { SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetUserAvailability", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.RequestServerVersion, SoapHeaderKind.TimeZoneContext });
            EwsSoapClient.Register("InstallApp", new SoapHeaderKind[] { SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("ExportItems", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.ManagementRole, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("RemoveDelegate", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetDiscoverySearchConfiguration", new SoapHeaderKind[] { SoapHeaderKind.ManagementRole, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("RemoveImGroup", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("DisableApp", new SoapHeaderKind[] { SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("CreateUserConfiguration", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("SendItem", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("CreateFolderPath", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion, SoapHeaderKind.TimeZoneContext });
            EwsSoapClient.Register("MarkAsJunk", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetSharingFolder", new SoapHeaderKind[] { SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("UpdateItem", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion, SoapHeaderKind.TimeZoneContext });
            EwsSoapClient.Register("DeleteItem", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("CopyFolder", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetItem", new SoapHeaderKind[] { SoapHeaderKind.DateTimePrecision, SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.ManagementRole, SoapHeaderKind.RequestServerVersion, SoapHeaderKind.TimeZoneContext });
            EwsSoapClient.Register("ArchiveItem", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("DeleteUserConfiguration", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("RemoveImContactFromGroup", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("UpdateInboxRules", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion, SoapHeaderKind.TimeZoneContext });
            EwsSoapClient.Register("GetServerTimeZones", new SoapHeaderKind[] { SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("ApplyConversationAction", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("SetHoldOnMailboxes", new SoapHeaderKind[] { SoapHeaderKind.ManagementRole, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("UploadItems", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("RemoveContactFromImList", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("MoveFolder", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetDelegate", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("Unsubscribe", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("AddDelegate", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetSearchableMailboxes", new SoapHeaderKind[] { SoapHeaderKind.ManagementRole, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("Subscribe", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("UnpinTeamMailbox", new SoapHeaderKind[] { SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("CreateItem", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion, SoapHeaderKind.TimeZoneContext });
            EwsSoapClient.Register("SetImGroup", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetPersona", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetUserOofSettings", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation });
            EwsSoapClient.Register("CreateFolder", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion, SoapHeaderKind.TimeZoneContext });
            EwsSoapClient.Register("GetAppMarketplaceUrl", new SoapHeaderKind[] { SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("DisconnectPhoneCall", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetUserConfiguration", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("UpdateDelegate", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("UpdateUserConfiguration", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("AddDistributionGroupToImList", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("EmptyFolder", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetNonIndexableItemStatistics", new SoapHeaderKind[] { SoapHeaderKind.ManagementRole, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("SetTeamMailbox", new SoapHeaderKind[] { SoapHeaderKind.ManagementRole, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetSharingMetadata", new SoapHeaderKind[] { SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetPasswordExpirationDate", new SoapHeaderKind[] { SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetImItemList", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetInboxRules", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion, SoapHeaderKind.TimeZoneContext });
            EwsSoapClient.Register("AddImGroup", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("UpdateItemInRecoverableItems", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.ManagementRole, SoapHeaderKind.RequestServerVersion, SoapHeaderKind.TimeZoneContext });
            EwsSoapClient.Register("GetClientAccessToken", new SoapHeaderKind[] { SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("RefreshSharingFolder", new SoapHeaderKind[] { SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("UpdateFolder", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion, SoapHeaderKind.TimeZoneContext });
            EwsSoapClient.Register("SetImListMigrationCompleted", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("AddNewImContactToGroup", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetUserRetentionPolicyTags", new SoapHeaderKind[] { SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("UninstallApp", new SoapHeaderKind[] { SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("RemoveDistributionGroupFromImList", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetMailTips", new SoapHeaderKind[] { SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("SearchMailboxes", new SoapHeaderKind[] { SoapHeaderKind.ManagementRole, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetPhoneCallInformation", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetAppManifests", new SoapHeaderKind[] { SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("SyncFolderHierarchy", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetAttachment", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion, SoapHeaderKind.TimeZoneContext });
            EwsSoapClient.Register("DeleteAttachment", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetHoldOnMailboxes", new SoapHeaderKind[] { SoapHeaderKind.ManagementRole, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("CreateAttachment", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion, SoapHeaderKind.TimeZoneContext });
            EwsSoapClient.Register("GetImItems", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("ExpandDL", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("PlayOnPhone", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("DeleteFolder", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("AddNewTelUriContactToGroup", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetNonIndexableItemDetails", new SoapHeaderKind[] { SoapHeaderKind.ManagementRole, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetServiceConfiguration", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetMessageTrackingReport", new SoapHeaderKind[] { SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("FindItem", new SoapHeaderKind[] { SoapHeaderKind.DateTimePrecision, SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.ManagementRole, SoapHeaderKind.RequestServerVersion, SoapHeaderKind.TimeZoneContext });
            EwsSoapClient.Register("AddImContactToGroup", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetUserPhoto", new SoapHeaderKind[] { SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("CopyItem", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("FindConversation", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("FindFolder", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.ManagementRole, SoapHeaderKind.RequestServerVersion, SoapHeaderKind.TimeZoneContext });
            EwsSoapClient.Register("GetConversationItems", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.RequestServerVersion });
            EwsSoapClient.Register("GetFolder", new SoapHeaderKind[] { SoapHeaderKind.ExchangeImpersonation, SoapHeaderKind.MailboxCulture, SoapHeaderKind.ManagementRole, SoapHeaderKind.RequestServerVersion, SoapHeaderKind.TimeZoneContext });
        }

        private static void Register(string action, params SoapHeaderKind[] headers)
        {
            // Dictionary.Add throws ArgumentException for a duplicate name. Because of this, InitializeActionHeaders
            // succeeds only on the first call, and each name may be registered only once.
            EwsSoapClient.ActionHeaders.Add(action, headers);
        }

        /// <summary>
        /// Gets or sets a log writer for SOAP communication.
        /// </summary>
        public ILogWriter LogWriter
        {
            get { return this.logWriter; }
            set { this.logWriter = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the client is authenticated.
        /// </summary>
        public bool IsAuthenticated
        {
            get { return this.isAuthenticated; }
            set { this.isAuthenticated = value; }
        }

        /// <summary>
        /// Gets or sets the OAuth access token.
        /// </summary>
        public string AccessToken
        {
            get { return this.accessToken; }
            set { this.accessToken = value; }
        }

        /// <summary>
        /// Gets or sets the web session cookie value.
        /// </summary>
        public string ExchangeCookie
        {
            get { return this.exchangeCookie; }
            set { this.exchangeCookie = value; }
        }

        private TResponse Invoke<TResponse>(string action, object request)
        {
            // The SOAP headers are chosen per operation from the static table before
            // serialization, because the serializer writes them into the envelope.
            SoapHeader[] headers = GetHeaders(action);

            StringBuilder body = new StringBuilder();
            SoapEnvelopeWriter serializer = new SoapEnvelopeWriter();
            serializer.WriteEnvelope(body, request, headers);

            string soapRequest = body.ToString();

            // The per-call Info line is written only after IsAuthenticated is set. The request XML
            // is still logged at Debug either way.
            if (this.IsAuthenticated)
            {
                Log(LogLevel.Info, "EWS", "Invoking '{0}' action.", action);
            }

            LogRequest(action, soapRequest);

            this.httpRequest.BeginRequest(this.serviceUrl);
            this.httpRequest.RequestHeaders["Content-Type"] = "text/xml; charset=utf-8";
            this.httpRequest.RequestHeaders["SOAPAction"] = string.Format("\"http://schemas.microsoft.com/exchange/services/2006/messages/{0}\"", action);
            // The bearer header is added only when a token is set. An empty string would still
            // produce "Bearer " with nothing after it.
            if (this.AccessToken != null)
            {
                this.httpRequest.RequestHeaders["Authorization"] = "Bearer " + this.AccessToken;
            }
            if (this.ExchangeCookie != null)
            {
                // This sets the whole Cookie header to the single name and value, for example
                // "exchangecookie=ab12". Any other cookie value in this header is replaced.
                this.httpRequest.RequestHeaders["Cookie"] = EwsSoapClient.ExchangeCookiePrefix + this.ExchangeCookie;
            }

            this.httpRequest.Method = "POST";
            // The body is written only after the URL, every header and the method have been set on
            // the request object.
            Stream requestStream = this.httpRequest.GetRequestStream();
            // Disposing the writer closes the request stream. The body must be complete before KW
            // sends the request and reads the response.
            using (StreamWriter writer = new StreamWriter(requestStream))
            {
                writer.Write(soapRequest);
            }

            Rebex.Net.EwsHttpResponse response;

            try
            {
                response = this.httpRequest.GetResponse();
            }
            catch (Rebex.Net.HttpException ex)
            {
                Log(LogLevel.Error, "HTTP", "Error while executing request: " + ex.Message + PlatformHelper.NewLine + ex.StackTrace);
                // The HTTP failure is wrapped in a WebException that keeps its status and
                // response, then in an EwsException marked as an operation failure.
                Rebex.Net.EwsException error = new Rebex.Net.EwsException("Error while executing request.", new System.Net.WebException(ex.Message, ex, ex.Status, ex.Response), Rebex.Net.EwsExceptionStatus.OperationFailure);
                throw error;
            }

            // Cookie affinity is captured before the status check, so a new value from the server
            // is kept even when the call then fails.
            string setCookie = response.Headers["Set-Cookie"];

            if (setCookie != null)
            {
                // The prefix match is ordinal, so it is case-sensitive and ignores culture. Only
                // the first occurrence in the Set-Cookie value is used.
                int start = setCookie.IndexOf(EwsSoapClient.ExchangeCookiePrefix, StringComparison.Ordinal);
                if (start >= 0)
                {
                    start += EwsSoapClient.ExchangeCookiePrefix.Length;
                    // The value ends at the next ';'. For example, "exchangecookie=ab12; path=/"
                    // yields "ab12". If no ';' follows the value, the stored cookie keeps its
                    // previous value.
                    int end = setCookie.IndexOf(';', start);

                    // When the ';' comes right after the '=', the value is empty and the stored
                    // cookie is left unchanged.
                    if (end > start)
                    {
                        setCookie = setCookie.Substring(start, end - start).Trim();
                        // The stored value is assigned and logged only when it changes, so an
                        // unchanged cookie adds no log line.
                        if (this.ExchangeCookie != setCookie)
                        {
                            this.ExchangeCookie = setCookie;
                            Log(LogLevel.Debug, "HTTP", "Exchange cookie: {0}", setCookie);
                        }
                    }
                }
            }

            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                string message;
                
                switch (response.StatusCode)
                {
                    case System.Net.HttpStatusCode.Unauthorized:
                        // A 401 is reported three ways. If a token was sent, the message depends
                        // on the Bearer challenge. Otherwise a nonzero AuthenticationMethods gives
                        // "Authentication failed.", and zero gives "Authentication required.".
                        if (this.AccessToken != null)
                        {
                            string authenticate = response.Headers["WWW-Authenticate"];
                            // If a token was sent but the server's challenge is not a Bearer
                            // challenge, the failure is reported as unsupported OAuth rather than
                            // as a bad token. The comparison is ordinal and case-sensitive.
                            if (authenticate == null || !authenticate.StartsWith("Bearer ", StringComparison.Ordinal))
                            {
                                message = "Server does not support OAuth authentication.";
                                break;
                            }

                            // The error code comes from the WWW-Authenticate header. For example,
                            // 'Bearer error="invalid_token", error_description="x"' gives
                            // "invalid_token".
                            string oauthError = EwsSoapClient.GetOAuthError(authenticate);

                            switch (oauthError)
                            {
                                case "invalid_token":
                                    message = "OAuth token is invalid";
                                    break;
                                default:
                                    message = "OAuth authentication failed";
                                    break;
                            }
                            // The code is appended in parentheses, for example "OAuth token is
                            // invalid (invalid_token)." When no code was found, the text ends in
                            // "(unknown_error).".
                            message = message + " (" + oauthError + ").";
                        }
                        else if (this.httpRequest.AuthenticationMethods != 0)
                        {
                            message = "Authentication failed.";
                        }
                        else
                        {
                            message = "Authentication required.";
                        }
                        break;
                    case System.Net.HttpStatusCode.InternalServerError:
                        message = "Internal server error.";
                        break;
                    default:
                        message = "Unexpected HTTP response.";
                        break;
                }

                // The response's L value is recorded at Info, whatever the failure kind.
                Log(LogLevel.Info, "HTTP", "Request failed: " + response.StatusLine);

                // For a text/xml error body, the SOAP fault text is added to the message after a
                // space. Other bodies are not read.
                if (response.ContentType.StartsWith("text/xml", StringComparison.OrdinalIgnoreCase))
                {
                    string fault = EwsSoapClient.ReadSoapFault(response.GetResponseStream());
                    // PlatformHelper.NewLine is added after the fault text, the same separator the log lines here
                    // use.
                    message += string.Format(" {0}{1}", fault, PlatformHelper.NewLine);
                }

                // The WebException carries ProtocolError and the response, so callers can inspect
                // the HTTP status and headers.
                Rebex.Net.EwsException failure = new Rebex.Net.EwsException(message, new System.Net.WebException(response.StatusLine, null, System.Net.WebExceptionStatus.ProtocolError, response), Rebex.Net.EwsExceptionStatus.OperationFailure);
                throw failure;
            }

            // A 200 response that is not text/xml is treated as a protocol violation. Its whole
            // body is read only to be written to the error log.
            if (!response.ContentType.StartsWith("text/xml", StringComparison.OrdinalIgnoreCase))
            {
                Log(LogLevel.Error, "HTTP", "SOAP response expected, but received:{0}{1}", PlatformHelper.NewLine, EwsSoapClient.ReadToEnd(response.GetResponseStream()));
                Rebex.Net.EwsException violation = new Rebex.Net.EwsException("SOAP response expected.", Rebex.Net.EwsExceptionStatus.ServerProtocolViolation);
                throw violation;
            }

            Stream responseStream = response.GetResponseStream();
            // When debug logging is on, this swaps the network stream for a buffered copy already
            // rewound to the start. Without the swap, logging would consume the body and leave the
            // parser nothing to read.
            LogResponse(ref responseStream);

            SoapEnvelopeReader parser = new SoapEnvelopeReader();
            // The parser hands back a value through an out parameter into ServerVersionInfo. Later calls include it
            // as a header only for operations whose registered list contains SoapHeaderKind.ServerVersionInfo.
            return parser.ReadEnvelope<TResponse>(responseStream, out this.ServerVersionInfo);
        }

        private static string GetOAuthError(string authenticate)
        {
            string error = null;
            string marker = "error=\"";
            // The search is for the first error="..." pair in the header text.
            int start = authenticate.IndexOf(marker);

            if (start >= 0)
            {
                start += marker.Length;
                int end = authenticate.IndexOf('"', start);

                // Empty quotes (error="") fail this check and fall through to "unknown_error".
                if (end > start)
                {
                    error = authenticate.Substring(start, end - start);
                    // A value that contains a space is discarded, so such a header also reports
                    // "unknown_error".
                    if (error.IndexOf(' ') >= 0)
                    {
                        error = null;
                    }
                }
            }

            // The result is never null, which lets callers concatenate it directly into messages.
            if (error == null)
            {
                error = "unknown_error";
            }

            return error;
        }

        private static string ReadSoapFault(Stream stream)
        {
            SoapEnvelopeReader parser = new SoapEnvelopeReader();
            return parser.ReadFaultString(stream);
        }

        private static string ReadToEnd(Stream stream)
        {
            string text = null;

            using (StreamReader reader = new StreamReader(stream))
            {
                text = reader.ReadToEnd();
            }
            
            return text;
        }

        private SoapHeader[] GetHeaders(string action)
        {
            List<SoapHeader> headers = new List<SoapHeader>();

            // An operation name missing from the table makes this indexer throw
            // KeyNotFoundException. Headers are added in the order of the registered array, and
            // any null header field is skipped.
            foreach (SoapHeaderKind kind in ActionHeaders[action])
            {
                switch (kind)
                {
                    case SoapHeaderKind.DateTimePrecision:
                        {
                            if (this.DateTimePrecision != null)
                            {
                                headers.Add(this.DateTimePrecision);
                            }

                            break;
                        }

                    case SoapHeaderKind.ExchangeImpersonation:
                        {
                            if (this.ExchangeImpersonation != null)
                            {
                                headers.Add(this.ExchangeImpersonation);
                            }

                            break;
                        }

                    case SoapHeaderKind.MailboxCulture:
                        {
                            if (this.MailboxCulture != null)
                            {
                                headers.Add(this.MailboxCulture);
                            }

                            break;
                        }

                    case SoapHeaderKind.ManagementRole:
                        {
                            if (this.ManagementRole != null)
                            {
                                headers.Add(this.ManagementRole);
                            }

                            break;
                        }

                    case SoapHeaderKind.RequestServerVersion:
                        {
                            if (this.RequestServerVersion != null)
                            {
                                headers.Add(this.RequestServerVersion);
                            }

                            break;
                        }

                    case SoapHeaderKind.ServerVersionInfo:
                        {
                            if (this.ServerVersionInfo != null)
                            {
                                headers.Add(this.ServerVersionInfo);
                            }

                            break;
                        }

                    case SoapHeaderKind.TimeZoneContext:
                        {
                            if (this.TimeZoneContext != null)
                            {
                                headers.Add(this.TimeZoneContext);
                            }

                            break;
                        }
                }
            }

            return headers.ToArray();
        }

        private void Log(LogLevel level, string area, string message, params object[] args)
        {
            ILogWriter writer = this.LogWriter;
            // A message is written only when its level is at or above the writer's level. With no
            // writer, nothing is formatted at all.
            if (writer == null || writer.Level > level)
            {
                return;
            }

            // Formatting happens only when arguments are given. A text that contains braces, such
            // as an exception message, is passed through unchanged when there are no arguments.
            if (args != null && args.Length > 0)
            {
                message = string.Format(PlatformHelper.MessageCulture, message, args);
            }

            writer.Write(level, null, 0, area, message);
        }

        private void LogRequest(string action, string soapRequest)
        {
            ILogWriter writer = this.LogWriter;
            // This checks the Debug threshold early, so the request string is not parsed when it
            // would not be logged.
            if (writer == null || writer.Level > LogLevel.Debug)
            {
                return;
            }

            LogXml("SOAP request:", new StringReader(soapRequest));
        }

        private void LogResponse(ref Stream stream)
        {
            ILogWriter writer = this.LogWriter;
            // With no Debug logging, the response stream is not buffered and is parsed straight
            // from the network.
            if (writer == null || writer.Level > LogLevel.Debug)
            {
                return;
            }

            MemoryStream buffer = CopyToMemory(stream);
            // The buffered body is decoded as UTF-8, which matches the charset this client sends
            // in its own requests.
            LogXml("SOAP response:", new StreamReader(buffer, System.Text.Encoding.UTF8));
            // The XML logger has read the buffer to its end. Rewinding it here lets the parser
            // start at the first byte.
            buffer.Position = 0;
            stream = buffer;
        }

        private static MemoryStream CopyToMemory(Stream stream)
        {
            MemoryStream buffer = new MemoryStream();
            // The body is copied in 4096-byte chunks until Read returns 0. The whole response is
            // held in memory.
            byte[] chunk = new byte[4096];

            while (true)
            {
                int read = stream.Read(chunk, 0, chunk.Length);
                if (read == 0)
                {
                    break;
                }

                buffer.Write(chunk, 0, read);
            }

            buffer.Position = 0;
            
            return buffer;
        }

        private void LogXml(string title, TextReader input)
        {
            ILogWriter writer = this.LogWriter;
            if (writer == null || writer.Level > LogLevel.Debug)
            {
                return;
            }

            StringBuilder output = new StringBuilder();

            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // Character checking is turned off so that invalid XML characters in a body do not
            // stop it from being logged.
            readerSettings.CheckCharacters = false;
            // A DOCTYPE is skipped rather than processed or rejected.
            readerSettings.DtdProcessing = DtdProcessing.Ignore;

            using (XmlReader reader = XmlReader.Create(input, readerSettings))
            {
                // MoveToContent skips the declaration and whitespace, so WriteNode copies only the
                // root element, written with indentation.
                reader.MoveToContent();

                XmlWriterSettings writerSettings = new XmlWriterSettings();
                writerSettings.Indent = true;
                // The output is built in a StringBuilder. Omitting the declaration keeps the
                // writer's UTF-16 declaration out of the log.
                writerSettings.OmitXmlDeclaration = true;
                writerSettings.CheckCharacters = false;

                using (XmlWriter xmlWriter = XmlWriter.Create(output, writerSettings))
                {
                    xmlWriter.WriteNode(reader, false);
                }
            }

            writer.Write(LogLevel.Debug, null, 0, "SOAP", title + "\n" + output);
        }

        /// <summary>
        /// Releases resources previously used by the <see cref="EwsSoapClient"/> class.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
