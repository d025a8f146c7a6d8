/*
 * Converts a loosely typed record of Exchange mailbox statistics into the gRPC
 * ExchangeMailboxStatistics message. It also derives lookup keys for the statistics record itself
 * and for the mailbox it belongs to. Each field is copied only when TypesMapper.CheckFieldExists
 * reports it present; otherwise the wrapper stays null. Counts become Int64 wrappers, flags become
 * bool wrappers, and sizes, dates and byte totals stay as strings. The key fields are filled only
 * after the message is built, because they read the mapped identifier wrappers.
 */
using Ralvorix.Asset.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Builds one message from a dynamic entity, with installKey passed unchanged into every
        /// key built here. Because entity is dynamic, each member access and the return type of
        /// each TypesMapper call are bound at run time, not checked at compile time. The method is
        /// private, so callers inside AssetMapper are expected to route raw entities here.
        /// </summary>
        private static ExchangeMailboxStatistics DynamicToExchangeMailboxStatistics(dynamic entity, string installKey)
        {
            // Every property follows one pattern: test the field name, then read entity.<name>
            // only in the true branch, so the runtime member read never runs for a field the check
            // rejects. The same literal name is passed to both the check and the getter. When
            // adding a field, keep those two strings identical to the entity member name.
            // Size-like values such as totalItemSize and totalBytes go through GetStringProperty
            // rather than a numeric getter, so they reach the message as text.
            ExchangeMailboxStatistics entityObject = new ExchangeMailboxStatistics
            {
                ExchangeMailboxStatisticsId = TypesMapper.CheckFieldExists(entity, "exchangeMailboxStatisticsId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.exchangeMailboxStatisticsId, "exchangeMailboxStatisticsId") }
                    : null,
                MailboxId = TypesMapper.CheckFieldExists(entity, "mailboxId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.mailboxId, "mailboxId") }
                    : null,
                ItemCount = TypesMapper.CheckFieldExists(entity, "itemCount")
                    ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.itemCount, "itemCount") }
                    : null,
                AssociatedItemCount = TypesMapper.CheckFieldExists(entity, "associatedItemCount")
                    ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.associatedItemCount, "associatedItemCount") }
                    : null,
                DeletedItemCount = TypesMapper.CheckFieldExists(entity, "deletedItemCount")
                    ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.deletedItemCount, "deletedItemCount") }
                    : null,
                TotalDeletedItemSize = TypesMapper.CheckFieldExists(entity, "totalDeletedItemSize")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.totalDeletedItemSize, "totalDeletedItemSize") }
                    : null,
                TotalItemSize = TypesMapper.CheckFieldExists(entity, "totalItemSize")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.totalItemSize, "totalItemSize") }
                    : null,
                MessageTableTotalSize = TypesMapper.CheckFieldExists(entity, "messageTableTotalSize")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.messageTableTotalSize, "messageTableTotalSize") }
                    : null,
                MessageTableAvailableSize = TypesMapper.CheckFieldExists(entity, "messageTableAvailableSize")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.messageTableAvailableSize, "messageTableAvailableSize") }
                    : null,
                AttachmentTableTotalSize = TypesMapper.CheckFieldExists(entity, "attachmentTableTotalSize")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.attachmentTableTotalSize, "attachmentTableTotalSize") }
                    : null,
                AttachmentTableAvailableSize = TypesMapper.CheckFieldExists(entity, "attachmentTableAvailableSize")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.attachmentTableAvailableSize, "attachmentTableAvailableSize") }
                    : null,
                OtherTablesTotalSize = TypesMapper.CheckFieldExists(entity, "otherTablesTotalSize")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.otherTablesTotalSize, "otherTablesTotalSize") }
                    : null,
                OtherTablesAvailableSize = TypesMapper.CheckFieldExists(entity, "otherTablesAvailableSize")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.otherTablesAvailableSize, "otherTablesAvailableSize") }
                    : null,
                IsEncrypted = TypesMapper.CheckFieldExists(entity, "isEncrypted")
                    ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isEncrypted, "isEncrypted") }
                    : null,
                DisconnectDate = TypesMapper.CheckFieldExists(entity, "disconnectDate")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.disconnectDate, "disconnectDate") }
                    : null,
                DisconnectReason = TypesMapper.CheckFieldExists(entity, "disconnectReason")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.disconnectReason, "disconnectReason") }
                    : null,
                LastLoggedOnUserAccount = TypesMapper.CheckFieldExists(entity, "lastLoggedOnUserAccount")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastLoggedOnUserAccount, "lastLoggedOnUserAccount") }
                    : null,
                LastLogoffTime = TypesMapper.CheckFieldExists(entity, "lastLogoffTime")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastLogoffTime, "lastLogoffTime") }
                    : null,
                LastLogonTime = TypesMapper.CheckFieldExists(entity, "lastLogonTime")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastLogonTime, "lastLogonTime") }
                    : null,
                IsDatabaseCopyActive = TypesMapper.CheckFieldExists(entity, "isDatabaseCopyActive")
                    ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isDatabaseCopyActive, "isDatabaseCopyActive") }
                    : null,
                IsClutterEnabled = TypesMapper.CheckFieldExists(entity, "isClutterEnabled")
                    ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isClutterEnabled, "isClutterEnabled") }
                    : null,
                IsQuarantined = TypesMapper.CheckFieldExists(entity, "isQuarantined")
                    ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isQuarantined, "isQuarantined") }
                    : null,
                TotalBytes = TypesMapper.CheckFieldExists(entity, "totalBytes")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.totalBytes, "totalBytes") }
                    : null
            };

            // The statistics key depends only on whether the identifier wrapper was created, not
            // on its Data value. If exchangeMailboxStatisticsId is absent, both the Id and the Key
            // remain null.
            if (entityObject.ExchangeMailboxStatisticsId != null)
            {
                // Combines the mapped identifier, the type label "ExchangeMailboxStatistics" and
                // installKey. For example, an entity with exchangeMailboxStatisticsId "abc" gets
                // BuildKey("abc", "ExchangeMailboxStatistics", installKey).
                entityObject.ExchangeMailboxStatisticsKey = new NullableString
                {
                    Data = KeyMapper.BuildKey(
                        entityObject.ExchangeMailboxStatisticsId.Data,
                        "ExchangeMailboxStatistics",
                        installKey)
                };
            }

            // MailboxKey is derived the same way, but from the mailbox identifier, so a record
            // without mailboxId carries no mailbox link.
            if (entityObject.MailboxId != null)
            {
                // This uses the label "ExchangeMailbox", not this record's own type name, so the
                // resulting key is built for the mailbox entity the statistics belong to. Changing
                // this label would change every mailbox reference this mapper produces.
                entityObject.MailboxKey = new NullableString
                {
                    Data = KeyMapper.BuildKey(
                        entityObject.MailboxId.Data,
                        "ExchangeMailbox",
                        installKey)
                };
            }

            // The returned message can be partially filled: any field whose name failed the
            // existence check, and any key whose identifier is missing, is left null for consumers
            // to treat as unset.
            return entityObject;
        }
    }
}
