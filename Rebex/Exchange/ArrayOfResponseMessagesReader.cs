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
	/// Reads one ResponseMessages container into an ArrayOfResponseMessages. Child messages are kept in document order.
	/// Each one's element name is also recorded as an ItemsChoiceType4, so the message list and the
	/// kind list line up index by index.
	/// </summary>
	internal class ArrayOfResponseMessagesReader : XmlObjectReader<ArrayOfResponseMessages>
	{
		/// <summary>
		/// These fields hold only the serializer used most recently for each type. Several element
		/// names share one type (ItemInfoResponseMessageReader, FolderInfoResponseMessageReader, AttachmentInfoResponseMessageReader, ResponseMessageReader), so each use overwrites the field with the
		/// serializer for that element name.
		/// </summary>
		private ResponseMessageReader responseMessageSerializer;

		private FindPeopleResponseReader findPeopleSerializer;

		private GetNonIndexableItemStatisticsResponseReader nonIndexableItemStatisticsSerializer;

		private GetPasswordExpirationDateResponseReader passwordExpirationDateSerializer;

		private GetRemindersResponseReader remindersSerializer;

		private GetRoomListsResponseReader roomListsSerializer;

		private ItemInfoResponseMessageReader itemInfoSerializer;

		private ConvertIdResponseMessageReader convertIdSerializer;

		private FolderInfoResponseMessageReader folderInfoSerializer;

		private AttachmentInfoResponseMessageReader attachmentInfoSerializer;

		private DeleteAttachmentResponseMessageReader deleteAttachmentSerializer;

		private ExpandDLResponseMessageReader expandDLSerializer;

		private ExportItemsResponseMessageReader exportItemsSerializer;

		private FindFolderResponseMessageReader findFolderSerializer;

		private FindItemResponseMessageReader findItemSerializer;

		private MailboxStatisticsSearchResponseReader findMailboxStatisticsSerializer;

		private GetClientAccessTokenResponseMessageReader clientAccessTokenSerializer;

		private GetConversationItemsResponseMessageReader conversationItemsSerializer;

		private GetDiscoverySearchConfigurationResponseReader discoverySearchConfigurationSerializer;

		private GetEventsResponseMessageReader eventsSerializer;

		private GetHoldOnMailboxesResponseReader holdOnMailboxesSerializer;

		private GetNonIndexableItemDetailsResponseReader nonIndexableItemDetailsSerializer;

		private GetPersonaResponseReader personaSerializer;

		private GetRoomsResponseReader roomsSerializer;

		private GetSearchableMailboxesResponseReader searchableMailboxesSerializer;

		private GetServerTimeZonesResponseMessageReader serverTimeZonesSerializer;

		private GetSharingFolderResponseReader sharingFolderSerializer;

		private GetSharingMetadataResponseReader sharingMetadataSerializer;

		private GetStreamingEventsResponseMessageReader streamingEventsSerializer;

		private GetUserConfigurationResponseMessageReader userConfigurationSerializer;

		private GetUserPhotoResponseReader userPhotoSerializer;

		private GetUserRetentionPolicyTagsResponseReader retentionPolicyTagsSerializer;

		private MarkAsJunkResponseMessageReader markAsJunkSerializer;

		private PerformReminderActionResponseReader reminderActionSerializer;

		private RefreshSharingFolderResponseReader refreshSharingFolderSerializer;

		private ResolveNamesResponseMessageReader resolveNamesSerializer;

		private SearchMailboxesResponseMessageReader searchMailboxesSerializer;

		private SendNotificationResponseMessageReader sendNotificationSerializer;

		private SetHoldOnMailboxesResponseReader setHoldOnMailboxesSerializer;

		private SubscribeResponseMessageReader subscribeSerializer;

		private SyncFolderHierarchyResponseMessageReader syncFolderHierarchySerializer;

		private SyncFolderItemsResponseMessageReader syncFolderItemsSerializer;

		private UpdateItemInRecoverableItemsResponseMessageReader updateItemInRecoverableItemsSerializer;

		private UpdateItemResponseMessageReader updateItemSerializer;

		private UploadItemsResponseMessageReader uploadItemsSerializer;

		public ArrayOfResponseMessagesReader(string elementName)
			: base(elementName)
		{
		}

		/// <summary>
		/// Returns the instance that XmlReaderCache.Find yields for this element name. Only when that is null is a
		/// new one built and handed to XmlReaderCache.Add, so later calls with the same name can get it back from
		/// XmlReaderCache.Find.
		/// </summary>
		public static ArrayOfResponseMessagesReader GetReader(string elementName)
		{
			ArrayOfResponseMessagesReader serializer = XmlReaderCache.Find<ArrayOfResponseMessagesReader>(elementName);
			if (serializer == null)
			{
				serializer = new ArrayOfResponseMessagesReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		/// <summary>
		/// Existing entries in target.Items and target.ItemsElementName are kept, and new messages are appended after
		/// them. Both arrays are replaced wholesale at the end. If reading throws partway, the
		/// target keeps its old arrays, because nothing is written back before the loop ends.
		/// </summary>
		public override void Read(XmlReader reader, ArrayOfResponseMessages target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			// Copies are taken so the caller's arrays are never modified in place. When target.Items
			// is null this starts empty, so target.Items is never null after a successful read.
			List<ResponseMessage> list = ((target.Items != null) ? new List<ResponseMessage>(target.Items) : new List<ResponseMessage>());
			// The kind list is seeded the same way. Index i of Items matches index i of ItemsElementName only if the
			// two incoming arrays had equal length. Each case below adds exactly one entry to each
			// list, which keeps that pairing.
			List<ItemsChoiceType4> list2 = ((target.ItemsElementName != null) ? new List<ItemsChoiceType4>(target.ItemsElementName) : new List<ItemsChoiceType4>());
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
					// element. Then it calls SkipToEndElement with the same name and records the matching kind.
					// The message is added before its kind. A throw after the message is added
					// still leaves the target untouched, since nothing is written back until the
					// loop ends.
					case "DeleteUserConfigurationResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("DeleteUserConfigurationResponseMessage");
						// ResponseMessageReader results are added without a cast. The other serializers' results are
						// cast to ResponseMessage, which throws InvalidCastException if one returns some other
						// type.
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "DeleteUserConfigurationResponseMessage");
						list2.Add(ItemsChoiceType4.DeleteUserConfigurationResponseMessage);
						break;
					case "FindPeopleResponseMessage":
						findPeopleSerializer = FindPeopleResponseReader.GetReader("FindPeopleResponseMessage");
						list.Add(findPeopleSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "FindPeopleResponseMessage");
						list2.Add(ItemsChoiceType4.FindPeopleResponseMessage);
						break;
					case "GetNonIndexableItemStatisticsResponseMessage":
						nonIndexableItemStatisticsSerializer = GetNonIndexableItemStatisticsResponseReader.GetReader("GetNonIndexableItemStatisticsResponseMessage");
						list.Add(nonIndexableItemStatisticsSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetNonIndexableItemStatisticsResponseMessage");
						list2.Add(ItemsChoiceType4.GetNonIndexableItemStatisticsResponseMessage);
						break;
					case "GetPasswordExpirationDateResponse":
						passwordExpirationDateSerializer = GetPasswordExpirationDateResponseReader.GetReader("GetPasswordExpirationDateResponse");
						list.Add(passwordExpirationDateSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetPasswordExpirationDateResponse");
						list2.Add(ItemsChoiceType4.GetPasswordExpirationDateResponse);
						break;
					case "GetRemindersResponse":
						remindersSerializer = GetRemindersResponseReader.GetReader("GetRemindersResponse");
						list.Add(remindersSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetRemindersResponse");
						list2.Add(ItemsChoiceType4.GetRemindersResponse);
						break;
					case "GetRoomListsResponse":
						roomListsSerializer = GetRoomListsResponseReader.GetReader("GetRoomListsResponse");
						list.Add(roomListsSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetRoomListsResponse");
						list2.Add(ItemsChoiceType4.GetRoomListsResponse);
						break;
					// ArchiveItem, CopyItem, CreateItem, GetItem and MoveItem all go through ItemInfoResponseMessageReader.
					// Only the element name and the recorded kind tell them apart.
					case "ArchiveItemResponseMessage":
						itemInfoSerializer = ItemInfoResponseMessageReader.GetReader("ArchiveItemResponseMessage");
						list.Add(itemInfoSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "ArchiveItemResponseMessage");
						list2.Add(ItemsChoiceType4.ArchiveItemResponseMessage);
						break;
					case "ConvertIdResponseMessage":
						convertIdSerializer = ConvertIdResponseMessageReader.GetReader("ConvertIdResponseMessage");
						list.Add(convertIdSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "ConvertIdResponseMessage");
						list2.Add(ItemsChoiceType4.ConvertIdResponseMessage);
						break;
					// CopyFolder, CreateFolderPath, CreateFolder, CreateManagedFolder, GetFolder,
					// MoveFolder and UpdateFolder all go through FolderInfoResponseMessageReader.
					case "CopyFolderResponseMessage":
						folderInfoSerializer = FolderInfoResponseMessageReader.GetReader("CopyFolderResponseMessage");
						list.Add(folderInfoSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "CopyFolderResponseMessage");
						list2.Add(ItemsChoiceType4.CopyFolderResponseMessage);
						break;
					case "CopyItemResponseMessage":
						itemInfoSerializer = ItemInfoResponseMessageReader.GetReader("CopyItemResponseMessage");
						list.Add(itemInfoSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "CopyItemResponseMessage");
						list2.Add(ItemsChoiceType4.CopyItemResponseMessage);
						break;
					// CreateAttachment and GetAttachment share AttachmentInfoResponseMessageReader.
					case "CreateAttachmentResponseMessage":
						attachmentInfoSerializer = AttachmentInfoResponseMessageReader.GetReader("CreateAttachmentResponseMessage");
						list.Add(attachmentInfoSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "CreateAttachmentResponseMessage");
						list2.Add(ItemsChoiceType4.CreateAttachmentResponseMessage);
						break;
					case "CreateFolderPathResponseMessage":
						folderInfoSerializer = FolderInfoResponseMessageReader.GetReader("CreateFolderPathResponseMessage");
						list.Add(folderInfoSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "CreateFolderPathResponseMessage");
						list2.Add(ItemsChoiceType4.CreateFolderPathResponseMessage);
						break;
					case "CreateFolderResponseMessage":
						folderInfoSerializer = FolderInfoResponseMessageReader.GetReader("CreateFolderResponseMessage");
						list.Add(folderInfoSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "CreateFolderResponseMessage");
						list2.Add(ItemsChoiceType4.CreateFolderResponseMessage);
						break;
					case "CreateItemResponseMessage":
						itemInfoSerializer = ItemInfoResponseMessageReader.GetReader("CreateItemResponseMessage");
						list.Add(itemInfoSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "CreateItemResponseMessage");
						list2.Add(ItemsChoiceType4.CreateItemResponseMessage);
						break;
					case "CreateManagedFolderResponseMessage":
						folderInfoSerializer = FolderInfoResponseMessageReader.GetReader("CreateManagedFolderResponseMessage");
						list.Add(folderInfoSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "CreateManagedFolderResponseMessage");
						list2.Add(ItemsChoiceType4.CreateManagedFolderResponseMessage);
						break;
					// Many messages with no type of their own are read by ResponseMessageReader. The recorded kind is
					// then the only way to tell them apart afterwards.
					case "CreateUserConfigurationResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("CreateUserConfigurationResponseMessage");
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "CreateUserConfigurationResponseMessage");
						list2.Add(ItemsChoiceType4.CreateUserConfigurationResponseMessage);
						break;
					case "DeleteAttachmentResponseMessage":
						deleteAttachmentSerializer = DeleteAttachmentResponseMessageReader.GetReader("DeleteAttachmentResponseMessage");
						list.Add(deleteAttachmentSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "DeleteAttachmentResponseMessage");
						list2.Add(ItemsChoiceType4.DeleteAttachmentResponseMessage);
						break;
					case "DeleteFolderResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("DeleteFolderResponseMessage");
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "DeleteFolderResponseMessage");
						list2.Add(ItemsChoiceType4.DeleteFolderResponseMessage);
						break;
					case "DeleteItemResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("DeleteItemResponseMessage");
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "DeleteItemResponseMessage");
						list2.Add(ItemsChoiceType4.DeleteItemResponseMessage);
						break;
					case "EmptyFolderResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("EmptyFolderResponseMessage");
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "EmptyFolderResponseMessage");
						list2.Add(ItemsChoiceType4.EmptyFolderResponseMessage);
						break;
					case "ExpandDLResponseMessage":
						expandDLSerializer = ExpandDLResponseMessageReader.GetReader("ExpandDLResponseMessage");
						list.Add(expandDLSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "ExpandDLResponseMessage");
						list2.Add(ItemsChoiceType4.ExpandDLResponseMessage);
						break;
					case "ExportItemsResponseMessage":
						exportItemsSerializer = ExportItemsResponseMessageReader.GetReader("ExportItemsResponseMessage");
						list.Add(exportItemsSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "ExportItemsResponseMessage");
						list2.Add(ItemsChoiceType4.ExportItemsResponseMessage);
						break;
					case "FindFolderResponseMessage":
						findFolderSerializer = FindFolderResponseMessageReader.GetReader("FindFolderResponseMessage");
						list.Add(findFolderSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "FindFolderResponseMessage");
						list2.Add(ItemsChoiceType4.FindFolderResponseMessage);
						break;
					case "FindItemResponseMessage":
						findItemSerializer = FindItemResponseMessageReader.GetReader("FindItemResponseMessage");
						list.Add(findItemSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "FindItemResponseMessage");
						list2.Add(ItemsChoiceType4.FindItemResponseMessage);
						break;
					case "FindMailboxStatisticsByKeywordsResponseMessage":
						findMailboxStatisticsSerializer = MailboxStatisticsSearchResponseReader.GetReader("FindMailboxStatisticsByKeywordsResponseMessage");
						list.Add(findMailboxStatisticsSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "FindMailboxStatisticsByKeywordsResponseMessage");
						list2.Add(ItemsChoiceType4.FindMailboxStatisticsByKeywordsResponseMessage);
						break;
					case "GetAppManifestsResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("GetAppManifestsResponseMessage");
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetAppManifestsResponseMessage");
						list2.Add(ItemsChoiceType4.GetAppManifestsResponseMessage);
						break;
					case "GetAttachmentResponseMessage":
						attachmentInfoSerializer = AttachmentInfoResponseMessageReader.GetReader("GetAttachmentResponseMessage");
						list.Add(attachmentInfoSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetAttachmentResponseMessage");
						list2.Add(ItemsChoiceType4.GetAttachmentResponseMessage);
						break;
					case "GetClientAccessTokenResponseMessage":
						clientAccessTokenSerializer = GetClientAccessTokenResponseMessageReader.GetReader("GetClientAccessTokenResponseMessage");
						list.Add(clientAccessTokenSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetClientAccessTokenResponseMessage");
						list2.Add(ItemsChoiceType4.GetClientAccessTokenResponseMessage);
						break;
					case "GetClientExtensionResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("GetClientExtensionResponseMessage");
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetClientExtensionResponseMessage");
						list2.Add(ItemsChoiceType4.GetClientExtensionResponseMessage);
						break;
					case "GetConversationItemsResponseMessage":
						conversationItemsSerializer = GetConversationItemsResponseMessageReader.GetReader("GetConversationItemsResponseMessage");
						list.Add(conversationItemsSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetConversationItemsResponseMessage");
						list2.Add(ItemsChoiceType4.GetConversationItemsResponseMessage);
						break;
					case "GetDiscoverySearchConfigurationResponseMessage":
						discoverySearchConfigurationSerializer = GetDiscoverySearchConfigurationResponseReader.GetReader("GetDiscoverySearchConfigurationResponseMessage");
						list.Add(discoverySearchConfigurationSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetDiscoverySearchConfigurationResponseMessage");
						list2.Add(ItemsChoiceType4.GetDiscoverySearchConfigurationResponseMessage);
						break;
					case "GetEncryptionConfigurationResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("GetEncryptionConfigurationResponseMessage");
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetEncryptionConfigurationResponseMessage");
						list2.Add(ItemsChoiceType4.GetEncryptionConfigurationResponseMessage);
						break;
					case "GetEventsResponseMessage":
						eventsSerializer = GetEventsResponseMessageReader.GetReader("GetEventsResponseMessage");
						list.Add(eventsSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetEventsResponseMessage");
						list2.Add(ItemsChoiceType4.GetEventsResponseMessage);
						break;
					case "GetFolderResponseMessage":
						folderInfoSerializer = FolderInfoResponseMessageReader.GetReader("GetFolderResponseMessage");
						list.Add(folderInfoSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetFolderResponseMessage");
						list2.Add(ItemsChoiceType4.GetFolderResponseMessage);
						break;
					case "GetHoldOnMailboxesResponseMessage":
						holdOnMailboxesSerializer = GetHoldOnMailboxesResponseReader.GetReader("GetHoldOnMailboxesResponseMessage");
						list.Add(holdOnMailboxesSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetHoldOnMailboxesResponseMessage");
						list2.Add(ItemsChoiceType4.GetHoldOnMailboxesResponseMessage);
						break;
					case "GetItemResponseMessage":
						itemInfoSerializer = ItemInfoResponseMessageReader.GetReader("GetItemResponseMessage");
						list.Add(itemInfoSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetItemResponseMessage");
						list2.Add(ItemsChoiceType4.GetItemResponseMessage);
						break;
					case "GetNonIndexableItemDetailsResponseMessage":
						nonIndexableItemDetailsSerializer = GetNonIndexableItemDetailsResponseReader.GetReader("GetNonIndexableItemDetailsResponseMessage");
						list.Add(nonIndexableItemDetailsSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetNonIndexableItemDetailsResponseMessage");
						list2.Add(ItemsChoiceType4.GetNonIndexableItemDetailsResponseMessage);
						break;
					case "GetPersonaResponseMessage":
						personaSerializer = GetPersonaResponseReader.GetReader("GetPersonaResponseMessage");
						list.Add(personaSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetPersonaResponseMessage");
						list2.Add(ItemsChoiceType4.GetPersonaResponseMessage);
						break;
					case "ApplyConversationActionResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("ApplyConversationActionResponseMessage");
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "ApplyConversationActionResponseMessage");
						list2.Add(ItemsChoiceType4.ApplyConversationActionResponseMessage);
						break;
					case "GetRoomsResponse":
						roomsSerializer = GetRoomsResponseReader.GetReader("GetRoomsResponse");
						list.Add(roomsSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetRoomsResponse");
						list2.Add(ItemsChoiceType4.GetRoomsResponse);
						break;
					case "GetSearchableMailboxesResponseMessage":
						searchableMailboxesSerializer = GetSearchableMailboxesResponseReader.GetReader("GetSearchableMailboxesResponseMessage");
						list.Add(searchableMailboxesSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetSearchableMailboxesResponseMessage");
						list2.Add(ItemsChoiceType4.GetSearchableMailboxesResponseMessage);
						break;
					case "GetServerTimeZonesResponseMessage":
						serverTimeZonesSerializer = GetServerTimeZonesResponseMessageReader.GetReader("GetServerTimeZonesResponseMessage");
						list.Add(serverTimeZonesSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetServerTimeZonesResponseMessage");
						list2.Add(ItemsChoiceType4.GetServerTimeZonesResponseMessage);
						break;
					case "GetSharingFolderResponseMessage":
						sharingFolderSerializer = GetSharingFolderResponseReader.GetReader("GetSharingFolderResponseMessage");
						list.Add(sharingFolderSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetSharingFolderResponseMessage");
						list2.Add(ItemsChoiceType4.GetSharingFolderResponseMessage);
						break;
					case "GetSharingMetadataResponseMessage":
						sharingMetadataSerializer = GetSharingMetadataResponseReader.GetReader("GetSharingMetadataResponseMessage");
						list.Add(sharingMetadataSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetSharingMetadataResponseMessage");
						list2.Add(ItemsChoiceType4.GetSharingMetadataResponseMessage);
						break;
					case "GetStreamingEventsResponseMessage":
						streamingEventsSerializer = GetStreamingEventsResponseMessageReader.GetReader("GetStreamingEventsResponseMessage");
						list.Add(streamingEventsSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetStreamingEventsResponseMessage");
						list2.Add(ItemsChoiceType4.GetStreamingEventsResponseMessage);
						break;
					case "GetUserConfigurationResponseMessage":
						userConfigurationSerializer = GetUserConfigurationResponseMessageReader.GetReader("GetUserConfigurationResponseMessage");
						list.Add(userConfigurationSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetUserConfigurationResponseMessage");
						list2.Add(ItemsChoiceType4.GetUserConfigurationResponseMessage);
						break;
					case "GetUserPhotoResponseMessage":
						userPhotoSerializer = GetUserPhotoResponseReader.GetReader("GetUserPhotoResponseMessage");
						list.Add(userPhotoSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetUserPhotoResponseMessage");
						list2.Add(ItemsChoiceType4.GetUserPhotoResponseMessage);
						break;
					case "GetUserRetentionPolicyTagsResponseMessage":
						retentionPolicyTagsSerializer = GetUserRetentionPolicyTagsResponseReader.GetReader("GetUserRetentionPolicyTagsResponseMessage");
						list.Add(retentionPolicyTagsSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "GetUserRetentionPolicyTagsResponseMessage");
						list2.Add(ItemsChoiceType4.GetUserRetentionPolicyTagsResponseMessage);
						break;
					case "MarkAllItemsAsReadResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("MarkAllItemsAsReadResponseMessage");
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "MarkAllItemsAsReadResponseMessage");
						list2.Add(ItemsChoiceType4.MarkAllItemsAsReadResponseMessage);
						break;
					case "MarkAsJunkResponseMessage":
						markAsJunkSerializer = MarkAsJunkResponseMessageReader.GetReader("MarkAsJunkResponseMessage");
						list.Add(markAsJunkSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "MarkAsJunkResponseMessage");
						list2.Add(ItemsChoiceType4.MarkAsJunkResponseMessage);
						break;
					case "MoveFolderResponseMessage":
						folderInfoSerializer = FolderInfoResponseMessageReader.GetReader("MoveFolderResponseMessage");
						list.Add(folderInfoSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "MoveFolderResponseMessage");
						list2.Add(ItemsChoiceType4.MoveFolderResponseMessage);
						break;
					case "MoveItemResponseMessage":
						itemInfoSerializer = ItemInfoResponseMessageReader.GetReader("MoveItemResponseMessage");
						list.Add(itemInfoSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "MoveItemResponseMessage");
						list2.Add(ItemsChoiceType4.MoveItemResponseMessage);
						break;
					case "PerformReminderActionResponse":
						reminderActionSerializer = PerformReminderActionResponseReader.GetReader("PerformReminderActionResponse");
						list.Add(reminderActionSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "PerformReminderActionResponse");
						list2.Add(ItemsChoiceType4.PerformReminderActionResponse);
						break;
					case "RefreshSharingFolderResponseMessage":
						refreshSharingFolderSerializer = RefreshSharingFolderResponseReader.GetReader("RefreshSharingFolderResponseMessage");
						list.Add(refreshSharingFolderSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "RefreshSharingFolderResponseMessage");
						list2.Add(ItemsChoiceType4.RefreshSharingFolderResponseMessage);
						break;
					case "ResolveNamesResponseMessage":
						resolveNamesSerializer = ResolveNamesResponseMessageReader.GetReader("ResolveNamesResponseMessage");
						list.Add(resolveNamesSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "ResolveNamesResponseMessage");
						list2.Add(ItemsChoiceType4.ResolveNamesResponseMessage);
						break;
					case "SearchMailboxesResponseMessage":
						searchMailboxesSerializer = SearchMailboxesResponseMessageReader.GetReader("SearchMailboxesResponseMessage");
						list.Add(searchMailboxesSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "SearchMailboxesResponseMessage");
						list2.Add(ItemsChoiceType4.SearchMailboxesResponseMessage);
						break;
					case "SendItemResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("SendItemResponseMessage");
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "SendItemResponseMessage");
						list2.Add(ItemsChoiceType4.SendItemResponseMessage);
						break;
					case "SendNotificationResponseMessage":
						sendNotificationSerializer = SendNotificationResponseMessageReader.GetReader("SendNotificationResponseMessage");
						list.Add(sendNotificationSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "SendNotificationResponseMessage");
						list2.Add(ItemsChoiceType4.SendNotificationResponseMessage);
						break;
					case "SetClientExtensionResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("SetClientExtensionResponseMessage");
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "SetClientExtensionResponseMessage");
						list2.Add(ItemsChoiceType4.SetClientExtensionResponseMessage);
						break;
					case "SetEncryptionConfigurationResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("SetEncryptionConfigurationResponseMessage");
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "SetEncryptionConfigurationResponseMessage");
						list2.Add(ItemsChoiceType4.SetEncryptionConfigurationResponseMessage);
						break;
					case "SetHoldOnMailboxesResponseMessage":
						setHoldOnMailboxesSerializer = SetHoldOnMailboxesResponseReader.GetReader("SetHoldOnMailboxesResponseMessage");
						list.Add(setHoldOnMailboxesSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "SetHoldOnMailboxesResponseMessage");
						list2.Add(ItemsChoiceType4.SetHoldOnMailboxesResponseMessage);
						break;
					case "SubscribeResponseMessage":
						subscribeSerializer = SubscribeResponseMessageReader.GetReader("SubscribeResponseMessage");
						list.Add(subscribeSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "SubscribeResponseMessage");
						list2.Add(ItemsChoiceType4.SubscribeResponseMessage);
						break;
					case "SyncFolderHierarchyResponseMessage":
						syncFolderHierarchySerializer = SyncFolderHierarchyResponseMessageReader.GetReader("SyncFolderHierarchyResponseMessage");
						list.Add(syncFolderHierarchySerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "SyncFolderHierarchyResponseMessage");
						list2.Add(ItemsChoiceType4.SyncFolderHierarchyResponseMessage);
						break;
					case "SyncFolderItemsResponseMessage":
						syncFolderItemsSerializer = SyncFolderItemsResponseMessageReader.GetReader("SyncFolderItemsResponseMessage");
						list.Add(syncFolderItemsSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "SyncFolderItemsResponseMessage");
						list2.Add(ItemsChoiceType4.SyncFolderItemsResponseMessage);
						break;
					case "UnsubscribeResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("UnsubscribeResponseMessage");
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "UnsubscribeResponseMessage");
						list2.Add(ItemsChoiceType4.UnsubscribeResponseMessage);
						break;
					case "UpdateFolderResponseMessage":
						folderInfoSerializer = FolderInfoResponseMessageReader.GetReader("UpdateFolderResponseMessage");
						list.Add(folderInfoSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "UpdateFolderResponseMessage");
						list2.Add(ItemsChoiceType4.UpdateFolderResponseMessage);
						break;
					case "UpdateItemInRecoverableItemsResponseMessage":
						updateItemInRecoverableItemsSerializer = UpdateItemInRecoverableItemsResponseMessageReader.GetReader("UpdateItemInRecoverableItemsResponseMessage");
						list.Add(updateItemInRecoverableItemsSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "UpdateItemInRecoverableItemsResponseMessage");
						list2.Add(ItemsChoiceType4.UpdateItemInRecoverableItemsResponseMessage);
						break;
					case "UpdateItemResponseMessage":
						updateItemSerializer = UpdateItemResponseMessageReader.GetReader("UpdateItemResponseMessage");
						list.Add(updateItemSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "UpdateItemResponseMessage");
						list2.Add(ItemsChoiceType4.UpdateItemResponseMessage);
						break;
					case "UpdateMailboxAssociationResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("UpdateMailboxAssociationResponseMessage");
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "UpdateMailboxAssociationResponseMessage");
						list2.Add(ItemsChoiceType4.UpdateMailboxAssociationResponseMessage);
						break;
					case "UpdateUserConfigurationResponseMessage":
						responseMessageSerializer = ResponseMessageReader.GetReader("UpdateUserConfigurationResponseMessage");
						list.Add(responseMessageSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "UpdateUserConfigurationResponseMessage");
						list2.Add(ItemsChoiceType4.UpdateUserConfigurationResponseMessage);
						break;
					case "UploadItemsResponseMessage":
						uploadItemsSerializer = UploadItemsResponseMessageReader.GetReader("UploadItemsResponseMessage");
						list.Add(uploadItemsSerializer.Read(reader.ReadSubtree()));
						SkipToEndElement(reader, "UploadItemsResponseMessage");
						list2.Add(ItemsChoiceType4.UploadItemsResponseMessage);
						break;
					}
				}
				// This runs whether or not a message matched.
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				// The loop runs at least once, even when the reader starts on a node that is not
				// an element.
				flag = HasMoreNodes(reader);
			}
			while (flag);
			// Both arrays are written together, so a caller never sees new messages without their
			// kinds. With no prior entries and no matched messages, both become empty arrays
			// rather than null.
			target.Items = list.ToArray();
			target.ItemsElementName = list2.ToArray();
		}
	}
}
