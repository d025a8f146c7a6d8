/*
 * Converts an ItemsChoiceType4 value to the name written into XML, using a linear chain of 71
 * integer comparisons, one per accepted member. The branches are ordered alphabetically by the
 * written name. The first member whose integer equals the value has its literal passed to
 * XmlWriter.WriteValue, and the method returns. A value's cost grows with its position: the first
 * name needs one comparison, the last needs 71. The text comes from string literals rather than
 * from the enum, and an integer equal to no tested member throws ArgumentOutOfRangeException
 * without writing.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class ItemsChoiceType4Writer
    {
        /// <summary>
        /// The alphabetical order of the branches affects only how many comparisons a value passes
        /// through before it matches. The written text would change only if two members shared a
        /// number, in which case the earlier branch would win.
        /// </summary>
        public static void Write(XmlWriter writer, ItemsChoiceType4 value)
        {
            ItemsChoiceType4 current = value;
            // ApplyConversationActionResponseMessage is tested first, so it is written after a
            // single comparison.
            if (((int)current) == ((int)(ItemsChoiceType4.ApplyConversationActionResponseMessage)))
            {
                writer.WriteValue("ApplyConversationActionResponseMessage");
                return;
            }
            else
            {
                // This is the second comparison. The ResponseMessage suffix is part of the literal
                // itself, not appended at run time.
                if (((int)current) == ((int)(ItemsChoiceType4.ArchiveItemResponseMessage)))
                {
                    writer.WriteValue("ArchiveItemResponseMessage");
                    return;
                }
                else
                {
                    // ConvertIdResponseMessage is the third comparison in the chain.
                    if (((int)current) == ((int)(ItemsChoiceType4.ConvertIdResponseMessage)))
                    {
                        writer.WriteValue("ConvertIdResponseMessage");
                        return;
                    }
                    else
                    {
                        // CopyFolderResponseMessage and the next branch, CopyItemResponseMessage,
                        // are distinct members with separate literals. They are matched on the
                        // fourth and fifth comparisons.
                        if (((int)current) == ((int)(ItemsChoiceType4.CopyFolderResponseMessage)))
                        {
                            writer.WriteValue("CopyFolderResponseMessage");
                            return;
                        }
                        else
                        {
                            if (((int)current) == ((int)(ItemsChoiceType4.CopyItemResponseMessage)))
                            {
                                writer.WriteValue("CopyItemResponseMessage");
                                return;
                            }
                            else
                            {
                                // CreateAttachmentResponseMessage starts the run of Create names
                                // and is matched on the sixth comparison.
                                if (((int)current) == ((int)(ItemsChoiceType4.CreateAttachmentResponseMessage)))
                                {
                                    writer.WriteValue("CreateAttachmentResponseMessage");
                                    return;
                                }
                                else
                                {
                                    // CreateFolderPathResponseMessage sorts ahead of
                                    // CreateFolderResponseMessage because P precedes R. The tests
                                    // compare numbers, so the shared prefix of the two names has
                                    // no effect on which branch matches.
                                    if (((int)current) == ((int)(ItemsChoiceType4.CreateFolderPathResponseMessage)))
                                    {
                                        writer.WriteValue("CreateFolderPathResponseMessage");
                                        return;
                                    }
                                    else
                                    {
                                        // CreateFolderResponseMessage is found on the eighth
                                        // comparison, right after the CreateFolderPath branch.
                                        if (((int)current) == ((int)(ItemsChoiceType4.CreateFolderResponseMessage)))
                                        {
                                            writer.WriteValue("CreateFolderResponseMessage");
                                            return;
                                        }
                                        else
                                        {
                                            // CreateItemResponseMessage is the ninth comparison.
                                            if (((int)current) == ((int)(ItemsChoiceType4.CreateItemResponseMessage)))
                                            {
                                                writer.WriteValue("CreateItemResponseMessage");
                                                return;
                                            }
                                            else
                                            {
                                                // CreateManagedFolderResponseMessage is the tenth
                                                // comparison.
                                                if (((int)current) == ((int)(ItemsChoiceType4.CreateManagedFolderResponseMessage)))
                                                {
                                                    writer.WriteValue("CreateManagedFolderResponseMessage");
                                                    return;
                                                }
                                                else
                                                {
                                                    // CreateUserConfigurationResponseMessage, the
                                                    // eleventh comparison, ends the Create names.
                                                    if (((int)current) == ((int)(ItemsChoiceType4.CreateUserConfigurationResponseMessage)))
                                                    {
                                                        writer.WriteValue("CreateUserConfigurationResponseMessage");
                                                        return;
                                                    }
                                                    else
                                                    {
                                                        // DeleteAttachmentResponseMessage starts the run of
                                                        // Delete names and is matched on the twelfth
                                                        // comparison.
                                                        if (((int)current) == ((int)(ItemsChoiceType4.DeleteAttachmentResponseMessage)))
                                                        {
                                                            writer.WriteValue("DeleteAttachmentResponseMessage");
                                                            return;
                                                        }
                                                        else
                                                        {
                                                            // DeleteFolderResponseMessage is the thirteenth
                                                            // comparison.
                                                            if (((int)current) == ((int)(ItemsChoiceType4.DeleteFolderResponseMessage)))
                                                            {
                                                                writer.WriteValue("DeleteFolderResponseMessage");
                                                                return;
                                                            }
                                                            else
                                                            {
                                                                // DeleteItemResponseMessage is the fourteenth
                                                                // comparison.
                                                                if (((int)current) == ((int)(ItemsChoiceType4.DeleteItemResponseMessage)))
                                                                {
                                                                    writer.WriteValue("DeleteItemResponseMessage");
                                                                    return;
                                                                }
                                                                else
                                                                {
                                                                    // DeleteUserConfigurationResponseMessage, the
                                                                    // fifteenth comparison, ends the Delete names.
                                                                    if (((int)current) == ((int)(ItemsChoiceType4.DeleteUserConfigurationResponseMessage)))
                                                                    {
                                                                        writer.WriteValue("DeleteUserConfigurationResponseMessage");
                                                                        return;
                                                                    }
                                                                    else
                                                                    {
                                                                        // EmptyFolderResponseMessage is the sixteenth
                                                                        // comparison.
                                                                        if (((int)current) == ((int)(ItemsChoiceType4.EmptyFolderResponseMessage)))
                                                                        {
                                                                            writer.WriteValue("EmptyFolderResponseMessage");
                                                                            return;
                                                                        }
                                                                        else
                                                                        {
                                                                            // ExpandDLResponseMessage keeps the upper-case DL
                                                                            // exactly as this literal spells it. It is matched
                                                                            // on the seventeenth comparison.
                                                                            if (((int)current) == ((int)(ItemsChoiceType4.ExpandDLResponseMessage)))
                                                                            {
                                                                                writer.WriteValue("ExpandDLResponseMessage");
                                                                                return;
                                                                            }
                                                                            else
                                                                            {
                                                                                // ExportItemsResponseMessage is the eighteenth
                                                                                // comparison.
                                                                                if (((int)current) == ((int)(ItemsChoiceType4.ExportItemsResponseMessage)))
                                                                                {
                                                                                    writer.WriteValue("ExportItemsResponseMessage");
                                                                                    return;
                                                                                }
                                                                                else
                                                                                {
                                                                                    // FindFolderResponseMessage starts the run of Find
                                                                                    // names and is matched on the nineteenth comparison.
                                                                                    if (((int)current) == ((int)(ItemsChoiceType4.FindFolderResponseMessage)))
                                                                                    {
                                                                                        writer.WriteValue("FindFolderResponseMessage");
                                                                                        return;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // FindItemResponseMessage is the twentieth
                                                                                        // comparison.
                                                                                        if (((int)current) == ((int)(ItemsChoiceType4.FindItemResponseMessage)))
                                                                                        {
                                                                                            writer.WriteValue("FindItemResponseMessage");
                                                                                            return;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // FindMailboxStatisticsByKeywordsResponseMessage is
                                                                                            // the twenty-first comparison. Its long literal is
                                                                                            // written verbatim, with no shortening.
                                                                                            if (((int)current) == ((int)(ItemsChoiceType4.FindMailboxStatisticsByKeywordsResponseMessage)))
                                                                                            {
                                                                                                writer.WriteValue("FindMailboxStatisticsByKeywordsResponseMessage");
                                                                                                return;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                // FindPeopleResponseMessage, the twenty-second
                                                                                                // comparison, ends the Find names.
                                                                                                if (((int)current) == ((int)(ItemsChoiceType4.FindPeopleResponseMessage)))
                                                                                                {
                                                                                                    writer.WriteValue("FindPeopleResponseMessage");
                                                                                                    return;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    // GetAppManifestsResponseMessage starts the longest
                                                                                                    // run in the chain, the Get names, and is matched on
                                                                                                    // the twenty-third comparison.
                                                                                                    if (((int)current) == ((int)(ItemsChoiceType4.GetAppManifestsResponseMessage)))
                                                                                                    {
                                                                                                        writer.WriteValue("GetAppManifestsResponseMessage");
                                                                                                        return;
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // GetAttachmentResponseMessage is the twenty-fourth
                                                                                                        // comparison.
                                                                                                        if (((int)current) == ((int)(ItemsChoiceType4.GetAttachmentResponseMessage)))
                                                                                                        {
                                                                                                            writer.WriteValue("GetAttachmentResponseMessage");
                                                                                                            return;
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            // GetClientAccessTokenResponseMessage is the
                                                                                                            // twenty-fifth comparison.
                                                                                                            if (((int)current) == ((int)(ItemsChoiceType4.GetClientAccessTokenResponseMessage)))
                                                                                                            {
                                                                                                                writer.WriteValue("GetClientAccessTokenResponseMessage");
                                                                                                                return;
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                // GetClientExtensionResponseMessage is the
                                                                                                                // twenty-sixth comparison. Its Set counterpart is
                                                                                                                // tested much later, as the fifty-ninth.
                                                                                                                if (((int)current) == ((int)(ItemsChoiceType4.GetClientExtensionResponseMessage)))
                                                                                                                {
                                                                                                                    writer.WriteValue("GetClientExtensionResponseMessage");
                                                                                                                    return;
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    // GetConversationItemsResponseMessage is the
                                                                                                                    // twenty-seventh comparison.
                                                                                                                    if (((int)current) == ((int)(ItemsChoiceType4.GetConversationItemsResponseMessage)))
                                                                                                                    {
                                                                                                                        writer.WriteValue("GetConversationItemsResponseMessage");
                                                                                                                        return;
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        // GetDiscoverySearchConfigurationResponseMessage is
                                                                                                                        // the twenty-eighth comparison.
                                                                                                                        if (((int)current) == ((int)(ItemsChoiceType4.GetDiscoverySearchConfigurationResponseMessage)))
                                                                                                                        {
                                                                                                                            writer.WriteValue("GetDiscoverySearchConfigurationResponseMessage");
                                                                                                                            return;
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            // GetEncryptionConfigurationResponseMessage is the
                                                                                                                            // twenty-ninth comparison. The matching Set name is
                                                                                                                            // the sixtieth.
                                                                                                                            if (((int)current) == ((int)(ItemsChoiceType4.GetEncryptionConfigurationResponseMessage)))
                                                                                                                            {
                                                                                                                                writer.WriteValue("GetEncryptionConfigurationResponseMessage");
                                                                                                                                return;
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                // GetEventsResponseMessage is the thirtieth
                                                                                                                                // comparison.
                                                                                                                                if (((int)current) == ((int)(ItemsChoiceType4.GetEventsResponseMessage)))
                                                                                                                                {
                                                                                                                                    writer.WriteValue("GetEventsResponseMessage");
                                                                                                                                    return;
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    // GetFolderResponseMessage is the thirty-first
                                                                                                                                    // comparison.
                                                                                                                                    if (((int)current) == ((int)(ItemsChoiceType4.GetFolderResponseMessage)))
                                                                                                                                    {
                                                                                                                                        writer.WriteValue("GetFolderResponseMessage");
                                                                                                                                        return;
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        // GetHoldOnMailboxesResponseMessage is the
                                                                                                                                        // thirty-second comparison.
                                                                                                                                        // SetHoldOnMailboxesResponseMessage follows much
                                                                                                                                        // later, as the sixty-first.
                                                                                                                                        if (((int)current) == ((int)(ItemsChoiceType4.GetHoldOnMailboxesResponseMessage)))
                                                                                                                                        {
                                                                                                                                            writer.WriteValue("GetHoldOnMailboxesResponseMessage");
                                                                                                                                            return;
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                        {
                                                                                                                                            // GetItemResponseMessage is matched on the
                                                                                                                                            // thirty-third comparison, so a value of this kind
                                                                                                                                            // first fails 32 tests.
                                                                                                                                            if (((int)current) == ((int)(ItemsChoiceType4.GetItemResponseMessage)))
                                                                                                                                            {
                                                                                                                                                writer.WriteValue("GetItemResponseMessage");
                                                                                                                                                return;
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                            {
                                                                                                                                                // GetNonIndexableItemDetailsResponseMessage is the
                                                                                                                                                // thirty-fourth comparison. It and the next name
                                                                                                                                                // differ only in their last word, and each has its
                                                                                                                                                // own member and literal.
                                                                                                                                                if (((int)current) == ((int)(ItemsChoiceType4.GetNonIndexableItemDetailsResponseMessage)))
                                                                                                                                                {
                                                                                                                                                    writer.WriteValue("GetNonIndexableItemDetailsResponseMessage");
                                                                                                                                                    return;
                                                                                                                                                }
                                                                                                                                                else
                                                                                                                                                {
                                                                                                                                                    // GetNonIndexableItemStatisticsResponseMessage is
                                                                                                                                                    // the thirty-fifth comparison.
                                                                                                                                                    if (((int)current) == ((int)(ItemsChoiceType4.GetNonIndexableItemStatisticsResponseMessage)))
                                                                                                                                                    {
                                                                                                                                                        writer.WriteValue("GetNonIndexableItemStatisticsResponseMessage");
                                                                                                                                                        return;
                                                                                                                                                    }
                                                                                                                                                    else
                                                                                                                                                    {
                                                                                                                                                        // This literal ends in Response rather than
                                                                                                                                                        // ResponseMessage. The text is written exactly as it
                                                                                                                                                        // stands, since nothing adds or checks a suffix. It
                                                                                                                                                        // is the thirty-sixth comparison.
                                                                                                                                                        if (((int)current) == ((int)(ItemsChoiceType4.GetPasswordExpirationDateResponse)))
                                                                                                                                                        {
                                                                                                                                                            writer.WriteValue("GetPasswordExpirationDateResponse");
                                                                                                                                                            return;
                                                                                                                                                        }
                                                                                                                                                        else
                                                                                                                                                        {
                                                                                                                                                            // GetPersonaResponseMessage is the thirty-seventh
                                                                                                                                                            // comparison. It sorts after GetPassword because a
                                                                                                                                                            // precedes e.
                                                                                                                                                            if (((int)current) == ((int)(ItemsChoiceType4.GetPersonaResponseMessage)))
                                                                                                                                                            {
                                                                                                                                                                writer.WriteValue("GetPersonaResponseMessage");
                                                                                                                                                                return;
                                                                                                                                                            }
                                                                                                                                                            else
                                                                                                                                                            {
                                                                                                                                                                // GetRemindersResponse also ends in plain Response.
                                                                                                                                                                // It is the thirty-eighth comparison.
                                                                                                                                                                if (((int)current) == ((int)(ItemsChoiceType4.GetRemindersResponse)))
                                                                                                                                                                {
                                                                                                                                                                    writer.WriteValue("GetRemindersResponse");
                                                                                                                                                                    return;
                                                                                                                                                                }
                                                                                                                                                                else
                                                                                                                                                                {
                                                                                                                                                                    // GetRoomListsResponse, the thirty-ninth comparison,
                                                                                                                                                                    // likewise has no Message suffix. It sorts ahead of
                                                                                                                                                                    // GetRoomsResponse because L precedes s in ordinal
                                                                                                                                                                    // order.
                                                                                                                                                                    if (((int)current) == ((int)(ItemsChoiceType4.GetRoomListsResponse)))
                                                                                                                                                                    {
                                                                                                                                                                        writer.WriteValue("GetRoomListsResponse");
                                                                                                                                                                        return;
                                                                                                                                                                    }
                                                                                                                                                                    else
                                                                                                                                                                    {
                                                                                                                                                                        // GetRoomsResponse is the fortieth comparison.
                                                                                                                                                                        if (((int)current) == ((int)(ItemsChoiceType4.GetRoomsResponse)))
                                                                                                                                                                        {
                                                                                                                                                                            writer.WriteValue("GetRoomsResponse");
                                                                                                                                                                            return;
                                                                                                                                                                        }
                                                                                                                                                                        else
                                                                                                                                                                        {
                                                                                                                                                                            // GetSearchableMailboxesResponseMessage is the
                                                                                                                                                                            // forty-first comparison.
                                                                                                                                                                            if (((int)current) == ((int)(ItemsChoiceType4.GetSearchableMailboxesResponseMessage)))
                                                                                                                                                                            {
                                                                                                                                                                                writer.WriteValue("GetSearchableMailboxesResponseMessage");
                                                                                                                                                                                return;
                                                                                                                                                                            }
                                                                                                                                                                            else
                                                                                                                                                                            {
                                                                                                                                                                                // GetServerTimeZonesResponseMessage is the
                                                                                                                                                                                // forty-second comparison.
                                                                                                                                                                                if (((int)current) == ((int)(ItemsChoiceType4.GetServerTimeZonesResponseMessage)))
                                                                                                                                                                                {
                                                                                                                                                                                    writer.WriteValue("GetServerTimeZonesResponseMessage");
                                                                                                                                                                                    return;
                                                                                                                                                                                }
                                                                                                                                                                                else
                                                                                                                                                                                {
                                                                                                                                                                                    // GetSharingFolderResponseMessage is the forty-third
                                                                                                                                                                                    // comparison.
                                                                                                                                                                                    if (((int)current) == ((int)(ItemsChoiceType4.GetSharingFolderResponseMessage)))
                                                                                                                                                                                    {
                                                                                                                                                                                        writer.WriteValue("GetSharingFolderResponseMessage");
                                                                                                                                                                                        return;
                                                                                                                                                                                    }
                                                                                                                                                                                    else
                                                                                                                                                                                    {
                                                                                                                                                                                        // GetSharingMetadataResponseMessage is the
                                                                                                                                                                                        // forty-fourth comparison.
                                                                                                                                                                                        if (((int)current) == ((int)(ItemsChoiceType4.GetSharingMetadataResponseMessage)))
                                                                                                                                                                                        {
                                                                                                                                                                                            writer.WriteValue("GetSharingMetadataResponseMessage");
                                                                                                                                                                                            return;
                                                                                                                                                                                        }
                                                                                                                                                                                        else
                                                                                                                                                                                        {
                                                                                                                                                                                            // GetStreamingEventsResponseMessage is the
                                                                                                                                                                                            // forty-fifth comparison and is separate from
                                                                                                                                                                                            // GetEventsResponseMessage, the thirtieth.
                                                                                                                                                                                            if (((int)current) == ((int)(ItemsChoiceType4.GetStreamingEventsResponseMessage)))
                                                                                                                                                                                            {
                                                                                                                                                                                                writer.WriteValue("GetStreamingEventsResponseMessage");
                                                                                                                                                                                                return;
                                                                                                                                                                                            }
                                                                                                                                                                                            else
                                                                                                                                                                                            {
                                                                                                                                                                                                // GetUserConfigurationResponseMessage is the
                                                                                                                                                                                                // forty-sixth comparison.
                                                                                                                                                                                                if (((int)current) == ((int)(ItemsChoiceType4.GetUserConfigurationResponseMessage)))
                                                                                                                                                                                                {
                                                                                                                                                                                                    writer.WriteValue("GetUserConfigurationResponseMessage");
                                                                                                                                                                                                    return;
                                                                                                                                                                                                }
                                                                                                                                                                                                else
                                                                                                                                                                                                {
                                                                                                                                                                                                    // GetUserPhotoResponseMessage is the forty-seventh
                                                                                                                                                                                                    // comparison.
                                                                                                                                                                                                    if (((int)current) == ((int)(ItemsChoiceType4.GetUserPhotoResponseMessage)))
                                                                                                                                                                                                    {
                                                                                                                                                                                                        writer.WriteValue("GetUserPhotoResponseMessage");
                                                                                                                                                                                                        return;
                                                                                                                                                                                                    }
                                                                                                                                                                                                    else
                                                                                                                                                                                                    {
                                                                                                                                                                                                        // GetUserRetentionPolicyTagsResponseMessage, the
                                                                                                                                                                                                        // forty-eighth comparison, ends the Get names.
                                                                                                                                                                                                        if (((int)current) == ((int)(ItemsChoiceType4.GetUserRetentionPolicyTagsResponseMessage)))
                                                                                                                                                                                                        {
                                                                                                                                                                                                            writer.WriteValue("GetUserRetentionPolicyTagsResponseMessage");
                                                                                                                                                                                                            return;
                                                                                                                                                                                                        }
                                                                                                                                                                                                        else
                                                                                                                                                                                                        {
                                                                                                                                                                                                            // MarkAllItemsAsReadResponseMessage is the
                                                                                                                                                                                                            // forty-ninth comparison.
                                                                                                                                                                                                            if (((int)current) == ((int)(ItemsChoiceType4.MarkAllItemsAsReadResponseMessage)))
                                                                                                                                                                                                            {
                                                                                                                                                                                                                writer.WriteValue("MarkAllItemsAsReadResponseMessage");
                                                                                                                                                                                                                return;
                                                                                                                                                                                                            }
                                                                                                                                                                                                            else
                                                                                                                                                                                                            {
                                                                                                                                                                                                                // MarkAsJunkResponseMessage is the fiftieth
                                                                                                                                                                                                                // comparison.
                                                                                                                                                                                                                if (((int)current) == ((int)(ItemsChoiceType4.MarkAsJunkResponseMessage)))
                                                                                                                                                                                                                {
                                                                                                                                                                                                                    writer.WriteValue("MarkAsJunkResponseMessage");
                                                                                                                                                                                                                    return;
                                                                                                                                                                                                                }
                                                                                                                                                                                                                else
                                                                                                                                                                                                                {
                                                                                                                                                                                                                    // MoveFolderResponseMessage is the fifty-first
                                                                                                                                                                                                                    // comparison.
                                                                                                                                                                                                                    if (((int)current) == ((int)(ItemsChoiceType4.MoveFolderResponseMessage)))
                                                                                                                                                                                                                    {
                                                                                                                                                                                                                        writer.WriteValue("MoveFolderResponseMessage");
                                                                                                                                                                                                                        return;
                                                                                                                                                                                                                    }
                                                                                                                                                                                                                    else
                                                                                                                                                                                                                    {
                                                                                                                                                                                                                        // MoveItemResponseMessage is the fifty-second
                                                                                                                                                                                                                        // comparison.
                                                                                                                                                                                                                        if (((int)current) == ((int)(ItemsChoiceType4.MoveItemResponseMessage)))
                                                                                                                                                                                                                        {
                                                                                                                                                                                                                            writer.WriteValue("MoveItemResponseMessage");
                                                                                                                                                                                                                            return;
                                                                                                                                                                                                                        }
                                                                                                                                                                                                                        else
                                                                                                                                                                                                                        {
                                                                                                                                                                                                                            // PerformReminderActionResponse ends in plain
                                                                                                                                                                                                                            // Response and is written exactly as spelled here.
                                                                                                                                                                                                                            // It is the fifty-third comparison.
                                                                                                                                                                                                                            if (current == ((int)(ItemsChoiceType4.PerformReminderActionResponse)))
                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                writer.WriteValue("PerformReminderActionResponse");
                                                                                                                                                                                                                                return;
                                                                                                                                                                                                                            }
                                                                                                                                                                                                                            else
                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                // RefreshSharingFolderResponseMessage is the
                                                                                                                                                                                                                                // fifty-fourth comparison.
                                                                                                                                                                                                                                if (((int)current) == ((int)(ItemsChoiceType4.RefreshSharingFolderResponseMessage)))
                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                    writer.WriteValue("RefreshSharingFolderResponseMessage");
                                                                                                                                                                                                                                    return;
                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                else
                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                    // ResolveNamesResponseMessage is the fifty-fifth
                                                                                                                                                                                                                                    // comparison.
                                                                                                                                                                                                                                    if (((int)current) == ((int)(ItemsChoiceType4.ResolveNamesResponseMessage)))
                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                        writer.WriteValue("ResolveNamesResponseMessage");
                                                                                                                                                                                                                                        return;
                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                    else
                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                        // SearchMailboxesResponseMessage is the fifty-sixth
                                                                                                                                                                                                                                        // comparison.
                                                                                                                                                                                                                                        if (((int)current) == ((int)(ItemsChoiceType4.SearchMailboxesResponseMessage)))
                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                            writer.WriteValue("SearchMailboxesResponseMessage");
                                                                                                                                                                                                                                            return;
                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                        else
                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                            // SendItemResponseMessage is the fifty-seventh
                                                                                                                                                                                                                                            // comparison.
                                                                                                                                                                                                                                            if (((int)current) == ((int)(ItemsChoiceType4.SendItemResponseMessage)))
                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                writer.WriteValue("SendItemResponseMessage");
                                                                                                                                                                                                                                                return;
                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                            else
                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                // SendNotificationResponseMessage is the
                                                                                                                                                                                                                                                // fifty-eighth comparison.
                                                                                                                                                                                                                                                if (((int)current) == ((int)(ItemsChoiceType4.SendNotificationResponseMessage)))
                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                    writer.WriteValue("SendNotificationResponseMessage");
                                                                                                                                                                                                                                                    return;
                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                                else
                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                    // SetClientExtensionResponseMessage is the
                                                                                                                                                                                                                                                    // fifty-ninth comparison.
                                                                                                                                                                                                                                                    if (((int)current) == ((int)(ItemsChoiceType4.SetClientExtensionResponseMessage)))
                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                        writer.WriteValue("SetClientExtensionResponseMessage");
                                                                                                                                                                                                                                                        return;
                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                    else
                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                        // SetEncryptionConfigurationResponseMessage is the
                                                                                                                                                                                                                                                        // sixtieth comparison.
                                                                                                                                                                                                                                                        if (((int)current) == ((int)(ItemsChoiceType4.SetEncryptionConfigurationResponseMessage)))
                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                            writer.WriteValue("SetEncryptionConfigurationResponseMessage");
                                                                                                                                                                                                                                                            return;
                                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                                        else
                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                            // SetHoldOnMailboxesResponseMessage is the
                                                                                                                                                                                                                                                            // sixty-first comparison.
                                                                                                                                                                                                                                                            if (((int)current) == ((int)(ItemsChoiceType4.SetHoldOnMailboxesResponseMessage)))
                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                writer.WriteValue("SetHoldOnMailboxesResponseMessage");
                                                                                                                                                                                                                                                                return;
                                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                                            else
                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                // SubscribeResponseMessage is the sixty-second
                                                                                                                                                                                                                                                                // comparison. UnsubscribeResponseMessage is a
                                                                                                                                                                                                                                                                // separate member, tested three places later.
                                                                                                                                                                                                                                                                if (((int)current) == ((int)(ItemsChoiceType4.SubscribeResponseMessage)))
                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                    writer.WriteValue("SubscribeResponseMessage");
                                                                                                                                                                                                                                                                    return;
                                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                                                else
                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                    // SyncFolderHierarchyResponseMessage is the
                                                                                                                                                                                                                                                                    // sixty-third comparison.
                                                                                                                                                                                                                                                                    if (((int)current) == ((int)(ItemsChoiceType4.SyncFolderHierarchyResponseMessage)))
                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                        writer.WriteValue("SyncFolderHierarchyResponseMessage");
                                                                                                                                                                                                                                                                        return;
                                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                                    else
                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                        // SyncFolderItemsResponseMessage is the sixty-fourth
                                                                                                                                                                                                                                                                        // comparison.
                                                                                                                                                                                                                                                                        if (((int)current) == ((int)(ItemsChoiceType4.SyncFolderItemsResponseMessage)))
                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                            writer.WriteValue("SyncFolderItemsResponseMessage");
                                                                                                                                                                                                                                                                            return;
                                                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                                                        else
                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                            // UnsubscribeResponseMessage is the sixty-fifth
                                                                                                                                                                                                                                                                            // comparison.
                                                                                                                                                                                                                                                                            if (((int)current) == ((int)(ItemsChoiceType4.UnsubscribeResponseMessage)))
                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                writer.WriteValue("UnsubscribeResponseMessage");
                                                                                                                                                                                                                                                                                return;
                                                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                                                            else
                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                // UpdateFolderResponseMessage starts the run of
                                                                                                                                                                                                                                                                                // Update names and is matched on the sixty-sixth
                                                                                                                                                                                                                                                                                // comparison.
                                                                                                                                                                                                                                                                                if (((int)current) == ((int)(ItemsChoiceType4.UpdateFolderResponseMessage)))
                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                    writer.WriteValue("UpdateFolderResponseMessage");
                                                                                                                                                                                                                                                                                    return;
                                                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                                                                else
                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                    if (((int)current) == ((int)(ItemsChoiceType4.UpdateItemInRecoverableItemsResponseMessage)))
                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                        writer.WriteValue("UpdateItemInRecoverableItemsResponseMessage");
                                                                                                                                                                                                                                                                                        return;
                                                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                                                    else
                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                        // UpdateItemResponseMessage is the sixty-eighth
                                                                                                                                                                                                                                                                                        // comparison.
                                                                                                                                                                                                                                                                                        if (((int)current) == ((int)(ItemsChoiceType4.UpdateItemResponseMessage)))
                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                            writer.WriteValue("UpdateItemResponseMessage");
                                                                                                                                                                                                                                                                                            return;
                                                                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                                                                        else
                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                            // UpdateMailboxAssociationResponseMessage is the
                                                                                                                                                                                                                                                                                            // sixty-ninth comparison.
                                                                                                                                                                                                                                                                                            if (((int)current) == ((int)(ItemsChoiceType4.UpdateMailboxAssociationResponseMessage)))
                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                writer.WriteValue("UpdateMailboxAssociationResponseMessage");
                                                                                                                                                                                                                                                                                                return;
                                                                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                                                                            else
                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                // UpdateUserConfigurationResponseMessage is the
                                                                                                                                                                                                                                                                                                // seventieth comparison.
                                                                                                                                                                                                                                                                                                if (((int)current) == ((int)(ItemsChoiceType4.UpdateUserConfigurationResponseMessage)))
                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                    writer.WriteValue("UpdateUserConfigurationResponseMessage");
                                                                                                                                                                                                                                                                                                    return;
                                                                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                                                                                else
                                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                                    // UploadItemsResponseMessage is the last accepted
                                                                                                                                                                                                                                                                                                    // value. A value of this kind is written only after
                                                                                                                                                                                                                                                                                                    // 70 failed comparisons, on the seventy-first.
                                                                                                                                                                                                                                                                                                    if (((int)current) == ((int)(ItemsChoiceType4.UploadItemsResponseMessage)))
                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                        writer.WriteValue("UploadItemsResponseMessage");
                                                                                                                                                                                                                                                                                                        return;
                                                                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                                                                    else
                                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                                        // Reached after all 71 comparisons fail, for example
                                                                                                                                                                                                                                                                                                        // for an integer cast to the enum that no member
                                                                                                                                                                                                                                                                                                        // holds. The exception carries parameter name
                                                                                                                                                                                                                                                                                                        // "value" and the value as the enum formats it. No
                                                                                                                                                                                                                                                                                                        // text is written.
                                                                                                                                                                                                                                                                                                        throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                                                                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                }
                                                                                                                                                                                                                            }
                                                                                                                                                                                                                        }
                                                                                                                                                                                                                    }
                                                                                                                                                                                                                }
                                                                                                                                                                                                            }
                                                                                                                                                                                                        }
                                                                                                                                                                                                    }
                                                                                                                                                                                                }
                                                                                                                                                                                            }
                                                                                                                                                                                        }
                                                                                                                                                                                    }
                                                                                                                                                                                }
                                                                                                                                                                            }
                                                                                                                                                                        }
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
