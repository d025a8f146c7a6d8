/*
 * Builds the Entity Framework Core runtime metadata for the EchoAsset entity: ten mapped
 * properties, the primary key, two indexes, two foreign keys with their navigations, and the table
 * mapping. Create must run first, because both foreign-key methods look up by name properties that
 * only Create adds. Each principal type passed to those methods must already have a key on its own
 * Id property, which FindKey retrieves. CreateAnnotations then sets the table and schema on the
 * same RuntimeEntityType. The methods share no fields; all state passes through the model objects
 * given as arguments.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static methods, so it has no instance state; every call works on the RuntimeModel
    /// or RuntimeEntityType objects it is given.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class EchoAssetEntityType
    {
        /// <summary>
        /// Registers EchoAsset in the model and adds its scalar properties, key and indexes, then
        /// returns the entity type so the caller can pass it to the foreign-key and annotation
        /// methods.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this class adds to the entity type: ten AddProperty calls, one
            // key, two unnamed indexes, two foreign keys and one navigation (Asset). The
            // EchoAssets navigation is added to the principal type, so it is not counted here.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Echo.EchoAsset",
                typeof(EchoAsset),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 10,
                navigationCount: 1,
                complexPropertyCount: 0,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                namedIndexCount: 0,
                keyCount: 1,
                derivedTypesCount: 0);
            // Id is declared on EntityBase, not on EchoAsset, so the reflection lookups use
            // EntityBase; with DeclaredOnly, a lookup on EchoAsset would not find the inherited
            // property or its backing field.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                propertyInfo: typeof(PrineMex.Domain.Echo.EntityBase).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Echo.EntityBase).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                jsonValueReaderWriter: null,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            id.AddAnnotation("Relational:JsonPropertyName", "Id");
            id.AddAnnotation("Relational:ColumnName", "Id");
            // None means SQL Server identity or sequence generation is not used for this Guid key.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // A nullable int, so an EchoAsset can exist without a linked Asset; this is the
            // dependent side of CreateForeignKey1.
            var assetId = runtimeEntityType.AddProperty(
                "AssetID",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetProperty("AssetID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetField("<AssetID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var cloudMachineId = runtimeEntityType.AddProperty(
                "CloudMachineId",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetProperty("CloudMachineId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetField("<CloudMachineId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            cloudMachineId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // CompatibleOSFamily is capped at 500 characters, which limits the column size.
            var compatibleOSFamily = runtimeEntityType.AddProperty(
                "CompatibleOSFamily",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetProperty("CompatibleOSFamily", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetField("<CompatibleOSFamily>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            // The column name uses different casing ("Os") from the property name ("OS"). Queries
            // written in raw SQL must use the column spelling.
            compatibleOSFamily.AddAnnotation("Relational:ColumnName", "CompatibleOsFamily");
            compatibleOSFamily.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Created is a non-nullable DateTime. Its sentinel is default(DateTime), with an
            // unspecified Kind.
            var created = runtimeEntityType.AddProperty(
                "Created",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetProperty("Created", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetField("<Created>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            created.AddAnnotation("Relational:ColumnName", "Created");
            created.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Deleted is nullable. An entity can therefore leave it empty, while Created and
            // Modified always hold a value.
            var deleted = runtimeEntityType.AddProperty(
                "Deleted",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetProperty("Deleted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetField("<Deleted>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            deleted.AddAnnotation("Relational:ColumnName", "Deleted");
            deleted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // A non-nullable Guid, matching the required: true relationship set up in
            // CreateForeignKey2.
            var echoAssetGroupId = runtimeEntityType.AddProperty(
                "EchoAssetGroupId",
                typeof(Guid),
                propertyInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetProperty("EchoAssetGroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetField("<EchoAssetGroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            echoAssetGroupId.AddAnnotation("Relational:JsonPropertyName", "EchoAssetGroupId");
            echoAssetGroupId.AddAnnotation("Relational:ColumnName", "EchoAssetGroupId");
            echoAssetGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var modified = runtimeEntityType.AddProperty(
                "Modified",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetProperty("Modified", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetField("<Modified>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            modified.AddAnnotation("Relational:ColumnName", "Modified");
            modified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The enum property is non-nullable, so every row stores a Status value.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(EchoAssetStatus),
                propertyInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false);
            // The sentinel is given as the provider value 0, the stored number, rather than as an
            // enum member. Whichever EchoAssetStatus value converts to 0 is treated as the unset
            // value.
            status.SetSentinelFromProviderValue(0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var uniqueId = runtimeEntityType.AddProperty(
                "UniqueId",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetProperty("UniqueId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetField("<UniqueId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            uniqueId.AddAnnotation("Relational:ColumnName", "UniqueId");
            uniqueId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The primary key is Id alone. The foreign-key methods look up the principal types'
            // keys the same way, by their single Id property.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);
            // Each foreign-key column gets its own index: one on AssetID and one on
            // EchoAssetGroupId. These are the two unnamed indexes counted in AddEntityType.
            var index = runtimeEntityType.AddIndex(
                new[] { assetId });
            var index0 = runtimeEntityType.AddIndex(
                new[] { echoAssetGroupId });
            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // AssetID refers to the principal's Id key. The relationship is optional and
            // non-unique, so many EchoAssets may share one Asset or have none. ClientSetNull means
            // that when a tracked Asset is deleted, EF sets AssetID to null on loaded dependents
            // instead of deleting them.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            // The Asset navigation sits on the dependent EchoAsset (onDependent: true). It is not
            // eager-loaded, so it stays empty unless a query includes it.
            var echoAsset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.Asset),
                propertyInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetProperty("Asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Echo.EchoAsset).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The relationship is required with Cascade delete, so deleting an EchoGroup also
            // deletes its EchoAssets. EchoAssetGroupId must therefore always match an existing
            // group Id.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("EchoAssetGroupId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The collection navigation is added to the principal EchoGroup as EchoAssets
            // (onDependent: false), typed as List<EchoAsset>. This side of the relationship has no
            // navigation back from EchoAsset to its group.
            var echoAssets = principalEntityType.AddNavigation("EchoAssets",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<PrineMex.Domain.Echo.EchoAsset>),
                propertyInfo: typeof(PrineMex.Domain.Echo.EchoGroup).GetProperty("EchoAssets", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Echo.EchoGroup).GetField("<EchoAssets>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the dbo.EchoAssets table. The null function, SQL query and view
        /// annotations leave the table as its only mapping source.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "EchoAssets");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:UseLegacyProvider", false);
        }
    }
}
