/*
 * Describes how the AzureAdDevice domain class maps to the AzureAdDevice table in the service_v2
 * schema, as runtime metadata built directly through EF Core's runtime model API. Create registers
 * the 17 scalar properties with their CLR accessors, column types and lengths, then the primary
 * key and two indexes. CreateForeignKey1 and CreateForeignKey2 then look those properties up by
 * name to attach the owner link and the one-to-one link to an AzureAdObject, and CreateAnnotations
 * sets the table mapping. The only shared state is the RuntimeEntityType that Create returns and
 * the caller passes on, so Create must run before the foreign-key methods can find the properties
 * they name.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// A stateless holder of static builder methods: each call adds to the RuntimeModel or
    /// RuntimeEntityType it is given, and nothing is cached between calls.
    /// </summary>
    [EntityFrameworkInternal]
    public class AzureAdDeviceEntityType
    {
        /// <summary>
        /// Builds the runtime metadata for AzureAdDevice: its properties, key and indexes.
        /// Relationships are added separately by CreateForeignKey1 and CreateForeignKey2, after
        /// every entity type they reference has been created.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts size the type's internal collections. They must stay equal to what this
            // file adds: 17 properties, 2 navigations declared on this type, 2 foreign keys, 2
            // unnamed indexes and 1 key. Adding a property or relationship without updating them
            // leaves the counts out of step with the model.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureAd.AzureAdDevice",
                typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice),
                baseEntityType,
                propertyCount: 17,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // AadDeviceId is both the primary key and the foreign key to the owner in
            // CreateForeignKey1. PropertySaveBehavior.Throw makes EF throw if the value is changed
            // once the row has been saved. The DeclaredOnly lookups find only members declared on
            // AzureAdDevice itself, and the field name is the compiler's auto-property backing
            // field, so moving the property to a base class or giving it a hand-written field
            // breaks these lookups.
            var aadDeviceId = runtimeEntityType.AddProperty(
                "AadDeviceId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("AadDeviceId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<AadDeviceId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The property and the column have different names, so raw SQL against this table must
            // use the column name IntegrationIdentity, not AadDeviceId.
            aadDeviceId.AddAnnotation("Relational:ColumnName", "IntegrationIdentity");
            // With no SQL Server generation strategy, the key is not an identity column. The row
            // takes whatever value is on the object, which through the ownership link in
            // CreateForeignKey1 is the owner's AadDeviceId.
            aadDeviceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A plain bool registered without a nullable argument or a column type, so its column
            // type comes from the provider's default mapping for bool.
            var aadEnumThumbnailPhotoBlobBecameAvailable = runtimeEntityType.AddProperty(
                "AadEnumThumbnailPhotoBlobBecameAvailable",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("AadEnumThumbnailPhotoBlobBecameAvailable", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<AadEnumThumbnailPhotoBlobBecameAvailable>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            // The None strategy set here and on every other property means SQL Server generates
            // none of these values; each is written as it stands on the object.
            aadEnumThumbnailPhotoBlobBecameAvailable.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // An int with a sentinel of 0. This is the column behind the first index added after
            // the key, so changing its type also changes that index.
            var aadEnumThumbnailPhotoBlobDateLastAttempted = runtimeEntityType.AddProperty(
                "AadEnumThumbnailPhotoBlobDateLastAttempted",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("AadEnumThumbnailPhotoBlobDateLastAttempted", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<AadEnumThumbnailPhotoBlobDateLastAttempted>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            aadEnumThumbnailPhotoBlobDateLastAttempted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other properties, this one is backed by an explicitly declared field
            // named aadObjectId rather than a compiler backing field, so EF reads and writes that
            // field. Renaming it without updating this string breaks the lookup.
            var aadObjectId = runtimeEntityType.AddProperty(
                "AadObjectId",
                typeof(Guid),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("AadObjectId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("aadObjectId", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            // Guid properties here are mapped explicitly to SQL Server's uniqueidentifier type.
            aadObjectId.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            aadObjectId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required Guid that takes part in no key, index or foreign key in this file.
            var aaduId = runtimeEntityType.AddProperty(
                "AaduId",
                typeof(Guid),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("AaduId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<AaduId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            aaduId.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            aaduId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Manufacturer is required and capped at 500 characters. The maxLength argument and
            // the nvarchar(500) column type state the same limit, so a change to one needs the
            // same change to the other.
            var manufacturer = runtimeEntityType.AddProperty(
                "Manufacturer",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("Manufacturer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<Manufacturer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                maxLength: 500);
            // nvarchar stores Unicode text, and the 500 counts characters, so a longer value does
            // not fit the column.
            manufacturer.AddAnnotation("Relational:ColumnType", "nvarchar(500)");
            manufacturer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AccountEnabled is registered with the CLR type bool and nullable: true.
            var accountEnabled = runtimeEntityType.AddProperty(
                "AccountEnabled",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("AccountEnabled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<AccountEnabled>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            accountEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable bool, so an unknown compliance state can be stored as NULL instead of
            // being forced to false.
            var isCompliant = runtimeEntityType.AddProperty(
                "IsCompliant",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("IsCompliant", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<IsCompliant>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            isCompliant.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable timestamp; null means no value and is stored as NULL.
            var approximateLastLogonTimestamp = runtimeEntityType.AddProperty(
                "ApproximateLastLogonTimestamp",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("ApproximateLastLogonTimestamp", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<ApproximateLastLogonTimestamp>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // The SQL Server datetime type has a narrower range and coarser sub-second precision
            // than datetime2, so saved values can come back slightly rounded.
            approximateLastLogonTimestamp.AddAnnotation("Relational:ColumnType", "datetime");
            approximateLastLogonTimestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Although named for JSON, this is plain text to EF, with no JSON conversion. A
            // serialized value longer than 500 characters does not fit the column.
            var addinsJson = runtimeEntityType.AddProperty(
                "AddinsJson",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("AddinsJson", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<AddinsJson>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            addinsJson.AddAnnotation("Relational:ColumnType", "nvarchar(500)");
            addinsJson.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Another nullable timestamp, mapped to the same datetime type as
            // ApproximateLastLogonTimestamp, with the same rounding on save.
            var registrationDateTime = runtimeEntityType.AddProperty(
                "RegistrationDateTime",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("RegistrationDateTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<RegistrationDateTime>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            registrationDateTime.AddAnnotation("Relational:ColumnType", "datetime");
            registrationDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable bool like IsCompliant, so NULL and false are distinct stored states.
            var isManaged = runtimeEntityType.AddProperty(
                "IsManaged",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("IsManaged", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<IsManaged>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            isManaged.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required and capped at 500 characters, so an empty string can be stored but a null
            // cannot.
            var operatingSystem = runtimeEntityType.AddProperty(
                "OperatingSystem",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("OperatingSystem", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<OperatingSystem>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                maxLength: 500);
            operatingSystem.AddAnnotation("Relational:ColumnType", "nvarchar(500)");
            operatingSystem.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Held as text rather than a numeric version type, so any comparison on it is a string
            // comparison.
            var operatingSystemVersion = runtimeEntityType.AddProperty(
                "OperatingSystemVersion",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("OperatingSystemVersion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<OperatingSystemVersion>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                maxLength: 500);
            operatingSystemVersion.AddAnnotation("Relational:ColumnType", "nvarchar(500)");
            operatingSystemVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text with the same 500-character cap as the other string columns.
            var deviceCategory = runtimeEntityType.AddProperty(
                "DeviceCategory",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("DeviceCategory", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<DeviceCategory>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            deviceCategory.AddAnnotation("Relational:ColumnType", "nvarchar(500)");
            deviceCategory.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DeviceId is a Guid registered with nullable: true and mapped to uniqueidentifier. It
            // is separate from AadDeviceId, the int key.
            var deviceId = runtimeEntityType.AddProperty(
                "DeviceId",
                typeof(Guid),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("DeviceId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<DeviceId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            deviceId.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            deviceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text, capped at 500 characters like the other strings in this type.
            var userPrincipalNamePrefix = runtimeEntityType.AddProperty(
                "UserPrincipalNamePrefix",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("UserPrincipalNamePrefix", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<UserPrincipalNamePrefix>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            userPrincipalNamePrefix.AddAnnotation("Relational:ColumnType", "nvarchar(500)");
            userPrincipalNamePrefix.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key covers AadDeviceId alone, so two devices with the same AadDeviceId cannot
            // coexist.
            var key = runtimeEntityType.AddKey(
                new[] { aadDeviceId });
            // Registering the key with AddKey does not by itself make it the primary key;
            // SetPrimaryKey marks this key as the one used for identity tracking and updates.
            runtimeEntityType.SetPrimaryKey(key);
            // This is a non-unique index on the thumbnail attempt value, so many devices may share
            // the same value. A unique index on AadObjectId follows it.
            runtimeEntityType.AddIndex(
                new[] { aadEnumThumbnailPhotoBlobDateLastAttempted },
                unique: false);
            // This unique index lets each AadObjectId appear on at most one device row. It matches
            // the unique one-to-one foreign key built on the same property in CreateForeignKey2.
            runtimeEntityType.AddIndex(
                new[] { aadObjectId },
                unique: true);

            // The caller keeps this instance and passes it to CreateForeignKey1, CreateForeignKey2
            // and CreateAnnotations, which find properties on it by name.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links this device to its owning principal through AadDeviceId. Because the foreign key
        /// reuses the primary key property, a device row's key value is its owner's AadDeviceId
        /// value.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The property names passed to FindProperty must match those registered in Create on
            // both types, and the principal must have a key over exactly its AadDeviceId. The !
            // operators only silence null warnings; they add no check. With Cascade and ownership,
            // deleting the owner also deletes its device, and required means a device cannot exist
            // without an owner.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AadDeviceId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AadDeviceId")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                ownership: true);

            // Only the dependent side gets a navigation here, typed as Asset; this method adds
            // none to the principal. The wider BindingFlags let the lookup also find non-public or
            // static members named Asset.
            declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("Asset", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<Asset>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            // The foreign key is returned to the caller, which wires it into the model after both
            // entity types exist.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links this device one-to-one to an AzureAdObject through AadObjectId, and adds
        /// navigations in both directions.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Restrict means EF does not cascade the delete. Removing an AzureAdObject that a
            // device still references fails instead of deleting the device. unique: true, backed
            // by the unique index from Create, allows at most one device per object, and required
            // means AadObjectId must always name an existing principal row.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AadObjectId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AadObjectId")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                unique: true,
                required: true);

            // The dependent-side navigation, reached from AzureAdDevice.AzureAdObject. It is one
            // of the two navigations counted on this type in Create.
            declaringEntityType.AddNavigation("AzureAdObject",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.AzureAd.AzureAdObject),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetProperty("AzureAdObject", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice).GetField("<AzureAdObject>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            // The inverse navigation is added to the principal type, so it counts toward the
            // principal's own navigation total, not this type's. Its type and lookups name
            // AzureAdObject, so renaming ProvidedDevice there requires changing these strings too.
            principalEntityType.AddNavigation("ProvidedDevice",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::PrineMex.Domain.AzureAd.AzureAdDevice),
                propertyInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdObject).GetProperty("ProvidedDevice", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureAd.AzureAdObject).GetField("<ProvidedDevice>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            // The key is returned so the caller can hold on to the one-to-one relationship just
            // defined.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping for the whole entity type. The null entries clear any
        /// function, raw SQL query or view mapping, so the type maps only to its table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the type is not mapped to a database function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Queries and saves use the service_v2 schema rather than the database's default
            // schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "service_v2");
            // With no SQL query set, EF reads the type from its table instead of from a defining
            // query.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name matches the class name here, but it is fixed by this string, so
            // renaming the class does not rename the table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "AzureAdDevice");
            // With no view name, reads come from the table rather than from a view.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // No view schema is set, matching the absent view mapping above.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // The value false is stored under the key UsePropertyAccessMode on this entity type.
            runtimeEntityType.AddAnnotation("UsePropertyAccessMode", false);
        }
    }
}
