/*
 * Builds the Entity Framework Core runtime-model metadata for the OidTarget domain class: its
 * twelve mapped properties, one primary key, three indexes, three optional relationships and its
 * table mapping. Create registers the entity type and its columns, and must run before the
 * foreign-key methods. Those methods look up properties and keys by name on this type and on the
 * principal types, so every principal type must already be built as well. Each CreateForeignKey
 * method wires one relationship and its navigations, and CreateAnnotations maps the type to the
 * OIDTargets table.
 */
namespace PrineMex.DL.CompiledModels
{
    using System.Collections.Generic;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Diagnostics;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.ValueGeneration;
    using System.Reflection;

    /// <summary>
    /// Holds only static factory methods and no state, so every piece of metadata lives on the
    /// RuntimeModel and RuntimeEntityType instances passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class OidTargetEntityType
    {
        /// <summary>
        /// Adds OidTarget to the model with its scalar properties, key and indexes, then returns
        /// the entity type so the caller can pass it to the foreign-key and annotation methods;
        /// baseEntityType stays null unless a parent type is supplied.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // propertyCount 12 matches the twelve AddProperty calls below, and unnamedIndexCount 3
            // matches the three AddIndex calls; keep them in step when adding or removing members.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Oid.OidTarget",
                typeof(PrineMex.Domain.Oid.OidTarget),
                baseEntityType,
                propertyCount: 12,
                navigationCount: 5,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);
            // Each property is bound by reflection to the public property and its auto-property
            // backing field with DeclaredOnly, so both must be declared on OidTarget itself; an
            // inherited or renamed member is not found by these lookups.
            var oidTargetId = runtimeEntityType.AddProperty(
                "OidTargetId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty("OidTargetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField("<OidTargetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // ColumnOrder 0 puts the key first when the table is created, before TargetType at 1
            // and the string columns that share 2.
            oidTargetId.AddAnnotation("Relational:ColumnOrder", 0);
            // The key is a SQL Server identity column: with sentinel 0 a new entity whose
            // OidTargetId is still 0 gets its value from the database on insert, and
            // afterSaveBehavior Throw makes any change to the key after saving raise an error.
            oidTargetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
            // AssetGroupId, AssetId and IprangeId are nullable ints because each is the foreign
            // key of an optional relationship set up in the CreateForeignKey methods; null means
            // no related row.
            var assetGroupId = runtimeEntityType.AddProperty(
                "AssetGroupId",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty("AssetGroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField("<AssetGroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Strategy None stops SQL Server from treating this int column as an identity column,
            // so the value is always supplied by the application.
            assetGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var ipRangeId = runtimeEntityType.AddProperty(
                "IprangeId",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty("IprangeId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField("<IprangeId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            ipRangeId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // IpRangeRowVersion is mapped here as a plain nullable int, with no concurrency-token
            // or generated-value setting in this metadata.
            runtimeEntityType.AddProperty(
                "IpRangeRowVersion",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty("IpRangeRowVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField("<IpRangeRowVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true)
.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // For the bool columns the sentinel is false, so false is the value EF Core treats as
            // unset for this property.
            runtimeEntityType.AddProperty(
                "IsDefault",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty("IsDefault", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField("<IsDefault>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false)
.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // maxLength bounds the string column at 250 characters; SourceName and SourceType use
            // 150 and SystemObjectId uses 200, and longer values will not fit the column.
            var oidName = runtimeEntityType.AddProperty(
                "OidName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty("OidName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField("<OidName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 250);
            // OidName, SourceName, SourceType and SystemObjectId all share ColumnOrder 2, so this
            // value alone does not fix their order relative to one another.
            oidName.AddAnnotation("Relational:ColumnOrder", 2);
            oidName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            runtimeEntityType.AddProperty(
                "PermissionFlag",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty("PermissionFlag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField("<PermissionFlag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false)
.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var sourceName = runtimeEntityType.AddProperty(
                "SourceName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty("SourceName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField("<SourceName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            sourceName.AddAnnotation("Relational:ColumnOrder", 2);
            sourceName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var sourceType = runtimeEntityType.AddProperty(
                "SourceType",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty("SourceType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField("<SourceType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            sourceType.AddAnnotation("Relational:ColumnOrder", 2);
            sourceType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var systemObjectId = runtimeEntityType.AddProperty(
                "SystemObjectId",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty("SystemObjectId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField("<SystemObjectId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            systemObjectId.AddAnnotation("Relational:ColumnOrder", 2);
            systemObjectId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // TargetType is an enum column with no nullable flag, so every row must carry a value.
            var targetType = runtimeEntityType.AddProperty(
                "TargetType",
                typeof(PrineMex.Domain.Oid.OidTargetType),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty("TargetType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField("<TargetType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The sentinel is set from the provider value 0, so the enum member stored as 0 counts
            // as the unset value rather than a value named in code.
            targetType.SetSentinelFromProviderValue(0);
            targetType.AddAnnotation("Relational:ColumnOrder", 1);
            targetType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The single-column key on OidTargetId becomes the primary key; CreateForeignKey
            // methods on other types that point at OidTarget would look it up by this property.
            var key = runtimeEntityType.AddKey(
                new[] { oidTargetId });
            runtimeEntityType.SetPrimaryKey(key);
            // One index per foreign-key column (AssetGroupId, AssetId, IprangeId) supports the
            // joins and the delete handling of the three relationships below.
            runtimeEntityType.AddIndex(
                new[] { assetGroupId });
            runtimeEntityType.AddIndex(
                new[] { assetId });
            runtimeEntityType.AddIndex(
                new[] { ipRangeId });
            return runtimeEntityType;
        }

        /// <summary>
        /// Links OidTarget.AssetGroupId to the principal's key on its AssetGroupId property and
        /// adds only the AssetGroup reference navigation on OidTarget; no inverse collection is
        /// added here.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey are looked up by name, so the principal's Create must
            // already have added AssetGroupId and its key. SetNull means deleting the asset group
            // sets this column to null instead of deleting the OID target.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetGroupId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AssetGroupId")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.SetNull);

            declaringEntityType.AddNavigation("AssetGroup",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.AssetGroup),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty("AssetGroup", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField("<AssetGroup>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links OidTarget.AssetId to the principal's key on AssetId and adds the Asset reference
        /// navigation, again without an inverse collection.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull nulls AssetId only on tracked OidTarget instances when their asset is
            // deleted; the database constraint itself does not set the column to null.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AssetId")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.Asset),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty("Asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links OidTarget.IprangeId to the key on ScanningTargetId of IpRangeScanningTarget, so
        /// the foreign key and the principal key have different names, and adds navigations on both
        /// sides.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade means deleting an IP range scanning target also deletes every OidTarget
            // whose IprangeId points to it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("IprangeId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ScanningTargetId")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade);

            declaringEntityType.AddNavigation("IpRange",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.ScanningTargets.IpRangeScanningTarget),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty("IpRange", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField("<IpRange>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse OidTargets collection is typed List<OidTarget> and must be declared
            // directly on IpRangeScanningTarget, because DeclaredOnly skips members inherited from
            // a base scanning-target class.
            principalEntityType.AddNavigation("OidTargets",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<PrineMex.Domain.Oid.OidTarget>),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargets.IpRangeScanningTarget).GetProperty("OidTargets", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargets.IpRangeScanningTarget).GetField("<OidTargets>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping for the type; call it after Create, on the entity type that
        /// Create returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null FunctionName and SqlQuery keep the type mapped to a table rather than to a
            // function or raw query, and the null schema leaves the table in the connection's
            // default schema.
            runtimeEntityType.AddAnnotation("Relational:DiscriminatorProperty", null);
            runtimeEntityType.AddAnnotation("Relational:DiscriminatorValue", "OidTarget");
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            // Rows are read from and written to the OIDTargets table, which stays included in
            // migrations because IsTableExcludedFromMigrations is false.
            runtimeEntityType.AddAnnotation("Relational:TableName", "OIDTargets");
        }
    }
}
