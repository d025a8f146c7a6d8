/*
 * Builds the runtime Entity Framework Core metadata for IndirectScan, which maps it to the
 * IndirectScans table and links each scan to one Asset. Create registers the entity type with its
 * four scalar properties, its primary key on ID and an index on AssetId. CreateForeignKey1 then
 * adds the required relationship to Asset and the navigations on both sides. It looks up AssetId
 * on both entity types, so it only works after Create has run for IndirectScan and the Asset
 * entity type already exists. CreateAnnotations adds the table-level and provider-specific
 * settings.
 */
using PrineMex.Domain.Enums;
using System;
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class IndirectScanEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The declared counts must match what this method and CreateForeignKey1 add. That is
            // four properties, one key, one index, one foreign key, and the single Asset
            // navigation declared on this type. Snapshot tracking means changes are found by
            // comparing current values against values copied at load time.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.IndirectScan",
                typeof(IndirectScan),
                baseEntityType,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                sharedClrType: false,
                propertyCount: 4,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is filled by the database on insert. A value equal to the sentinel 0 counts as
            // unset, so EF Core leaves it out of the INSERT. Changing ID after the entity is saved
            // makes SaveChanges throw.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(IndirectScan).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IndirectScan).GetField("<ID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // On SQL Server, ID is an IDENTITY column, which is where the OnAdd value comes from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetId has no generation strategy, so the caller must set it to an existing Asset's
            // key. The index added below and the foreign key in CreateForeignKey1 both use this
            // property.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(IndirectScan).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IndirectScan).GetField("<AssetId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This variable refers to the same entity type instance, so ScannedAt is added to the
            // same metadata as the other properties.
            var runtimeEntityType0 = runtimeEntityType;
            // The sentinel is DateTime's default value, so a ScannedAt that was never assigned
            // compares equal to it.
            var scannedAt = runtimeEntityType0.AddProperty(
                "ScannedAt",
                typeof(DateTime),
                propertyInfo: typeof(IndirectScan).GetProperty("ScannedAt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IndirectScan).GetField("<ScannedAt>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // When the Cosmos DB provider is used, this property is stored in the document under
            // the camel-case name scannedAt.
            scannedAt.AddAnnotation("CosmosDB:PropertyName", "scannedAt");
            scannedAt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var scannedBy = runtimeEntityType.AddProperty(
                "scannedBy",
                typeof(ScannedBy),
                propertyInfo: typeof(IndirectScan).GetProperty("scannedBy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IndirectScan).GetField("<scannedBy>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);
            // The sentinel is given as the stored value 0, and EF Core converts it to the
            // ScannedBy enum. An unset enum property is therefore recognised by its underlying
            // value.
            scannedBy.SetSentinelFromProviderValue(0);
            scannedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            var index = runtimeEntityType.AddIndex(
                new[] { assetId });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Because unique is false, one Asset can have many scans. Because required is true,
            // every scan must reference an Asset. With Cascade, deleting an Asset also deletes its
            // IndirectScans rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AssetId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The Asset reference navigation on the scan is the dependent end of the relationship.
            var asset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                propertyInfo: typeof(IndirectScan).GetProperty("Asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IndirectScan).GetField("<Asset>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // Asset.IndirectScans is the collection end of the same foreign key. EF Core keeps it
            // in sync with each scan's Asset reference.
            var indirectScans = principalEntityType.AddNavigation("IndirectScans",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<IndirectScan>),
                propertyInfo: typeof(Asset).GetProperty("IndirectScans", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Asset).GetField("<IndirectScans>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("CosmosDB:ContainerName", null);
            // Cosmos DB documents for this type are partitioned by the /Id path.
            runtimeEntityType.AddAnnotation("CosmosDB:PartitionKeyPath", "/Id");
            // A null schema means the table uses the provider's default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "IndirectScans");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // On SQLite, saves for this table do not use a RETURNING clause to read back generated
            // values such as ID.
            runtimeEntityType.AddAnnotation("Sqlite:UseSqlReturningClause", false);
        }
    }
}
