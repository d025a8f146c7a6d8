using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
namespace Rebex.Exchange {
	/// <summary>
	/// Maps each request, header and item type to the reader/writer that emits its element, and
	/// writes complete SOAP envelopes from them.
	/// </summary>
	class IE
	{
		private static Dictionary<Type, APC> serializers = new Dictionary<Type, APC>();
		/// <summary>
		/// Each type may be registered once; Dictionary.Add throws on a duplicate key, which would
		/// make the type initializer fail and the whole class unusable.
		/// </summary>
		static IE()
		{
			// Operation requests live in the messages namespace, written with the "m" prefix
			// declared on the envelope.
			IE.serializers.Add(typeof(JHY), (APC)GetImItemListRequestSerializer.GetInstance("GetImItemList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(THY), (APC)GetImItemsRequestSerializer.GetInstance("GetImItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(AHY), (APC)RemoveContactFromImListRequestSerializer.GetInstance("RemoveContactFromImList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(OHY), (APC)RemoveDistributionGroupFromImListRequestSerializer.GetInstance("RemoveDistributionGroupFromImList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(YHY), (APC)RemoveImGroupRequestSerializer.GetInstance("RemoveImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(WHY), (APC)SetImGroupRequestSerializer.GetInstance("SetImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(CHY), (APC)SetImListMigrationCompletedRequestSerializer.GetInstance("SetImListMigrationCompleted", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(DHY), (APC)EmptyRequestSerializer1.GetInstance("GetUserRetentionPolicyTags", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(SHY), (APC)InstallAppRequestSerializer.GetInstance("InstallApp", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(EHY), (APC)UninstallAppRequestSerializer.GetInstance("UninstallApp", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(NHY), (APC)DisableAppRequestSerializer.GetInstance("DisableApp", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(ZHY), (APC)EmptyRequestSerializer2.GetInstance("GetAppMarketplaceUrl", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(MZY), (APC)GetUserPhotoRequestSerializer.GetInstance("GetUserPhoto", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(SPY), (APC)KSW.YE("GetRoomLists", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(EPY), (APC)QSW.YE("GetRooms", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(UPY), (APC)ASW.YE("FindMessageTrackingReport", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(KPY), (APC)OSW.YE("GetMessageTrackingReport", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(GBY), (APC)TZW.YE("FindConversation", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(UBY), (APC)AZW.YE("ApplyConversationAction", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(XHY), (APC)GetConversationItemsRequestSerializer.GetInstance("GetConversationItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(KBY), (APC)OZW.YE("FindPeople", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(QBY), (APC)YZW.YE("GetPersona", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(QPY), (APC)YSW.YE("GetInboxRules", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(RPY), (APC)WSW.YE("UpdateInboxRules", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(DBY), (APC)PVW.YE("GetPasswordExpirationDate", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(TPY), (APC)DSW.YE("GetSearchableMailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(APY), (APC)MEW.YE("SearchMailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(OPY), (APC)XEW.YE("GetDiscoverySearchConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(YPY), (APC)FEW.YE("GetHoldOnMailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(WPY), (APC)BEW.YE("SetHoldOnMailboxes", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(CPY), (APC)IEW.YE("GetNonIndexableItemStatistics", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(DPY), (APC)PEW.YE("GetNonIndexableItemDetails", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(MHY), (APC)HEW.YE("MarkAllItemsAsRead", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(VHY), (APC)MarkAsJunkRequestSerializer.GetInstance("MarkAsJunk", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(HHY), (APC)EmptyRequestSerializer3.GetInstance("GetAppManifests", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(LHY), (APC)AddNewImContactToGroupRequestSerializer.GetInstance("AddNewImContactToGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(GHY), (APC)AddNewTelUriContactToGroupRequestSerializer.GetInstance("AddNewTelUriContactToGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(UHY), (APC)RemoveImContactFromGroupRequestSerializer.GetInstance("AddImContactToGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(KHY), (APC)AddImContactToGroupRequestSerializer.GetInstance("RemoveImContactFromGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(QHY), (APC)AddImGroupRequestSerializer.GetInstance("AddImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(RHY), (APC)AddDistributionGroupToImListRequestSerializer.GetInstance("AddDistributionGroupToImList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(NBY), (APC)RZW.YE("SendItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(ZBY), (APC)CopyItemRequestSerializer.GetInstance("MoveItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(VBY), (APC)MoveItemRequestSerializer.GetInstance("CopyItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(EBY), (APC)ArchiveItemRequestSerializer.GetInstance("ArchiveItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(ABY), (APC)MVW.YE("CreateAttachment", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(OBY), (APC)XVW.YE("DeleteAttachment", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(YBY), (APC)FVW.YE("GetAttachment", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(WBY), (APC)BVW.YE("GetClientAccessToken", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(OIY), (APC)XSW.YE("GetDelegate", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(YIY), (APC)FSW.YE("AddDelegate", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(WIY), (APC)BSW.YE("RemoveDelegate", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(CIY), (APC)ISW.YE("UpdateDelegate", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(BPY), (APC)SSW.YE("CreateUserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(IPY), (APC)ESW.YE("DeleteUserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(PPY), (APC)NSW.YE("GetUserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(HPY), (APC)LSW.YE("UpdateUserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(RIY), (APC)WVW.YE("GetUserAvailabilityRequestType", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(JIY), (APC)CVW.YE("GetUserOofSettingsRequest", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(TIY), (APC)DVW.YE("SetUserOofSettingsRequest", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(GPY), (APC)TSW.YE("GetServiceConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(MIY), (APC)HVW.YE("GetMailTips", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(XIY), (APC)ZVW.YE("PlayOnPhone", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(FIY), (APC)VVW.YE("GetPhoneCallInformation", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(BIY), (APC)SVW.YE("DisconnectPhoneCall", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(MPY), (APC)HSW.YE("GetSharingMetadata", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(XPY), (APC)ZSW.YE("RefreshSharingFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(FPY), (APC)VSW.YE("GetSharingFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(ZPY), (APC)GSW.YE("SetTeamMailbox", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(VPY), (APC)USW.YE("UnpinTeamMailbox", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(CBY), (APC)IVW.YE("ResolveNames", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(VIY), (APC)UVW.YE("ExpandDL", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(SIY), (APC)KVW.YE("GetServerTimeZones", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(AFY), (APC)FindFolderRequestSerializer.GetInstance("FindFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(LBY), (APC)JZW.YE("FindItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(QFY), (APC)FolderRequestWriter.GetInstance("GetFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(RFY), (APC)ItemsRequestWriter.GetInstance("UploadItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(JFY), (APC)ItemIdsRequestWriter.GetInstance("ExportItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(AIY), (APC)MSW.YE("ConvertId", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(TFY), (APC)CreateFolderRequestSerializer.GetInstance("CreateFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(XBY), (APC)CreateFolderPathRequestSerializer.GetInstance("CreateFolderPath", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(OFY), (APC)DeleteFolderRequestSerializer.GetInstance("DeleteFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(YFY), (APC)EmptyFolderRequestSerializer.GetInstance("EmptyFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(MBY), (APC)UpdateFolderRequestSerializer.GetInstance("UpdateFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(WFY), (APC)CopyFolderRequestSerializer.GetInstance("MoveFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(CFY), (APC)MoveFolderRequestSerializer.GetInstance("CopyFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(NIY), (APC)RVW.YE("Subscribe", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(LIY), (APC)JVW.YE("Unsubscribe", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(GIY), (APC)TVW.YE("GetEvents", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(UIY), (APC)AVW.YE("GetStreamingEvents", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(KIY), (APC)OVW.YE("SyncFolderHierarchy", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(QIY), (APC)YVW.YE("SyncFolderItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(EIY), (APC)QVW.YE("CreateManagedFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(FBY), (APC)GetItemRequestSerializer.GetInstance("GetItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(BBY), (APC)CreateItemRequestSerializer.GetInstance("CreateItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(HBY), (APC)DeleteItemRequestSerializer.GetInstance("DeleteItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(IBY), (APC)UpdateItemRequestSerializer.GetInstance("UpdateItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(PBY), (APC)UpdateItemInRecoverableItemsRequestSerializer.GetInstance("UpdateItemInRecoverableItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			// Headers and item types live in the types namespace, written with the "t" prefix
			// declared on the envelope.
			IE.serializers.Add(typeof(VXW), (APC)TextElementSerializer.GetInstance("MailboxCulture", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(EFY), (APC)ServerVersionInfoWriter.GetInstance("ServerVersionInfo", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(SFY), (APC)TimeZoneContextWriter.GetInstance("TimeZoneContext", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(VFY), (APC)ImpersonationWriter.GetInstance("ExchangeImpersonation", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(ZFY), (APC)RequestServerVersionWriter.GetInstance("RequestServerVersion", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(HFY), (APC)ManagementRoleWriter.GetInstance("ManagementRoleType", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(PFY), (APC)StringArrayWriter.GetInstance("DateTimePrecisionType", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(GOY), (APC)TDW.YE("MeetingMessage", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(FWY), (APC)CalendarItemXmlWriter.GetObjectXmlWriter("CalendarItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(BOY), (APC)SDW.YE("AcceptSharingInvitation", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(NOY), (APC)RDW.YE("MeetingResponse", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(TWY), (APC)DXC.YE("Message", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(VOY), (APC)UDW.YE("PostItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(JAY), (APC)CCW.YE("PostReplyItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(QAY), (APC)YCW.YE("RemoveItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(YAY), (APC)FDW.YE("ReplyAllToItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(OAY), (APC)XDW.YE("ReplyToItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(FOY), (APC)VDW.YE("SuppressReadReceipt", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(ZOY), (APC)GDW.YE("Task", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(KAY), (APC)OCW.YE("TentativelyAcceptItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(TOY), (APC)DDW.YE("Contact", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(EOY), (APC)QDW.YE("MeetingRequest", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(CAY), (APC)IDW.YE("CancelCalendarItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(AAY), (APC)MDW.YE("DeclineItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(DistributionList), (APC)DistributionListXmlWriter.GetWriter("DistributionList", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(WAY), (APC)BDW.YE("ForwardItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(AWY), (APC)ItemXmlWriter.GetWriter("Item", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(LOY), (APC)JDW.YE("MeetingCancellation", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(UWY), (APC)AcceptItemXmlWriter.GetObjectXmlWriter("AcceptItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
		}
		/// <summary>
		/// Writes the envelope into the builder as UTF-8 without a byte order mark and without an
		/// XML declaration, so the text can be sent as is.
		/// </summary>
		public void O(StringBuilder builder, object body, params SXW[] headers)
		{
			XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
			xmlWriterSettings.Encoding = new UTF8Encoding(false);
			xmlWriterSettings.OmitXmlDeclaration = true;
			XmlWriter xmlWriter = XmlWriter.Create(builder, xmlWriterSettings);
			try
			{
				this.O(xmlWriter, body, headers);
			}
			finally
			{
				if (xmlWriter != null)
				{
					((IDisposable)xmlWriter).Dispose();
				}
			}
		}
		public static APC C(Type type)
		{
			// Throws KeyNotFoundException for a type with no registered writer, including
			// subclasses of a registered type, because lookup uses the exact runtime type.
			return IE.serializers[type];
		}
		/// <summary>
		/// The namespace declarations go on the Envelope so the writers for body and headers can
		/// use the "xsi", "m" and "t" prefixes without redeclaring them.
		/// </summary>
		public void O(XmlWriter writer, object body, params SXW[] headers)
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
				SXW[] array = headers;
				int i = 0;
				while (i < array.Length)
				{
					SXW header = array[i];
					// Each header is written by the writer registered for its exact runtime type,
					// in the order given.
					APC headerSerializer = IE.C(header.GetType());
					headerSerializer.WE(writer, header);
					i++;
				}
				writer.WriteEndElement();
			}
			writer.WriteStartElement("soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
			// The body must not be null, since its runtime type selects the writer.
			APC bodySerializer = IE.C(body.GetType());
			bodySerializer.WE(writer, body);
			// Closes Body, then Envelope; the flush pushes buffered output to the underlying
			// target before returning.
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.Flush();
		}
	}
}
