/*
 * Registers AssetExclusionReason in a runtime Entity Framework Core model as a lookup row: an
 * identity key plus a required name. CreateAnnotations places it in the dbo.AssetExclusionReason
 * table. Create must run before CreateAnnotations, which annotates the entity type that Create
 * returns.
 */
using PrineMex.Domain.AssetExclusion;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class AssetExclusionReasonEntityType
    {
        /// <summary>
        /// propertyCount 2 and keyCount 1 match the AssetExclusionLookupId and Name properties and
        /// the single key added below.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AssetExclusion.AssetExclusionReason",
                typeof(AssetExclusionReason),
                baseEntityType,
                propertyCount: 2,
                navigationCount: 0,
                skipNavigationCount: 0,
                keyCount: 1);

            // The lookup ID is assigned by the database on insert when it still holds the sentinel
            // 0. After a save, changing it makes the next save throw.
            var AssetExclusionLookupId = runtimeEntityType.AddProperty(
                "AssetExclusionLookupId",
                typeof(int),
                propertyInfo: typeof(AssetExclusionReason).GetProperty("AssetExclusionLookupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetExclusionReason).GetField("<AssetExclusionLookupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The column type is fixed as int rather than left to the provider's default mapping,
            // and the identity strategy makes it an auto-numbered column.
            AssetExclusionLookupId.AddAnnotation("Relational:ColumnType", "int");
            AssetExclusionLookupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Name is a required, Unicode string of at most 4000 characters, with an explicit
            // column type annotation.
            var Name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(AssetExclusionReason).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetExclusionReason).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 4000);
            // The column type nvarchar(4000) matches maxLength 4000 on the property. Changing one
            // without the other would let the model and the column disagree about the maximum
            // length.
            Name.AddAnnotation("Relational:ColumnType", "nvarchar(4000)");
            Name.AddAnnotation("SqlServer:IsUnicode", "true");
            Name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is the single AssetExclusionLookupId column.
            var key = runtimeEntityType.AddKey(
                new[] { AssetExclusionLookupId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// The table name AssetExclusionReason keeps the class's casing, in schema dbo, with no
        /// function, query or view mapping.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AssetExclusionReason");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
