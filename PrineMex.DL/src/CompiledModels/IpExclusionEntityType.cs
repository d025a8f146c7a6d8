/*
 * Builds the Entity Framework Core runtime metadata for the IpExclusion entity. It registers the
 * CLR type on a RuntimeModel and adds six scalar properties, each bound by reflection to a public
 * property and its auto-property backing field. It makes Id the primary key, and a second step
 * attaches table-level relational annotations. Create must run first, because CreateAnnotations
 * annotates the entity type that Create returns. Each column also gets SQL Server annotations for
 * its column type and value generation.
 */
using System.Reflection;
using PrineMex.Domain.AssetExclusion;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class IpExclusionEntityType
    {
        /// <summary>
        /// Registers the entity, optionally under a base entity type. propertyCount 6 and keyCount
        /// 1 match the six AddProperty calls and the single AddKey call below.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AssetExclusion.IpExclusion",
                typeof(IpExclusion),
                baseEntityType,
                propertyCount: 6,
                keyCount: 1);

            // Id is looked up on AssetExclusion rather than IpExclusion, because DeclaredOnly
            // finds only members declared on that exact type. With OnAdd and a sentinel of 0, an
            // Id of 0 counts as unset, so the store supplies the value on insert. Throw makes any
            // change to Id after it has been saved fail.
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(AssetExclusion).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetExclusion).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            Id.AddAnnotation(
                "Relational:Name",
                "Id");
            // Maps Id to a SQL Server IDENTITY column, which is the store that assigns new key
            // values.
            Id.AddAnnotation(
                "SqlServer:ValueGenerationStrategy",
                SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable int, so a row can exist without an asset reference. None means the
            // application supplies the value rather than the database.
            var AssetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int?),
                propertyInfo: typeof(IpExclusion).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpExclusion).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            AssetId.AddAnnotation(
                "SqlServer:ValueGenerationStrategy",
                SqlServerValueGenerationStrategy.None);

            // ExclusionOwner is declared on AssetExclusion, like Id, so reflection targets that
            // type. Its column is non-Unicode varchar, sized to match maxLength 128.
            var ExclusionOwner = runtimeEntityType.AddProperty(
                "ExclusionOwner",
                typeof(string),
                propertyInfo: typeof(AssetExclusion).GetProperty("ExclusionOwner", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetExclusion).GetField("<ExclusionOwner>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            ExclusionOwner.AddAnnotation(
                "Relational:ColumnType",
                "varchar(128)");
            ExclusionOwner.AddAnnotation(
                "SqlServer:ValueGenerationStrategy",
                SqlServerValueGenerationStrategy.None);

            // A nullable string whose database type is set by the Relational:ColumnType annotation
            // that follows.
            var Exclusion = runtimeEntityType.AddProperty(
                "Exclusion",
                typeof(string),
                propertyInfo: typeof(IpExclusion).GetProperty("Exclusion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpExclusion).GetField("<Exclusion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            Exclusion.AddAnnotation(
                "Relational:ColumnType",
                "varchar(128)");
            Exclusion.AddAnnotation(
                "SqlServer:ValueGenerationStrategy",
                SqlServerValueGenerationStrategy.None);

            // No nullable argument is passed, so GroupName is a required property. Its column is
            // Unicode nvarchar, unlike the varchar string columns in this entity.
            var GroupName = runtimeEntityType.AddProperty(
                "GroupName",
                typeof(string),
                propertyInfo: typeof(IpExclusion).GetProperty("GroupName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpExclusion).GetField("<GroupName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            GroupName.AddAnnotation(
                "Relational:ColumnType",
                "nvarchar(50)");
            GroupName.AddAnnotation(
                "SqlServer:ValueGenerationStrategy",
                SqlServerValueGenerationStrategy.None);

            // Also passed no nullable argument, so Loca is required, like GroupName.
            var Loca = runtimeEntityType.AddProperty(
                "Loca",
                typeof(string),
                propertyInfo: typeof(IpExclusion).GetProperty("Loca", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpExclusion).GetField("<Loca>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 60);
            Loca.AddAnnotation(
                "Relational:ColumnType",
                "varchar(128)");
            Loca.AddAnnotation(
                "SqlServer:ValueGenerationStrategy",
                SqlServerValueGenerationStrategy.None);

            // The key has the single property Id, and SetPrimaryKey then makes it the entity's
            // primary key.
            var key = runtimeEntityType.AddKey(
                new[] { Id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity to a table whose name and schema are read from Ralvorix.Std fields
        /// rather than literals. View name, function name and SQL query are set to null, so the
        /// entity is not mapped to a view, function or raw query. UseHistoryTable false keeps it
        /// off a temporal history table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:TableName", Ralvorix.Std.s0);
            runtimeEntityType.AddAnnotation("Relational:Schema", Ralvorix.Std.s1);
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "ViewSchema");
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:UseHistoryTable", false);
        }
    }
}
