/*
 * Describes to Entity Framework Core how the ExchangeActiveSyncDevice entity maps to the SQL
 * Server table dbo.ExchangeActiveSyncDevice, so the model can be loaded from this metadata instead
 * of being built by conventions. Create registers the entity with its columns, its identity
 * primary key and an index on ExchangeServerId. CreateForeignKey1 then ties ExchangeServerId to
 * the principal's Id key and adds the collection navigation that is bound to ExchangeServer.
 * CreateAnnotations sets the table and schema. Order matters: the foreign key finds
 * ExchangeServerId and the principal's Id key by name, so both types must already have been
 * created.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain;
using PrineMex.Domain.Exchange;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// EF Core marks APIs with this attribute as internal and open to change without notice. The
    /// class has only static methods, each building part of the metadata for one entity type.
    /// </summary>
    [EntityFrameworkInternal]
    public class ExchangeActiveSyncDeviceEntityType
    {
        #region Runtime model
        /// <summary>
        /// Registers the entity type on model and adds every scalar property, the primary key and
        /// the index. It returns the type so the foreign key and the table annotations can be
        /// attached afterwards. When baseEntityType is passed, the new type derives from it in the
        /// model. With the default null it is a root type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts pre-size the type's collections and match what this class adds. Create
            // adds 31 properties, one key and one unnamed index, and CreateForeignKey1 adds the
            // one foreign key. navigationCount is 0 because the only navigation goes on the
            // principal. Keep these counts in step when members are added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Exchange.ExchangeActiveSyncDevice",
                typeof(ExchangeActiveSyncDevice),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 31,
                navigationCount: 0,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // DeclaredOnly lookups find only members declared directly on ActiveSyncDevice, so
            // GetProperty and GetField return null if Id is declared elsewhere. The field is the
            // auto-property's backing field, which lets EF Core read and write the value without
            // calling the property. ValueGenerated.OnAdd with sentinel 0 means an entity whose Id
            // is 0 gets its key on insert. PropertySaveBehavior.Throw makes SaveChanges throw if
            // Id is changed after the row is saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The CLR property Id is stored in a column named ExchangeActiveSyncDeviceId, so raw
            // SQL against this table must use that column name rather than Id.
            id.AddAnnotation("Relational:ColumnName", "ExchangeActiveSyncDeviceId");
            // IdentityColumn has SQL Server assign the key. A new device with Id 0 is inserted
            // without an Id value, and the value the database assigns, say 42, is written back
            // into Id during SaveChanges.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // String properties from here on share one shape: nullable, sentinel null, and a
            // maxLength in characters, here 150. EF Core uses the length for string parameter
            // sizes and schema but does not check it before saving. An over-long value is
            // therefore caught only by the database, if at all.
            var deviceId = runtimeEntityType.AddProperty(
                "DeviceId",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 150);
            // The store type is nvarchar, so the column holds Unicode text.
            deviceId.AddAnnotation("Relational:ColumnType", "nvarchar");
            // Strategy None keeps SQL Server value generation off this column. Among all
            // properties here, only Id uses an identity strategy.
            deviceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The names passed to GetProperty and GetField must match the CLR member exactly,
            // because these lookups are case-sensitive. A mismatch yields null instead of a
            // member.
            var deviceIdQueryString = runtimeEntityType.AddProperty(
                "DeviceIdQueryString",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceIdQueryString", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceIdQueryString>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 150);
            deviceIdQueryString.AddAnnotation("Relational:ColumnType", "nvarchar");
            deviceIdQueryString.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // User-agent text is limited to 150 characters in the model, so a 200-character header
            // value exceeds the configured length by 50.
            var deviceUserAgent = runtimeEntityType.AddProperty(
                "DeviceUserAgent",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceUserAgent", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceUserAgent>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 150);
            deviceUserAgent.AddAnnotation("Relational:ColumnType", "nvarchar");
            deviceUserAgent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DeviceType allows up to 256 characters. DeviceImei, DeviceEasVersion,
            // DeviceAccessStateReason, WirelessMacAddress, LegacyId, DeviceMobileOperator and
            // DevicePhoneNumber use the same limit.
            var deviceType = runtimeEntityType.AddProperty(
                "DeviceType",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 256);
            deviceType.AddAnnotation("Relational:ColumnType", "nvarchar");
            deviceType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DeviceModel has a 150-character limit, as do DeviceId, DeviceIdQueryString,
            // DeviceUserAgent and LastPingHeartbeat.
            var deviceModel = runtimeEntityType.AddProperty(
                "DeviceModel",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceModel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceModel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 150);
            deviceModel.AddAnnotation("Relational:ColumnType", "nvarchar");
            deviceModel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DeviceImei is plain optional text up to 256 characters. Nothing here checks its
            // format or makes it unique.
            var deviceImei = runtimeEntityType.AddProperty(
                "DeviceImei",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceImei", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceImei>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 256);
            deviceImei.AddAnnotation("Relational:ColumnType", "nvarchar");
            deviceImei.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DeviceFriendlyName and DeviceOSLanguage both stop at 100 characters.
            var deviceFriendlyName = runtimeEntityType.AddProperty(
                "DeviceFriendlyName",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceFriendlyName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceFriendlyName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 100);
            deviceFriendlyName.AddAnnotation("Relational:ColumnType", "nvarchar");
            deviceFriendlyName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DeviceOs has the tightest string limit in this type, 20 characters. A 25-character
            // value is five over the model's maxLength.
            var deviceOs = runtimeEntityType.AddProperty(
                "DeviceOs",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceOs", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceOs>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 20);
            deviceOs.AddAnnotation("Relational:ColumnType", "nvarchar");
            deviceOs.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The CLR member is spelled DeviceOSLanguage with a capital OS, while the local is
            // deviceOsLanguage. The strings, not the local's name, decide which member is bound,
            // so they must keep this spelling.
            var deviceOsLanguage = runtimeEntityType.AddProperty(
                "DeviceOSLanguage",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceOSLanguage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceOSLanguage>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 100);
            deviceOsLanguage.AddAnnotation("Relational:ColumnType", "nvarchar");
            deviceOsLanguage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DeviceEasVersion is held as text rather than a number, so version values are
            // compared as strings in any query that filters on it.
            var deviceEasVersion = runtimeEntityType.AddProperty(
                "DeviceEasVersion",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceEasVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceEasVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 256);
            deviceEasVersion.AddAnnotation("Relational:ColumnType", "nvarchar");
            deviceEasVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DeviceAccessState is free text of up to 50 characters. The model does not restrict
            // it to a fixed set of values.
            var deviceAccessState = runtimeEntityType.AddProperty(
                "DeviceAccessState",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceAccessState", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceAccessState>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 50);
            deviceAccessState.AddAnnotation("Relational:ColumnType", "nvarchar");
            deviceAccessState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DeviceAccessStateReason allows 256 characters, a little over five times the 50
            // allowed for DeviceAccessState.
            var deviceAccessStateReason = runtimeEntityType.AddProperty(
                "DeviceAccessStateReason",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceAccessStateReason", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceAccessStateReason>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 256);
            deviceAccessStateReason.AddAnnotation("Relational:ColumnType", "nvarchar");
            deviceAccessStateReason.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var firstSyncTime = runtimeEntityType.AddProperty(
                "FirstSyncTime",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("FirstSyncTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<FirstSyncTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 50);
            firstSyncTime.AddAnnotation("Relational:ColumnType", "nvarchar");
            firstSyncTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastPingHeartbeat is a string property, not a date, limited to 150 characters. No
            // value converter is set here, so any reading of it as a time happens outside this
            // mapping.
            var lastPingHeartbeat = runtimeEntityType.AddProperty(
                "LastPingHeartbeat",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("LastPingHeartbeat", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<LastPingHeartbeat>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 150);
            lastPingHeartbeat.AddAnnotation("Relational:ColumnType", "nvarchar");
            lastPingHeartbeat.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lastPolicyUpdateTime = runtimeEntityType.AddProperty(
                "LastPolicyUpdateTime",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("LastPolicyUpdateTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<LastPolicyUpdateTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 256);
            lastPolicyUpdateTime.AddAnnotation("Relational:ColumnType", "nvarchar");
            lastPolicyUpdateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lastSuccessSync = runtimeEntityType.AddProperty(
                "LastSuccessSync",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("LastSuccessSync", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<LastSuccessSync>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 500);
            lastSuccessSync.AddAnnotation("Relational:ColumnType", "nvarchar");
            lastSuccessSync.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // These timestamps use the SQL Server datetime store type, which has no length.
            // datetime keeps time to about 1/300 of a second, so 12:00:00.001 is saved as
            // 12:00:00.000.
            var dateCreated = runtimeEntityType.AddProperty(
                "DateCreated",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DateCreated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DateCreated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true);
            dateCreated.AddAnnotation("Relational:ColumnType", "datetime");
            dateCreated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like DateCreated, DateAccessed is optional and nothing in this mapping fills it. Its
            // strategy is None and no ValueGenerated setting is given.
            var dateAccessed = runtimeEntityType.AddProperty(
                "DateAccessed",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DateAccessed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DateAccessed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true);
            dateAccessed.AddAnnotation("Relational:ColumnType", "datetime");
            dateAccessed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateModified is not marked for generation on add or update, so it changes only when
            // application code sets it.
            var dateModified = runtimeEntityType.AddProperty(
                "DateModified",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DateModified", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DateModified>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true);
            dateModified.AddAnnotation("Relational:ColumnType", "datetime");
            dateModified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastSyncAttemptTime is another optional datetime column that is written only from
            // the entity's property.
            var lastSyncAttemptTime = runtimeEntityType.AddProperty(
                "LastSyncAttemptTime",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("LastSyncAttemptTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<LastSyncAttemptTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true);
            lastSyncAttemptTime.AddAnnotation("Relational:ColumnType", "datetime");
            lastSyncAttemptTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AssetId is an optional Guid stored as uniqueidentifier. This type declares no
            // foreign key on it, so no referential rule applies to it here, and null is stored as
            // NULL.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(Guid?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true);
            assetId.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WirelessMacAddress is plain text up to 256 characters. No format is enforced by the
            // mapping.
            var wirelessMacAddress = runtimeEntityType.AddProperty(
                "WirelessMacAddress",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("WirelessMacAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<WirelessMacAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 256);
            wirelessMacAddress.AddAnnotation("Relational:ColumnType", "nvarchar");
            wirelessMacAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LegacyId is an ordinary optional text column up to 256 characters. It takes no part
            // in the key or the index.
            var legacyId = runtimeEntityType.AddProperty(
                "LegacyId",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("LegacyId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<LegacyId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 256);
            legacyId.AddAnnotation("Relational:ColumnType", "nvarchar");
            legacyId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The wipe request, sent and acknowledgement times are independent nullable datetime
            // columns. The model imposes no order among them.
            var deviceWipeRequestTime = runtimeEntityType.AddProperty(
                "DeviceWipeRequestTime",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceWipeRequestTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceWipeRequestTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true);
            deviceWipeRequestTime.AddAnnotation("Relational:ColumnType", "datetime");
            deviceWipeRequestTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var deviceWipeSentTime = runtimeEntityType.AddProperty(
                "DeviceWipeSentTime",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceWipeSentTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceWipeSentTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true);
            deviceWipeSentTime.AddAnnotation("Relational:ColumnType", "datetime");
            deviceWipeSentTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var deviceWipeAckTime = runtimeEntityType.AddProperty(
                "DeviceWipeAckTime",
                typeof(DateTime?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceWipeAckTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceWipeAckTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true);
            deviceWipeAckTime.AddAnnotation("Relational:ColumnType", "datetime");
            deviceWipeAckTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DeviceMobileOperator and DevicePhoneNumber are optional text up to 256 characters.
            // The phone number is stored as a string, so leading zeros and symbols are kept.
            var deviceMobileOperator = runtimeEntityType.AddProperty(
                "DeviceMobileOperator",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DeviceMobileOperator", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DeviceMobileOperator>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 256);
            deviceMobileOperator.AddAnnotation("Relational:ColumnType", "nvarchar");
            deviceMobileOperator.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var devicePhoneNumber = runtimeEntityType.AddProperty(
                "DevicePhoneNumber",
                typeof(string),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("DevicePhoneNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<DevicePhoneNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true,
                maxLength: 256);
            devicePhoneNumber.AddAnnotation("Relational:ColumnType", "nvarchar");
            devicePhoneNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsLocal is a nullable int with no ColumnType annotation, so its store type comes
            // from the provider's default mapping for int. Any integer, not only 0 or 1, can be
            // stored.
            var isLocal = runtimeEntityType.AddProperty(
                "IsLocal",
                typeof(int?),
                propertyInfo: typeof(ActiveSyncDevice).GetProperty("IsLocal", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ActiveSyncDevice).GetField("<IsLocal>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                nullable: true);
            isLocal.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ExchangeServerId is bound through ExchangeActiveSyncDevice's own members, not
            // ActiveSyncDevice's, and it has no nullable: true, so it is a required int.
            // CreateForeignKey1 finds it by this exact name to make it the foreign key.
            var exchangeServerId = runtimeEntityType.AddProperty(
                "ExchangeServerId",
                typeof(int),
                propertyInfo: typeof(ExchangeActiveSyncDevice).GetProperty("ExchangeServerId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ExchangeActiveSyncDevice).GetField("<ExchangeServerId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            exchangeServerId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the single Id property. SetPrimaryKey makes it the key EF Core
            // uses for identity resolution and change tracking of device entities.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed, non-unique index covers the foreign key column, so queries for one
            // server's devices can seek on ExchangeServerId.
            var index = runtimeEntityType.AddIndex(
                new[] { exchangeServerId });

            // The returned type does not yet have its foreign key or table annotations.
            // CreateForeignKey1 and CreateAnnotations add them.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links this type's ExchangeServerId to the principal's Id key and adds the
        /// ExchangeActiveSyncDevices collection on the principal. Create must have run for this
        /// type, and the principal must already have its Id key. FindProperty returns null for a
        /// name that was never added, and FindKey returns null when no key on Id exists.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade delete removes a server's devices when the server is deleted. unique false
            // lets many devices share one ExchangeServerId. required true means each device must
            // reference an existing server row.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ExchangeServerId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The navigation exists only on the principal (onDependent false), typed
            // List<ExchangeActiveSyncDevice> and bound to ExchangeServer's property and backing
            // field. With eagerLoaded false, it is filled only when a query includes it or when
            // matching devices are already tracked.
            var exchangeActiveSyncDevices = principalEntityType.AddNavigation("ExchangeActiveSyncDevices",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<ExchangeActiveSyncDevice>),
                propertyInfo: typeof(ExchangeServer).GetProperty("ExchangeActiveSyncDevices", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ExchangeServer).GetField("<ExchangeActiveSyncDevices>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            // The navigation is already attached to this foreign key when it is returned.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets table-level metadata on the type that Create returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null FunctionName, SqlQuery, ViewName and ViewSchema leave the entity mapped only to
            // a table, not to a function, a raw SQL query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema is dbo, so SQL for this entity targets dbo.ExchangeActiveSyncDevice.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name here matches the CLR type's short name. Renaming the class leaves
            // this table name unchanged.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ExchangeActiveSyncDevice");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, SQL Server inserts read back the
            // database-assigned Id without OUTPUT INSERTED. EF Core uses this setting for tables
            // that cannot take an OUTPUT clause, such as tables with triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        #endregion
    }
}
