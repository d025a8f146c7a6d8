/*
 * Describes the Asset entity to EF Core as prebuilt runtime metadata, so the mapping is read from
 * code rather than worked out by model building when the context starts. Create first registers
 * the entity type on the given RuntimeModel. It then adds each scalar property in turn, binding it
 * by reflection to a public property and a non-public field on Asset. Most properties get a
 * column-name annotation, and every one gets a SQL Server value-generation strategy. All steps
 * share the one runtimeEntityType local, and the primary key can only be built once the Id
 * property exists.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using PrineMex.Domain;
using PrineMex.Utilities.BaseClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
namespace PrineMex.DL.CompiledModels
{
    public partial class AssetEntityType
    {
        /// <summary>
        /// Called with the model being assembled; whatever baseEntityType is passed becomes the
        /// base of Asset in that model, and the default null makes Asset a root type. The return
        /// value is the same object AddEntityType already placed in model, now carrying its
        /// properties and primary key; no navigations or foreign keys are added here.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Snapshot change tracking means EF finds changes by comparing current values with a
            // copy taken when an Asset is queried or attached, so Asset needs no
            // change-notification interfaces and a change is only seen when DetectChanges runs.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Asset",
                typeof(Asset),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0,
                59,
                0,
                9,
                1,
                0,
                0,
                0,
                0,
                1,
                0);

            // Id is generated on insert: with sentinel 0, a new Asset whose Id is still 0 is
            // treated as having no key yet and gets the database value written back after
            // SaveChanges, while a non-zero Id counts as explicitly set.
            // PropertySaveBehavior.Throw makes SaveChanges throw if the key of an existing row is
            // modified.
            var AssetId = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(Asset).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0,
                afterSaveBehavior: PropertySaveBehavior.Throw);
            // The CLR property is Id but the column is AssetID, so LINQ queries use Id while raw
            // SQL against the table must say AssetID.
            AssetId.AddAnnotation("Relational:ColumnName", "AssetID");
            // IdentityColumn lets SQL Server produce the key through an IDENTITY column, which
            // fits the OnAdd generation and zero sentinel above; every other property in this
            // method uses None.
            AssetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Every lookup here uses DeclaredOnly, so GetProperty and GetField see only members
            // declared on Asset itself and return null for ones inherited from a base class; with
            // PreferField, EF reads and writes the named auto-property backing field directly
            // instead of going through the property accessors.
            var AssetName = runtimeEntityType.AddProperty(
                "AssetName",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("AssetName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<AssetName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: null,
                maxLength: 200);
            // AssetName passes no nullable argument, unlike the optional strings further down, so
            // its column is non-nullable with a 200-character limit; EF does not trim a longer
            // value or replace a null one, so such values reach the database as they are.
            AssetName.AddAnnotation("Relational:ColumnName", "AssetName");
            // None means SQL Server supplies nothing for this column on insert; the value EF sends
            // is whatever AssetName holds at SaveChanges.
            AssetName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsUnknown is a nullable bool, so its column can hold NULL as a third state beside
            // true and false, and null is also the sentinel EF treats as unset.
            var IsUnknown = runtimeEntityType.AddProperty(
                "IsUnknown",
                typeof(bool?),
                propertyInfo: typeof(Asset).GetProperty("IsUnknown", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<IsUnknown>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // No ColumnName annotation is added for IsUnknown, so the relational default of the
            // property name applies; the same holds for IsVirtual, operatingSystem, AssetTypeId,
            // CreatedBy, intAgent, UnknownClientErrorType, IsMobile and ScannedBy.
            IsUnknown.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsVirtual follows the same pattern as IsUnknown: a nullable bool with a null
            // sentinel, no column-name annotation and no value generation.
            var IsVirtual = runtimeEntityType.AddProperty(
                "IsVirtual",
                typeof(bool?),
                propertyInfo: typeof(Asset).GetProperty("IsVirtual", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<IsVirtual>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            IsVirtual.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Assettype (an AssetTypes value), in the column AssetType. It is separate from the
            // numeric AssetTypeId.
            var AssetType = runtimeEntityType.AddProperty(
                "Assettype",
                typeof(global::PrineMex.Utilities.BaseClasses.AssetTypes),
                propertyInfo: typeof(Asset).GetProperty("Assettype", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<Assettype>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 150);
            // Assettype is marked nullable with a 150-character limit, and this annotation spells
            // the column AssetType, differing from the property name only in letter case.
            AssetType.AddAnnotation("Relational:ColumnName", "AssetType");
            AssetType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // operatingSystem has the same AssetTypes type as Assettype but is not marked nullable
            // and gets no length or column name, and EF reaches it through the explicit field
            // _operatingSystem rather than an auto-property backing field.
            var operatingSystem = runtimeEntityType.AddProperty(
                "operatingSystem",
                typeof(AssetTypes),
                propertyInfo: typeof(Asset).GetProperty("operatingSystem", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("_operatingSystem", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: null);
            // Because sentinel: null was passed above, the sentinel is given here as the store
            // value 0 and EF derives the matching AssetTypes value through the property's mapping,
            // so a stored 0 lines up with the property's unset state.
            operatingSystem.SetSentinelFromProviderValue(0);
            operatingSystem.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AssetDescription allows at most 20 characters, a tenth of AssetName's 200, so a
            // 25-character description does not fit the column.
            var AssetDescription = runtimeEntityType.AddProperty(
                "AssetDescription",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("AssetDescription", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<AssetDescription>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 20);
            AssetDescription.AddAnnotation("Relational:ColumnName", "AssetDescription");
            // As for every property except Id, None leaves the value entirely up to what the
            // entity carries at save time.
            AssetDescription.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AssetHash is an optional string limited to 128 characters, held in an auto-property
            // backing field like most properties here.
            var AssetHash = runtimeEntityType.AddProperty(
                "AssetHash",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("AssetHash", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<AssetHash>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 128);
            // The column name matches the property name exactly, so this annotation only states
            // that mapping explicitly.
            AssetHash.AddAnnotation("Relational:ColumnName", "AssetHash");
            AssetHash.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AssetTypeId is a non-nullable int with sentinel 0 and no value generation, so its
            // column is NOT NULL and an Asset that never sets it is saved with 0; no foreign key
            // is declared for it in this method.
            var AssetTypeId = runtimeEntityType.AddProperty(
                "AssetTypeId",
                typeof(int),
                propertyInfo: typeof(Asset).GetProperty("AssetTypeId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<AssetTypeId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // With no column-name annotation, this int is stored in a column named AssetTypeId,
            // separate from the AssetType column that holds Assettype.
            AssetTypeId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CreatedBy (a string on Asset). The column name follows the property
            // name.
            var Author = runtimeEntityType.AddProperty(
                "CreatedBy",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("CreatedBy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<CreatedBy>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: null);
            // CreatedBy, held in the local Author, passes no nullable argument, so its column is
            // non-nullable, and with no maxLength this method places no length limit on it.
            Author.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AssetCategory is an optional string with a 450-character limit, longer than most
            // other strings here.
            var AssetCategory = runtimeEntityType.AddProperty(
                "AssetCategory",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("AssetCategory", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<AssetCategory>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 450);
            // The annotation names the column AssetCategory, the same as the property.
            AssetCategory.AddAnnotation("Relational:ColumnName", "AssetCategory");
            AssetCategory.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // intAgent is mapped as a nullable bool with a null sentinel and, having no
            // column-name annotation, keeps its property name as the column name.
            var intAgent = runtimeEntityType.AddProperty(
                "intAgent",
                typeof(bool?),
                propertyInfo: typeof(Asset).GetProperty("intAgent", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<intAgent>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            intAgent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DomainName is optional and limited to 150 characters, the same limit as Assettype,
            // Scanserver and both VirtualGroupKey properties.
            var DomainName = runtimeEntityType.AddProperty(
                "DomainName",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("DomainName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<DomainName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 150);
            DomainName.AddAnnotation("Relational:ColumnName", "DomainName");
            DomainName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FQName allows up to 512 characters, the largest explicit string limit in this
            // method; strings with no maxLength, such as CreatedBy, have no limit set here.
            var FQName = runtimeEntityType.AddProperty(
                "FQName",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("FQName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<FQName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 512);
            FQName.AddAnnotation("Relational:ColumnName", "FQName");
            FQName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DisableTime is a nullable DateTime, so an Asset with no value saves NULL in this
            // column rather than a default date.
            var DisableTime = runtimeEntityType.AddProperty(
                "DisableTime",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("DisableTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<DisableTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // DisableTime keeps its own name as the column name.
            DisableTime.AddAnnotation("Relational:ColumnName", "DisableTime");
            DisableTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // HostType is a nullable enum, so unlike operatingSystem and ScannedBy it needs no
            // provider-value sentinel: null itself marks the unset state and is stored as NULL.
            var HostType = runtimeEntityType.AddProperty(
                "HostType",
                typeof(PrineMex.Domain.Enums.HostType?),
                propertyInfo: typeof(Asset).GetProperty("HostType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<HostType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // The column for HostType carries the property name unchanged.
            HostType.AddAnnotation("Relational:ColumnName", "HostType");
            HostType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // uIPAddress is marked non-Unicode with a 100-character limit, so its column stores
            // single-byte text, and EF reads and writes it through the explicit field _uIPAddress.
            var uIPAddress = runtimeEntityType.AddProperty(
                "uIPAddress",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("uIPAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("_uIPAddress", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 100,
                unicode: false);
            // The column is UIPAddress with a capital U while the property starts with a lowercase
            // u, so raw SQL must use the column spelling.
            uIPAddress.AddAnnotation("Relational:ColumnName", "UIPAddress");
            uIPAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RAM is a decimal with precision 18 and scale 0, so the column holds whole numbers of
            // up to 18 digits; a value such as 7.5 cannot keep its fraction there.
            var RAM = runtimeEntityType.AddProperty(
                "RAM",
                typeof(decimal?),
                propertyInfo: typeof(Asset).GetProperty("RAM", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<RAM>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                precision: 18,
                scale: 0);
            // The column carries the same name as the property.
            RAM.AddAnnotation("Relational:ColumnName", "RAM");
            RAM.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastSteady is an optional DateTime; a null value is saved as NULL and read back as
            // null.
            var LastSteady = runtimeEntityType.AddProperty(
                "LastSteady",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("LastSteady", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<LastSteady>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            LastSteady.AddAnnotation("Relational:ColumnName", "LastSteady");
            LastSteady.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastChanged has no value generation, so unlike UseDefault below it is written from
            // the entity on every insert and update like any ordinary column.
            var LastChanged = runtimeEntityType.AddProperty(
                "LastChanged",
                typeof(DateTime),
                propertyInfo: typeof(Asset).GetProperty("LastChanged", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<LastChanged>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            LastChanged.AddAnnotation("Relational:ColumnName", "LastChanged");
            LastChanged.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UseDefault is generated by the database on both insert and update: the Ignore
            // behaviors keep EF from sending it in INSERT or UPDATE statements even when the
            // entity holds a value, and the value the database produces is read back into the
            // entity after each save. The sentinel is default(DateTime), which an unsaved Asset
            // holds.
            var UseDefault = runtimeEntityType.AddProperty(
                "UseDefault",
                typeof(DateTime),
                propertyInfo: typeof(Asset).GetProperty("UseDefault", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<UseDefault>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified),
                afterSaveBehavior: PropertySaveBehavior.Ignore,
                beforeSaveBehavior: PropertySaveBehavior.Ignore);
            UseDefault.AddAnnotation("Relational:ColumnName", "UseDefault");
            // None only means no identity column or sequence is used; the value UseDefault
            // receives has to come from how the column itself is defined in the database, since EF
            // never writes it.
            UseDefault.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property is spelled Lastseen while the local and the column are LastSeen, so the
            // string here must keep the lowercase s to match the CLR member.
            var LastSeen = runtimeEntityType.AddProperty(
                "Lastseen",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("Lastseen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<Lastseen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // The column spelling LastSeen differs from the property Lastseen only in letter case.
            LastSeen.AddAnnotation("Relational:ColumnName", "LastSeen");
            LastSeen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Credentials is mapped as a nullable DateTime with a column of the same name.
            var Credentials = runtimeEntityType.AddProperty(
                "Credentials",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("Credentials", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<Credentials>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            Credentials.AddAnnotation("Relational:ColumnName", "Credentials");
            Credentials.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastExternalScan is an optional timestamp with no length or precision settings,
            // mapped to a column of the same name.
            var LastExternalScan = runtimeEntityType.AddProperty(
                "LastExternalScan",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("LastExternalScan", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<LastExternalScan>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            LastExternalScan.AddAnnotation("Relational:ColumnName", "LastExternalScan");
            LastExternalScan.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // cust1_date is reached through the explicit field _cust1_date, so with PreferField EF
            // sets that field directly when loading a row.
            var cust1_date = runtimeEntityType.AddProperty(
                "cust1_date",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("cust1_date", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("_cust1_date", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // The column is Cust1_date with a capital C, while the property starts in lowercase.
            cust1_date.AddAnnotation("Relational:ColumnName", "Cust1_date");
            cust1_date.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // cust2_date follows the same pattern as cust1_date: an optional DateTime through the
            // explicit field _cust2_date.
            var cust2_date = runtimeEntityType.AddProperty(
                "cust2_date",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("cust2_date", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("_cust2_date", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // Again the column name capitalises the first letter of the property name.
            cust2_date.AddAnnotation("Relational:ColumnName", "Cust2_date");
            cust2_date.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // reserved_date_1 is an optional DateTime stored in the explicit field
            // _reserved_date_1, with column and property spelled alike.
            var reserved_date_1 = runtimeEntityType.AddProperty(
                "reserved_date_1",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("reserved_date_1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("_reserved_date_1", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            reserved_date_1.AddAnnotation("Relational:ColumnName", "reserved_date_1");
            reserved_date_1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // reserved_date_2 repeats the setup of reserved_date_1 with its own field
            // _reserved_date_2.
            var reserved_date_2 = runtimeEntityType.AddProperty(
                "reserved_date_2",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("reserved_date_2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("_reserved_date_2", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            reserved_date_2.AddAnnotation("Relational:ColumnName", "reserved_date_2");
            reserved_date_2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // reserved_date_3 completes the set of three with field _reserved_date_3; all three
            // columns accept NULL.
            var reserved_date_3 = runtimeEntityType.AddProperty(
                "reserved_date_3",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("reserved_date_3", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("_reserved_date_3", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            reserved_date_3.AddAnnotation("Relational:ColumnName", "reserved_date_3");
            reserved_date_3.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ModifyTime is an optional DateTime that EF writes from the entity; nothing here
            // makes the database set it on update.
            var ModifyTime = runtimeEntityType.AddProperty(
                "ModifyTime",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("ModifyTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<ModifyTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            ModifyTime.AddAnnotation("Relational:ColumnName", "ModifyTime");
            ModifyTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CheckTime is another nullable DateTime mapped to a same-named column.
            var CheckTime = runtimeEntityType.AddProperty(
                "CheckTime",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("CheckTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<CheckTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            CheckTime.AddAnnotation("Relational:ColumnName", "CheckTime");
            CheckTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OpStatusTime is stored as a nullable DateTime under its own name.
            var OpStatusTime = runtimeEntityType.AddProperty(
                "OpStatusTime",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("OpStatusTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<OpStatusTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            OpStatusTime.AddAnnotation("Relational:ColumnName", "OpStatusTime");
            OpStatusTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UnknownClientError has no maxLength, so no limit is set here, unlike
            // UnknownClientHostname, UnknownClientVersion and UnknownClientErrorSource, which stop
            // at 50 characters.
            var UnknownClientError = runtimeEntityType.AddProperty(
                "UnknownClientError",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("UnknownClientError", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<UnknownClientError>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            UnknownClientError.AddAnnotation("Relational:ColumnName", "UnknownClientError");
            UnknownClientError.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UnknownClientErrorTime is an optional DateTime paired by name with the error text
            // above; nothing in this mapping ties the two columns together.
            var UnknownClientErrorTime = runtimeEntityType.AddProperty(
                "UnknownClientErrorTime",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("UnknownClientErrorTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<UnknownClientErrorTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            UnknownClientErrorTime.AddAnnotation("Relational:ColumnName", "UnknownClientErrorTime");
            UnknownClientErrorTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UnknownClientErrorDescription, like UnknownClientError, is an optional string with
            // no length set in this method.
            var UnknownClientErrorDescription = runtimeEntityType.AddProperty(
                "UnknownClientErrorDescription",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("UnknownClientErrorDescription", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<UnknownClientErrorDescription>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            UnknownClientErrorDescription.AddAnnotation("Relational:ColumnName", "UnknownClientErrorDescription");
            UnknownClientErrorDescription.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UnknownClientTime is a separate nullable DateTime column from
            // UnknownClientErrorTime.
            var UnknownClientTime = runtimeEntityType.AddProperty(
                "UnknownClientTime",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("UnknownClientTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<UnknownClientTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            UnknownClientTime.AddAnnotation("Relational:ColumnName", "UnknownClientTime");
            UnknownClientTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UnknownClientErrorInfo is another optional string with no maxLength given.
            var UnknownClientErrorInfo = runtimeEntityType.AddProperty(
                "UnknownClientErrorInfo",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("UnknownClientErrorInfo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<UnknownClientErrorInfo>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            UnknownClientErrorInfo.AddAnnotation("Relational:ColumnName", "UnknownClientErrorInfo");
            UnknownClientErrorInfo.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UnknownClientErrorType is a non-nullable int with sentinel 0, so its column is NOT
            // NULL and an Asset that never sets it is saved with 0.
            var UnknownClientErrorType = runtimeEntityType.AddProperty(
                "UnknownClientErrorType",
                typeof(int),
                propertyInfo: typeof(Asset).GetProperty("UnknownClientErrorType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<UnknownClientErrorType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // With no column-name annotation, this int keeps the property name as its column name.
            UnknownClientErrorType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UnknownClientHostname is optional and limited to 50 characters.
            var UnknownClientHostname = runtimeEntityType.AddProperty(
                "UnknownClientHostname",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("UnknownClientHostname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<UnknownClientHostname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 50);
            UnknownClientHostname.AddAnnotation("Relational:ColumnName", "UnknownClientHostname");
            UnknownClientHostname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UnknownClientVersion shares the 50-character limit of the other UnknownClient
            // strings that have one.
            var UnknownClientVersion = runtimeEntityType.AddProperty(
                "UnknownClientVersion",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("UnknownClientVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<UnknownClientVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 50);
            UnknownClientVersion.AddAnnotation("Relational:ColumnName", "UnknownClientVersion");
            UnknownClientVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UnknownClientErrorSource also stops at 50 characters; the other three
            // UnknownClientError strings have no limit here.
            var UnknownClientErrorSource = runtimeEntityType.AddProperty(
                "UnknownClientErrorSource",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("UnknownClientErrorSource", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<UnknownClientErrorSource>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 50);
            UnknownClientErrorSource.AddAnnotation("Relational:ColumnName", "UnknownClientErrorSource");
            UnknownClientErrorSource.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastUser is an optional string of at most 50 characters.
            var LastUser = runtimeEntityType.AddProperty(
                "LastUser",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("LastUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<LastUser>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 50);
            LastUser.AddAnnotation("Relational:ColumnName", "LastUser");
            LastUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MacAddress is non-Unicode with a 20-character limit; a colon-separated address of
            // six two-digit groups is 17 characters and fits.
            var MacAddress = runtimeEntityType.AddProperty(
                "MacAddress",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("MacAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<MacAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 20,
                unicode: false);
            MacAddress.AddAnnotation("Relational:ColumnName", "MacAddress");
            MacAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsMobile is a non-nullable bool with sentinel false, so its column is NOT NULL and
            // an Asset that never sets it is saved as false.
            var IsMobile = runtimeEntityType.AddProperty(
                "IsMobile",
                typeof(bool),
                propertyInfo: typeof(Asset).GetProperty("IsMobile", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<IsMobile>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            // IsMobile has no column-name annotation, so its column takes the property name.
            IsMobile.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OSBit is a decimal with precision 18 and scale 0, so only whole numbers are kept in
            // its column.
            var OSBit = runtimeEntityType.AddProperty(
                "OSBit",
                typeof(decimal?),
                propertyInfo: typeof(Asset).GetProperty("OSBit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<OSBit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                precision: 18,
                scale: 0);
            OSBit.AddAnnotation("Relational:ColumnName", "OSBit");
            OSBit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ProcessorSpeed also uses scale 0, so a value of 3.2 set on the entity cannot be
            // stored with its fraction and reads back as a whole number.
            var ProcessorSpeed = runtimeEntityType.AddProperty(
                "ProcessorSpeed",
                typeof(decimal?),
                propertyInfo: typeof(Asset).GetProperty("ProcessorSpeed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<ProcessorSpeed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                precision: 18,
                scale: 0);
            ProcessorSpeed.AddAnnotation("Relational:ColumnName", "ProcessorSpeed");
            ProcessorSpeed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ProcessorSpeedSource is non-Unicode text of at most 50 characters, like the
            // non-Unicode uIPAddress and MacAddress.
            var ProcessorSpeedSource = runtimeEntityType.AddProperty(
                "ProcessorSpeedSource",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("ProcessorSpeedSource", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<ProcessorSpeedSource>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 50,
                unicode: false);
            ProcessorSpeedSource.AddAnnotation("Relational:ColumnName", "ProcessorSpeedSource");
            ProcessorSpeedSource.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LicenseScanError is optional with a 255-character limit.
            var LicenseScanError = runtimeEntityType.AddProperty(
                "LicenseScanError",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("LicenseScanError", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<LicenseScanError>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 255);
            LicenseScanError.AddAnnotation("Relational:ColumnName", "LicenseScanError");
            LicenseScanError.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GUID is a nullable Guid that EF writes from the entity; no value generation is
            // configured, so a new Asset keeps null here unless code sets it.
            var GUID = runtimeEntityType.AddProperty(
                "GUID",
                typeof(Guid?),
                propertyInfo: typeof(Asset).GetProperty("GUID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<GUID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            GUID.AddAnnotation("Relational:ColumnName", "GUID");
            GUID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OSKey is a decimal with precision 18 and scale 0, so it holds integers of up to 18
            // digits.
            var OSKey = runtimeEntityType.AddProperty(
                "OSKey",
                typeof(decimal?),
                propertyInfo: typeof(Asset).GetProperty("OSKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<OSKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                precision: 18,
                scale: 0);
            OSKey.AddAnnotation("Relational:ColumnName", "OSKey");
            OSKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ScannedBy is a non-nullable enum, so its column is NOT NULL; like operatingSystem,
            // it gets its sentinel from a provider value below because sentinel: null is passed
            // here.
            var ScannedBy = runtimeEntityType.AddProperty(
                "ScannedBy",
                typeof(PrineMex.Domain.Enums.ScannedBy),
                propertyInfo: typeof(Asset).GetProperty("ScannedBy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<ScannedBy>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: null);
            // The store value 0 is converted through the property's mapping to give the ScannedBy
            // value EF treats as unset.
            ScannedBy.SetSentinelFromProviderValue(0);
            ScannedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property is spelled Scanserver while the local and the column use ScanServer;
            // the string here must match the CLR member exactly.
            var ScanServer = runtimeEntityType.AddProperty(
                "Scanserver",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("Scanserver", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<Scanserver>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 150);
            // The column spelling ScanServer differs from the property Scanserver only in letter
            // case.
            ScanServer.AddAnnotation("Relational:ColumnName", "ScanServer");
            ScanServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IPSubnet is an optional string limited to 50 characters and, unlike uIPAddress, is
            // not marked non-Unicode.
            var IPSubnet = runtimeEntityType.AddProperty(
                "IPSubnet",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("IPSubnet", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<IPSubnet>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 50);
            IPSubnet.AddAnnotation("Relational:ColumnName", "IPSubnet");
            IPSubnet.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CPUCoreCount uses decimal precision 18 and scale 0, the same shape as RAM and OSBit.
            var CPUCoreCount = runtimeEntityType.AddProperty(
                "CPUCoreCount",
                typeof(decimal?),
                propertyInfo: typeof(Asset).GetProperty("CPUCoreCount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<CPUCoreCount>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                precision: 18,
                scale: 0);
            CPUCoreCount.AddAnnotation("Relational:ColumnName", "CPUCoreCount");
            CPUCoreCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CPUThreadCount is mapped the same way as CPUCoreCount, whole numbers only.
            var CPUThreadCount = runtimeEntityType.AddProperty(
                "CPUThreadCount",
                typeof(decimal?),
                propertyInfo: typeof(Asset).GetProperty("CPUThreadCount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<CPUThreadCount>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                precision: 18,
                scale: 0);
            CPUThreadCount.AddAnnotation("Relational:ColumnName", "CPUThreadCount");
            CPUThreadCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VirtualGroupKey is optional and limited to 150 characters.
            var VirtualGroupKey = runtimeEntityType.AddProperty(
                "VirtualGroupKey",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("VirtualGroupKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<VirtualGroupKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 150);
            VirtualGroupKey.AddAnnotation("Relational:ColumnName", "VirtualGroupKey");
            VirtualGroupKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VirtualGroupKeyCalculated has no value generation, so EF writes whatever the entity
            // holds; nothing in this mapping has the database compute it.
            var VirtualGroupKeyCalculated = runtimeEntityType.AddProperty(
                "VirtualGroupKeyCalculated",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("VirtualGroupKeyCalculated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<VirtualGroupKeyCalculated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 150);
            VirtualGroupKeyCalculated.AddAnnotation("Relational:ColumnName", "VirtualGroupKeyCalculated");
            VirtualGroupKeyCalculated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VirtualizationLink allows only 20 characters, the same limit as AssetDescription.
            var VirtualizationLink = runtimeEntityType.AddProperty(
                "VirtualizationLink",
                typeof(string),
                propertyInfo: typeof(Asset).GetProperty("VirtualizationLink", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<VirtualizationLink>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 20);
            VirtualizationLink.AddAnnotation("Relational:ColumnName", "VirtualizationLink");
            VirtualizationLink.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastChangedAssetCreationDate is the last property added; like the other optional
            // timestamps it accepts null.
            var LastChangedAssetCreationDate = runtimeEntityType.AddProperty(
                "LastChangedAssetCreationDate",
                typeof(DateTime?),
                propertyInfo: typeof(Asset).GetProperty("LastChangedAssetCreationDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<LastChangedAssetCreationDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            LastChangedAssetCreationDate.AddAnnotation("Relational:ColumnName", "LastChangedAssetCreationDate");
            LastChangedAssetCreationDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from the AssetId property object, so it can only be created after
            // that property has been added above.
            var key = runtimeEntityType.AddKey(
                new[] { AssetId });
            // Marking the key as primary is what lets EF identify and track each Asset by its Id;
            // without it the type would have a key but no primary key.
            runtimeEntityType.SetPrimaryKey(key);
            // The caller receives the fully configured entity type, which is already part of
            // model.
            return runtimeEntityType;
        }
    }
}
