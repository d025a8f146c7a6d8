/*
 * Builds Entity Framework Core runtime metadata for PowershellColumnDefinition and its required
 * link to a parent PowershellDefinition. Create registers the entity type with its properties, a
 * primary key on ID and an index on PowershellDefinitionId. CreateForeignKey1 ties that property
 * to the parent's key and gives the parent a collection navigation. CreateAnnotations adds
 * relational settings, including a SQL query as the entity's source. Create must run first,
 * because the other two methods work on the entity type it returns and look up properties it
 * added.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using PrineMex.Domain.Powershell;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Has only static builder methods and keeps no state of its own.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class PowershellColumnDefinitionEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what is added here and in CreateForeignKey1: four properties, one
            // foreign key, one unnamed index and one key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Powershell.PowershellColumnDefinition",
                typeof(PowershellColumnDefinition),
                baseEntityType,
                propertyCount: 4,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The store generates ID on insert, and a value of 0 counts as unset. Changing ID
            // after the entity is saved throws. fieldInfo lets EF read and write the
            // auto-property's backing field directly.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(PowershellColumnDefinition).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PowershellColumnDefinition).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks ID as a SQL Server identity column.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // No nullable flag is passed, so this column is required, and it is capped at 150
            // characters.
            var powershellColumnName = runtimeEntityType.AddProperty(
                "PowershellColumnName",
                typeof(string),
                propertyInfo: typeof(PowershellColumnDefinition).GetProperty("PowershellColumnName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PowershellColumnDefinition).GetField("<PowershellColumnName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 150);
            // Gives column positions: PowershellColumnName is 2 and SQLColumnName is 3. ID has no
            // explicit order.
            powershellColumnName.AddAnnotation("Relational:ColumnOrder", 2);
            powershellColumnName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Holds the parent's key value. It becomes the foreign key once CreateForeignKey1
            // runs.
            var powershellDefinitionID = runtimeEntityType.AddProperty(
                "PowershellDefinitionId",
                typeof(int),
                propertyInfo: typeof(PowershellColumnDefinition).GetProperty("PowershellDefinitionId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PowershellColumnDefinition).GetField("<PowershellDefinitionId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            powershellDefinitionID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The only nullable property, so a row may have no SQL column name. It is also capped
            // at 150 characters.
            var sQLColumnName = runtimeEntityType.AddProperty(
                "SQLColumnName",
                typeof(string),
                propertyInfo: typeof(PowershellColumnDefinition).GetProperty("SQLColumnName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PowershellColumnDefinition).GetField("<SQLColumnName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 150);
            sQLColumnName.AddAnnotation("Relational:ColumnOrder", 3);
            sQLColumnName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is ID alone.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Indexes the foreign key column, which makes looking up all rows of one parent
            // definition faster.
            var index = runtimeEntityType.AddIndex(
                new[] { powershellDefinitionID });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The principal key is the parent's key on its Id property, so that parent key must
            // exist before this runs; FindKey returns null if it does not.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PowershellDefinitionId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Adds the navigation on the parent side (onDependent false) as a List. EF fills the
            // parent's private _powershellColumnDefinition field instead of going through the
            // property setter. The child type gets no navigation back to its parent.
            var powershellColumnDefinition = principalEntityType.AddNavigation("PowershellColumnDefinition",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<PowershellColumnDefinition>),
                propertyInfo: typeof(PowershellDefinition).GetProperty("PowershellColumnDefinition", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PowershellDefinition).GetField("_powershellColumnDefinition", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Returns the foreign key so the caller can add it to the model's relationships.
            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the entity is not mapped to a database function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Keeps the mapped table included when migrations are generated.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            // Maps the entity to a raw SQL query that selects all four columns from the
            // PowershellColumnDefinition table. This query is used instead of the table when the
            // entity is read.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", "USE [Ralvorix_Warehouse]\r\nSELECT [p].[ID], [p].[PowershellColumnName], [p].[PowershellDefinitionID], [p].[SQLColumnName]\r\nFROM [PowershellColumnDefinition] AS [p]");
            runtimeEntityType.AddAnnotation("Relational:SqlQuerySource", null);
            runtimeEntityType.AddAnnotation("Relational:Synonym", null);
            // false here turns off the SQL OUTPUT clause when saving changes to this entity.
            runtimeEntityType.AddAnnotation("Relational:UseSqlOutputClause", false);
        }
    }
}
