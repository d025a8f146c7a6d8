/*
 * Builds the runtime Entity Framework Core metadata for the AssetGroup entity, so the model does
 * not have to be discovered by reflection at startup. Create registers the entity type with five
 * properties and makes NumberOfAssets its single-column primary key. CreateSkipNavigation1 then
 * adds the many-to-many Assets collection through a join entity, and CreateAnnotations maps the
 * type to the dbo.AssetGroup table. Create must run first, because the skip navigation looks up
 * the NumberOfAssets key that Create defines.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using PrineMex.Domain;
using PrineMex.Domain.Enums;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class AssetGroupEntityType
    {
        /// <summary>
        /// Adds the entity type to the model, then each property and finally the key. The counts
        /// passed to AddEntityType describe how many members the type will hold.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AssetGroup",
                typeof(AssetGroup),
                baseEntityType,
                propertyCount: 5,
                navigationCount: 1,
                skipNavigationCount: 1,
                keyCount: 1);

            // This is the primary key column. PropertySaveBehavior.Throw makes Entity Framework
            // throw if the value is changed after the row has been saved. The sentinel 0 is the
            // CLR value treated as "not set".
            var NumberOfAssets = runtimeEntityType.AddProperty(
                "NumberOfAssets",
                typeof(int),
                propertyInfo: typeof(AssetGroup).GetProperty("NumberOfAssets", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetGroup).GetField("<NumberOfAssets>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // With the strategy set to None, SQL Server does not generate values for this key, so
            // callers must supply NumberOfAssets themselves.
            NumberOfAssets.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var isDefaultGroup = runtimeEntityType.AddProperty(
                "isDefaultGroup",
                typeof(bool),
                propertyInfo: typeof(AssetGroup).GetProperty("isDefaultGroup", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetGroup).GetField("<isDefaultGroup>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            isDefaultGroup.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var CloudStatus = runtimeEntityType.AddProperty(
                "CloudStatus",
                typeof(string),
                propertyInfo: typeof(AssetGroup).GetProperty("CloudStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetGroup).GetField("<CloudStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The column's default is "0".
            CloudStatus.AddAnnotation("Relational:DefaultValue", "0");
            CloudStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This property is declared as bool? with nullable: true, so a null in the column is
            // read back as null rather than false.
            var ToBeDeleted = runtimeEntityType.AddProperty(
                "ToBeDeleted",
                typeof(bool?),
                propertyInfo: typeof(AssetGroup).GetProperty("ToBeDeleted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetGroup).GetField("<ToBeDeleted>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            ToBeDeleted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Values longer than 150 characters do not fit the column.
            var AssetGroupName = runtimeEntityType.AddProperty(
                "AssetGroupName",
                typeof(string),
                propertyInfo: typeof(AssetGroup).GetProperty("AssetGroupName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetGroup).GetField("<AssetGroupName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 150);
            // The same default is recorded twice: once as a model value and once as the SQL
            // expression ('Default') used in the column definition.
            AssetGroupName.AddAnnotation("Relational:DefaultValue", "Default");
            AssetGroupName.AddAnnotation("Relational:DefaultValueSql", "('Default')");
            AssetGroupName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from the property object returned above, so this call has to come
            // after AddProperty for NumberOfAssets.
            var key = runtimeEntityType.AddKey(
                new[] { NumberOfAssets });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the Assets collection to AssetGroup as a skip navigation, so the join entity never
        /// has to be used directly. The join entity must already have its foreign keys in place.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation1(
            RuntimeEntityType declaringEntityType,
            RuntimeEntityType targetEntityType,
            RuntimeEntityType joinEntityType)
        {
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation(
                "Assets",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("AssetId") },
                    declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("NumberOfAssets") }),
                    declaringEntityType),
                collection: true,
                onDependent: false,
                typeof(List<Asset>),
                typeof(AssetGroup).GetProperty("Assets", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(AssetGroup).GetField("<Assets>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Looks up the AssetGroup skip navigation on the target type and links the two as
            // inverses in both directions. If that navigation does not exist yet, no link is made
            // here.
            var asset_assetGroup = targetEntityType.FindSkipNavigation("AssetGroup");
            if (asset_assetGroup != null)
            {
                runtimeSkipNavigation.Inverse = asset_assetGroup;
                asset_assetGroup.Inverse = runtimeSkipNavigation;
            }

            return runtimeSkipNavigation;
        }

        /// <summary>
        /// Sets the table-level mapping: the entity maps to table AssetGroup in schema dbo. It has
        /// no function, SQL query or view mapping, and it is not a memory-optimized table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AssetGroup");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:MemoryOptimized", false);
        }
    }
}
