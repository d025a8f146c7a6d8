/*
 * Describes the PnpSignedDriver entity to an EF Core RuntimeModel so the context can use it
 * without building the model from conventions at startup. Create adds the type with 17 scalar
 * properties, a primary key on Id and two non-unique indexes. CreateForeignKey1 and
 * CreateForeignKey2 then look those properties up by name and link AssetRef to Asset and DeviceId
 * to PnpSignedDriverUni. CreateAnnotations maps the type to a SQL Server table. Create must run
 * first, and each principal type must already have a key on its Id property, or the foreign key
 * methods have nothing to find.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using PrineMex.Domain;
using PrineMex.Domain.DriverScanning;

// ReSharper disable RedundantNameQualifier
#pragma warning disable 219, 162

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// EntityFrameworkInternal marks this as EF Core infrastructure surface, so its static methods
    /// are meant to be called while the runtime model is being assembled rather than from
    /// application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class PnpSignedDriverEntityType
    {
        /// <summary>
        /// Passing null for baseEntityType registers PnpSignedDriver with no inheritance parent.
        /// The counts mirror what this class adds: 17 AddProperty calls, 2 dependent-side
        /// navigations from the foreign key methods, 2 foreign keys, 2 indexes and 1 key. Keep them
        /// in step when a member is added or removed.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.DriverScanning.PnpSignedDriver",
                typeof(PnpSignedDriver),
                baseEntityType,
                sharedClrType: false,
                propertyCount: 17,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);
            // With ValueGenerated.OnAdd and sentinel 0L, an Id still equal to 0 is treated as
            // unset, so the database assigns the value on insert. PropertySaveBehavior.Throw makes
            // SaveChanges fail if Id is changed on an entity that is already saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(long),
                typeof(PnpSignedDriver).GetProperty("Id", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0L);
            // Id carries both custom annotations, ForProperty and ForStoreProperty, with different
            // values. Most other columns carry only ForStoreProperty with PnpSignedDriverBase;
            // AssetRef and IsSigned carry neither.
            id.AddAnnotation("ForProperty", (object)"PnpSignedDriverBase");
            id.AddAnnotation("ForStoreProperty", (object)"PnpSignedDriverAllBase");
            // Id is the only property marked IdentityColumn, so SQL Server creates it as an
            // IDENTITY column. Every other property is set to None, which keeps the provider from
            // generating values for them.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.IdentityColumn);
            // AssetRef is the dependent column of the Asset relationship in CreateForeignKey1.
            // ValueGenerated.Never means a value of 0 is written as given, so it must be set to a
            // real Asset Id before saving.
            var assetRef = runtimeEntityType.AddProperty(
                "AssetRef",
                typeof(int),
                typeof(PnpSignedDriver).GetProperty("AssetRef", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<AssetRef>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            assetRef.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            // Like the other nullable strings below, Categories allows null. Its maxLength caps
            // the column at 150 characters, so longer values are rejected by the database on save.
            var categories = runtimeEntityType.AddProperty(
                "Categories",
                typeof(string),
                typeof(PnpSignedDriver).GetProperty("Categories", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<Categories>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 150);
            categories.AddAnnotation("ForStoreProperty", (object)"PnpSignedDriverBase");
            categories.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            var classGuid = runtimeEntityType.AddProperty(
                "ClassGuid",
                typeof(string),
                typeof(PnpSignedDriver).GetProperty("ClassGuid", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<ClassGuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 100);
            classGuid.AddAnnotation("ForStoreProperty", (object)"PnpSignedDriverBase");
            classGuid.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            // CLTimestamp is declared without nullable: true, so it maps to a required column even
            // though its CLR type is string. Its length limit is 200.
            var cLTimestamp = runtimeEntityType.AddProperty(
                "CLTimestamp",
                typeof(string),
                typeof(PnpSignedDriver).GetProperty("CLTimestamp", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<CLTimestamp>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                maxLength: 200);
            cLTimestamp.AddAnnotation("ForStoreProperty", (object)"PnpSignedDriverBase");
            cLTimestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            // CreatedDate is a nullable DateTime with no value generation, so it stays null unless
            // code sets it.
            var createdDate = runtimeEntityType.AddProperty(
                "CreatedDate",
                typeof(DateTime?),
                typeof(PnpSignedDriver).GetProperty("CreatedDate", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<CreatedDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            createdDate.AddAnnotation("ForStoreProperty", (object)"PnpSignedDriverBase");
            createdDate.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            var deviceClass = runtimeEntityType.AddProperty(
                "DeviceClass",
                typeof(string),
                typeof(PnpSignedDriver).GetProperty("DeviceClass", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<DeviceClass>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 40);
            deviceClass.AddAnnotation("ForStoreProperty", (object)"PnpSignedDriverBase");
            deviceClass.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            // DeviceId is the dependent column of the PnpSignedDriverUni relationship in
            // CreateForeignKey2. It is required, has no length limit here, and is never generated,
            // so callers must supply it.
            var deviceId = runtimeEntityType.AddProperty(
                "DeviceId",
                typeof(string),
                typeof(PnpSignedDriver).GetProperty("DeviceId", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<DeviceId>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            deviceId.AddAnnotation("ForProperty", (object)"PnpSignedDriverBase");
            deviceId.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            var deviceName = runtimeEntityType.AddProperty(
                "DeviceName",
                typeof(string),
                typeof(PnpSignedDriver).GetProperty("DeviceName", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<DeviceName>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 100);
            deviceName.AddAnnotation("ForStoreProperty", (object)"PnpSignedDriverBase");
            deviceName.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            var devMan = runtimeEntityType.AddProperty(
                "DevMan",
                typeof(string),
                typeof(PnpSignedDriver).GetProperty("DevMan", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<DevMan>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 150);
            devMan.AddAnnotation("ForStoreProperty", (object)"PnpSignedDriverBase");
            devMan.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            var devPath = runtimeEntityType.AddProperty(
                "DevPath",
                typeof(string),
                typeof(PnpSignedDriver).GetProperty("DevPath", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<DevPath>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 150);
            devPath.AddAnnotation("ForStoreProperty", (object)"PnpSignedDriverBase");
            devPath.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            var driverProviderName = runtimeEntityType.AddProperty(
                "DriverProviderName",
                typeof(string),
                typeof(PnpSignedDriver).GetProperty("DriverProviderName", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<DriverProviderName>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 50);
            driverProviderName.AddAnnotation("ForStoreProperty", (object)"PnpSignedDriverBase");
            driverProviderName.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            // IsSigned is a plain bool whose sentinel is false. With no value generation, false is
            // stored as an ordinary value.
            var isSigned = runtimeEntityType.AddProperty(
                "IsSigned",
                typeof(bool),
                typeof(PnpSignedDriver).GetProperty("IsSigned", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<IsSigned>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: false);
            isSigned.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            // Ignore on both before-save and after-save means EF never writes this column in an
            // INSERT or UPDATE. ValueGenerated.OnAddOrUpdate makes EF read the value back from the
            // store after each save, so values set in code are overwritten by the database value.
            // The sentinel is default(DateTime).
            var lastWriteTime = runtimeEntityType.AddProperty(
                "LastWriteTime",
                typeof(DateTime),
                typeof(PnpSignedDriver).GetProperty("LastWriteTime", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<LastWriteTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                afterSaveBehavior: PropertySaveBehavior.Ignore,
                beforeSaveBehavior: PropertySaveBehavior.Ignore,
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            lastWriteTime.AddAnnotation("ForStoreProperty", (object)"PnpSignedDriverBase");
            lastWriteTime.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            var manufacturerName = runtimeEntityType.AddProperty(
                "ManufacturerName",
                typeof(string),
                typeof(PnpSignedDriver).GetProperty("ManufacturerName", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<ManufacturerName>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 200);
            manufacturerName.AddAnnotation("ForStoreProperty", (object)"PnpSignedDriverBase");
            manufacturerName.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            var subClass = runtimeEntityType.AddProperty(
                "SubClass",
                typeof(string),
                typeof(PnpSignedDriver).GetProperty("SubClass", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<SubClass>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 100);
            subClass.AddAnnotation("ForStoreProperty", (object)"PnpSignedDriverBase");
            subClass.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            var subClassGuid = runtimeEntityType.AddProperty(
                "SubClassGuid",
                typeof(string),
                typeof(PnpSignedDriver).GetProperty("SubClassGuid", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<SubClassGuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 100);
            subClassGuid.AddAnnotation("ForStoreProperty", (object)"PnpSignedDriverBase");
            subClassGuid.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)SqlServerValueGenerationStrategy.None);
            // The key holds Id alone. It is created first and then made the primary key, which
            // change tracking uses to identify each PnpSignedDriver instance.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);
            // Both foreign key columns, AssetRef here and DeviceId below, get a non-unique index,
            // so many drivers can share one parent. name: null leaves them as the two unnamed
            // indexes counted in Create.
            runtimeEntityType.AddIndex(
                new[] { assetRef },
                name: null,
                unique: false);
            runtimeEntityType.AddIndex(
                new[] { deviceId },
                name: null,
                unique: false);
            // The returned type is what callers hand to CreateForeignKey1, CreateForeignKey2 and
            // CreateAnnotations as runtimeEntityType or declaringEntityType.
            return runtimeEntityType;
        }

        /// <summary>
        /// FindProperty("AssetRef") only succeeds after Create has run on declaringEntityType, and
        /// principalEntityType must already have a key on Id. With Cascade, deleting an Asset
        /// deletes its drivers. With required: true, every driver must point at an existing Asset.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetRef") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Only the dependent side gets a navigation here; no collection is added to Asset for
            // this key, unlike CreateForeignKey2. PreferField makes EF read and write the
            // auto-property backing field directly. eagerLoaded false means Asset is loaded only
            // through Include or lazy loading.
            declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                typeof(PnpSignedDriver).GetProperty("Asset", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The caller receives the foreign key so it can be tied into the rest of the model.
            return runtimeForeignKey;
        }

        /// <summary>
        /// This links DeviceId to PnpSignedDriverUni.Id with cascade delete, so removing a
        /// PnpSignedDriverUni row removes every driver that references it. Unlike
        /// CreateForeignKey1, it sets up navigations in both directions.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DeviceId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // This dependent-side navigation is the second of the two counted in Create. Like
            // Asset, it is accessed through its backing field, and lazyLoadingEnabled allows
            // loading on first access when lazy loading is turned on for the context.
            declaringEntityType.AddNavigation("PnpSignedDriverUni",
                runtimeForeignKey,
                onDependent: true,
                typeof(PnpSignedDriverUni),
                typeof(PnpSignedDriver).GetProperty("PnpSignedDriverUni", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriver).GetField("<PnpSignedDriverUni>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // onDependent: false attaches this collection to PnpSignedDriverUni, so it counts
            // toward that type's navigations, not toward the two declared in Create. EF fixes up
            // PnpSignedDrivers and PnpSignedDriverUni as inverses of the same key when both ends
            // are tracked.
            principalEntityType.AddNavigation("PnpSignedDrivers",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<PnpSignedDriver>),
                typeof(PnpSignedDriverUni).GetProperty("PnpSignedDrivers", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                typeof(PnpSignedDriverUni).GetField("<PnpSignedDrivers>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Both foreign key methods return the key they created in the same way.
            return runtimeForeignKey;
        }

        /// <summary>
        /// The entity maps to table I_PnpSignedDriver in schema dbo. The null function, SQL query
        /// and view annotations mean it is not mapped to a function, a raw query or a view.
        /// IsTableExcludedFromMigrations false keeps the table under migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "I_PnpSignedDriver");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
