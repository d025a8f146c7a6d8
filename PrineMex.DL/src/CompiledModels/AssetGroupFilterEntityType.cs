/*
 * Describes the AssetGroupFilter entity for Entity Framework Core's runtime model without building
 * it by convention at startup. Create registers the entity with its six properties, its primary
 * key and one index, and returns it. CreateForeignKey1 then links it to the AssetGroup entity, so
 * both entity types must already exist in the model when it runs. CreateAnnotations maps the
 * entity to the dbo.AssetGroupFilters table.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class AssetGroupFilterEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts passed here match what is declared below: six AddProperty calls, one key,
            // one unnamed index and the one foreign key added in CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AssetGroupFilter",
                typeof(global::PrineMex.Domain.AssetGroupFilter),
                baseEntityType,
                sharedClrType: false,
                propertyCount: 6,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is filled in by the database on insert. A value of 0 (the sentinel) marks it as
            // not yet set. Because afterSaveBehavior is Throw, changing ID on an entity that has
            // already been saved fails when SaveChanges runs.
            var ID = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AssetGroupFilter).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetGroupFilter).GetField("iD", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server supply ID from an IDENTITY column, which is what
            // lets valueGenerated OnAdd above work.
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The string "AssetGroupId", not the local variable name, is what CreateForeignKey1
            // passes to FindProperty, so the two must stay identical. The field here is the
            // auto-property's backing field, while the other properties use named private fields.
            var AssetGroupID = runtimeEntityType.AddProperty(
                "AssetGroupId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AssetGroupFilter).GetProperty("AssetGroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetGroupFilter).GetField("<AssetGroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // None means SQL Server never generates this column, so the application must always
            // supply AssetGroupId.
            AssetGroupID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var CategoryID = runtimeEntityType.AddProperty(
                "CategoryID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AssetGroupFilter).GetProperty("CategoryID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetGroupFilter).GetField("categoryID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            CategoryID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Caption allows null, and 2000 characters is its limit. The maxLength given here must
            // stay in step with the nvarchar(2000) column type set on the next lines.
            var Caption = runtimeEntityType.AddProperty(
                "Caption",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AssetGroupFilter).GetProperty("Caption", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetGroupFilter).GetField("caption", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 2000,
                sentinel: null);
            Caption.AddAnnotation("Relational:ColumnType", "nvarchar(2000)");
            Caption.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var OID = runtimeEntityType.AddProperty(
                "OID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AssetGroupFilter).GetProperty("OID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetGroupFilter).GetField("oID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            OID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SubnetRange follows the same pattern as Caption, with a 200-character limit matching
            // nvarchar(200).
            var SubnetRange = runtimeEntityType.AddProperty(
                "SubnetRange",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AssetGroupFilter).GetProperty("SubnetRange", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetGroupFilter).GetField("subnetRange", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                sentinel: null);
            SubnetRange.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            SubnetRange.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is ID alone, so AssetGroupId, CategoryID and OID may repeat across
            // rows.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(key);
            // This unnamed index on AssetGroupId is the one counted in unnamedIndexCount. It
            // covers the foreign-key column used to find the filters belonging to an asset group.
            runtimeEntityType.AddIndex(
                new[] { AssetGroupID });

            return runtimeEntityType;
        }

        /// <summary>
        /// AssetGroupFilter is the dependent side and AssetGroup the principal. Because deletes
        /// cascade, removing an AssetGroup also removes its filters. Because the relationship is
        /// required, every filter's AssetGroupId must point at an existing group.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The principal key is looked up on the AssetGroup entity's key property, NumberOfAssets,
            // so that key must already exist on the principal before this runs, or FindKey returns
            // null.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetGroupId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("NumberOfAssets") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // With onDependent set to false, the collection navigation lives on AssetGroup as a
            // List of filters. No navigation back to the group is added on AssetGroupFilter here.
            var assetGroupFilters = principalEntityType.AddNavigation("AssetGroupFilters",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.AssetGroupFilter>),
                propertyInfo: typeof(global::PrineMex.Domain.AssetGroup).GetProperty("AssetGroupFilters", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetGroup).GetField("<AssetGroupFilters>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Together with Create, these annotations tie the entity to a single table. The null
        /// function, SQL query and view entries mean it is not mapped to any of those.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with TableName below, this places the rows in dbo.AssetGroupFilters.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AssetGroupFilters");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Ralvorix.Shared:EnableArrayOptimization", false);
        }
    }
}
