/*
 * Describes the HyperVLog entity to Entity Framework Core's runtime model, so the model can be
 * used without building it from the entity classes at startup. Create registers the entity, its
 * eleven scalar properties, the primary key on Id and one index per foreign-key column, and
 * returns the entity type that the other methods take. CreateForeignKey1 to CreateForeignKey5 each
 * link one nullable int column to a principal entity's Id key and attach the matching navigation
 * property on HyperVLog. They look properties up by name, so they only work after Create has run
 * on the same entity type and after the principal's Id key exists. CreateAnnotations maps the
 * entity to the HyperVLog table.
 */
namespace PrineMex.DL.CompiledModels
{
    using PrineMex.Domain;
    using PrineMex.Domain.HyperV;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using System;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Domain.Enums;
    
    /// <summary>
    /// The attribute marks the class as Entity Framework internal API; it is meant to be called
    /// while the runtime model is assembled, not from application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class HyperVLogEntityType
    {
        /// <summary>
        /// Takes the model being built and an optional base entity type. The result is what the
        /// foreign-key and annotation methods expect as their declaringEntityType or
        /// runtimeEntityType argument.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The capacity counts match what the method adds: 11 properties, 5 unnamed indexes and
            // 1 key. The 5 navigations and 5 foreign keys are added later by the CreateForeignKey
            // methods.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.HyperV.HyperVLog",
                typeof(HyperVLog),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 11,
                navigationCount: 5,
                foreignKeyCount: 5,
                unnamedIndexCount: 5,
                keyCount: 1);
    
            // Each property binds both the public property and its auto-property backing field.
            // DeclaredOnly means both must be declared on HyperVLog itself, not inherited. A
            // missing member gives null despite the null-forgiving operator.
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(HyperVLog).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Identity seed 1 and increment 1, so the first inserted row gets Id 1, the next 2,
            // and so on.
            Id.AddAnnotation("SqlServer:Identity", "1, 1");
            // Together with ValueGenerated.OnAdd and sentinel 0, an entity whose Id is still 0
            // gets its key from the identity column on insert. PropertySaveBehavior.Throw makes
            // changing Id on an already saved entity an error.
            Id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
    
            // A nullable LogAction enum with no converter, so it is stored through the enum's
            // underlying numeric type, and null stays null in the column.
            var AdminEventType = runtimeEntityType.AddProperty(
                "AdminEventType",
                typeof(LogAction?),
                propertyInfo: typeof(HyperVLog).GetProperty("AdminEventType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<AdminEventType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            // Strategy None keeps the SQL Server provider from treating this or the following
            // non-key columns as identity or sequence columns.
            AdminEventType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // Non-nullable int with sentinel 0. Unlike AssetTypeId0 to AssetTypeId3, it gets no
            // index or foreign key here.
            var AssetTypeId = runtimeEntityType.AddProperty(
                "AssetTypeId",
                typeof(int),
                propertyInfo: typeof(HyperVLog).GetProperty("AssetTypeId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<AssetTypeId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            AssetTypeId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // CreationTime is held as an int, not a DateTime, so any time conversion happens
            // outside this mapping.
            var CreationTime = runtimeEntityType.AddProperty(
                "CreationTime",
                typeof(int),
                propertyInfo: typeof(HyperVLog).GetProperty("CreationTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<CreationTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            CreationTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // Nullable foreign-key column for the NtlogMessage relationship set up in
            // CreateForeignKey1. Null means the log row references no message.
            var NtLogMessageId = runtimeEntityType.AddProperty(
                "NtLogMessageId",
                typeof(int?),
                propertyInfo: typeof(HyperVLog).GetProperty("NtLogMessageId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<NtLogMessageId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            NtLogMessageId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // The sentinel is DateTime.MinValue, the value EF treats as unset for this
            // non-nullable column.
            var LastProcessingTime = runtimeEntityType.AddProperty(
                "LastProcessingTime",
                typeof(DateTime),
                propertyInfo: typeof(HyperVLog).GetProperty("LastProcessingTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<LastProcessingTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Forces the SQL Server datetime column type instead of the provider's default for
            // DateTime. The column's narrower range and precision therefore apply to stored
            // values.
            LastProcessingTime.AddAnnotation("Relational:ColumnType", "datetime");
            LastProcessingTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // AssetTypeId1 backs the HyperVGuest relationship in CreateForeignKey2, not one of the
            // Asset relationships.
            var AssetTypeId1 = runtimeEntityType.AddProperty(
                "AssetTypeId1",
                typeof(int?),
                propertyInfo: typeof(HyperVLog).GetProperty("AssetTypeId1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<AssetTypeId1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            AssetTypeId1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // The numeric suffixes of the columns and the navigations do not line up. AssetTypeId0
            // backs HyperVLogAssetType0, AssetTypeId2 backs HyperVLogAssetType1, and AssetTypeId3
            // backs HyperVLogAssetType2.
            var AssetTypeId0 = runtimeEntityType.AddProperty(
                "AssetTypeId0",
                typeof(int?),
                propertyInfo: typeof(HyperVLog).GetProperty("AssetTypeId0", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<AssetTypeId0>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            AssetTypeId0.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            var AssetTypeId2 = runtimeEntityType.AddProperty(
                "AssetTypeId2",
                typeof(int?),
                propertyInfo: typeof(HyperVLog).GetProperty("AssetTypeId2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<AssetTypeId2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            AssetTypeId2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            var AssetTypeId3 = runtimeEntityType.AddProperty(
                "AssetTypeId3",
                typeof(int?),
                propertyInfo: typeof(HyperVLog).GetProperty("AssetTypeId3", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<AssetTypeId3>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            AssetTypeId3.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // Same sentinel and datetime column type as LastProcessingTime.
            var VmLoggedTime = runtimeEntityType.AddProperty(
                "VmLoggedTime",
                typeof(DateTime),
                propertyInfo: typeof(HyperVLog).GetProperty("VmLoggedTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<VmLoggedTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            VmLoggedTime.AddAnnotation("Relational:ColumnType", "datetime");
            VmLoggedTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // The single key on Id is both the entity's only key and its primary key.
            var key = runtimeEntityType.AddKey(
                new[] { Id });
            runtimeEntityType.SetPrimaryKey(key);
    
            // One unnamed index per foreign-key column, in the same order the properties were
            // added. The five indexes match unnamedIndexCount in the AddEntityType call.
            var index = runtimeEntityType.AddIndex(
                new[] { NtLogMessageId });
    
            var index0 = runtimeEntityType.AddIndex(
                new[] { AssetTypeId1 });
    
            var index1 = runtimeEntityType.AddIndex(
                new[] { AssetTypeId0 });
    
            var index2 = runtimeEntityType.AddIndex(
                new[] { AssetTypeId2 });
    
            var index3 = runtimeEntityType.AddIndex(
                new[] { AssetTypeId3 });
    
            return runtimeEntityType;
        }
    
        /// <summary>
        /// Requires Create to have run on declaringEntityType first, because the property is found
        /// by name. principalEntityType must expose a key made of exactly its Id property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Uses the nullable NtLogMessageId and does not pass a required flag, so a HyperVLog
            // can exist with no related NtlogMessage.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("NtLogMessageId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType);
    
            // onDependent true places the navigation on HyperVLog, pointing at the single
            // principal NtlogMessage. The plural name does not make it a collection; its declared
            // type is NtlogMessage.
            var analyticsLogMessages = declaringEntityType.AddNavigation("AnalyticsLogMessages",
                runtimeForeignKey,
                onDependent: true,
                typeof(NtlogMessage),
                propertyInfo: typeof(HyperVLog).GetProperty("AnalyticsLogMessages", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<AnalyticsLogMessages>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);
    
            return runtimeForeignKey;
        }
    
        /// <summary>
        /// Links AssetTypeId1 to the principal's Id. The caller is expected to pass the HyperVGuest
        /// entity type, since the navigation is typed HyperVGuest.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetTypeId1")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType);
    
            // Reference navigation from the log row to its HyperVGuest principal, read and written
            // through the auto-property backing field.
            var hostAssetNavigation = declaringEntityType.AddNavigation("HostAssetNavigation",
                runtimeForeignKey,
                onDependent: true,
                typeof(HyperVGuest),
                propertyInfo: typeof(HyperVLog).GetProperty("HostAssetNavigation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<HostAssetNavigation>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);
    
            return runtimeForeignKey;
        }
    
        /// <summary>
        /// Links AssetTypeId0 to an Asset principal's Id. The same Asset type is the principal in
        /// CreateForeignKey4 and CreateForeignKey5 as well, so HyperVLog can point at up to three
        /// different Asset rows at once.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetTypeId0")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType);
    
            // The first of three Asset navigations, each tied to its own foreign-key column so the
            // relationships stay separate.
            var hyperVLogAssetType0 = declaringEntityType.AddNavigation("HyperVLogAssetType0",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                propertyInfo: typeof(HyperVLog).GetProperty("HyperVLogAssetType0", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<HyperVLogAssetType0>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);
    
            return runtimeForeignKey;
        }
    
        /// <summary>
        /// Links AssetTypeId2 to an Asset principal's Id, following the same name lookups as the
        /// other foreign-key methods.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetTypeId2")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType);
    
            // HyperVLogAssetType1 is backed by AssetTypeId2; changing either name here without the
            // other breaks the pairing.
            var hyperVLogAssetType1 = declaringEntityType.AddNavigation("HyperVLogAssetType1",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                propertyInfo: typeof(HyperVLog).GetProperty("HyperVLogAssetType1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<HyperVLogAssetType1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);
    
            return runtimeForeignKey;
        }
    
        /// <summary>
        /// Links AssetTypeId3 to an Asset principal's Id, the last of the five relationships
        /// counted in the AddEntityType call.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetTypeId3")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType);
    
            // HyperVLogAssetType2 is backed by AssetTypeId3.
            var hyperVLogAssetType2 = declaringEntityType.AddNavigation("HyperVLogAssetType2",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                propertyInfo: typeof(HyperVLog).GetProperty("HyperVLogAssetType2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HyperVLog).GetField("<HyperVLogAssetType2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);
    
            return runtimeForeignKey;
        }
    
        /// <summary>
        /// Adds the relational mapping annotations. The entity maps to a plain table because
        /// function, SQL query and view are all null.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // A null schema leaves the table in the model's default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name matches the class name, HyperVLog.
            runtimeEntityType.AddAnnotation("Relational:TableName", "HyperVLog");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False means the table is not mapped as a SQL Server temporal table with a history
            // table.
            runtimeEntityType.AddAnnotation("SqlServer:UseHistoryTable", false);
        }
    }
}
