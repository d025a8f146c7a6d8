/*
 * Builds the Entity Framework Core runtime metadata for SccmAsset. This metadata tells the data
 * layer which properties map to which SQL Server columns, how values are read and written, and how
 * records relate to the general Asset type and to SccmSite. Create registers the columns, the
 * primary key and two indexes, then returns the entity type. CreateForeignKey1 and
 * CreateForeignKey2 look up AssetId and CustomerOrSiteID by name on that entity type, so they work
 * only after Create has run, and each needs its principal type to already hold a key on Id.
 * CreateAnnotations adds the table mapping, and the class keeps no state of its own between these
 * calls.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using PrineMex.Domain;
using PrineMex.Utilities.BaseClasses;
using System.Collections.Generic;
using PrineMex.Domain.Sccm;
#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute flags the class as Entity Framework Core infrastructure rather than an API for
    /// application code. All members are static, so nothing is instantiated, and each call only
    /// adds metadata to the model or entity type passed in.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class SccmAssetEntityType
    {
        /// <summary>
        /// Builds the runtime description of SccmAsset: 31 mapped columns, the primary key on Id,
        /// and non-unique indexes on AssetId and CustomerOrSiteID. Foreign keys and table
        /// annotations are attached separately, through CreateForeignKey1, CreateForeignKey2 and
        /// CreateAnnotations, once all entity types exist.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts here size the entity's internal tables up front. They must match the
            // number of properties, navigations, foreign keys, indexes and keys that are added
            // later. Adding a column without raising propertyCount breaks model construction.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Sccm.SccmAsset",
                typeof(SccmAsset),
                baseEntityType,
                propertyCount: 31,
                navigationCount: 4,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // Id is read and written through its backing field, which is found by exact name with
            // DeclaredOnly. That lookup only succeeds while Id stays an auto-property declared on
            // SccmAsset itself and not on a base class. With sentinel 0 and OnAdd, a new record
            // whose Id is still 0 takes its value from the database. PropertySaveBehavior.Throw
            // makes SaveChanges fail if Id is changed on a record that has already been saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(SccmAsset).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw);
            // Column names are given explicitly for every property in this method. Renaming a C#
            // property therefore means changing this string together with the GetProperty and
            // GetField names above it, since all three must agree.
            id.AddAnnotation("Relational:ColumnName", "Id");
            // The identity strategy is what makes the database assign Id. If this is removed while
            // ValueGenerated.OnAdd stays, inserts would send Id 0 explicitly.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetId is nullable and later becomes the foreign key to the general asset, so null
            // means the record points at no general asset. No value generation is set here, so
            // whatever the caller assigns is sent unchanged.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int?),
                propertyInfo: typeof(SccmAsset).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save);
            assetId.AddAnnotation("Relational:ColumnName", "AssetId");
            // SqlServerValueGenerationStrategy.None on every non-key column means only Id is
            // filled by the database. All other values come from the entity as set by the caller.
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AssetType is an enum with no nullable flag, so as a value type it is required and
            // always holds some value. No converter is set in this method, which leaves it in its
            // underlying numeric form; that is why the sentinel below can be a plain 0.
            var assetType = runtimeEntityType.AddProperty(
                "AssetType",
                typeof(AssetTypes),
                propertyInfo: typeof(SccmAsset).GetProperty("AssetType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<AssetType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The sentinel is given as the stored provider value 0, not as an enum member. This
            // works even when AssetTypes has no member defined as 0. A record whose AssetType
            // still holds that value counts as unset when deciding whether to send it on insert.
            assetType.SetSentinelFromProviderValue(0);
            assetType.AddAnnotation("Relational:ColumnName", "AssetType");
            assetType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CMName is the first of many limited-length text columns. maxLength 100 sets the
            // column size the data layer uses, but the model itself does not cut a longer value
            // down to 100 characters before sending it.
            var cMName = runtimeEntityType.AddProperty(
                "CMName",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("CMName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<CMName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            cMName.AddAnnotation("Relational:ColumnName", "CMName");
            // The varchar type stores single-byte, code-page text instead of Unicode nvarchar.
            // Characters outside the database code page can be altered on save. With maxLength
            // 100, the column becomes varchar(100).
            cMName.AddAnnotation("Relational:ColumnType", "varchar");
            cMName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ClientEdition is an optional int with no column type given, so it takes the
            // provider's default int mapping and stores NULL when the property is null.
            var clientEdition = runtimeEntityType.AddProperty(
                "ClientEdition",
                typeof(int?),
                propertyInfo: typeof(SccmAsset).GetProperty("ClientEdition", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<ClientEdition>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save);
            clientEdition.AddAnnotation("Relational:ColumnName", "ClientEdition");
            clientEdition.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ClientStatus has the same shape as CMName: nullable text, up to 100 characters, in a
            // varchar column. Each string column carries its own maxLength and column type, so
            // changing one leaves the others as they are.
            var clientStatus = runtimeEntityType.AddProperty(
                "ClientStatus",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("ClientStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<ClientStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            clientStatus.AddAnnotation("Relational:ColumnName", "ClientStatus");
            // The length of this varchar comes from the maxLength given to AddProperty above. The
            // column type and the maxLength must therefore be changed together.
            clientStatus.AddAnnotation("Relational:ColumnType", "varchar");
            clientStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ClientVersion is kept as text, not as a version type, so the data layer does no
            // version parsing or comparison. Ordering by this column sorts strings, so "10.0"
            // comes before "9.0".
            var clientVersion = runtimeEntityType.AddProperty(
                "ClientVersion",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("ClientVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<ClientVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            clientVersion.AddAnnotation("Relational:ColumnName", "ClientVersion");
            clientVersion.AddAnnotation("Relational:ColumnType", "varchar");
            clientVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ConfidenceLevel is free text of at most 100 characters. This mapping enforces no
            // fixed set of allowed values.
            var confidenceLevel = runtimeEntityType.AddProperty(
                "ConfidenceLevel",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("ConfidenceLevel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<ConfidenceLevel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            confidenceLevel.AddAnnotation("Relational:ColumnName", "ConfidenceLevel");
            confidenceLevel.AddAnnotation("Relational:ColumnType", "varchar");
            confidenceLevel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Created is optional. A null property value is stored as NULL, so a record can be
            // saved without a creation time.
            var created = runtimeEntityType.AddProperty(
                "Created",
                typeof(DateTime?),
                propertyInfo: typeof(SccmAsset).GetProperty("Created", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<Created>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save);
            created.AddAnnotation("Relational:ColumnName", "Created");
            // The datetime type rounds to roughly 3 ms and only covers dates from 1753 onward. A
            // Created value outside that range fails on save rather than being clamped.
            created.AddAnnotation("Relational:ColumnType", "datetime");
            created.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Neither index defined further down covers DeviceName, so this model gives filters on
            // it no index support.
            var deviceName = runtimeEntityType.AddProperty(
                "DeviceName",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("DeviceName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<DeviceName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            deviceName.AddAnnotation("Relational:ColumnName", "DeviceName");
            deviceName.AddAnnotation("Relational:ColumnType", "varchar");
            deviceName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IpAddress is stored as plain varchar text of up to 100 characters. The mapping does
            // no address parsing or format checks.
            var ipAddress = runtimeEntityType.AddProperty(
                "IpAddress",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("IpAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<IpAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            ipAddress.AddAnnotation("Relational:ColumnName", "IpAddress");
            ipAddress.AddAnnotation("Relational:ColumnType", "varchar");
            ipAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsReplicated is a non-nullable bool whose sentinel is false, its default value. A
            // new record that never sets it is saved as false.
            var isReplicated = runtimeEntityType.AddProperty(
                "IsReplicated",
                typeof(bool),
                propertyInfo: typeof(SccmAsset).GetProperty("IsReplicated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<IsReplicated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false,
                afterSaveBehavior: PropertySaveBehavior.Save);
            isReplicated.AddAnnotation("Relational:ColumnName", "IsReplicated");
            isReplicated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ManagementPoint is a single text value of up to 100 characters. It is separate from
            // ServerListManagementPoints below, which differs in both length and nullability.
            var managementPoint = runtimeEntityType.AddProperty(
                "ManagementPoint",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("ManagementPoint", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<ManagementPoint>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            managementPoint.AddAnnotation("Relational:ColumnName", "ManagementPoint");
            managementPoint.AddAnnotation("Relational:ColumnType", "varchar");
            managementPoint.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Precision 18 and scale 0 are set here for the parameters the data layer sends, and
            // again in the column type below. Changing one without the other leaves the parameter
            // and the column with different shapes.
            var sourceIndex = runtimeEntityType.AddProperty(
                "SourceIndex",
                typeof(decimal?),
                propertyInfo: typeof(SccmAsset).GetProperty("SourceIndex", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<SourceIndex>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            sourceIndex.AddAnnotation("Relational:ColumnName", "SourceIndex");
            // Precision 18 with scale 0 keeps only whole numbers of up to 18 digits. For example,
            // 12.7 is rounded to 13 by the server when stored, and any fractional part is lost.
            sourceIndex.AddAnnotation("Relational:ColumnType", "decimal(18, 0)");
            sourceIndex.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ScanTime is required, and its sentinel is DateTime's default of 1 January of year 1.
            // That date lies before 1753, outside the datetime range of its column, so ScanTime
            // must be set to a real date before the record is saved.
            var scanTime = runtimeEntityType.AddProperty(
                "ScanTime",
                typeof(DateTime),
                propertyInfo: typeof(SccmAsset).GetProperty("ScanTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<ScanTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified),
                afterSaveBehavior: PropertySaveBehavior.Save);
            scanTime.AddAnnotation("Relational:ColumnName", "ScanTime");
            // The value is rounded when stored as datetime. A ScanTime read back after saving can
            // therefore differ by a few milliseconds from the in-memory value that was written.
            scanTime.AddAnnotation("Relational:ColumnType", "datetime");
            scanTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other text properties, ServerListManagementPoints is not marked nullable,
            // so the model treats it as required, and its limit is 25 characters rather than 100.
            // Callers must supply a non-null value of at most 25 characters.
            var serverListManagementPoints = runtimeEntityType.AddProperty(
                "ServerListManagementPoints",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("ServerListManagementPoints", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<ServerListManagementPoints>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 25);
            serverListManagementPoints.AddAnnotation("Relational:ColumnName", "ServerListManagementPoints");
            serverListManagementPoints.AddAnnotation("Relational:ColumnType", "varchar");
            serverListManagementPoints.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // HardwareExtended is an optional int with the default int column type; a null
            // property stores NULL.
            var hardwareExtended = runtimeEntityType.AddProperty(
                "HardwareExtended",
                typeof(int?),
                propertyInfo: typeof(SccmAsset).GetProperty("HardwareExtended", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<HardwareExtended>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save);
            hardwareExtended.AddAnnotation("Relational:ColumnName", "HardwareExtended");
            hardwareExtended.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ResourceType and SiteType are nullable ints stored as plain numbers. Unlike
            // AssetType, they have no enum type or lookup attached here.
            var resourceType = runtimeEntityType.AddProperty(
                "ResourceType",
                typeof(int?),
                propertyInfo: typeof(SccmAsset).GetProperty("ResourceType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<ResourceType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save);
            resourceType.AddAnnotation("Relational:ColumnName", "ResourceType");
            resourceType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var siteType = runtimeEntityType.AddProperty(
                "SiteType",
                typeof(int?),
                propertyInfo: typeof(SccmAsset).GetProperty("SiteType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<SiteType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save);
            siteType.AddAnnotation("Relational:ColumnName", "SiteType");
            siteType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ServerListName and ServerListNameBackup are independent columns of the same shape.
            // Nothing in this mapping copies one into the other or keeps them in step.
            var serverListName = runtimeEntityType.AddProperty(
                "ServerListName",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("ServerListName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<ServerListName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            serverListName.AddAnnotation("Relational:ColumnName", "ServerListName");
            serverListName.AddAnnotation("Relational:ColumnType", "varchar");
            serverListName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var serverListNameBackup = runtimeEntityType.AddProperty(
                "ServerListNameBackup",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("ServerListNameBackup", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<ServerListNameBackup>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            serverListNameBackup.AddAnnotation("Relational:ColumnName", "ServerListNameBackup");
            serverListNameBackup.AddAnnotation("Relational:ColumnType", "varchar");
            serverListNameBackup.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ServerListURL is capped at 100 characters like most text columns here, so any longer
            // URL does not fit the column.
            var serverListURL = runtimeEntityType.AddProperty(
                "ServerListURL",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("ServerListURL", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<ServerListURL>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            serverListURL.AddAnnotation("Relational:ColumnName", "ServerListURL");
            serverListURL.AddAnnotation("Relational:ColumnType", "varchar");
            serverListURL.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The backup URL column is independent of ServerListURL; the mapping does not tie
            // their values together.
            var serverListURLBackup = runtimeEntityType.AddProperty(
                "ServerListURLBackup",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("ServerListURLBackup", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<ServerListURLBackup>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            serverListURLBackup.AddAnnotation("Relational:ColumnName", "ServerListURLBackup");
            serverListURLBackup.AddAnnotation("Relational:ColumnType", "varchar");
            serverListURLBackup.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ServerListVersion is text, like ClientVersion, so it also compares and sorts as a
            // string and not as a version number.
            var serverListVersion = runtimeEntityType.AddProperty(
                "ServerListVersion",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("ServerListVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<ServerListVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            serverListVersion.AddAnnotation("Relational:ColumnName", "ServerListVersion");
            serverListVersion.AddAnnotation("Relational:ColumnType", "varchar");
            serverListVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SiteTypeString holds text separate from the numeric SiteType. Nothing in this
            // mapping keeps the two consistent.
            var siteTypeString = runtimeEntityType.AddProperty(
                "SiteTypeString",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("SiteTypeString", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<SiteTypeString>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            siteTypeString.AddAnnotation("Relational:ColumnName", "SiteTypeString");
            siteTypeString.AddAnnotation("Relational:ColumnType", "varchar");
            siteTypeString.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SMSUniqueIdentifier is plain varchar text. This model enforces no uniqueness for it:
            // neither index below covers it, and the only key is Id.
            var sMSUniqueIdentifier = runtimeEntityType.AddProperty(
                "SMSUniqueIdentifier",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("SMSUniqueIdentifier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<SMSUniqueIdentifier>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            sMSUniqueIdentifier.AddAnnotation("Relational:ColumnName", "SMSUniqueIdentifier");
            sMSUniqueIdentifier.AddAnnotation("Relational:ColumnType", "varchar");
            sMSUniqueIdentifier.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SourceName is optional text of up to 100 characters, stored as varchar like the
            // other names.
            var sourceName = runtimeEntityType.AddProperty(
                "SourceName",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("SourceName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<SourceName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            sourceName.AddAnnotation("Relational:ColumnName", "SourceName");
            sourceName.AddAnnotation("Relational:ColumnType", "varchar");
            sourceName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This property name starts with a lower-case letter and contains underscores. The
            // property name, the backing field name and the column name must all match the class
            // exactly, because these reflection lookups are case-sensitive.
            var sccmAgent_Discovery_MethodCode = runtimeEntityType.AddProperty(
                "sccmAgent_Discovery_MethodCode",
                typeof(string),
                propertyInfo: typeof(SccmAsset).GetProperty("sccmAgent_Discovery_MethodCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<sccmAgent_Discovery_MethodCode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            sccmAgent_Discovery_MethodCode.AddAnnotation("Relational:ColumnName", "sccmAgent_Discovery_MethodCode");
            sccmAgent_Discovery_MethodCode.AddAnnotation("Relational:ColumnType", "varchar");
            sccmAgent_Discovery_MethodCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ResourceId is a required long. ValueGenerated.Never means the data layer never
            // expects the database to produce it, so a new record saved with the sentinel 0 stores
            // 0 rather than a generated number.
            var resourceId = runtimeEntityType.AddProperty(
                "ResourceId",
                typeof(long),
                propertyInfo: typeof(SccmAsset).GetProperty("ResourceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<ResourceId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0L,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            resourceId.AddAnnotation("Relational:ColumnName", "ResourceId");
            // The column is bigint to match the long property. Narrowing it to int would overflow
            // for values above 2,147,483,647.
            resourceId.AddAnnotation("Relational:ColumnType", "bigint");
            resourceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CustomerOrSiteID is a non-nullable int that CreateForeignKey2 later makes the
            // required link to SccmSite. Before saving, it must hold the Id of an existing site,
            // or the CustomerOrSite navigation must be set so the data layer can fill it from the
            // tracked site.
            var customerOrSiteID = runtimeEntityType.AddProperty(
                "CustomerOrSiteID",
                typeof(int),
                propertyInfo: typeof(SccmAsset).GetProperty("CustomerOrSiteID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<CustomerOrSiteID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0,
                afterSaveBehavior: PropertySaveBehavior.Save);
            customerOrSiteID.AddAnnotation("Relational:ColumnName", "CustomerOrSiteID");
            customerOrSiteID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Superceeds_AssetID is a nullable long with no foreign key or index in this model, so
            // the data layer treats it as a plain stored number.
            var superceeds_AssetID = runtimeEntityType.AddProperty(
                "Superceeds_AssetID",
                typeof(long?),
                propertyInfo: typeof(SccmAsset).GetProperty("Superceeds_AssetID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<Superceeds_AssetID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save);
            superceeds_AssetID.AddAnnotation("Relational:ColumnName", "Superceeds_AssetID");
            // This is also bigint, and nullable, so an absent value is stored as NULL rather than
            // 0.
            superceeds_AssetID.AddAnnotation("Relational:ColumnType", "bigint");
            superceeds_AssetID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Id alone forms the primary key. Both indexes and both foreign keys refer to
            // properties added above, so the properties must be created before this point.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // AddKey only registers the key, and SetPrimaryKey makes it the key that identifies
            // tracked records. Tracking two distinct SccmAsset objects with the same Id therefore
            // conflicts.
            runtimeEntityType.SetPrimaryKey(key);

            // This non-unique index backs lookups and joins from a record to its general asset by
            // AssetId.
            var index = runtimeEntityType.AddIndex(
                new[] { assetId },
                name: null,
                unique: false);

            // This index supports loading all records of one site, as the Assets collection on
            // SccmSite does.
            var index0 = runtimeEntityType.AddIndex(
                new[] { customerOrSiteID },
                name: null,
                unique: false);

            // The returned entity type is what CreateForeignKey1 and CreateForeignKey2 take as
            // declaringEntityType and what CreateAnnotations takes as runtimeEntityType.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AssetId to the Id key of the general Asset type. principalEntityType must already
        /// hold a key on its Id property, or FindKey returns null.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // This link to the general asset is optional and not unique, so many records of this
            // table may point at the same general asset row, or at none.
            // DeleteBehavior.Restrict means the data layer will not cascade or null out these
            // records when the asset is deleted; the delete must deal with them first.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                required: false,
                unique: false);

            // The Asset navigation sits on this dependent side and is not loaded by default:
            // eagerLoaded false means queries must ask for it. lazyLoadingEnabled lets it load on
            // first access only when lazy loading is switched on for the context.
            // FieldDuringConstruction sets the backing field directly while a record is built from
            // query results, and uses the property afterwards.
            declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                propertyInfo: typeof(SccmAsset).GetProperty("Asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The same key object that the Asset navigation was attached to is handed back to the
            // caller.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links CustomerOrSiteID to SccmSite.Id and wires both the single CustomerOrSite reference
        /// and the site's Assets list.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The link to the managing site is required and uses ClientSetNull, leaving the
            // database rows untouched. CustomerOrSiteID is a non-nullable int, so tracked records
            // must be removed or moved to another site before their tracked site is deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CustomerOrSiteID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true);

            // CustomerOrSite is the reference from a record to its site. Like Asset, it is filled
            // through its backing field during materialization and is not loaded unless a query
            // requests it.
            declaringEntityType.AddNavigation("CustomerOrSite",
                runtimeForeignKey,
                onDependent: true,
                typeof(SccmSite),
                propertyInfo: typeof(SccmAsset).GetProperty("CustomerOrSite", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmAsset).GetField("<CustomerOrSite>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // This registers the inverse collection on SccmSite, so loading a site's Assets and
            // setting an asset's CustomerOrSite both describe the same foreign key. Both ends must
            // name this same key object, or the data layer treats them as two separate
            // relationships.
            principalEntityType.AddNavigation("Assets",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<SccmAsset>),
                propertyInfo: typeof(SccmSite).GetProperty("Assets", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmSite).GetField("<Assets>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The returned key is the single object that both CustomerOrSite and Assets refer to.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to dbo.SccmAsset as a plain table. The function, query and view entries
        /// are explicitly null so that none of them replaces the table mapping.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the entity is not read through a table-valued function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Fixing the schema to dbo means the table is always addressed as dbo.SccmAsset,
            // whatever the connection's default schema is.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            // A null SQL query means no raw query defines the entity's rows; reads go straight to
            // the table.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name must match the existing database table. Renaming it here alone points
            // every query at a table that does not exist.
            runtimeEntityType.AddAnnotation("Relational:TableName", "SccmAsset");
            // A null view name keeps reads from being redirected to a view, so queries and saves
            // both use the table.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // With no view name, a view schema would have no effect; it is set to null so it
            // matches.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // The table is a normal disk-based table, not a memory-optimized one.
            runtimeEntityType.AddAnnotation("SqlServer:MemoryOptimized", false);
        }
    }
}
