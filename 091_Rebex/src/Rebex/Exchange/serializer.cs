using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
namespace Rebex.Exchange {
	#region Serializer classes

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
			IE.serializers.Add(typeof(JHY), (APC)CEW.YE("GetImItemList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(THY), (APC)DEW.YE("GetImItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(AHY), (APC)MNW.YE("RemoveContactFromImList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(OHY), (APC)XNW.YE("RemoveDistributionGroupFromImList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(YHY), (APC)FNW.YE("RemoveImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(WHY), (APC)BNW.YE("SetImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(CHY), (APC)INW.YE("SetImListMigrationCompleted", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(DHY), (APC)PNW.YE("GetUserRetentionPolicyTags", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(SHY), (APC)KEW.YE("InstallApp", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(EHY), (APC)QEW.YE("UninstallApp", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(NHY), (APC)REW.YE("DisableApp", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(ZHY), (APC)GEW.YE("GetAppMarketplaceUrl", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(MZY), (APC)HNW.YE("GetUserPhoto", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(SPY), (APC)KSW.YE("GetRoomLists", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(EPY), (APC)QSW.YE("GetRooms", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(UPY), (APC)ASW.YE("FindMessageTrackingReport", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(KPY), (APC)OSW.YE("GetMessageTrackingReport", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(GBY), (APC)TZW.YE("FindConversation", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(UBY), (APC)AZW.YE("ApplyConversationAction", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(XHY), (APC)ZEW.YE("GetConversationItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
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
			IE.serializers.Add(typeof(VHY), (APC)UEW.YE("MarkAsJunk", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(HHY), (APC)LEW.YE("GetAppManifests", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(LHY), (APC)JEW.YE("AddNewImContactToGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(GHY), (APC)TEW.YE("AddNewTelUriContactToGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(UHY), (APC)AEW.YE("AddImContactToGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(KHY), (APC)OEW.YE("RemoveImContactFromGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(QHY), (APC)YEW.YE("AddImGroup", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(RHY), (APC)WEW.YE("AddDistributionGroupToImList", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(NBY), (APC)RZW.YE("SendItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(ZBY), (APC)GZW.YE("MoveItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(VBY), (APC)UZW.YE("CopyItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(EBY), (APC)QZW.YE("ArchiveItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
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
			IE.serializers.Add(typeof(AFY), (APC)MZW.YE("FindFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(LBY), (APC)JZW.YE("FindItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(QFY), (APC)YHW.YE("GetFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(RFY), (APC)WHW.YE("UploadItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(JFY), (APC)CHW.YE("ExportItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(AIY), (APC)MSW.YE("ConvertId", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(TFY), (APC)DHW.YE("CreateFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(XBY), (APC)ZZW.YE("CreateFolderPath", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(OFY), (APC)XZW.YE("DeleteFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(YFY), (APC)FZW.YE("EmptyFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(MBY), (APC)HZW.YE("UpdateFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(WFY), (APC)BZW.YE("MoveFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(CFY), (APC)IZW.YE("CopyFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(NIY), (APC)RVW.YE("Subscribe", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(LIY), (APC)JVW.YE("Unsubscribe", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(GIY), (APC)TVW.YE("GetEvents", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(UIY), (APC)AVW.YE("GetStreamingEvents", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(KIY), (APC)OVW.YE("SyncFolderHierarchy", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(QIY), (APC)YVW.YE("SyncFolderItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(EIY), (APC)QVW.YE("CreateManagedFolder", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(FBY), (APC)VZW.YE("GetItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(BBY), (APC)SZW.YE("CreateItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(HBY), (APC)LZW.YE("DeleteItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(IBY), (APC)EZW.YE("UpdateItem", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			IE.serializers.Add(typeof(PBY), (APC)NZW.YE("UpdateItemInRecoverableItems", "http://schemas.microsoft.com/exchange/services/2006/messages"));
			// Headers and item types live in the types namespace, written with the "t" prefix
			// declared on the envelope.
			IE.serializers.Add(typeof(VXW), (APC)KPC.YE("MailboxCulture", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(EFY), (APC)QHW.YE("ServerVersionInfo", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(SFY), (APC)KHW.YE("TimeZoneContext", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(VFY), (APC)UHW.YE("ExchangeImpersonation", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(ZFY), (APC)GHW.YE("RequestServerVersion", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(HFY), (APC)LHW.YE("ManagementRoleType", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(PFY), (APC)NHW.YE("DateTimePrecisionType", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(GOY), (APC)TDW.YE("MeetingMessage", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(FWY), (APC)VXC.YE("CalendarItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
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
			IE.serializers.Add(typeof(DTY), (APC)PCW.YE("DistributionList", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(WAY), (APC)BDW.YE("ForwardItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(AWY), (APC)MFC.YE("Item", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(LOY), (APC)JDW.YE("MeetingCancellation", "http://schemas.microsoft.com/exchange/services/2006/types"));
			IE.serializers.Add(typeof(UWY), (APC)AXC.YE("AcceptItem", "http://schemas.microsoft.com/exchange/services/2006/types"));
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
	abstract class BE<TValue> : HE where TValue : new()
	{
		public abstract void WE(XmlReader reader, TValue value);
		public BE(string name) : base(name)
		{
		}
		public override object CE(XmlReader reader)
		{
			return WE(reader);
		}
		public TValue WE(XmlReader reader)
		{
			// For reference types default(TValue) is null, so a new instance is created; for value
			// types the zero value is used directly. The new() constraint guarantees a public
			// parameterless constructor exists.
			TValue value = default(TValue) == null ? Activator.CreateInstance<TValue>() : default(TValue);
			WE(reader, value);
			return value;
		}
	}
	class FE : BE<UQY>
	{
		private CS responseMessageSerializer;
		private XDC publicFolderIdSerializer;
		private MDC publicFolderItemIdSerializer;
		private DCC alternateIdSerializer;
		public FE(string name) : base(name)
		{
			// Built once with no element name, so it reads fields of the current element rather
			// than expecting its own wrapper.
			this.responseMessageSerializer = CS.UE(null);
		}
		public static FE UE(string name)
		{
			// Writers are cached by name; a new one is created and registered only on the first
			// request for that name.
			FE fe = ZE.R<FE>(name);
			if (fe == null)
			{
				fe = new FE(name);
				ZE.Q(fe);
			}
			return fe;
		}
		/// <summary>
		/// Reads an alternate identifier reply, picking the identifier reader by the xsi:type of
		/// the AlternateId element.
		/// </summary>
		public override void WE(XmlReader reader, UQY message)
		{
			if (this.OE(reader))
			{
				this.AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					if (reader.LocalName == "AlternateId")
					{
						string typeName = reader.GetAttribute("type", "http://www.w3.org/2001/XMLSchema-instance");
						// The xsi:type value may carry a namespace prefix such as
						// "t:AlternateIdType"; only the part after the first colon is matched, so
						// a reply using a different prefix still selects the right reader. A
						// missing xsi:type attribute makes this call fail.
						int separator = typeName.IndexOf(':');
						if (separator >= 0)
						{
							typeName = typeName.Substring(separator + 1);
						}
						// An unrecognised type name leaves the alternate identifier unset, but the
						// element is still skipped below so reading continues with the next
						// sibling.
						switch (typeName)
						{
						case "AlternatePublicFolderIdType":
							this.publicFolderIdSerializer = XDC.UE("AlternateId");
							message.WY = this.publicFolderIdSerializer.WE(reader.ReadSubtree());
							break;
						case "AlternatePublicFolderItemIdType":
							this.publicFolderItemIdSerializer = MDC.UE("AlternateId");
							message.WY = this.publicFolderItemIdSerializer.WE(reader.ReadSubtree());
							break;
						case "AlternateIdType":
							this.alternateIdSerializer = DCC.UE("AlternateId");
							message.WY = this.alternateIdSerializer.WE(reader.ReadSubtree());
							break;
						}
						// ReadSubtree leaves the outer reader on the AlternateId start tag; this
						// step moves past the element so the loop does not read it twice.
						this.TE(reader, "AlternateId");
					}
					else
					{
						// Any element other than AlternateId goes to the shared response message
						// reader, which fills status, code and message details on the same object.
						this.responseMessageSerializer.WE(reader, message);
					}
				}
				if (this.YE)
				{
					this.AE(reader);
				}
			}
			while (this.RE(reader));
		}
	}
	class XE : HE
	{
		private XE(string name) : base(name)
		{
		}
		public static XE UE(string name)
		{
			XE xe = ZE.R<XE>(name);
			if (xe == null)
			{
				xe = new XE(name);
				ZE.Q(xe);
			}
			return xe;
		}
		public XmlElement WE(XmlReader reader)
		{
			XmlDocument xmlDocument = new XmlDocument();
			// ReadOuterXml consumes the whole current element, including its children, and
			// advances the reader past it; the caller must not advance past it again before
			// checking the next node.
			xmlDocument.LoadXml(reader.ReadOuterXml());
			return xmlDocument.DocumentElement;
		}
	}
	class ME : BE<VXW>
	{
		public ME(string name) : base(name)
		{
		}
		public static ME UE(string name)
		{
			ME me = ZE.R<ME>(name);
			if (me == null)
			{
				me = new ME(name);
				ZE.Q(me);
			}
			return me;
		}
		/// <summary>
		/// Reads the mailbox culture as the text content of its element.
		/// </summary>
		public override void WE(XmlReader reader, VXW culture)
		{
			if (this.OE(reader))
			{
				this.AE(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == XmlNodeType.Text)
				{
					// Only text nodes carry the culture name; if several text nodes appear, the
					// last one wins.
					culture.C = reader.Value;
				}
				if (this.YE)
				{
					this.AE(reader);
				}
				more = this.RE(reader);
			}
			while (more);
		}
	}
	class DS : BE<ZXW>
	{
		private CS responseMessageSerializer;
		public DS(string name) : base(name)
		{
		}
		public static DS UE(string name)
		{
			DS ds = ZE.R<DS>(name);
			if (ds == null)
			{
				ds = new DS(name);
				ZE.Q(ds);
			}
			return ds;
		}
		/// <summary>
		/// Reads a reply whose only field of interest is the nested ResponseMessage element; other
		/// elements are passed over.
		/// </summary>
		public override void WE(XmlReader reader, ZXW response)
		{
			if (this.OE(reader))
			{
				this.AE(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
						if (localName == "ResponseMessage")
						{
							this.responseMessageSerializer = CS.UE("ResponseMessage");
							// Only the last ResponseMessage element read is kept; an earlier one
							// is overwritten.
							response.D = this.responseMessageSerializer.WE(reader.ReadSubtree());
							// Moves the outer reader past the element consumed through
							// ReadSubtree, so the next sibling is examined.
							this.TE(reader, "ResponseMessage");
						}
					}
				}
				if (this.YE)
				{
					this.AE(reader);
				}
				more = this.RE(reader);
			}
			while (more);
		}
	}
	class CS : BE<HXW>
	{
		private WS messageXmlSerializer;
		public CS(string name) : base(name)
		{
		}
		public static CS UE(string name)
		{
			CS cs = ZE.R<CS>(name);
			if (cs == null)
			{
				cs = new CS(name);
				ZE.Q(cs);
			}
			return cs;
		}
		/// <summary>
		/// Reads status fields of a response message: text, code, link key, class and any raw
		/// detail XML.
		/// </summary>
		public override void WE(XmlReader reader, HXW message)
		{
			if (this.OE(reader))
			{
				this.AE(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "MessageText":
						// An empty element such as <MessageText/> has no text node; reading
						// without this check would take the value of the following node instead.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string messageText = reader.Value;
							message.D = messageText;
						}
						break;
					case "ResponseCode":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string responseCode = reader.Value;
							// The presence flag is set only when a code was actually read, so
							// callers can tell an absent code from a default enum value.
							message.C = TEC.D(responseCode);
							message.O = true;
						}
						break;
					case "DescriptiveLinkKey":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string linkKey = reader.Value;
							// Convert.ToInt32 throws on non-numeric text, so a malformed link key
							// aborts reading the whole message.
							message.A = Convert.ToInt32(linkKey);
							message.T = true;
						}
						break;
					case "MessageXml":
						this.messageXmlSerializer = WS.UE("MessageXml");
						message.J = this.messageXmlSerializer.WE(reader.ReadSubtree());
						// ReadSubtree does not advance the outer reader; this step skips the
						// MessageXml element so its children are not parsed again as message
						// fields.
						this.TE(reader, "MessageXml");
						break;
					case "ResponseClass":
						// ReadContentAsString is used here because ResponseClass is read where the
						// reader stands, which includes when it is positioned on an attribute.
						string responseClass = reader.ReadContentAsString();
						message.R = JEC.D(responseClass);
						break;
					}
				}
				if (this.YE)
				{
					this.AE(reader);
				}
				more = this.RE(reader);
			}
			while (more);
		}
	}
	class WS : BE<PXW>
	{
		private XE elementSerializer;
		public WS(string name) : base(name)
		{
			this.elementSerializer = XE.UE(null);
		}
		public static WS UE(string name)
		{
			WS ws = ZE.R<WS>(name);
			if (ws == null)
			{
				ws = new WS(name);
				ZE.Q(ws);
			}
			return ws;
		}
		public override void WE(XmlReader reader, PXW messageXml)
		{
			if (this.OE(reader))
			{
				this.AE(reader);
			}
			List<XmlElement> list;
			// Elements already present on the object are kept and new ones are appended after
			// them, so reading into the same object twice accumulates rather than replaces.
			if (messageXml.D == null)
			{
				list = new List<XmlElement>();
			}
			else
			{
				list = new List<XmlElement>(messageXml.D);
			}
			bool more;
			do
			{
				// Every node visited at this level becomes a separate element, so the loop relies
				// on the reader being positioned on an element each time.
				list.Add(this.elementSerializer.WE(reader));
				if (this.YE)
				{
					this.AE(reader);
				}
				more = this.RE(reader);
			}
			while (more);
			// The array is rebuilt on each read; an element with no children still produces at
			// least the one read attempted before the loop condition is checked.
			messageXml.D = list.ToArray();
		}
	}
	class YS : BE<IXW>
	{
		private CS responseMessageSerializer;
		public YS(string name) : base(name)
		{
			this.responseMessageSerializer = CS.UE(null);
		}
		public static YS UE(string name)
		{
			YS ys = ZE.R<YS>(name);
			if (ys == null)
			{
				ys = new YS(name);
				ZE.Q(ys);
			}
			return ys;
		}
		/// <summary>
		/// Reads voicemail and out-of-office flags and the greeting, passing every other element to
		/// the response message reader.
		/// </summary>
		public override void WE(XmlReader reader, IXW response)
		{
			if (this.OE(reader))
			{
				this.AE(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "IsOOF":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// Convert.ToBoolean accepts only "True" or "False" in any case; the
							// XML schema forms "1" and "0" make it throw.
							response.Q = Convert.ToBoolean(reader.Value);
						}
						break;
					case "IsTranscriptionEnabledInMailboxConfig":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							response.U = REC.D(value);
						}
						break;
					case "IsMailboxQuotaExceeded":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							response.L = Convert.ToBoolean(reader.Value);
						}
						break;
					case "Greeting":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							// The greeting arrives as base64 text; invalid base64 throws a
							// FormatException and stops the read.
							response.N = Convert.FromBase64String(reader.Value);
						}
						break;
					case "GreetingName":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							response.V = value2;
						}
						break;
					case "TaskTimedOut":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							response.Z = Convert.ToBoolean(reader.Value);
						}
						break;
					default:
						// Unrecognised elements fall through to the shared response message
						// reader, so status, code and message text are read onto the same object.
						this.responseMessageSerializer.WE(reader, response);
						break;
					}
				}
				if (this.YE)
				{
					this.AE(reader);
				}
				more = this.RE(reader);
			}
			while (more);
		}
	}
	#endregion

}
