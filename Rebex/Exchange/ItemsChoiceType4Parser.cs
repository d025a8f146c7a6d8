/*
 * Converts a response element name, such as "GetItemResponseMessage", into the ItemsChoiceType4
 * member of the same name. The first call with non-null input builds a table of 71 names, each
 * mapped to an index from 0 to 70, and stores it in the shared
 * StringSwitchTables.ItemsChoiceType4Values field; every later call reuses it. Parse looks the
 * text up in that table and then switches on the index to pick the member, so each supported name
 * needs both a table entry and a case. Null, empty, wrongly cased or unlisted text reaches the
 * single throw at the end.
 */
using System.Collections.Generic;
namespace Rebex.Exchange {
    internal class ItemsChoiceType4Parser {
        public ItemsChoiceType4Parser() {
        }
        /// <summary>
        /// Parse is static and keeps no state apart from the shared table, so no instance of the
        /// class is needed. The result depends only on the exact characters of value.
        /// </summary>
        public static ItemsChoiceType4 Parse(string value) {
            string text;
            // The null test must come before the lookup. TryGetValue throws ArgumentNullException
            // for a null key, while this check sends null to the method's own
            // InvalidOperationException instead.
            if ((text = value) != null) {
                // This block runs only while the shared field is still null, normally once per
                // process. The capacity of 71 equals the number of entries below, so the
                // dictionary never has to grow while it is being filled.
                if (StringSwitchTables.ItemsChoiceType4Values == null) {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(71);
                    // Keys are added in ordinal alphabetical order and numbered 0 to 70 in that
                    // order. The numbers only link a key to its case in the switch below; they are
                    // not the enum's underlying values. Add throws ArgumentException on a repeated
                    // key, so each name may appear only once.
                    dictionary.Add("ApplyConversationActionResponseMessage", 0);
                    dictionary.Add("ArchiveItemResponseMessage", 1);
                    dictionary.Add("ConvertIdResponseMessage", 2);
                    dictionary.Add("CopyFolderResponseMessage", 3);
                    dictionary.Add("CopyItemResponseMessage", 4);
                    dictionary.Add("CreateAttachmentResponseMessage", 5);
                    // Ordinal order puts "CreateFolderPathResponseMessage" (6) before
                    // "CreateFolderResponseMessage" (7) because 'P' sorts before 'R'.
                    dictionary.Add("CreateFolderPathResponseMessage", 6);
                    dictionary.Add("CreateFolderResponseMessage", 7);
                    dictionary.Add("CreateItemResponseMessage", 8);
                    dictionary.Add("CreateManagedFolderResponseMessage", 9);
                    dictionary.Add("CreateUserConfigurationResponseMessage", 10);
                    dictionary.Add("DeleteAttachmentResponseMessage", 11);
                    dictionary.Add("DeleteFolderResponseMessage", 12);
                    dictionary.Add("DeleteItemResponseMessage", 13);
                    dictionary.Add("DeleteUserConfigurationResponseMessage", 14);
                    dictionary.Add("EmptyFolderResponseMessage", 15);
                    dictionary.Add("ExpandDLResponseMessage", 16);
                    dictionary.Add("ExportItemsResponseMessage", 17);
                    dictionary.Add("FindFolderResponseMessage", 18);
                    dictionary.Add("FindItemResponseMessage", 19);
                    dictionary.Add("FindMailboxStatisticsByKeywordsResponseMessage", 20);
                    dictionary.Add("FindPeopleResponseMessage", 21);
                    dictionary.Add("GetAppManifestsResponseMessage", 22);
                    dictionary.Add("GetAttachmentResponseMessage", 23);
                    dictionary.Add("GetClientAccessTokenResponseMessage", 24);
                    dictionary.Add("GetClientExtensionResponseMessage", 25);
                    dictionary.Add("GetConversationItemsResponseMessage", 26);
                    dictionary.Add("GetDiscoverySearchConfigurationResponseMessage", 27);
                    dictionary.Add("GetEncryptionConfigurationResponseMessage", 28);
                    dictionary.Add("GetEventsResponseMessage", 29);
                    dictionary.Add("GetFolderResponseMessage", 30);
                    dictionary.Add("GetHoldOnMailboxesResponseMessage", 31);
                    dictionary.Add("GetItemResponseMessage", 32);
                    dictionary.Add("GetNonIndexableItemDetailsResponseMessage", 33);
                    dictionary.Add("GetNonIndexableItemStatisticsResponseMessage", 34);
                    // This is one of five keys that end in "Response" without "Message" (indexes
                    // 35, 37, 38, 39 and 52). They must be sent exactly so:
                    // "GetPasswordExpirationDateResponseMessage" finds no entry and throws.
                    dictionary.Add("GetPasswordExpirationDateResponse", 35);
                    dictionary.Add("GetPersonaResponseMessage", 36);
                    dictionary.Add("GetRemindersResponse", 37);
                    dictionary.Add("GetRoomListsResponse", 38);
                    dictionary.Add("GetRoomsResponse", 39);
                    dictionary.Add("GetSearchableMailboxesResponseMessage", 40);
                    dictionary.Add("GetServerTimeZonesResponseMessage", 41);
                    dictionary.Add("GetSharingFolderResponseMessage", 42);
                    dictionary.Add("GetSharingMetadataResponseMessage", 43);
                    dictionary.Add("GetStreamingEventsResponseMessage", 44);
                    dictionary.Add("GetUserConfigurationResponseMessage", 45);
                    dictionary.Add("GetUserPhotoResponseMessage", 46);
                    dictionary.Add("GetUserRetentionPolicyTagsResponseMessage", 47);
                    dictionary.Add("MarkAllItemsAsReadResponseMessage", 48);
                    dictionary.Add("MarkAsJunkResponseMessage", 49);
                    dictionary.Add("MoveFolderResponseMessage", 50);
                    dictionary.Add("MoveItemResponseMessage", 51);
                    dictionary.Add("PerformReminderActionResponse", 52);
                    dictionary.Add("RefreshSharingFolderResponseMessage", 53);
                    dictionary.Add("ResolveNamesResponseMessage", 54);
                    dictionary.Add("SearchMailboxesResponseMessage", 55);
                    dictionary.Add("SendItemResponseMessage", 56);
                    dictionary.Add("SendNotificationResponseMessage", 57);
                    dictionary.Add("SetClientExtensionResponseMessage", 58);
                    dictionary.Add("SetEncryptionConfigurationResponseMessage", 59);
                    dictionary.Add("SetHoldOnMailboxesResponseMessage", 60);
                    dictionary.Add("SubscribeResponseMessage", 61);
                    dictionary.Add("SyncFolderHierarchyResponseMessage", 62);
                    dictionary.Add("SyncFolderItemsResponseMessage", 63);
                    dictionary.Add("UnsubscribeResponseMessage", 64);
                    dictionary.Add("UpdateFolderResponseMessage", 65);
                    // This key and "UpdateItemResponseMessage" share a prefix, but the lookup
                    // compares whole keys, so each resolves to its own index, 66 and 67.
                    dictionary.Add("UpdateItemInRecoverableItemsResponseMessage", 66);
                    dictionary.Add("UpdateItemResponseMessage", 67);
                    dictionary.Add("UpdateMailboxAssociationResponseMessage", 68);
                    dictionary.Add("UpdateUserConfigurationResponseMessage", 69);
                    // To support a new name, add it here with the next free index, 71, add a
                    // matching case, and raise the capacity so it stays equal to the entry count.
                    dictionary.Add("UploadItemsResponseMessage", 70);
                    // The field is assigned only after all 71 Add calls succeed. If one threw, the
                    // field would stay null and the next call would start building the table
                    // again.
                    StringSwitchTables.ItemsChoiceType4Values = dictionary;
                }
                // The lookup uses the dictionary's default string comparer, which is ordinal and
                // case-sensitive, so "getitemresponsemessage" misses. For example,
                // "FindItemResponseMessage" yields 19, and case 19 returns
                // FindItemResponseMessage. The cases are not in index order, which does not
                // matter: each index from 0 to 70 appears in exactly one case and the switch jumps
                // straight to it.
                if (StringSwitchTables.ItemsChoiceType4Values.TryGetValue(text, out int index)) switch (index) {
                        // Index 52 comes from "PerformReminderActionResponse", one of the keys
                        // without the "Message" suffix.
                        case 52:return ItemsChoiceType4.PerformReminderActionResponse;
                        case 2:return ItemsChoiceType4.ConvertIdResponseMessage;
                        case 24:return ItemsChoiceType4.GetClientAccessTokenResponseMessage;
                        case 27:return ItemsChoiceType4.GetDiscoverySearchConfigurationResponseMessage;
                        case 44:return ItemsChoiceType4.GetStreamingEventsResponseMessage;
                        case 42:return ItemsChoiceType4.GetSharingFolderResponseMessage;
                        case 43:return ItemsChoiceType4.GetSharingMetadataResponseMessage;
                        case 58:return ItemsChoiceType4.SetClientExtensionResponseMessage;
                        case 36:return ItemsChoiceType4.GetPersonaResponseMessage;
                        case 54:return ItemsChoiceType4.ResolveNamesResponseMessage;
                        case 55:return ItemsChoiceType4.SearchMailboxesResponseMessage;
                        case 9:return ItemsChoiceType4.CreateManagedFolderResponseMessage;
                        case 13:return ItemsChoiceType4.DeleteItemResponseMessage;
                        case 31:return ItemsChoiceType4.GetHoldOnMailboxesResponseMessage;
                        case 60:return ItemsChoiceType4.SetHoldOnMailboxesResponseMessage;
                        case 20:return ItemsChoiceType4.FindMailboxStatisticsByKeywordsResponseMessage;
                        case 40:return ItemsChoiceType4.GetSearchableMailboxesResponseMessage;
                        case 33:return ItemsChoiceType4.GetNonIndexableItemDetailsResponseMessage;
                        case 34:return ItemsChoiceType4.GetNonIndexableItemStatisticsResponseMessage;
                        case 66:return ItemsChoiceType4.UpdateItemInRecoverableItemsResponseMessage;
                        case 17:return ItemsChoiceType4.ExportItemsResponseMessage;
                        case 70:return ItemsChoiceType4.UploadItemsResponseMessage;
                        case 4:return ItemsChoiceType4.CopyItemResponseMessage;
                        case 51:return ItemsChoiceType4.MoveItemResponseMessage;
                        case 3:return ItemsChoiceType4.CopyFolderResponseMessage;
                        case 50:return ItemsChoiceType4.MoveFolderResponseMessage;
                        case 35:return ItemsChoiceType4.GetPasswordExpirationDateResponse;
                        case 25:return ItemsChoiceType4.GetClientExtensionResponseMessage;
                        case 28:return ItemsChoiceType4.GetEncryptionConfigurationResponseMessage;
                        case 59:return ItemsChoiceType4.SetEncryptionConfigurationResponseMessage;
                        case 61:return ItemsChoiceType4.SubscribeResponseMessage;
                        case 64:return ItemsChoiceType4.UnsubscribeResponseMessage;
                        case 62:return ItemsChoiceType4.SyncFolderHierarchyResponseMessage;
                        case 63:return ItemsChoiceType4.SyncFolderItemsResponseMessage;
                        case 29:return ItemsChoiceType4.GetEventsResponseMessage;
                        case 15:return ItemsChoiceType4.EmptyFolderResponseMessage;
                        case 1:return ItemsChoiceType4.ArchiveItemResponseMessage;
                        case 47:return ItemsChoiceType4.GetUserRetentionPolicyTagsResponseMessage;
                        case 16:return ItemsChoiceType4.ExpandDLResponseMessage;
                        case 11:return ItemsChoiceType4.DeleteAttachmentResponseMessage;
                        case 5:return ItemsChoiceType4.CreateAttachmentResponseMessage;
                        case 23:return ItemsChoiceType4.GetAttachmentResponseMessage;
                        case 19:return ItemsChoiceType4.FindItemResponseMessage;
                        // Index 0 is a real key, ApplyConversationActionResponseMessage. A failed
                        // TryGetValue also sets index to 0, but the switch is entered only when
                        // the lookup succeeded, so a miss never lands here.
                        case 0:return ItemsChoiceType4.ApplyConversationActionResponseMessage;
                        case 26:return ItemsChoiceType4.GetConversationItemsResponseMessage;
                        case 7:return ItemsChoiceType4.CreateFolderResponseMessage;
                        case 30:return ItemsChoiceType4.GetFolderResponseMessage;
                        case 18:return ItemsChoiceType4.FindFolderResponseMessage;
                        case 12:return ItemsChoiceType4.DeleteFolderResponseMessage;
                        case 53:return ItemsChoiceType4.RefreshSharingFolderResponseMessage;
                        case 67:return ItemsChoiceType4.UpdateItemResponseMessage;
                        case 65:return ItemsChoiceType4.UpdateFolderResponseMessage;
                        case 32:return ItemsChoiceType4.GetItemResponseMessage;
                        case 22:return ItemsChoiceType4.GetAppManifestsResponseMessage;
                        // Indexes 38 and 39 come from "GetRoomListsResponse" and
                        // "GetRoomsResponse"; both keys lack the "Message" suffix.
                        case 38:return ItemsChoiceType4.GetRoomListsResponse;
                        case 39:return ItemsChoiceType4.GetRoomsResponse;
                        case 48:return ItemsChoiceType4.MarkAllItemsAsReadResponseMessage;
                        case 49:return ItemsChoiceType4.MarkAsJunkResponseMessage;
                        case 14:return ItemsChoiceType4.DeleteUserConfigurationResponseMessage;
                        case 10:return ItemsChoiceType4.CreateUserConfigurationResponseMessage;
                        case 45:return ItemsChoiceType4.GetUserConfigurationResponseMessage;
                        case 57:return ItemsChoiceType4.SendNotificationResponseMessage;
                        case 41:return ItemsChoiceType4.GetServerTimeZonesResponseMessage;
                        case 56:return ItemsChoiceType4.SendItemResponseMessage;
                        case 37:return ItemsChoiceType4.GetRemindersResponse;
                        case 68:return ItemsChoiceType4.UpdateMailboxAssociationResponseMessage;
                        case 6:return ItemsChoiceType4.CreateFolderPathResponseMessage;
                        case 8:return ItemsChoiceType4.CreateItemResponseMessage;
                        case 21:return ItemsChoiceType4.FindPeopleResponseMessage;
                        case 46:return ItemsChoiceType4.GetUserPhotoResponseMessage;
                        // This is the last of the 71 cases. An index listed in the table but with
                        // no case would leave the switch and reach the throw.
                        case 69:return ItemsChoiceType4.UpdateUserConfigurationResponseMessage;
                    }
            }
            // This is reached for null, for text not in the table, or for a wrongly cased name.
            // string.Format prints a null value as an empty string inside the quotes.
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ItemsChoiceType4'.", value));
        }
    }
}
