/*
 * Gives Entity Framework Core a prebuilt runtime description of PowershellCategory and its SQL
 * Server table. Create adds the entity type with three properties, each bound to a private field
 * found by reflection, and then makes Id the primary key. CreateAnnotations adds the table-level
 * mapping to the type Create returned.
 */
namespace PrineMex.DL.CompiledModels {
    using PrineMex.Domain.Powershell;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using System.Reflection;
    
    [EntityFrameworkInternalAttribute()]
    public class PowershellCategoryEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Powershell.PowershellCategory",
                typeof(PowershellCategory),
                baseEntityType,
                sharedClrType: false,
                propertyCount: 3,
                keyCount: 1);

            // Id has no column-name annotation, so it maps to a column named Id. It is an identity
            // column whose sentinel 0 means unassigned, and Throw forbids changing it after the
            // row is saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PowershellCategory).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellCategory).GetField("_id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Lookups use DeclaredOnly, so CategoryInM365 and _categoryInM365 must be declared on
            // PowershellCategory itself. The value may be null and holds up to 50 characters.
            var categoryInM365 = runtimeEntityType.AddProperty(
                "CategoryInM365",
                typeof(string),
                propertyInfo: typeof(PowershellCategory).GetProperty("CategoryInM365", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellCategory).GetField("_categoryInM365", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 50);
            categoryInM365.AddAnnotation("Relational:ColumnName", "CategoryInM365");
            categoryInM365.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike CategoryInM365, this property omits nullable: true, so it is required and its
            // column is non-nullable. Values hold up to 150 characters.
            var categoryInMSEndpointManager = runtimeEntityType.AddProperty(
                "CategoryInMSEndpointManager",
                typeof(string),
                propertyInfo: typeof(PowershellCategory).GetProperty("CategoryInMSEndpointManager", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellCategory).GetField("_categoryInMSEndpointManager", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                maxLength: 150);
            categoryInMSEndpointManager.AddAnnotation("Relational:ColumnName", "CategoryInMSEndpointManager");
            categoryInMSEndpointManager.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key can only be built from a property already added, so it follows the property
            // definitions.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Places the entity in table dbo.PowershellCategory, with no function, SQL query or view
        /// mapping, and turns off the SQL Server OUTPUT clause for its saves.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "PowershellCategory");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
