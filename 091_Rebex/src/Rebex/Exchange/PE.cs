using Rebex;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Xml;
namespace Rebex.Exchange {
	internal class PE : HE {
		Dictionary<Type, HE> serializers;

		public PE()
			: base("Envelope")
		{
			// Keyed by the CLR response type, so callers pick a reader with typeof(T).
			// Dictionary.Add throws ArgumentException on a duplicate key, so each type may be
			// registered only once.
			serializers = new Dictionary<Type, HE>();
			serializers.Add(typeof(KCY), (HE)IZ.UE("GetImItemListResponse"));
			serializers.Add(typeof(JDY), (HE)VV.UE("GetImItemsResponse"));
			serializers.Add(typeof(TDY), (HE)SV.UE("RemoveContactFromImListResponse"));
			serializers.Add(typeof(ADY), (HE)EV.UE("RemoveDistributionGroupFromImListResponse"));
			serializers.Add(typeof(ODY), (HE)NV.UE("RemoveImGroupResponse"));
			serializers.Add(typeof(YDY), (HE)LV.UE("SetImGroupResponse"));
			serializers.Add(typeof(WDY), (HE)GV.UE("SetImListMigrationCompletedResponse"));
			serializers.Add(typeof(DDY), (HE)KV.UE("GetUserRetentionPolicyTagsResponse"));
			serializers.Add(typeof(HCY), (HE)OH.UE("InstallAppResponse"));
			serializers.Add(typeof(ZCY), (HE)YH.UE("UninstallAppResponse"));
			serializers.Add(typeof(VCY), (HE)WH.UE("DisableAppResponse"));
			serializers.Add(typeof(ICY), (HE)TH.UE("GetAppMarketplaceUrlResponse"));
			serializers.Add(typeof(MMW), (HE)QV.UE("GetUserPhotoResponse"));
			serializers.Add(typeof(SRY), (HE)WDC.UE("GetRoomListsResponse"));
			serializers.Add(typeof(LRY), (HE)MM.UE("GetRoomsResponse"));
			serializers.Add(typeof(HJY), (HE)AM.UE("FindMessageTrackingReportResponse"));
			serializers.Add(typeof(NJY), (HE)DM.UE("GetMessageTrackingReportResponse"));
			serializers.Add(typeof(FGY), (HE)ROC.UE("FindConversationResponse"));
			serializers.Add(typeof(ZEY), (HE)YJC.UE("ApplyConversationActionResponse"));
			serializers.Add(typeof(QNY), (HE)PAC.UE("GetConversationItemsResponse"));
			serializers.Add(typeof(BGY), (HE)JOC.UE("FindPeopleResponse"));
			serializers.Add(typeof(IGY), (HE)TOC.UE("GetPersonaResponseMessage"));
			serializers.Add(typeof(TJY), (HE)ZX.UE("GetInboxRulesResponse"));
			serializers.Add(typeof(YJY), (HE)EX.UE("UpdateInboxRulesResponse"));
			serializers.Add(typeof(JGY), (HE)ZYC.UE("GetPasswordExpirationDateResponse"));
			serializers.Add(typeof(MTY), (HE)UX.UE("GetSearchableMailboxesResponse"));
			serializers.Add(typeof(UNY), (HE)BAC.UE("SearchMailboxesResponse"));
			serializers.Add(typeof(GetDiscoverySearchConfigurationResponseMessage), (HE)XF.UE("GetDiscoverySearchConfigurationResponse"));
			serializers.Add(typeof(GetHoldOnMailboxesResponseMessage), (HE)FF.UE("GetHoldOnMailboxesResponse"));
			serializers.Add(typeof(SetHoldOnMailboxesResponseMessage), (HE)PF.UE("SetHoldOnMailboxesResponse"));
			serializers.Add(typeof(GetNonIndexableItemStatisticsResponseMessage), (HE)ZF.UE("GetNonIndexableItemStatisticsResponse"));
			serializers.Add(typeof(GetNonIndexableItemDetailsResponseMessage), (HE)NF.UE("GetNonIndexableItemDetailsResponse"));
			serializers.Add(typeof(KNY), (HE)IAC.UE("MarkAllItemsAsReadResponse"));
			serializers.Add(typeof(JNY), (HE)ZAC.UE("MarkAsJunkResponse"));
			serializers.Add(typeof(BCY), (HE)JH.UE("GetAppManifestsResponse"));
			serializers.Add(typeof(SCY), (HE)CH.UE("AddNewImContactToGroupResponse"));
			serializers.Add(typeof(ECY), (HE)DH.UE("AddNewTelUriContactToGroupResponse"));
			serializers.Add(typeof(NCY), (HE)MZ.UE("AddImContactToGroupResponse"));
			serializers.Add(typeof(LCY), (HE)XZ.UE("RemoveImContactFromGroupResponse"));
			serializers.Add(typeof(GCY), (HE)FZ.UE("AddImGroupResponse"));
			serializers.Add(typeof(UCY), (HE)BZ.UE("AddDistributionGroupToImListResponse"));
			serializers.Add(typeof(HEY), (HE)OJC.UE("SendItemResponse"));
			serializers.Add(typeof(REY), (HE)HTC.UE("MoveItemResponse"));
			serializers.Add(typeof(JEY), (HE)ZTC.UE("CopyItemResponse"));
			serializers.Add(typeof(OEY), (HE)ETC.UE("ArchiveItemResponse"));
			serializers.Add(typeof(EEY), (HE)DJC.UE("CreateAttachmentResponse"));
			serializers.Add(typeof(NEY), (HE)MTC.UE("DeleteAttachmentResponse"));
			serializers.Add(typeof(LEY), (HE)XTC.UE("GetAttachmentResponse"));
			serializers.Add(typeof(YEY), (HE)NTC.UE("GetClientAccessTokenResponse"));
			serializers.Add(typeof(KQY), (HE)BDC.UE("GetDelegateResponse"));
			serializers.Add(typeof(QQY), (HE)IDC.UE("AddDelegateResponse"));
			serializers.Add(typeof(RQY), (HE)PDC.UE("RemoveDelegateResponse"));
			serializers.Add(typeof(JQY), (HE)HDC.UE("UpdateDelegateResponse"));
			serializers.Add(typeof(SNY), (HE)CTC.UE("CreateUserConfigurationResponse"));
			serializers.Add(typeof(ENY), (HE)DTC.UE("DeleteUserConfigurationResponse"));
			serializers.Add(typeof(NNY), (HE)MAC.UE("GetUserConfigurationResponse"));
			serializers.Add(typeof(LNY), (HE)XAC.UE("UpdateUserConfigurationResponse"));
			serializers.Add(typeof(WNY), (HE)LAC.UE("GetUserAvailabilityResponse"));
			serializers.Add(typeof(KLY), (HE)IOC.UE("GetUserOofSettingsResponse"));
			serializers.Add(typeof(ZXW), (HE)DS.UE("SetUserOofSettingsResponse"));
			serializers.Add(typeof(QRY), (HE)IM.UE("GetServiceConfigurationResponse"));
			serializers.Add(typeof(TGY), (HE)VYC.UE("GetMailTipsResponse"));
			serializers.Add(typeof(MUY), (HE)KYC.UE("PlayOnPhoneResponse"));
			serializers.Add(typeof(FUY), (HE)RYC.UE("GetPhoneCallInformationResponse"));
			serializers.Add(typeof(BUY), (HE)JYC.UE("DisconnectPhoneCallResponse"));
			serializers.Add(typeof(MRY), (HE)UDC.UE("GetSharingMetadataResponse"));
			serializers.Add(typeof(XRY), (HE)KDC.UE("RefreshSharingFolderResponse"));
			serializers.Add(typeof(FRY), (HE)QDC.UE("GetSharingFolderResponse"));
			serializers.Add(typeof(ZRY), (HE)NORVOBEX.UE("SetTeamMailboxResponse"));
			serializers.Add(typeof(VRY), (HE)YDC.UE("UnpinTeamMailboxResponse"));
			serializers.Add(typeof(WEY), (HE)LTC.UE("ResolveNamesResponse"));
			serializers.Add(typeof(CEY), (HE)GTC.UE("ExpandDLResponse"));
			serializers.Add(typeof(DEY), (HE)UTC.UE("GetServerTimeZonesResponse"));
			serializers.Add(typeof(WSY), (HE)LJC.UE("FindFolderResponse"));
			serializers.Add(typeof(AEY), (HE)STC.UE("FindItemResponse"));
			serializers.Add(typeof(XEY), (HE)QJC.UE("GetFolderResponse"));
			serializers.Add(typeof(OSY), (HE)EJC.UE("UploadItemsResponse"));
			serializers.Add(typeof(YSY), (HE)NJC.UE("ExportItemsResponse"));
			serializers.Add(typeof(VNY), (HE)WTC.UE("ConvertIdResponse"));
			serializers.Add(typeof(MEY), (HE)KJC.UE("CreateFolderResponse"));
			serializers.Add(typeof(PEY), (HE)AJC.UE("CreateFolderPathResponse"));
			serializers.Add(typeof(CSY), (HE)GJC.UE("DeleteFolderResponse"));
			serializers.Add(typeof(DSY), (HE)UJC.UE("EmptyFolderResponse"));
			serializers.Add(typeof(FEY), (HE)RJC.UE("UpdateFolderResponse"));
			serializers.Add(typeof(BEY), (HE)JJC.UE("MoveFolderResponse"));
			serializers.Add(typeof(IEY), (HE)TJC.UE("CopyFolderResponse"));
			serializers.Add(typeof(XNY), (HE)QTC.UE("SubscribeResponse"));
			serializers.Add(typeof(FNY), (HE)RTC.UE("UnsubscribeResponse"));
			serializers.Add(typeof(BNY), (HE)JTC.UE("GetEventsResponse"));
			serializers.Add(typeof(INY), (HE)TTC.UE("GetStreamingEventsResponse"));
			serializers.Add(typeof(HNY), (HE)OTC.UE("SyncFolderHierarchyResponse"));
			serializers.Add(typeof(ZNY), (HE)YTC.UE("SyncFolderItemsResponse"));
			serializers.Add(typeof(MNY), (HE)KTC.UE("CreateManagedFolderResponse"));
			serializers.Add(typeof(QEY), (HE)PTC.UE("GetItemResponse"));
			serializers.Add(typeof(GEY), (HE)FTC.UE("CreateItemResponse"));
			serializers.Add(typeof(TEY), (HE)VTC.UE("DeleteItemResponse"));
			serializers.Add(typeof(UEY), (HE)BTC.UE("UpdateItemResponse"));
			serializers.Add(typeof(KEY), (HE)ITC.UE("UpdateItemInRecoverableItemsResponse"));
			// The entries from here down are keyed by header types rather than response-body
			// types. The EFY entry must stay a DEC, because QE casts to it when reading the
			// Header.
			serializers.Add(typeof(VXW), (HE)ME.UE("MailboxCultureType"));
			serializers.Add(typeof(EFY), (HE)DEC.UE("ServerVersionInfo"));
			serializers.Add(typeof(SFY), (HE)CEC.UE("TimeZoneContextType"));
			serializers.Add(typeof(VFY), (HE)WEC.UE("ExchangeImpersonationType"));
			serializers.Add(typeof(ZFY), (HE)YEC.UE("RequestServerVersion"));
			serializers.Add(typeof(HFY), (HE)OEC.UE("ManagementRoleType"));
			serializers.Add(typeof(PFY), (HE)AEC.UE("DateTimePrecisionType"));
		}

		/// <summary>
		/// Parses a whole envelope from a raw stream, returning the typed body and the header's
		/// server version.
		/// </summary>
		public T QE<T>(Stream stream, out EFY serverVersion)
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
					return QE<T>(reader, out serverVersion);
				}
			}
		}

		/// <summary>
		/// Walks the envelope's nodes and dispatches on the local name, so any namespace prefix is
		/// accepted. The reader may be positioned anywhere at or before the envelope.
		/// </summary>
		public T QE<T>(XmlReader reader, out EFY serverVersion)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			serverVersion = null;
			T result = default(T);
			// The loop ends only when RE returns false; a Header or Body seen before that point
			// has already been captured.
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					// Element names other than Header and Body are passed over without being read.
					switch (reader.LocalName)
					{
					case "Header":
						// The cast through object relies on the EFY entry having been built by
						// DEC.UE; registering a different reader for EFY would make this cast
						// throw InvalidCastException. Without a Header element, serverVersion
						// stays null.
						serverVersion = ((DEC)(object)serializers[typeof(EFY)]).WE(reader.ReadSubtree());
						break;
					case "Body":
						// Throws KeyNotFoundException when T has no entry in the constructor.
						// Without a Body element, the result stays default(T), which is null for
						// reference types. If several Body elements appear, the last one read
						// wins.
						result = (T)serializers[typeof(T)].CE(reader.ReadSubtree());
						break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
				if (!RE(reader))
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
		public string KE(Stream stream)
		{
			string result = "";
			using (StreamReader streamReader = new StreamReader(stream))
			{
				// The reader uses default XmlReaderSettings, so unlike QE a DOCTYPE or an invalid
				// character here throws XmlException.
				using (XmlReader xmlReader = XmlReader.Create(stream))
				{
					if (OE(xmlReader))
					{
						AE(xmlReader);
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
						if (YE)
						{
							AE(xmlReader);
						}
					}
					while (RE(xmlReader));
				}
				// The stream is disposed on leaving the using blocks, so it cannot be read again
				// afterwards.
				return result;
			}
		}
	}
}
