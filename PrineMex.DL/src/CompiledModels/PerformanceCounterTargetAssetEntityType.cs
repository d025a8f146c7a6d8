/*
 * Builds the runtime metadata Entity Framework Core uses for the PerformanceCounterTargetAsset
 * entity, a row pointing to one asset and one performance counter target. Create registers the
 * entity with its three int properties, primary key and two indexes. CreateForeignKey1 and
 * CreateForeignKey2 then look those properties up by name to attach the two required relationships
 * and their navigations. CreateAnnotations maps the entity to its table. Create must run on an
 * entity type before the foreign-key methods use it, because they find the properties it added.
 */
using System.Reflection;
using PrineMex.Domain;
using PrineMex.Domain.PerformanceCounters;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 162

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class PerformanceCounterTargetAssetEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The declared counts match what this class adds to the entity: three properties, the
            // Asset navigation, two foreign keys, two indexes and one key. The second navigation
            // is added to the principal, not here.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.PerformanceCounters.PerformanceCounterTargetAsset",
                typeof(PerformanceCounterTargetAsset),
                baseEntityType,
                propertyCount: 3,
                navigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // Identity primary key. A value of 0, the sentinel, marks it as unset, so the database
            // generates it on insert. Changing it after a save throws.
            var pCTargetAssetId = runtimeEntityType.AddProperty(
                "PCTargetAssetId",
                typeof(int),
                propertyInfo: typeof(PerformanceCounterTargetAsset).GetProperty("PCTargetAssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PerformanceCounterTargetAsset).GetField("<PCTargetAssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            pCTargetAssetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Plain foreign-key column with no value generation. Its 0 sentinel only tells EF the
            // property has not been set.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(PerformanceCounterTargetAsset).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PerformanceCounterTargetAsset).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var pCTargetId = runtimeEntityType.AddProperty(
                "PCTargetId",
                typeof(int),
                propertyInfo: typeof(PerformanceCounterTargetAsset).GetProperty("PCTargetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PerformanceCounterTargetAsset).GetField("<PCTargetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            pCTargetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A single-column key on the identity property. Relationships whose principal key is
            // PCTargetAssetId resolve to this key.
            var key = runtimeEntityType.AddKey(
                new[] { pCTargetAssetId });
            runtimeEntityType.SetPrimaryKey(key);

            // Each foreign-key column gets its own index, so lookups by asset or by target need
            // not scan the table.
            var index = runtimeEntityType.AddIndex(
                new[] { assetId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { pCTargetId });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Links AssetId on this entity to the principal's key built on a property named
            // PCTargetAssetId. Because the link is required with cascade delete, deleting the
            // principal row also deletes these rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("PCTargetAssetId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent is true, so the Asset reference navigation lives on this entity and the
            // principal gets no inverse navigation from this call.
            var asset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                propertyInfo: typeof(PerformanceCounterTargetAsset).GetProperty("Asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PerformanceCounterTargetAsset).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Links PCTargetId to the principal's key on PCTargetRowNumber. The link is required
            // and cascades, so removing a target removes its asset rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PCTargetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("PCTargetRowNumber") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent is false, so this navigation is a collection on the principal type
            // PerformanceCounterTarget rather than on this entity. That is why it is not among
            // this entity's navigation count.
            var pCTarget = principalEntityType.AddNavigation("PerformanceCounterTargetsAssets",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<PerformanceCounterTargetAsset>),
                propertyInfo: typeof(PerformanceCounterTarget).GetProperty("PerformanceCounterTargetsAssets", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PerformanceCounterTarget).GetField("<PerformanceCounterTargetsAssets>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view names leave the entity mapped only to a table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Queries and saves go to dbo.tblPerformanceCounterTargetAssets.
            runtimeEntityType.AddAnnotation("Relational:TableName", "tblPerformanceCounterTargetAssets");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the table under migrations, so schema changes to this entity produce
            // migration steps.
            runtimeEntityType.AddAnnotation("IsTableExcludedFromMigrations", false);
        }
    }
}
