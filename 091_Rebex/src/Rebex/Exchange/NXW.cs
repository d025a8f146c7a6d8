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
    internal class NXW : IDisposable
    {
        /// <summary>
        /// The cookie prefix is used both to find the value in Set-Cookie and to rebuild the Cookie
        /// header, so both sides use the same name and form.
        /// </summary>
        private const string ExchangeCookiePrefix = "exchangecookie=";
        private readonly Rebex.Net.BGO httpRequest;
        private readonly string serviceUrl;
        public VFY J;
        public VXW R;
        public ZFY Q;
        public EFY U;
        public SFY L;
        public HFY N;
        public PFY V;
        private ILogWriter logWriter;
        private bool isAuthenticated;
        private string accessToken;
        private string exchangeCookie;

        private static object SyncRoot = new object();
        private static Dictionary<string, EXW[]> ActionHeaders;

        /// <summary>
        /// Initializes a new instance of the <see cref="NXW"/> class.
        /// </summary>
        public NXW(Rebex.Net.BGO http, string url)
        {
            // The operation table is static and shared by every instance. The lock makes sure only
            // the first constructor in the process builds it, and that it is filled before any
            // instance can use it.
            lock (NXW.SyncRoot)
            {
                if (NXW.ActionHeaders == null)
                {
                    NXW.ActionHeaders = new Dictionary<string, EXW[]>();
                    // The table must be filled while the lock is still held. Otherwise another
                    // thread could see a dictionary that is not null but still empty.
                    PO();
                }
            }
            this.httpRequest = http;
            this.serviceUrl = url;
        }

        /// <summary>
        /// SyncFolderItems.
        /// </summary>
        public ZNY DC(QIY request)
        {
            // Each wrapper passes its operation name as the table key and as the suffix of
            // SOAPAction. A name without a Register entry fails when the headers are looked up.
            return this.Invoke<ZNY>("SyncFolderItems", request);
        }

        /// <summary>
        /// MarkAllItemsAsRead.
        /// </summary>
        public KNY WC(MHY request)
        {
            return this.Invoke<KNY>("MarkAllItemsAsRead", request);
        }

        /// <summary>
        /// SetUserOofSettings.
        /// </summary>
        public ZXW YC(TIY request)
        {
            return this.Invoke<ZXW>("SetUserOofSettings", request);
        }

        /// <summary>
        /// MoveItem.
        /// </summary>
        public REY OC(ZBY request)
        {
            return this.Invoke<REY>("MoveItem", request);
        }

        /// <summary>
        /// GetRooms.
        /// </summary>
        public LRY AC(EPY request)
        {
            return this.Invoke<LRY>("GetRooms", request);
        }

        /// <summary>
        /// GetEvents.
        /// </summary>
        public BNY TC(GIY request)
        {
            return this.Invoke<BNY>("GetEvents", request);
        }

        /// <summary>
        /// CreateManagedFolder.
        /// </summary>
        public MNY JC(EIY request)
        {
            return this.Invoke<MNY>("CreateManagedFolder", request);
        }

        /// <summary>
        /// FindPeople.
        /// </summary>
        public BGY RC(KBY request)
        {
            return this.Invoke<BGY>("FindPeople", request);
        }

        /// <summary>
        /// ConvertId.
        /// </summary>
        public VNY QC(AIY request)
        {
            return this.Invoke<VNY>("ConvertId", request);
        }

        /// <summary>
        /// ResolveNames.
        /// </summary>
        public WEY KC(CBY request)
        {
            return this.Invoke<WEY>("ResolveNames", request);
        }

        /// <summary>
        /// GetRoomLists.
        /// </summary>
        public SRY UC(SPY request)
        {
            return this.Invoke<SRY>("GetRoomLists", request);
        }

        /// <summary>
        /// FindMessageTrackingReport.
        /// </summary>
        public HJY GC(UPY request)
        {
            return this.Invoke<HJY>("FindMessageTrackingReport", request);
        }

        /// <summary>
        /// GetUserAvailability.
        /// </summary>
        public WNY LC(RIY request)
        {
            return this.Invoke<WNY>("GetUserAvailability", request);
        }

        /// <summary>
        /// InstallApp.
        /// </summary>
        public HCY NC(SHY request)
        {
            return this.Invoke<HCY>("InstallApp", request);
        }

        /// <summary>
        /// ExportItems.
        /// </summary>
        public YSY EC(JFY request)
        {
            return this.Invoke<YSY>("ExportItems", request);
        }

        /// <summary>
        /// RemoveDelegate.
        /// </summary>
        public RQY SC(WIY request)
        {
            return this.Invoke<RQY>("RemoveDelegate", request);
        }

        /// <summary>
        /// GetDiscoverySearchConfiguration.
        /// </summary>
        public GetDiscoverySearchConfigurationResponseMessage VC(OPY request)
        {
            return this.Invoke<GetDiscoverySearchConfigurationResponseMessage>("GetDiscoverySearchConfiguration", request);
        }

        /// <summary>
        /// RemoveImGroup.
        /// </summary>
        public ODY ZC(YHY request)
        {
            return this.Invoke<ODY>("RemoveImGroup", request);
        }

        /// <summary>
        /// DisableApp.
        /// </summary>
        public VCY HC(NHY request)
        {
            return this.Invoke<VCY>("DisableApp", request);
        }

        /// <summary>
        /// CreateUserConfiguration.
        /// </summary>
        public SNY PC(BPY request)
        {
            return this.Invoke<SNY>("CreateUserConfiguration", request);
        }

        /// <summary>
        /// SendItem.
        /// </summary>
        public HEY IC(NBY request)
        {
            return this.Invoke<HEY>("SendItem", request);
        }

        /// <summary>
        /// CreateFolderPath.
        /// </summary>
        public PEY BC(XBY request)
        {
            return this.Invoke<PEY>("CreateFolderPath", request);
        }

        /// <summary>
        /// MarkAsJunk.
        /// </summary>
        public JNY FC(VHY request)
        {
            return this.Invoke<JNY>("MarkAsJunk", request);
        }

        /// <summary>
        /// GetSharingFolder.
        /// </summary>
        public FRY XC(FPY request)
        {
            return this.Invoke<FRY>("GetSharingFolder", request);
        }

        /// <summary>
        /// UpdateItem.
        /// </summary>
        public UEY MC(IBY request)
        {
            return this.Invoke<UEY>("UpdateItem", request);
        }

        /// <summary>
        /// DeleteItem.
        /// </summary>
        public TEY DW(HBY request)
        {
            return this.Invoke<TEY>("DeleteItem", request);
        }

        /// <summary>
        /// CopyFolder.
        /// </summary>
        public IEY CW(CFY request)
        {
            return this.Invoke<IEY>("CopyFolder", request);
        }

        /// <summary>
        /// GetItem.
        /// </summary>
        public QEY WW(FBY request)
        {
            return this.Invoke<QEY>("GetItem", request);
        }

        /// <summary>
        /// ArchiveItem.
        /// </summary>
        public OEY YW(EBY request)
        {
            return this.Invoke<OEY>("ArchiveItem", request);
        }

        /// <summary>
        /// DeleteUserConfiguration.
        /// </summary>
        public ENY OW(IPY request)
        {
            return this.Invoke<ENY>("DeleteUserConfiguration", request);
        }

        /// <summary>
        /// RemoveImContactFromGroup.
        /// </summary>
        public LCY AW(KHY request)
        {
            return this.Invoke<LCY>("RemoveImContactFromGroup", request);
        }

        /// <summary>
        /// UpdateInboxRules.
        /// </summary>
        public YJY TW(RPY request)
        {
            return this.Invoke<YJY>("UpdateInboxRules", request);
        }

        /// <summary>
        /// GetServerTimeZones.
        /// </summary>
        public DEY JW(SIY request)
        {
            return this.Invoke<DEY>("GetServerTimeZones", request);
        }

        /// <summary>
        /// ApplyConversationAction.
        /// </summary>
        public ZEY RW(UBY request)
        {
            return this.Invoke<ZEY>("ApplyConversationAction", request);
        }

        /// <summary>
        /// SetHoldOnMailboxes.
        /// </summary>
        public SetHoldOnMailboxesResponseMessage QW(WPY request)
        {
            return this.Invoke<SetHoldOnMailboxesResponseMessage>("SetHoldOnMailboxes", request);
        }

        /// <summary>
        /// UploadItems.
        /// </summary>
        public OSY KW(RFY request)
        {
            return this.Invoke<OSY>("UploadItems", request);
        }

        /// <summary>
        /// RemoveContactFromImList.
        /// </summary>
        public TDY UW(AHY request)
        {
            return this.Invoke<TDY>("RemoveContactFromImList", request);
        }

        /// <summary>
        /// MoveFolder.
        /// </summary>
        public BEY GW(WFY request)
        {
            return this.Invoke<BEY>("MoveFolder", request);
        }

        /// <summary>
        /// GetDelegate.
        /// </summary>
        public KQY LW(OIY request)
        {
            return this.Invoke<KQY>("GetDelegate", request);
        }

        /// <summary>
        /// Unsubscribe.
        /// </summary>
        public FNY NW(LIY request)
        {
            return this.Invoke<FNY>("Unsubscribe", request);
        }

        /// <summary>
        /// AddDelegate.
        /// </summary>
        public QQY EW(YIY request)
        {
            return this.Invoke<QQY>("AddDelegate", request);
        }

        /// <summary>
        /// GetSearchableMailboxes.
        /// </summary>
        public MTY SW(TPY request)
        {
            return this.Invoke<MTY>("GetSearchableMailboxes", request);
        }

        /// <summary>
        /// Subscribe.
        /// </summary>
        public XNY VW(NIY request)
        {
            return this.Invoke<XNY>("Subscribe", request);
        }

        /// <summary>
        /// UnpinTeamMailbox.
        /// </summary>
        public VRY ZW(VPY request)
        {
            return this.Invoke<VRY>("UnpinTeamMailbox", request);
        }

        /// <summary>
        /// CreateItem.
        /// </summary>
        public GEY HW(BBY request)
        {
            return this.Invoke<GEY>("CreateItem", request);
        }

        /// <summary>
        /// SetImGroup.
        /// </summary>
        public YDY PW(WHY request)
        {
            return this.Invoke<YDY>("SetImGroup", request);
        }

        /// <summary>
        /// GetPersona.
        /// </summary>
        public IGY IW(QBY request)
        {
            return this.Invoke<IGY>("GetPersona", request);
        }

        /// <summary>
        /// GetUserOofSettings.
        /// </summary>
        public KLY BW(JIY request)
        {
            return this.Invoke<KLY>("GetUserOofSettings", request);
        }

        /// <summary>
        /// CreateFolder.
        /// </summary>
        public MEY FW(TFY request)
        {
            return this.Invoke<MEY>("CreateFolder", request);
        }

        /// <summary>
        /// GetAppMarketplaceUrl.
        /// </summary>
        public ICY XW(ZHY request)
        {
            return this.Invoke<ICY>("GetAppMarketplaceUrl", request);
        }

        /// <summary>
        /// DisconnectPhoneCall.
        /// </summary>
        public BUY MW(BIY request)
        {
            return this.Invoke<BUY>("DisconnectPhoneCall", request);
        }

        /// <summary>
        /// GetUserConfiguration.
        /// </summary>
        public NNY DY(PPY request)
        {
            return this.Invoke<NNY>("GetUserConfiguration", request);
        }

        /// <summary>
        /// UpdateDelegate.
        /// </summary>
        public JQY CY(CIY request)
        {
            return this.Invoke<JQY>("UpdateDelegate", request);
        }

        /// <summary>
        /// UpdateUserConfiguration.
        /// </summary>
        public LNY WY(HPY request)
        {
            return this.Invoke<LNY>("UpdateUserConfiguration", request);
        }

        /// <summary>
        /// AddDistributionGroupToImList.
        /// </summary>
        public UCY YY(RHY request)
        {
            return this.Invoke<UCY>("AddDistributionGroupToImList", request);
        }

        /// <summary>
        /// EmptyFolder.
        /// </summary>
        public DSY OY(YFY request)
        {
            return this.Invoke<DSY>("EmptyFolder", request);
        }

        /// <summary>
        /// GetNonIndexableItemStatistics.
        /// </summary>
        public GetNonIndexableItemStatisticsResponseMessage AY(CPY request)
        {
            return this.Invoke<GetNonIndexableItemStatisticsResponseMessage>("GetNonIndexableItemStatistics", request);
        }

        /// <summary>
        /// SetTeamMailbox.
        /// </summary>
        public ZRY TY(ZPY request)
        {
            return this.Invoke<ZRY>("SetTeamMailbox", request);
        }

        /// <summary>
        /// GetSharingMetadata.
        /// </summary>
        public MRY JY(MPY request)
        {
            return this.Invoke<MRY>("GetSharingMetadata", request);
        }

        /// <summary>
        /// GetPasswordExpirationDate.
        /// </summary>
        public JGY RY(DBY request)
        {
            return this.Invoke<JGY>("GetPasswordExpirationDate", request);
        }

        /// <summary>
        /// GetImItemList.
        /// </summary>
        public KCY QY(JHY request)
        {
            return this.Invoke<KCY>("GetImItemList", request);
        }

        /// <summary>
        /// GetInboxRules.
        /// </summary>
        public TJY KY(QPY request)
        {
            return this.Invoke<TJY>("GetInboxRules", request);
        }

        /// <summary>
        /// AddImGroup.
        /// </summary>
        public GCY UY(QHY request)
        {
            return this.Invoke<GCY>("AddImGroup", request);
        }

        /// <summary>
        /// UpdateItemInRecoverableItems.
        /// </summary>
        public KEY GY(PBY request)
        {
            return this.Invoke<KEY>("UpdateItemInRecoverableItems", request);
        }

        /// <summary>
        /// GetClientAccessToken.
        /// </summary>
        public YEY LY(WBY request)
        {
            return this.Invoke<YEY>("GetClientAccessToken", request);
        }

        /// <summary>
        /// RefreshSharingFolder.
        /// </summary>
        public XRY NY(XPY request)
        {
            return this.Invoke<XRY>("RefreshSharingFolder", request);
        }

        /// <summary>
        /// UpdateFolder.
        /// </summary>
        public FEY EY(MBY request)
        {
            return this.Invoke<FEY>("UpdateFolder", request);
        }

        /// <summary>
        /// SetImListMigrationCompleted.
        /// </summary>
        public WDY SY(CHY request)
        {
            return this.Invoke<WDY>("SetImListMigrationCompleted", request);
        }

        /// <summary>
        /// AddNewImContactToGroup.
        /// </summary>
        public SCY VY(LHY request)
        {
            return this.Invoke<SCY>("AddNewImContactToGroup", request);
        }

        /// <summary>
        /// GetUserRetentionPolicyTags.
        /// </summary>
        public DDY ZY(DHY request)
        {
            return this.Invoke<DDY>("GetUserRetentionPolicyTags", request);
        }

        /// <summary>
        /// UninstallApp.
        /// </summary>
        public ZCY HY(EHY request)
        {
            return this.Invoke<ZCY>("UninstallApp", request);
        }

        /// <summary>
        /// RemoveDistributionGroupFromImList.
        /// </summary>
        public ADY PY(OHY request)
        {
            return this.Invoke<ADY>("RemoveDistributionGroupFromImList", request);
        }

        /// <summary>
        /// GetMailTips.
        /// </summary>
        public TGY IY(MIY request)
        {
            return this.Invoke<TGY>("GetMailTips", request);
        }

        /// <summary>
        /// SearchMailboxes.
        /// </summary>
        public UNY BY(APY request)
        {
            return this.Invoke<UNY>("SearchMailboxes", request);
        }

        /// <summary>
        /// GetPhoneCallInformation.
        /// </summary>
        public FUY FY(FIY request)
        {
            return this.Invoke<FUY>("GetPhoneCallInformation", request);
        }

        /// <summary>
        /// GetAppManifests.
        /// </summary>
        public BCY XY(HHY request)
        {
            return this.Invoke<BCY>("GetAppManifests", request);
        }

        /// <summary>
        /// SyncFolderHierarchy.
        /// </summary>
        public HNY MY(KIY request)
        {
            return this.Invoke<HNY>("SyncFolderHierarchy", request);
        }

        /// <summary>
        /// GetAttachment.
        /// </summary>
        public LEY DO(YBY request)
        {
            return this.Invoke<LEY>("GetAttachment", request);
        }

        /// <summary>
        /// DeleteAttachment.
        /// </summary>
        public NEY CO(OBY request)
        {
            return this.Invoke<NEY>("DeleteAttachment", request);
        }

        /// <summary>
        /// GetHoldOnMailboxes.
        /// </summary>
        public GetHoldOnMailboxesResponseMessage WO(YPY request)
        {
            return this.Invoke<GetHoldOnMailboxesResponseMessage>("GetHoldOnMailboxes", request);
        }

        /// <summary>
        /// CreateAttachment.
        /// </summary>
        public EEY YO(ABY request)
        {
            return this.Invoke<EEY>("CreateAttachment", request);
        }

        /// <summary>
        /// GetImItems.
        /// </summary>
        public JDY OO(THY request)
        {
            return this.Invoke<JDY>("GetImItems", request);
        }

        /// <summary>
        /// ExpandDL.
        /// </summary>
        public CEY AO(VIY request)
        {
            return this.Invoke<CEY>("ExpandDL", request);
        }

        /// <summary>
        /// PlayOnPhone.
        /// </summary>
        public MUY TO(XIY request)
        {
            return this.Invoke<MUY>("PlayOnPhone", request);
        }

        /// <summary>
        /// DeleteFolder.
        /// </summary>
        public CSY JO(OFY request)
        {
            return this.Invoke<CSY>("DeleteFolder", request);
        }

        /// <summary>
        /// AddNewTelUriContactToGroup.
        /// </summary>
        public ECY RO(GHY request)
        {
            return this.Invoke<ECY>("AddNewTelUriContactToGroup", request);
        }

        /// <summary>
        /// GetNonIndexableItemDetails.
        /// </summary>
        public GetNonIndexableItemDetailsResponseMessage QO(DPY request)
        {
            return this.Invoke<GetNonIndexableItemDetailsResponseMessage>("GetNonIndexableItemDetails", request);
        }

        /// <summary>
        /// GetServiceConfiguration.
        /// </summary>
        public QRY KO(GPY request)
        {
            return this.Invoke<QRY>("GetServiceConfiguration", request);
        }

        /// <summary>
        /// GetMessageTrackingReport.
        /// </summary>
        public NJY UO(KPY request)
        {
            return this.Invoke<NJY>("GetMessageTrackingReport", request);
        }

        /// <summary>
        /// FindItem.
        /// </summary>
        public AEY GO(LBY request)
        {
            return this.Invoke<AEY>("FindItem", request);
        }

        /// <summary>
        /// AddImContactToGroup.
        /// </summary>
        public NCY LO(UHY request)
        {
            return this.Invoke<NCY>("AddImContactToGroup", request);
        }

        /// <summary>
        /// GetUserPhoto.
        /// </summary>
        public MMW NO(MZY request)
        {
            return this.Invoke<MMW>("GetUserPhoto", request);
        }

        /// <summary>
        /// CopyItem.
        /// </summary>
        public JEY EO(VBY request)
        {
            return this.Invoke<JEY>("CopyItem", request);
        }

        /// <summary>
        /// FindConversation.
        /// </summary>
        public FGY SO(GBY request)
        {
            return this.Invoke<FGY>("FindConversation", request);
        }

        /// <summary>
        /// FindFolder.
        /// </summary>
        public WSY VO(AFY request)
        {
            return this.Invoke<WSY>("FindFolder", request);
        }

        /// <summary>
        /// GetConversationItems.
        /// </summary>
        public QNY ZO(XHY request)
        {
            return this.Invoke<QNY>("GetConversationItems", request);
        }

        /// <summary>
        /// GetFolder.
        /// </summary>
        public XEY HO(QFY request)
        {
            return this.Invoke<XEY>("GetFolder", request);
        }

        /// <summary>
        /// Initialize lookup table.
        /// </summary>
        public static void PO()
        {
            // Each name here must match, with the same case, the string passed to Invoke by the
            // wrapper method. Each array lists which header fields are sent for that operation.
            NXW.Register("SyncFolderItems", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("MarkAllItemsAsRead", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("SetUserOofSettings", new EXW[] { EXW.D });
            NXW.Register("MoveItem", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetRooms", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetEvents", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("CreateManagedFolder", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("FindPeople", new EXW[] { EXW.D, EXW.O });
            NXW.Register("ConvertId", new EXW[] { EXW.D, EXW.O });
            NXW.Register("ResolveNames", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetRoomLists", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("FindMessageTrackingReport", new EXW[] { EXW.O });
            NXW.Register("GetUserAvailability", new EXW[] { EXW.D, EXW.O, EXW.T });
            NXW.Register("InstallApp", new EXW[] { EXW.O });
            NXW.Register("ExportItems", new EXW[] { EXW.D, EXW.C, EXW.R, EXW.O });
            NXW.Register("RemoveDelegate", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetDiscoverySearchConfiguration", new EXW[] { EXW.R, EXW.O });
            NXW.Register("RemoveImGroup", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("DisableApp", new EXW[] { EXW.O });
            NXW.Register("CreateUserConfiguration", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("SendItem", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("CreateFolderPath", new EXW[] { EXW.D, EXW.C, EXW.O, EXW.T });
            NXW.Register("MarkAsJunk", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetSharingFolder", new EXW[] { EXW.O });
            NXW.Register("UpdateItem", new EXW[] { EXW.D, EXW.C, EXW.O, EXW.T });
            NXW.Register("DeleteItem", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("CopyFolder", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetItem", new EXW[] { EXW.A, EXW.D, EXW.C, EXW.R, EXW.O, EXW.T });
            NXW.Register("ArchiveItem", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("DeleteUserConfiguration", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("RemoveImContactFromGroup", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("UpdateInboxRules", new EXW[] { EXW.D, EXW.C, EXW.O, EXW.T });
            NXW.Register("GetServerTimeZones", new EXW[] { EXW.C, EXW.O });
            NXW.Register("ApplyConversationAction", new EXW[] { EXW.D, EXW.O });
            NXW.Register("SetHoldOnMailboxes", new EXW[] { EXW.R, EXW.O });
            NXW.Register("UploadItems", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("RemoveContactFromImList", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("MoveFolder", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetDelegate", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("Unsubscribe", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("AddDelegate", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetSearchableMailboxes", new EXW[] { EXW.R, EXW.O });
            NXW.Register("Subscribe", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("UnpinTeamMailbox", new EXW[] { EXW.O });
            NXW.Register("CreateItem", new EXW[] { EXW.D, EXW.C, EXW.O, EXW.T });
            NXW.Register("SetImGroup", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetPersona", new EXW[] { EXW.D, EXW.O });
            NXW.Register("GetUserOofSettings", new EXW[] { EXW.D });
            NXW.Register("CreateFolder", new EXW[] { EXW.D, EXW.C, EXW.O, EXW.T });
            NXW.Register("GetAppMarketplaceUrl", new EXW[] { EXW.O });
            NXW.Register("DisconnectPhoneCall", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetUserConfiguration", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("UpdateDelegate", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("UpdateUserConfiguration", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("AddDistributionGroupToImList", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("EmptyFolder", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetNonIndexableItemStatistics", new EXW[] { EXW.R, EXW.O });
            NXW.Register("SetTeamMailbox", new EXW[] { EXW.R, EXW.O });
            NXW.Register("GetSharingMetadata", new EXW[] { EXW.O });
            NXW.Register("GetPasswordExpirationDate", new EXW[] { EXW.C, EXW.O });
            NXW.Register("GetImItemList", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetInboxRules", new EXW[] { EXW.D, EXW.C, EXW.O, EXW.T });
            NXW.Register("AddImGroup", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("UpdateItemInRecoverableItems", new EXW[] { EXW.D, EXW.C, EXW.R, EXW.O, EXW.T });
            NXW.Register("GetClientAccessToken", new EXW[] { EXW.O });
            NXW.Register("RefreshSharingFolder", new EXW[] { EXW.O });
            NXW.Register("UpdateFolder", new EXW[] { EXW.D, EXW.C, EXW.O, EXW.T });
            NXW.Register("SetImListMigrationCompleted", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("AddNewImContactToGroup", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetUserRetentionPolicyTags", new EXW[] { EXW.O });
            NXW.Register("UninstallApp", new EXW[] { EXW.O });
            NXW.Register("RemoveDistributionGroupFromImList", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetMailTips", new EXW[] { EXW.C, EXW.O });
            NXW.Register("SearchMailboxes", new EXW[] { EXW.R, EXW.O });
            NXW.Register("GetPhoneCallInformation", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetAppManifests", new EXW[] { EXW.O });
            NXW.Register("SyncFolderHierarchy", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetAttachment", new EXW[] { EXW.D, EXW.C, EXW.O, EXW.T });
            NXW.Register("DeleteAttachment", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetHoldOnMailboxes", new EXW[] { EXW.R, EXW.O });
            NXW.Register("CreateAttachment", new EXW[] { EXW.D, EXW.C, EXW.O, EXW.T });
            NXW.Register("GetImItems", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("ExpandDL", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("PlayOnPhone", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("DeleteFolder", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("AddNewTelUriContactToGroup", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetNonIndexableItemDetails", new EXW[] { EXW.R, EXW.O });
            NXW.Register("GetServiceConfiguration", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetMessageTrackingReport", new EXW[] { EXW.O });
            NXW.Register("FindItem", new EXW[] { EXW.A, EXW.D, EXW.C, EXW.R, EXW.O, EXW.T });
            NXW.Register("AddImContactToGroup", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("GetUserPhoto", new EXW[] { EXW.O });
            NXW.Register("CopyItem", new EXW[] { EXW.D, EXW.C, EXW.O });
            NXW.Register("FindConversation", new EXW[] { EXW.D, EXW.O });
            NXW.Register("FindFolder", new EXW[] { EXW.D, EXW.C, EXW.R, EXW.O, EXW.T });
            NXW.Register("GetConversationItems", new EXW[] { EXW.D, EXW.O });
            NXW.Register("GetFolder", new EXW[] { EXW.D, EXW.C, EXW.R, EXW.O, EXW.T });
        }

        private static void Register(string action, params EXW[] headers)
        {
            // Dictionary.Add throws ArgumentException for a duplicate name. Because of this, PO
            // succeeds only on the first call, and each name may be registered only once.
            NXW.ActionHeaders.Add(action, headers);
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
            SXW[] headers = GetHeaders(action);

            StringBuilder body = new StringBuilder();
            IE serializer = new IE();
            serializer.O(body, request, headers);

            string soapRequest = body.ToString();

            // The per-call Info line is written only after IsAuthenticated is set. The request XML
            // is still logged at Debug either way.
            if (this.IsAuthenticated)
            {
                Log(LogLevel.Info, "EWS", "Invoking '{0}' action.", action);
            }

            LogRequest(action, soapRequest);

            this.httpRequest.OW(this.serviceUrl);
            this.httpRequest.PC["Content-Type"] = "text/xml; charset=utf-8";
            this.httpRequest.PC["SOAPAction"] = string.Format("\"http://schemas.microsoft.com/exchange/services/2006/messages/{0}\"", action);
            // The bearer header is added only when a token is set. An empty string would still
            // produce "Bearer " with nothing after it.
            if (this.AccessToken != null)
            {
                this.httpRequest.PC["Authorization"] = "Bearer " + this.AccessToken;
            }
            if (this.ExchangeCookie != null)
            {
                // This sets the whole Cookie header to the single name and value, for example
                // "exchangecookie=ab12". Any other cookie value in this header is replaced.
                this.httpRequest.PC["Cookie"] = NXW.ExchangeCookiePrefix + this.ExchangeCookie;
            }

            this.httpRequest.Method = "POST";
            // The body is written only after the URL, every header and the method have been set on
            // the request object.
            Stream requestStream = this.httpRequest.AW();
            // Disposing the writer closes the request stream. The body must be complete before KW
            // sends the request and reads the response.
            using (StreamWriter writer = new StreamWriter(requestStream))
            {
                writer.Write(soapRequest);
            }

            Rebex.Net.FGO response;

            try
            {
                response = this.httpRequest.KW();
            }
            catch (Rebex.Net.HttpException ex)
            {
                Log(LogLevel.Error, "HTTP", "Error while executing request: " + ex.Message + LQ.DC + ex.StackTrace);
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
                int start = setCookie.IndexOf(NXW.ExchangeCookiePrefix, StringComparison.Ordinal);
                if (start >= 0)
                {
                    start += NXW.ExchangeCookiePrefix.Length;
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

            if (response.V != System.Net.HttpStatusCode.OK)
            {
                string message;
                
                switch (response.V)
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
                            string oauthError = NXW.GetOAuthError(authenticate);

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
                Log(LogLevel.Info, "HTTP", "Request failed: " + response.L);

                // For a text/xml error body, the SOAP fault text is added to the message after a
                // space. Other bodies are not read.
                if (response.ContentType.StartsWith("text/xml", StringComparison.OrdinalIgnoreCase))
                {
                    string fault = NXW.ReadSoapFault(response.GetResponseStream());
                    // LQ.DC is added after the fault text, the same separator the log lines here
                    // use.
                    message += string.Format(" {0}{1}", fault, LQ.DC);
                }

                // The WebException carries ProtocolError and the response, so callers can inspect
                // the HTTP status and headers.
                Rebex.Net.EwsException failure = new Rebex.Net.EwsException(message, new System.Net.WebException(response.L, null, System.Net.WebExceptionStatus.ProtocolError, response), Rebex.Net.EwsExceptionStatus.OperationFailure);
                throw failure;
            }

            // A 200 response that is not text/xml is treated as a protocol violation. Its whole
            // body is read only to be written to the error log.
            if (!response.ContentType.StartsWith("text/xml", StringComparison.OrdinalIgnoreCase))
            {
                Log(LogLevel.Error, "HTTP", "SOAP response expected, but received:{0}{1}", LQ.DC, NXW.ReadToEnd(response.GetResponseStream()));
                Rebex.Net.EwsException violation = new Rebex.Net.EwsException("SOAP response expected.", Rebex.Net.EwsExceptionStatus.ServerProtocolViolation);
                throw violation;
            }

            Stream responseStream = response.GetResponseStream();
            // When debug logging is on, this swaps the network stream for a buffered copy already
            // rewound to the start. Without the swap, logging would consume the body and leave the
            // parser nothing to read.
            LogResponse(ref responseStream);

            PE parser = new PE();
            // The parser hands back a value through an out parameter into U. Later calls include U
            // as a header only for operations whose registered list contains EXW.J.
            return parser.QE<TResponse>(responseStream, out this.U);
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
            PE parser = new PE();
            return parser.KE(stream);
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

        private SXW[] GetHeaders(string action)
        {
            List<SXW> headers = new List<SXW>();

            // An operation name missing from the table makes this indexer throw
            // KeyNotFoundException. Headers are added in the order of the registered array, and
            // any null header field is skipped.
            foreach (EXW kind in ActionHeaders[action])
            {
                switch (kind)
                {
                    case EXW.A:
                        {
                            if (this.V != null)
                            {
                                headers.Add(this.V);
                            }

                            break;
                        }

                    case EXW.D:
                        {
                            if (this.J != null)
                            {
                                headers.Add(this.J);
                            }

                            break;
                        }

                    case EXW.C:
                        {
                            if (this.R != null)
                            {
                                headers.Add(this.R);
                            }

                            break;
                        }

                    case EXW.R:
                        {
                            if (this.N != null)
                            {
                                headers.Add(this.N);
                            }

                            break;
                        }

                    case EXW.O:
                        {
                            if (this.Q != null)
                            {
                                headers.Add(this.Q);
                            }

                            break;
                        }

                    case EXW.J:
                        {
                            if (this.U != null)
                            {
                                headers.Add(this.U);
                            }

                            break;
                        }

                    case EXW.T:
                        {
                            if (this.L != null)
                            {
                                headers.Add(this.L);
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
                message = string.Format(LQ.L, message, args);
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
        /// Releases resources previously used by the <see cref="NXW"/> class.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
