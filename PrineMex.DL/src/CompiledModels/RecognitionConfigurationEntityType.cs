/*
 * Registers the RecognitionConfiguration entity with an Entity Framework Core runtime model and
 * maps it to a SQL Server table. Create adds the entity type, its eight scalar properties with
 * their CLR getters, backing fields, sentinels and column annotations, then its single primary key
 * on Id, and returns the entity type. CreateAnnotations takes that returned object and attaches
 * the table-level mapping, so Create has to run first. The counts passed to AddEntityType must
 * stay in step with the properties and keys added afterwards.
 */
using System;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marks the class as Entity Framework internal API, so it is meant to be called while the
    /// runtime model is being built rather than from application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class RecognitionConfigurationEntityType
    {
        /// <summary>
        /// Builds the entity type on the given model and returns it, so the caller can pass the
        /// same instance to CreateAnnotations. The result depends on the order of steps: properties
        /// first, then the key that refers to them.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts pre-size the entity's metadata. propertyCount 8 matches the eight
            // AddProperty calls below and keyCount 1 matches the one AddKey call, so adding or
            // removing a property or key means changing these numbers too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Configuration.RecognitionConfiguration",
                typeof(RecognitionConfiguration),
                baseEntityType,
                derivedTypesCount: 0,
                propertyCount: 8,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                keyCount: 1);

            // Sentinel 0 with OnAdd means an Id of 0 on insert counts as unset and the database
            // supplies the value. The Throw save behaviour makes a change to Id after the row is
            // saved raise an exception rather than be written.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(RecognitionConfiguration).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RecognitionConfiguration).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Column order 0 puts Id first when the table's columns are laid out.
            id.AddAnnotation("Relational:ColumnOrder", 0);
            // IdentityColumn makes SQL Server generate Id values; every other property below sets
            // None so only the key is identity.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var environment = runtimeEntityType.AddProperty(
                "Environment",
                typeof(ConfigurationEnvironment),
                propertyInfo: typeof(RecognitionConfiguration).GetProperty("Environment", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Configuration.RecognitionConfiguration).GetField("<Environment>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never);
            // The sentinel is given as the stored value 0 and converted to the enum, so an
            // Environment that stores as 0 is treated as not set.
            environment.SetSentinelFromProviderValue(0);
            environment.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Sentinel false means an IsActive of false is the value treated as unset.
            var isActive = runtimeEntityType.AddProperty(
                "IsActive",
                typeof(bool),
                propertyInfo: typeof(RecognitionConfiguration).GetProperty("IsActive", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RecognitionConfiguration).GetField("<IsActive>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            isActive.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime stored in a datetime column; null is allowed here and for
            // Scheduled below.
            var resetStatisticsAt = runtimeEntityType.AddProperty(
                "ResetStatisticsAt",
                typeof(DateTime?),
                propertyInfo: typeof(RecognitionConfiguration).GetProperty("ResetStatisticsAt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RecognitionConfiguration).GetField("<ResetStatisticsAt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            resetStatisticsAt.AddAnnotation("Relational:ColumnType", "datetime");
            resetStatisticsAt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var scheduled = runtimeEntityType.AddProperty(
                "Scheduled",
                typeof(DateTime?),
                propertyInfo: typeof(RecognitionConfiguration).GetProperty("Scheduled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RecognitionConfiguration).GetField("<Scheduled>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            scheduled.AddAnnotation("Relational:ColumnType", "datetime");
            scheduled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Created and Modified look up a non-public field with the same name as the property,
            // unlike the auto-property backing fields used above. Their sentinel is the default
            // DateTime, year 1 with Unspecified kind.
            var created = runtimeEntityType.AddProperty(
                "Created",
                typeof(DateTime),
                propertyInfo: typeof(RecognitionConfiguration).GetProperty("Created", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RecognitionConfiguration).GetField("Created", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            created.AddAnnotation("Relational:ColumnType", "datetime");
            created.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var modified = runtimeEntityType.AddProperty(
                "Modified",
                typeof(DateTime),
                propertyInfo: typeof(RecognitionConfiguration).GetProperty("Modified", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RecognitionConfiguration).GetField("Modified", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Modified gets no Relational:ColumnType annotation, so the provider's default column
            // type for DateTime applies instead of datetime.
            modified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ToolData is a string with a null sentinel and a maximum length of 4000 characters.
            var toolData = runtimeEntityType.AddProperty(
                "ToolData",
                typeof(string),
                propertyInfo: typeof(RecognitionConfiguration).GetProperty("ToolData", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RecognitionConfiguration).GetField("ToolData", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: null,
                maxLength: 4000);
            // Maps ToolData to a text column.
            toolData.AddAnnotation("Relational:ColumnType", "text");
            toolData.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Creates the only key, on Id alone, and makes it the primary key; Id must already be
            // added to the entity type.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Sets the entity's relational mapping on the object returned by Create, so it must be
        /// called after Create for the same entity type.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, schema, SQL query, view name and view schema mean the entity maps
            // to a table only, under the default schema.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Rows are stored in and read from the RecognitionConfigurations table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "RecognitionConfigurations");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // An annotation key outside the Relational and SqlServer prefixes, set to false on
            // this entity type.
            runtimeEntityType.AddAnnotation("RecognitionConfiguration:FromQuerySql", false);
        }
    }
}
