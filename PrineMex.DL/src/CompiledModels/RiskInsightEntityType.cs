/*
 * Builds the Entity Framework Core runtime metadata for the RiskInsight domain class. Create
 * registers the entity type on a RuntimeModel, adds its six scalar properties bound to their
 * auto-property backing fields, and makes Id the primary key. CreateAnnotations then attaches the
 * relational mapping to the dbo.RiskInsight table. It takes the entity type that Create returns,
 * so Create has to run first.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static methods and keeps no state, so every call works on the model or entity
    /// type passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class RiskInsightEntityType
    {
        /// <summary>
        /// Adds the entity type under its full type name and optional base type, then adds its
        /// properties and then its key. The property count matches the six properties added below.
        /// The entity type is returned so the caller can pass it on to CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Recognition.RiskInsight",
                typeof(global::PrineMex.Domain.Recognition.RiskInsight),
                baseEntityType,
                propertyCount: 6,
                navigationCount: 1,
                keyCount: 1);

            // Id is filled by the database on insert. The sentinel 0 marks an unsaved entity, so
            // an Id of 0 lets the store assign a value. PropertySaveBehavior.Throw makes any
            // change to Id after it is saved raise an error.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsight).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsight).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps Id to a SQL Server IDENTITY column, which is where the OnAdd
            // value comes from.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each property is tied both to its public property and to its auto-property backing
            // field, so EF Core can set values through the field.
            var attackComplexity = runtimeEntityType.AddProperty(
                "AttackComplexity",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsight).GetProperty("AttackComplexity", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsight).GetField("<AttackComplexity>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);
            // None turns off SQL Server value generation for this column, and every non-key
            // property in this method gets the same setting.
            attackComplexity.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var attackVector = runtimeEntityType.AddProperty(
                "AttackVector",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsight).GetProperty("AttackVector", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsight).GetField("<AttackVector>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);
            attackVector.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var cpeType = runtimeEntityType.AddProperty(
                "CPEType",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsight).GetProperty("CPEType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsight).GetField("<CPEType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);
            cpeType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsight).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsight).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);
            // The explicit nvarchar(max) store type gives Description no length limit in the
            // column.
            description.AddAnnotation("Relational:ColumnType", "nvarchar(max)");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(global::PrineMex.Domain.Recognition.RiskInsightSeverity),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsight).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsight).GetField("<Type>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);
            // The sentinel is given as the provider value 0 and converted back to the
            // RiskInsightSeverity member whose stored int is 0. EF Core then treats that member as
            // "not set".
            type.SetSentinelFromProviderValue(0);
            // The enum is stored in the column as its int value.
            type.AddAnnotation("Relational:ColumnType", "int");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from the id property object created above, so Id must be added
            // before this step.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function, SQL query, view name and view schema leave the entity mapped only
            // to the table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "RiskInsight");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // A value of false keeps the table under migrations, so changes to its schema show up
            // in migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
