using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads one ResponseMessages container into an ONY. Child messages are kept in document order.
	/// Each one's element name is also recorded as an ItemsChoiceType4, so the message list and the
	/// kind list line up index by index.
	/// </summary>
	internal class EAC : BE<ONY>
	{
		/// <summary>
		/// These fields hold only the serializer used most recently for each type. Several element
		/// names share one type (GOC, ZOC, UOC, CS), so each use overwrites the field with the
		/// serializer for that element name.
		/// </summary>
		private CS responseMessageSerializer;

		private JOC findPeopleSerializer;

		private ZF nonIndexableItemStatisticsSerializer;

		private ZYC passwordExpirationDateSerializer;

		private FM remindersSerializer;

		private WDC roomListsSerializer;

		private GOC itemInfoSerializer;

		private FE convertIdSerializer;

		private ZOC folderInfoSerializer;

		private UOC attachmentInfoSerializer;

		private KOC deleteAttachmentSerializer;

		private CYC expandDLSerializer;

		private HOC exportItemsSerializer;

		private SOC findFolderSerializer;

		private XYC findItemSerializer;

		private GX findMailboxStatisticsSerializer;

		private BYC clientAccessTokenSerializer;

		private LH conversationItemsSerializer;

		private XF discoverySearchConfigurationSerializer;

		private FWC eventsSerializer;

		private FF holdOnMailboxesSerializer;

		private NF nonIndexableItemDetailsSerializer;

		private TOC personaSerializer;

		private MM roomsSerializer;

		private UX searchableMailboxesSerializer;

		private MWC serverTimeZonesSerializer;

		private QDC sharingFolderSerializer;

		private UDC sharingMetadataSerializer;

		private BWC streamingEventsSerializer;

		private ADC userConfigurationSerializer;

		private QV userPhotoSerializer;

		private KV retentionPolicyTagsSerializer;

		private AH markAsJunkSerializer;

		private BM reminderActionSerializer;

		private KDC refreshSharingFolderSerializer;

		private HYC resolveNamesSerializer;

		private CX searchMailboxesSerializer;

		private SWC sendNotificationSerializer;

		private PF setHoldOnMailboxesSerializer;

		private XWC subscribeSerializer;

		private TCC syncFolderHierarchySerializer;

		private CCC syncFolderItemsSerializer;

		private LOC updateItemInRecoverableItemsSerializer;

		private EOC updateItemSerializer;

		private POC uploadItemsSerializer;

		public EAC(string elementName)
			: base(elementName)
		{
		}

		/// <summary>
		/// Returns the instance that ZE.R yields for this element name. Only when that is null is a
		/// new one built and handed to ZE.Q, so later calls with the same name can get it back from
		/// ZE.R.
		/// </summary>
		public static EAC UE(string elementName)
		{
			EAC serializer = ZE.R<EAC>(elementName);
			if (serializer == null)
			{
				serializer = new EAC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		/// <summary>
		/// Existing entries in target.D and target.C are kept, and new messages are appended after
		/// them. Both arrays are replaced wholesale at the end. If reading throws partway, the
		/// target keeps its old arrays, because nothing is written back before the loop ends.
		/// </summary>
		public override void WE(XmlReader reader, ONY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			// Copies are taken so the caller's arrays are never modified in place. When target.D
			// is null this starts empty, so target.D is never null after a successful read.
			List<HXW> list = ((target.D != null) ? new List<HXW>(target.D) : new List<HXW>());
			// The kind list is seeded the same way. Index i of D matches index i of C only if the
			// two incoming arrays had equal length. Each case below adds exactly one entry to each
			// list, which keeps that pairing.
			List<ItemsChoiceType4> list2 = ((target.C != null) ? new List<ItemsChoiceType4>(target.C) : new List<ItemsChoiceType4>());
			bool flag;
			do
			{
				// Attribute nodes are let into the switch as well. The names in it are all message
				// elements.
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					// An element whose name is not listed adds nothing to either list, so unknown
					// messages are dropped without error and the two lists stay the same length.
					switch (reader.LocalName)
					{
					// Each case follows one pattern. It gets the serializer for this element name
					// and reads the element through ReadSubtree, so the nested read sees only this
					// element. Then it calls TE with the same name and records the matching kind.
					// The message is added before its kind. A throw after the message is added
					// still leaves the target untouched, since nothing is written back until the
					// loop ends.
					case "DeleteUserConfigurationResponseMessage":
						responseMessageSerializer = CS.UE("DeleteUserConfigurationResponseMessage");
						// CS results are added without a cast. The other serializers' results are
						// cast to HXW, which throws InvalidCastException if one returns some other
						// type.
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "DeleteUserConfigurationResponseMessage");
						list2.Add(ItemsChoiceType4.DeleteUserConfigurationResponseMessage);
						break;
					case "FindPeopleResponseMessage":
						findPeopleSerializer = JOC.UE("FindPeopleResponseMessage");
						list.Add((HXW)findPeopleSerializer.WE(reader.ReadSubtree()));
						TE(reader, "FindPeopleResponseMessage");
						list2.Add(ItemsChoiceType4.FindPeopleResponseMessage);
						break;
					case "GetNonIndexableItemStatisticsResponseMessage":
						nonIndexableItemStatisticsSerializer = ZF.UE("GetNonIndexableItemStatisticsResponseMessage");
						list.Add((HXW)nonIndexableItemStatisticsSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetNonIndexableItemStatisticsResponseMessage");
						list2.Add(ItemsChoiceType4.GetNonIndexableItemStatisticsResponseMessage);
						break;
					case "GetPasswordExpirationDateResponse":
						passwordExpirationDateSerializer = ZYC.UE("GetPasswordExpirationDateResponse");
						list.Add((HXW)passwordExpirationDateSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetPasswordExpirationDateResponse");
						list2.Add(ItemsChoiceType4.GetPasswordExpirationDateResponse);
						break;
					case "GetRemindersResponse":
						remindersSerializer = FM.UE("GetRemindersResponse");
						list.Add((HXW)remindersSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetRemindersResponse");
						list2.Add(ItemsChoiceType4.GetRemindersResponse);
						break;
					case "GetRoomListsResponse":
						roomListsSerializer = WDC.UE("GetRoomListsResponse");
						list.Add((HXW)roomListsSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetRoomListsResponse");
						list2.Add(ItemsChoiceType4.GetRoomListsResponse);
						break;
					// ArchiveItem, CopyItem, CreateItem, GetItem and MoveItem all go through GOC.
					// Only the element name and the recorded kind tell them apart.
					case "ArchiveItemResponseMessage":
						itemInfoSerializer = GOC.UE("ArchiveItemResponseMessage");
						list.Add((HXW)itemInfoSerializer.WE(reader.ReadSubtree()));
						TE(reader, "ArchiveItemResponseMessage");
						list2.Add(ItemsChoiceType4.ArchiveItemResponseMessage);
						break;
					case "ConvertIdResponseMessage":
						convertIdSerializer = FE.UE("ConvertIdResponseMessage");
						list.Add((HXW)convertIdSerializer.WE(reader.ReadSubtree()));
						TE(reader, "ConvertIdResponseMessage");
						list2.Add(ItemsChoiceType4.ConvertIdResponseMessage);
						break;
					// CopyFolder, CreateFolderPath, CreateFolder, CreateManagedFolder, GetFolder,
					// MoveFolder and UpdateFolder all go through ZOC.
					case "CopyFolderResponseMessage":
						folderInfoSerializer = ZOC.UE("CopyFolderResponseMessage");
						list.Add((HXW)folderInfoSerializer.WE(reader.ReadSubtree()));
						TE(reader, "CopyFolderResponseMessage");
						list2.Add(ItemsChoiceType4.CopyFolderResponseMessage);
						break;
					case "CopyItemResponseMessage":
						itemInfoSerializer = GOC.UE("CopyItemResponseMessage");
						list.Add((HXW)itemInfoSerializer.WE(reader.ReadSubtree()));
						TE(reader, "CopyItemResponseMessage");
						list2.Add(ItemsChoiceType4.CopyItemResponseMessage);
						break;
					// CreateAttachment and GetAttachment share UOC.
					case "CreateAttachmentResponseMessage":
						attachmentInfoSerializer = UOC.UE("CreateAttachmentResponseMessage");
						list.Add((HXW)attachmentInfoSerializer.WE(reader.ReadSubtree()));
						TE(reader, "CreateAttachmentResponseMessage");
						list2.Add(ItemsChoiceType4.CreateAttachmentResponseMessage);
						break;
					case "CreateFolderPathResponseMessage":
						folderInfoSerializer = ZOC.UE("CreateFolderPathResponseMessage");
						list.Add((HXW)folderInfoSerializer.WE(reader.ReadSubtree()));
						TE(reader, "CreateFolderPathResponseMessage");
						list2.Add(ItemsChoiceType4.CreateFolderPathResponseMessage);
						break;
					case "CreateFolderResponseMessage":
						folderInfoSerializer = ZOC.UE("CreateFolderResponseMessage");
						list.Add((HXW)folderInfoSerializer.WE(reader.ReadSubtree()));
						TE(reader, "CreateFolderResponseMessage");
						list2.Add(ItemsChoiceType4.CreateFolderResponseMessage);
						break;
					case "CreateItemResponseMessage":
						itemInfoSerializer = GOC.UE("CreateItemResponseMessage");
						list.Add((HXW)itemInfoSerializer.WE(reader.ReadSubtree()));
						TE(reader, "CreateItemResponseMessage");
						list2.Add(ItemsChoiceType4.CreateItemResponseMessage);
						break;
					case "CreateManagedFolderResponseMessage":
						folderInfoSerializer = ZOC.UE("CreateManagedFolderResponseMessage");
						list.Add((HXW)folderInfoSerializer.WE(reader.ReadSubtree()));
						TE(reader, "CreateManagedFolderResponseMessage");
						list2.Add(ItemsChoiceType4.CreateManagedFolderResponseMessage);
						break;
					// Many messages with no type of their own are read by CS. The recorded kind is
					// then the only way to tell them apart afterwards.
					case "CreateUserConfigurationResponseMessage":
						responseMessageSerializer = CS.UE("CreateUserConfigurationResponseMessage");
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "CreateUserConfigurationResponseMessage");
						list2.Add(ItemsChoiceType4.CreateUserConfigurationResponseMessage);
						break;
					case "DeleteAttachmentResponseMessage":
						deleteAttachmentSerializer = KOC.UE("DeleteAttachmentResponseMessage");
						list.Add((HXW)deleteAttachmentSerializer.WE(reader.ReadSubtree()));
						TE(reader, "DeleteAttachmentResponseMessage");
						list2.Add(ItemsChoiceType4.DeleteAttachmentResponseMessage);
						break;
					case "DeleteFolderResponseMessage":
						responseMessageSerializer = CS.UE("DeleteFolderResponseMessage");
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "DeleteFolderResponseMessage");
						list2.Add(ItemsChoiceType4.DeleteFolderResponseMessage);
						break;
					case "DeleteItemResponseMessage":
						responseMessageSerializer = CS.UE("DeleteItemResponseMessage");
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "DeleteItemResponseMessage");
						list2.Add(ItemsChoiceType4.DeleteItemResponseMessage);
						break;
					case "EmptyFolderResponseMessage":
						responseMessageSerializer = CS.UE("EmptyFolderResponseMessage");
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "EmptyFolderResponseMessage");
						list2.Add(ItemsChoiceType4.EmptyFolderResponseMessage);
						break;
					case "ExpandDLResponseMessage":
						expandDLSerializer = CYC.UE("ExpandDLResponseMessage");
						list.Add((HXW)expandDLSerializer.WE(reader.ReadSubtree()));
						TE(reader, "ExpandDLResponseMessage");
						list2.Add(ItemsChoiceType4.ExpandDLResponseMessage);
						break;
					case "ExportItemsResponseMessage":
						exportItemsSerializer = HOC.UE("ExportItemsResponseMessage");
						list.Add((HXW)exportItemsSerializer.WE(reader.ReadSubtree()));
						TE(reader, "ExportItemsResponseMessage");
						list2.Add(ItemsChoiceType4.ExportItemsResponseMessage);
						break;
					case "FindFolderResponseMessage":
						findFolderSerializer = SOC.UE("FindFolderResponseMessage");
						list.Add((HXW)findFolderSerializer.WE(reader.ReadSubtree()));
						TE(reader, "FindFolderResponseMessage");
						list2.Add(ItemsChoiceType4.FindFolderResponseMessage);
						break;
					case "FindItemResponseMessage":
						findItemSerializer = XYC.UE("FindItemResponseMessage");
						list.Add((HXW)findItemSerializer.WE(reader.ReadSubtree()));
						TE(reader, "FindItemResponseMessage");
						list2.Add(ItemsChoiceType4.FindItemResponseMessage);
						break;
					case "FindMailboxStatisticsByKeywordsResponseMessage":
						findMailboxStatisticsSerializer = GX.UE("FindMailboxStatisticsByKeywordsResponseMessage");
						list.Add((HXW)findMailboxStatisticsSerializer.WE(reader.ReadSubtree()));
						TE(reader, "FindMailboxStatisticsByKeywordsResponseMessage");
						list2.Add(ItemsChoiceType4.FindMailboxStatisticsByKeywordsResponseMessage);
						break;
					case "GetAppManifestsResponseMessage":
						responseMessageSerializer = CS.UE("GetAppManifestsResponseMessage");
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetAppManifestsResponseMessage");
						list2.Add(ItemsChoiceType4.GetAppManifestsResponseMessage);
						break;
					case "GetAttachmentResponseMessage":
						attachmentInfoSerializer = UOC.UE("GetAttachmentResponseMessage");
						list.Add((HXW)attachmentInfoSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetAttachmentResponseMessage");
						list2.Add(ItemsChoiceType4.GetAttachmentResponseMessage);
						break;
					case "GetClientAccessTokenResponseMessage":
						clientAccessTokenSerializer = BYC.UE("GetClientAccessTokenResponseMessage");
						list.Add((HXW)clientAccessTokenSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetClientAccessTokenResponseMessage");
						list2.Add(ItemsChoiceType4.GetClientAccessTokenResponseMessage);
						break;
					case "GetClientExtensionResponseMessage":
						responseMessageSerializer = CS.UE("GetClientExtensionResponseMessage");
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetClientExtensionResponseMessage");
						list2.Add(ItemsChoiceType4.GetClientExtensionResponseMessage);
						break;
					case "GetConversationItemsResponseMessage":
						conversationItemsSerializer = LH.UE("GetConversationItemsResponseMessage");
						list.Add((HXW)conversationItemsSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetConversationItemsResponseMessage");
						list2.Add(ItemsChoiceType4.GetConversationItemsResponseMessage);
						break;
					case "GetDiscoverySearchConfigurationResponseMessage":
						discoverySearchConfigurationSerializer = XF.UE("GetDiscoverySearchConfigurationResponseMessage");
						list.Add((HXW)discoverySearchConfigurationSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetDiscoverySearchConfigurationResponseMessage");
						list2.Add(ItemsChoiceType4.GetDiscoverySearchConfigurationResponseMessage);
						break;
					case "GetEncryptionConfigurationResponseMessage":
						responseMessageSerializer = CS.UE("GetEncryptionConfigurationResponseMessage");
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetEncryptionConfigurationResponseMessage");
						list2.Add(ItemsChoiceType4.GetEncryptionConfigurationResponseMessage);
						break;
					case "GetEventsResponseMessage":
						eventsSerializer = FWC.UE("GetEventsResponseMessage");
						list.Add((HXW)eventsSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetEventsResponseMessage");
						list2.Add(ItemsChoiceType4.GetEventsResponseMessage);
						break;
					case "GetFolderResponseMessage":
						folderInfoSerializer = ZOC.UE("GetFolderResponseMessage");
						list.Add((HXW)folderInfoSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetFolderResponseMessage");
						list2.Add(ItemsChoiceType4.GetFolderResponseMessage);
						break;
					case "GetHoldOnMailboxesResponseMessage":
						holdOnMailboxesSerializer = FF.UE("GetHoldOnMailboxesResponseMessage");
						list.Add((HXW)holdOnMailboxesSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetHoldOnMailboxesResponseMessage");
						list2.Add(ItemsChoiceType4.GetHoldOnMailboxesResponseMessage);
						break;
					case "GetItemResponseMessage":
						itemInfoSerializer = GOC.UE("GetItemResponseMessage");
						list.Add((HXW)itemInfoSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetItemResponseMessage");
						list2.Add(ItemsChoiceType4.GetItemResponseMessage);
						break;
					case "GetNonIndexableItemDetailsResponseMessage":
						nonIndexableItemDetailsSerializer = NF.UE("GetNonIndexableItemDetailsResponseMessage");
						list.Add((HXW)nonIndexableItemDetailsSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetNonIndexableItemDetailsResponseMessage");
						list2.Add(ItemsChoiceType4.GetNonIndexableItemDetailsResponseMessage);
						break;
					case "GetPersonaResponseMessage":
						personaSerializer = TOC.UE("GetPersonaResponseMessage");
						list.Add((HXW)personaSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetPersonaResponseMessage");
						list2.Add(ItemsChoiceType4.GetPersonaResponseMessage);
						break;
					case "ApplyConversationActionResponseMessage":
						responseMessageSerializer = CS.UE("ApplyConversationActionResponseMessage");
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "ApplyConversationActionResponseMessage");
						list2.Add(ItemsChoiceType4.ApplyConversationActionResponseMessage);
						break;
					case "GetRoomsResponse":
						roomsSerializer = MM.UE("GetRoomsResponse");
						list.Add((HXW)roomsSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetRoomsResponse");
						list2.Add(ItemsChoiceType4.GetRoomsResponse);
						break;
					case "GetSearchableMailboxesResponseMessage":
						searchableMailboxesSerializer = UX.UE("GetSearchableMailboxesResponseMessage");
						list.Add((HXW)searchableMailboxesSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetSearchableMailboxesResponseMessage");
						list2.Add(ItemsChoiceType4.GetSearchableMailboxesResponseMessage);
						break;
					case "GetServerTimeZonesResponseMessage":
						serverTimeZonesSerializer = MWC.UE("GetServerTimeZonesResponseMessage");
						list.Add((HXW)serverTimeZonesSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetServerTimeZonesResponseMessage");
						list2.Add(ItemsChoiceType4.GetServerTimeZonesResponseMessage);
						break;
					case "GetSharingFolderResponseMessage":
						sharingFolderSerializer = QDC.UE("GetSharingFolderResponseMessage");
						list.Add((HXW)sharingFolderSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetSharingFolderResponseMessage");
						list2.Add(ItemsChoiceType4.GetSharingFolderResponseMessage);
						break;
					case "GetSharingMetadataResponseMessage":
						sharingMetadataSerializer = UDC.UE("GetSharingMetadataResponseMessage");
						list.Add((HXW)sharingMetadataSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetSharingMetadataResponseMessage");
						list2.Add(ItemsChoiceType4.GetSharingMetadataResponseMessage);
						break;
					case "GetStreamingEventsResponseMessage":
						streamingEventsSerializer = BWC.UE("GetStreamingEventsResponseMessage");
						list.Add((HXW)streamingEventsSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetStreamingEventsResponseMessage");
						list2.Add(ItemsChoiceType4.GetStreamingEventsResponseMessage);
						break;
					case "GetUserConfigurationResponseMessage":
						userConfigurationSerializer = ADC.UE("GetUserConfigurationResponseMessage");
						list.Add((HXW)userConfigurationSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetUserConfigurationResponseMessage");
						list2.Add(ItemsChoiceType4.GetUserConfigurationResponseMessage);
						break;
					case "GetUserPhotoResponseMessage":
						userPhotoSerializer = QV.UE("GetUserPhotoResponseMessage");
						list.Add((HXW)userPhotoSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetUserPhotoResponseMessage");
						list2.Add(ItemsChoiceType4.GetUserPhotoResponseMessage);
						break;
					case "GetUserRetentionPolicyTagsResponseMessage":
						retentionPolicyTagsSerializer = KV.UE("GetUserRetentionPolicyTagsResponseMessage");
						list.Add((HXW)retentionPolicyTagsSerializer.WE(reader.ReadSubtree()));
						TE(reader, "GetUserRetentionPolicyTagsResponseMessage");
						list2.Add(ItemsChoiceType4.GetUserRetentionPolicyTagsResponseMessage);
						break;
					case "MarkAllItemsAsReadResponseMessage":
						responseMessageSerializer = CS.UE("MarkAllItemsAsReadResponseMessage");
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "MarkAllItemsAsReadResponseMessage");
						list2.Add(ItemsChoiceType4.MarkAllItemsAsReadResponseMessage);
						break;
					case "MarkAsJunkResponseMessage":
						markAsJunkSerializer = AH.UE("MarkAsJunkResponseMessage");
						list.Add((HXW)markAsJunkSerializer.WE(reader.ReadSubtree()));
						TE(reader, "MarkAsJunkResponseMessage");
						list2.Add(ItemsChoiceType4.MarkAsJunkResponseMessage);
						break;
					case "MoveFolderResponseMessage":
						folderInfoSerializer = ZOC.UE("MoveFolderResponseMessage");
						list.Add((HXW)folderInfoSerializer.WE(reader.ReadSubtree()));
						TE(reader, "MoveFolderResponseMessage");
						list2.Add(ItemsChoiceType4.MoveFolderResponseMessage);
						break;
					case "MoveItemResponseMessage":
						itemInfoSerializer = GOC.UE("MoveItemResponseMessage");
						list.Add((HXW)itemInfoSerializer.WE(reader.ReadSubtree()));
						TE(reader, "MoveItemResponseMessage");
						list2.Add(ItemsChoiceType4.MoveItemResponseMessage);
						break;
					case "PerformReminderActionResponse":
						reminderActionSerializer = BM.UE("PerformReminderActionResponse");
						list.Add((HXW)reminderActionSerializer.WE(reader.ReadSubtree()));
						TE(reader, "PerformReminderActionResponse");
						list2.Add(ItemsChoiceType4.PerformReminderActionResponse);
						break;
					case "RefreshSharingFolderResponseMessage":
						refreshSharingFolderSerializer = KDC.UE("RefreshSharingFolderResponseMessage");
						list.Add((HXW)refreshSharingFolderSerializer.WE(reader.ReadSubtree()));
						TE(reader, "RefreshSharingFolderResponseMessage");
						list2.Add(ItemsChoiceType4.RefreshSharingFolderResponseMessage);
						break;
					case "ResolveNamesResponseMessage":
						resolveNamesSerializer = HYC.UE("ResolveNamesResponseMessage");
						list.Add((HXW)resolveNamesSerializer.WE(reader.ReadSubtree()));
						TE(reader, "ResolveNamesResponseMessage");
						list2.Add(ItemsChoiceType4.ResolveNamesResponseMessage);
						break;
					case "SearchMailboxesResponseMessage":
						searchMailboxesSerializer = CX.UE("SearchMailboxesResponseMessage");
						list.Add((HXW)searchMailboxesSerializer.WE(reader.ReadSubtree()));
						TE(reader, "SearchMailboxesResponseMessage");
						list2.Add(ItemsChoiceType4.SearchMailboxesResponseMessage);
						break;
					case "SendItemResponseMessage":
						responseMessageSerializer = CS.UE("SendItemResponseMessage");
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "SendItemResponseMessage");
						list2.Add(ItemsChoiceType4.SendItemResponseMessage);
						break;
					case "SendNotificationResponseMessage":
						sendNotificationSerializer = SWC.UE("SendNotificationResponseMessage");
						list.Add((HXW)sendNotificationSerializer.WE(reader.ReadSubtree()));
						TE(reader, "SendNotificationResponseMessage");
						list2.Add(ItemsChoiceType4.SendNotificationResponseMessage);
						break;
					case "SetClientExtensionResponseMessage":
						responseMessageSerializer = CS.UE("SetClientExtensionResponseMessage");
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "SetClientExtensionResponseMessage");
						list2.Add(ItemsChoiceType4.SetClientExtensionResponseMessage);
						break;
					case "SetEncryptionConfigurationResponseMessage":
						responseMessageSerializer = CS.UE("SetEncryptionConfigurationResponseMessage");
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "SetEncryptionConfigurationResponseMessage");
						list2.Add(ItemsChoiceType4.SetEncryptionConfigurationResponseMessage);
						break;
					case "SetHoldOnMailboxesResponseMessage":
						setHoldOnMailboxesSerializer = PF.UE("SetHoldOnMailboxesResponseMessage");
						list.Add((HXW)setHoldOnMailboxesSerializer.WE(reader.ReadSubtree()));
						TE(reader, "SetHoldOnMailboxesResponseMessage");
						list2.Add(ItemsChoiceType4.SetHoldOnMailboxesResponseMessage);
						break;
					case "SubscribeResponseMessage":
						subscribeSerializer = XWC.UE("SubscribeResponseMessage");
						list.Add((HXW)subscribeSerializer.WE(reader.ReadSubtree()));
						TE(reader, "SubscribeResponseMessage");
						list2.Add(ItemsChoiceType4.SubscribeResponseMessage);
						break;
					case "SyncFolderHierarchyResponseMessage":
						syncFolderHierarchySerializer = TCC.UE("SyncFolderHierarchyResponseMessage");
						list.Add((HXW)syncFolderHierarchySerializer.WE(reader.ReadSubtree()));
						TE(reader, "SyncFolderHierarchyResponseMessage");
						list2.Add(ItemsChoiceType4.SyncFolderHierarchyResponseMessage);
						break;
					case "SyncFolderItemsResponseMessage":
						syncFolderItemsSerializer = CCC.UE("SyncFolderItemsResponseMessage");
						list.Add((HXW)syncFolderItemsSerializer.WE(reader.ReadSubtree()));
						TE(reader, "SyncFolderItemsResponseMessage");
						list2.Add(ItemsChoiceType4.SyncFolderItemsResponseMessage);
						break;
					case "UnsubscribeResponseMessage":
						responseMessageSerializer = CS.UE("UnsubscribeResponseMessage");
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "UnsubscribeResponseMessage");
						list2.Add(ItemsChoiceType4.UnsubscribeResponseMessage);
						break;
					case "UpdateFolderResponseMessage":
						folderInfoSerializer = ZOC.UE("UpdateFolderResponseMessage");
						list.Add((HXW)folderInfoSerializer.WE(reader.ReadSubtree()));
						TE(reader, "UpdateFolderResponseMessage");
						list2.Add(ItemsChoiceType4.UpdateFolderResponseMessage);
						break;
					case "UpdateItemInRecoverableItemsResponseMessage":
						updateItemInRecoverableItemsSerializer = LOC.UE("UpdateItemInRecoverableItemsResponseMessage");
						list.Add((HXW)updateItemInRecoverableItemsSerializer.WE(reader.ReadSubtree()));
						TE(reader, "UpdateItemInRecoverableItemsResponseMessage");
						list2.Add(ItemsChoiceType4.UpdateItemInRecoverableItemsResponseMessage);
						break;
					case "UpdateItemResponseMessage":
						updateItemSerializer = EOC.UE("UpdateItemResponseMessage");
						list.Add((HXW)updateItemSerializer.WE(reader.ReadSubtree()));
						TE(reader, "UpdateItemResponseMessage");
						list2.Add(ItemsChoiceType4.UpdateItemResponseMessage);
						break;
					case "UpdateMailboxAssociationResponseMessage":
						responseMessageSerializer = CS.UE("UpdateMailboxAssociationResponseMessage");
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "UpdateMailboxAssociationResponseMessage");
						list2.Add(ItemsChoiceType4.UpdateMailboxAssociationResponseMessage);
						break;
					case "UpdateUserConfigurationResponseMessage":
						responseMessageSerializer = CS.UE("UpdateUserConfigurationResponseMessage");
						list.Add(responseMessageSerializer.WE(reader.ReadSubtree()));
						TE(reader, "UpdateUserConfigurationResponseMessage");
						list2.Add(ItemsChoiceType4.UpdateUserConfigurationResponseMessage);
						break;
					case "UploadItemsResponseMessage":
						uploadItemsSerializer = POC.UE("UploadItemsResponseMessage");
						list.Add((HXW)uploadItemsSerializer.WE(reader.ReadSubtree()));
						TE(reader, "UploadItemsResponseMessage");
						list2.Add(ItemsChoiceType4.UploadItemsResponseMessage);
						break;
					}
				}
				// This runs whether or not a message matched.
				if (YE)
				{
					AE(reader);
				}
				// The loop runs at least once, even when the reader starts on a node that is not
				// an element.
				flag = RE(reader);
			}
			while (flag);
			// Both arrays are written together, so a caller never sees new messages without their
			// kinds. With no prior entries and no matched messages, both become empty arrays
			// rather than null.
			target.D = list.ToArray();
			target.C = list2.ToArray();
		}
	}
}
