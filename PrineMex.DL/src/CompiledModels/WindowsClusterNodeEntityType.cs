/*
 * Builds the Entity Framework Core runtime metadata for the WindowsClusterNode entity, which is
 * stored in table dbo.AssetWindowsClusterNodes. Create registers the entity with its five scalar
 * properties, its primary key on Id and two indexes on the foreign-key columns. CreateForeignKey1
 * and CreateForeignKey2 then look up WinClusterId, Ls_AssetId and the principal's Id by name, so
 * Create must already have run for this entity and for WindowsCluster and Asset. Each foreign-key
 * method adds a navigation on both ends of its relationship. CreateAnnotations attaches the
 * table-level relational settings.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    
    /// <summary>
    /// Holds only static builder methods with no instance state, so each call works only on the
    /// model and entity types passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class WindowsClusterNodeEntityType
    {
        /// <summary>
        /// A null baseEntityType registers the entity with no base type. The counts given to
        /// AddEntityType state how many members the entity will end up with, so adding or removing
        /// a property, key, index or relationship means updating them too.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.WindowsCluster.WindowsClusterNode",
                typeof(global::PrineMex.Domain.WindowsCluster.WindowsClusterNode),
                baseEntityType,
                propertyCount: 5,
                navigationCount: 5,
                complexPropertyCount: 0,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                namedIndexCount: 0,
                keyCount: 1
            );

            // Id is generated by the database when a row is added. A value equal to the sentinel 0
            // counts as unset, so a new node with Id 0 gets its value from the identity column.
            // PropertySaveBehavior.Throw makes any change to Id after it has been saved raise an
            // error.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            id.AddAnnotation("Relational:ColumnName", "Id");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable, so a node can exist without a cluster; this matches the optional
            // relationship built in CreateForeignKey1.
            var winClusterId = runtimeEntityType.AddProperty(
                "WinClusterId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetProperty("WinClusterId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetField("<WinClusterId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            winClusterId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string whose column is limited to 200 characters.
            var nodeName = runtimeEntityType.AddProperty(
                "NodeName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetProperty("NodeName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetField("<NodeName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 200);
            nodeName.AddAnnotation("Relational:ColumnName", "NodeName");
            nodeName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Mapped as a computed column, so EF Core reads this value back from the database and
            // never writes it on insert or update; it is marked as generated on add and update and
            // is ignored when saving.
            var ls_UpdatedInDB = runtimeEntityType.AddProperty(
                "Ls_UpdatedInDB",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetProperty("Ls_UpdatedInDB", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetField("<Ls_UpdatedInDB>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                beforeSaveBehavior: PropertySaveBehavior.Ignore,
                afterSaveBehavior: PropertySaveBehavior.Ignore,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            ls_UpdatedInDB.AddAnnotation("Relational:ComputedColumnSql", "([LS_UpdatedInDB])");
            ls_UpdatedInDB.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Mapped through the explicit field _ls_AssetId rather than an auto-property backing
            // field, so EF reads and writes that field directly. It is a non-nullable int with
            // sentinel 0, and it backs the required Asset relationship in CreateForeignKey2.
            var ls_AssetId = runtimeEntityType.AddProperty(
                "Ls_AssetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetProperty("Ls_AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetField("_ls_AssetId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            ls_AssetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Single-column primary key on Id. CreateForeignKey1 and CreateForeignKey2 find the
            // key on each principal the same way, by its Id property.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Indexes on each foreign-key column, one per relationship, so that lookups of nodes
            // by cluster or by asset can use an index.
            var index = runtimeEntityType.AddIndex(
                new[] { winClusterId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { ls_AssetId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links WinClusterId to WindowsCluster.Id as an optional relationship. With
        /// ClientNoAction, EF neither deletes tracked nodes nor clears their WinClusterId when
        /// their cluster is deleted; the database constraint alone decides what happens.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("WinClusterId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientNoAction,
                required: false);

            // Reference navigation on the node side, declared with the dependent (node) as its
            // owner, so node.WindowsClusterInstance resolves through WinClusterId.
            var windowsClusterInstance = declaringEntityType.AddNavigation("WindowsClusterInstance",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.WindowsCluster.WindowsCluster),
                propertyInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetProperty("WindowsClusterInstance", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetField("<WindowsClusterInstance>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection navigation on the cluster side, typed as List<WindowsClusterNode>, which
            // gathers every node whose WinClusterId equals that cluster's Id.
            var windowsClusterNodes = principalEntityType.AddNavigation("WindowsClusterNodes",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.WindowsCluster.WindowsClusterNode>),
                propertyInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsCluster).GetProperty("WindowsClusterNodes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsCluster).GetField("<WindowsClusterNodes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links Ls_AssetId to Asset.Id as a required relationship. Cascade means deleting an Asset
        /// also deletes its nodes: EF removes the tracked ones, and the database constraint handles
        /// the rest.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Ls_AssetId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation from a node to its owning Asset, resolved through Ls_AssetId.
            var asset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetProperty("Asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Asset also exposes a collection named WindowsClusterNodes, so this local variable
            // carries the suffix 0 to stay distinct from the one in CreateForeignKey1. The two
            // navigations belong to different principal types and do not clash.
            var windowsClusterNodes0 = principalEntityType.AddNavigation("WindowsClusterNodes",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.WindowsCluster.WindowsClusterNode>),
                propertyInfo: typeof(global::PrineMex.Domain.Asset).GetProperty("WindowsClusterNodes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Asset).GetField("<WindowsClusterNodes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the table-level relational annotations. The name is AssetWindowsClusterNodes in
        /// schema dbo, which differs from the class name.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Function, SQL query and view annotations are set to null, so the entity maps only to
            // the table, not to a function, a raw SQL query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AssetWindowsClusterNodes");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("_EmbeddedDiscriminatorValue", false);
        }
    }
}
