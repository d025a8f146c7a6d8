/*
 * Describes to Entity Framework Core, at runtime, how the SystemSerial domain type maps to a SQL
 * Server table, so no model has to be built by reflection over configuration. Create registers the
 * entity type with six properties and a single-column primary key on Id and returns it.
 * CreateAnnotations takes a RuntimeEntityType such as the one Create returns and attaches the
 * table name, schema and migration settings to it.
 */
using System.Reflection;
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static methods and no state; each call adds to the RuntimeModel it is given.
    /// </summary>
    [EntityFrameworkInternal]
    public class SystemSerialEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The propertyCount and keyCount values are capacity hints and match the six
            // AddProperty calls and the one AddKey call below, so adding or removing a mapped
            // property means changing these counts too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.SystemSerial",
                typeof(SystemSerial),
                baseEntityType,
                propertyCount: 6,
                keyCount: 1);

            // Passing the backing field lets EF Core read and write the auto-property's field
            // directly. With PropertySaveBehavior.Throw, changing Id after the entity has been
            // saved makes EF Core throw instead of issuing an update.
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(string),
                propertyInfo: typeof(SystemSerial).GetProperty("Id", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(SystemSerial).GetField("<Id>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: 255);
            // The column is nvarchar, and with maxLength 255 it becomes nvarchar(255) in the
            // schema.
            Id.AddAnnotation("Relational:ColumnType", "nvarchar");
            // None means SQL Server generates no value for this column, so the application must
            // set Id before inserting.
            Id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A sentinel of false tells EF Core that false is the unset CLR value for this
            // property.
            var ManuallyVerified = runtimeEntityType.AddProperty(
                "ManuallyVerified",
                typeof(bool),
                propertyInfo: typeof(SystemSerial).GetProperty("ManuallyVerified", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(SystemSerial).GetField("<ManuallyVerified>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                sentinel: false);
            ManuallyVerified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var SerialType = runtimeEntityType.AddProperty(
                "SerialType",
                typeof(string),
                propertyInfo: typeof(SystemSerial).GetProperty("SerialType", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(SystemSerial).GetField("<SerialType>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                maxLength: 400);
            SerialType.AddAnnotation("Relational:ColumnType", "nvarchar");
            SerialType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Precision 18 with scale 0 gives decimal(18,0), which keeps no digits after the
            // decimal point, so a value such as 12.5 cannot be stored unchanged. A sentinel of 0m
            // marks zero as unset.
            var initExpectFound = runtimeEntityType.AddProperty(
                "ExpectFound",
                typeof(decimal),
                propertyInfo: typeof(SystemSerial).GetProperty("ExpectFound", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(SystemSerial).GetField("<ExpectFound>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                precision: 18,
                scale: 0,
                sentinel: 0m);
            initExpectFound.AddAnnotation("Relational:ColumnType", "decimal");
            initExpectFound.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unicode is set to false here, but the column type annotation below still names
            // nvarchar.
            var Serial = runtimeEntityType.AddProperty(
                "Serial",
                typeof(string),
                propertyInfo: typeof(SystemSerial).GetProperty("Serial", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(SystemSerial).GetField("<Serial>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                maxLength: 300,
                unicode: false);
            Serial.AddAnnotation("Relational:ColumnType", "nvarchar");
            Serial.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var IsDuplicate = runtimeEntityType.AddProperty(
                "IsDuplicate",
                typeof(bool),
                propertyInfo: typeof(SystemSerial).GetProperty("IsDuplicate", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(SystemSerial).GetField("<IsDuplicate>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                sentinel: false);
            IsDuplicate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key has the single column Id, so two rows with the same Id string
            // conflict on insert.
            var key = runtimeEntityType.AddKey(
                new[] { Id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Entity-level annotations are kept apart from Create, so they can be added after the
        /// entity type exists.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Constraints", null);
            // Together with the table name below, this maps the entity to dbo.SystemSerial.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("DiscriminatorValue", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SystemSerial");
            runtimeEntityType.AddAnnotation("Notify", null);
            runtimeEntityType.AddAnnotation("QueryFilter", null);
            // False keeps this table under migrations, so schema changes to it show up in new
            // migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
