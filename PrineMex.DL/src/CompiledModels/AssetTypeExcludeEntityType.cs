/*
 * Builds the Entity Framework Core runtime metadata for AssetTypeExclude so the model need not be
 * built by convention at startup. Create registers the entity type with its six properties,
 * identity primary key and two indexes. CreateForeignKey1 and CreateForeignKey2 then link it to
 * the exclusion reason and asset type principals, and CreateAnnotations maps it to its table. The
 * foreign key methods look up properties by name on the declaring type and keys on the principal
 * type. They can therefore only succeed after this Create has run and after the principals have
 * their keys on AssetExclusionLookupId and InternalId.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using PrineMex.Domain;
    using PrineMex.Domain.AssetExclusion;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Infrastructure.Internal;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    [EntityFrameworkInternal]
    public class AssetTypeExcludeEntityType
    {
        /// <summary>
        /// baseEntityType is passed straight to AddEntityType; when it is null the type is
        /// registered with no base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the type's collections and must match what the code below adds:
            // six properties, two navigations, two foreign keys, two unnamed indexes and one key.
            // Adding or removing a member means changing the matching count.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AssetExclusion.AssetTypeExclude",
                typeof(AssetTypeExclude),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 6,
                navigationCount: 2,
                complexPropertyCount: 0,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1,
                namedIndexCount: 0,
                derivedTypesCount: 0);

            // The property and its backing field are looked up on AssetExclusion, not
            // AssetTypeExclude, and DeclaredOnly limits the search to members declared on that
            // exact type. OnAdd with sentinel 0 means a new entity whose key is still 0 gets its
            // value on insert, and Throw makes saving a changed key after that an error.
            var AssetTypeExcludeId = runtimeEntityType.AddProperty(
                "AssetTypeExcludeId",
                typeof(int),
                propertyInfo: typeof(AssetExclusion).GetProperty("AssetTypeExcludeId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetExclusion).GetField("<AssetTypeExcludeId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            AssetTypeExcludeId.AddAnnotation("Relational:ColumnName", "AssetTypeExcludeId");
            // IdentityColumn has SQL Server produce the value, so a row added with key 0 in memory
            // receives the next identity value once it is saved.
            AssetTypeExcludeId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Non-nullable with no value generation, so it must be set before saving, either
            // directly or through the Type navigation during fixup. 0 is treated as the unset
            // sentinel.
            var AssetTypeId = runtimeEntityType.AddProperty(
                "AssetTypeId",
                typeof(int),
                propertyInfo: typeof(AssetTypeExclude).GetProperty("AssetTypeId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetTypeExclude).GetField("<AssetTypeId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            AssetTypeId.AddAnnotation("Relational:ColumnName", "AssetTypeId");
            // None stops SQL Server from generating values for this plain foreign key column.
            AssetTypeId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable, so an exclusion can exist without an ExcludeReasonId. It is the dependent
            // side of the first foreign key.
            var ExcludeReasonId = runtimeEntityType.AddProperty(
                "ExcludeReasonId",
                typeof(int?),
                propertyInfo: typeof(AssetTypeExclude).GetProperty("ExcludeReasonId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetTypeExclude).GetField("<ExcludeReasonId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            ExcludeReasonId.AddAnnotation("Relational:ColumnName", "ExcludeReasonId");
            ExcludeReasonId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Also read from AssetExclusion. It is nullable with maxLength 128, which the column
            // type annotation repeats as nvarchar(128).
            var ExcludeType = runtimeEntityType.AddProperty(
                "ExcludeType",
                typeof(string),
                propertyInfo: typeof(AssetExclusion).GetProperty("ExcludeType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetExclusion).GetField("<ExcludeType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            ExcludeType.AddAnnotation("Relational:ColumnName", "ExcludeType");
            ExcludeType.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            ExcludeType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable, with maxLength 150 mirrored by the nvarchar(150) column type below.
            var TypeName = runtimeEntityType.AddProperty(
                "TypeName",
                typeof(string),
                propertyInfo: typeof(AssetTypeExclude).GetProperty("TypeName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetTypeExclude).GetField("<TypeName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            TypeName.AddAnnotation("Relational:ColumnName", "TypeName");
            TypeName.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            TypeName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other string properties this one is not marked nullable, so a value is
            // required. Its length is capped at 60, matching nvarchar(60).
            var TypeTypeId = runtimeEntityType.AddProperty(
                "TypeTypeId",
                typeof(string),
                propertyInfo: typeof(AssetTypeExclude).GetProperty("TypeTypeId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetTypeExclude).GetField("<TypeTypeId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 60);
            TypeTypeId.AddAnnotation("Relational:ColumnName", "TypeTypeId");
            TypeTypeId.AddAnnotation("Relational:ColumnType", "nvarchar(60)");
            TypeTypeId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AddKey only registers the single-column key. SetPrimaryKey then makes it the primary
            // key that change tracking uses to identify instances.
            var key = runtimeEntityType.AddKey(
                new[] { AssetTypeExcludeId });
            runtimeEntityType.SetPrimaryKey(key);

            // Supports lookups and joins on AssetTypeId, the second foreign key column.
            var index = runtimeEntityType.AddIndex(
                new[] { AssetTypeId });

            // Supports lookups and joins on ExcludeReasonId, the first foreign key column.
            var index0 = runtimeEntityType.AddIndex(
                new[] { ExcludeReasonId });

            // CreateForeignKey1, CreateForeignKey2 and CreateAnnotations all take this same
            // RuntimeEntityType as their declaring type.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the optional relationship on ExcludeReasonId and its dependent-side navigation. The
        /// caller must pass the principal type that owns the AssetExclusionLookupId key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With ClientSetNull, deleting the principal sets ExcludeReasonId to null only on tracked
            // dependents in memory. The database is not asked to cascade.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ExcludeReasonId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AssetExclusionLookupId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // onDependent true places the ExclusionReason navigation on AssetTypeExclude, pointing
            // at the principal typed here as AssetExclusionReason. When ExcludeReasonId is null,
            // the navigation has nothing to load.
            var exclusionReason = declaringEntityType.AddNavigation("ExclusionReason",
                runtimeForeignKey,
                onDependent: true,
                typeof(AssetExclusionReason),
                propertyInfo: typeof(AssetTypeExclude).GetProperty("ExclusionReason", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetTypeExclude).GetField("<ExclusionReason>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the required relationship on AssetTypeId and its dependent-side navigation.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindKey resolves the principal key over InternalId. With Cascade and required set,
            // an exclusion cannot be saved without a matching asset type. Deleting that asset type
            // also deletes its exclusions.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetTypeId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("InternalId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The Type navigation on each exclusion refers to its AssetType principal, and fixup
            // keeps it in step with AssetTypeId.
            var type = declaringEntityType.AddNavigation("Type",
                runtimeForeignKey,
                onDependent: true,
                typeof(AssetType),
                propertyInfo: typeof(AssetTypeExclude).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetTypeExclude).GetField("<Type>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Applies the relational mapping annotations to a type whose members were already added by
        /// Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // No discriminator column is named, yet the discriminator value records the short CLR
            // name.
            runtimeEntityType.AddAnnotation("DiscriminatorProperty", null);
            runtimeEntityType.AddAnnotation("DiscriminatorValue", "AssetTypeExclude");
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table name is the full dotted type name, so generated SQL treats the whole
            // string as one quoted identifier.
            runtimeEntityType.AddAnnotation("Relational:TableName", "PrineMex.Domain.AssetExclusion.AssetTypeExclude");
            // Null view and function names leave the type mapped only to the table.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // The table is an ordinary SQL Server table rather than a memory-optimized one.
            runtimeEntityType.AddAnnotation("SqlServer:MemoryOptimized", false);
        }
    }
}
