/*
 * Describes to Entity Framework Core how IomtDeviceCatalogOs maps to SQL Server, building its
 * runtime metadata directly instead of through model-building conventions. Create registers the
 * entity type on a RuntimeModel. It adds each of the 22 scalar properties with reflection handles
 * to the public property and its auto-property backing field, then makes Id the single primary
 * key. CreateAnnotations then adds the table-level mapping to an entity type already registered,
 * such as the one Create returns: schema, table name, and no view, function or SQL query. The two
 * methods share no state; the model object passed in carries everything they add.
 */
using PrineMex.Domain.IoMT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion.Internal;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.ValueGeneration.Internal;
using System;
using System.Linq.Expressions;
using System.Reflection;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static builders; the attribute marks it as Entity Framework infrastructure rather
    /// than API for application code to call.
    /// </summary>
    [EntityFrameworkInternal]
    public class IomtDeviceCatalogOsEntityType
    {
        /// <summary>
        /// Builds the entity type in one pass: register the type, add every property in a fixed
        /// order, then define the key, which can only reference properties already added.
        /// baseEntityType is forwarded as the parent for inheritance mapping and stays null when
        /// the type has no mapped base.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's internal collections up front. They match what follows:
            // 22 properties, one key and no foreign keys, so this type has no relationships to
            // other entities.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.IoMT.IomtDeviceCatalogOs",
                typeof(IomtDeviceCatalogOs),
                baseEntityType,
                propertyCount: 22,
                foreignKeyCount: 0,
                keyCount: 1);

            // Each property lookup uses DeclaredOnly, so the property and its
            // "<Name>k__BackingField" field must be declared on IomtDeviceCatalogOs itself; if
            // either moved to a base class, the reflection call would return null. Supplying the
            // field lets Entity Framework write values straight to storage when materializing
            // rows, without running the setter. PropertySaveBehavior.Throw makes any change to Id
            // on an already saved entity throw instead of updating the key.
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<Id>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            // With strategy None the column is not an IDENTITY column, so the database does not
            // generate Id; each inserted entity must carry its own key value.
            Id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable strings like this one map to NULL-able columns; maxLength is the limit
            // Entity Framework records for the property.
            var ArchitectureFamily = runtimeEntityType.AddProperty(
                "ArchitectureFamily",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("ArchitectureFamily", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<ArchitectureFamily>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            // Pinning the column type stops the provider from choosing its own string type, so the
            // SQL type stays fixed whatever the conventions are.
            ArchitectureFamily.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            // On a non-key property the None strategy only records that no IDENTITY or sequence
            // applies to this column.
            ArchitectureFamily.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ArchitectureFamilySource = runtimeEntityType.AddProperty(
                "ArchitectureFamilySource",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("ArchitectureFamilySource", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<ArchitectureFamilySource>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            ArchitectureFamilySource.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            ArchitectureFamilySource.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime maps to a NULL-able column; null means no timestamp was stored.
            var ArchitectureFamilySourceTime = runtimeEntityType.AddProperty(
                "ArchitectureFamilySourceTime",
                typeof(DateTime?),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("ArchitectureFamilySourceTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<ArchitectureFamilySourceTime>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true);
            // SQL Server datetime only holds dates from 1753-01-01 on and rounds to about 3.33
            // milliseconds. A value such as 12:00:00.001 comes back as 12:00:00.000 after a round
            // trip, and earlier dates fail on save.
            ArchitectureFamilySourceTime.AddAnnotation("Relational:ColumnType", "datetime");
            ArchitectureFamilySourceTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ArchitectureFamilyTime = runtimeEntityType.AddProperty(
                "ArchitectureFamilyTime",
                typeof(DateTime?),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("ArchitectureFamilyTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<ArchitectureFamilyTime>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true);
            ArchitectureFamilyTime.AddAnnotation("Relational:ColumnType", "datetime");
            ArchitectureFamilyTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var DeviceType = runtimeEntityType.AddProperty(
                "DeviceType",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("DeviceType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<DeviceType>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            DeviceType.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            DeviceType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var DeviceTypeSource = runtimeEntityType.AddProperty(
                "DeviceTypeSource",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("DeviceTypeSource", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<DeviceTypeSource>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            DeviceTypeSource.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            DeviceTypeSource.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other timestamps, this one is a non-nullable DateTime, so the column is
            // NOT NULL. The sentinel is default(DateTime), 0001-01-01 00:00:00, which Entity
            // Framework treats as "not set" for this property.
            var DeviceTypeSourceTime = runtimeEntityType.AddProperty(
                "DeviceTypeSourceTime",
                typeof(DateTime),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("DeviceTypeSourceTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<DeviceTypeSourceTime>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Because datetime starts at 1753-01-01, an entity left with the default 0001-01-01
            // value cannot be stored in this column. Callers must assign a real date before
            // saving.
            DeviceTypeSourceTime.AddAnnotation("Relational:ColumnType", "datetime");
            DeviceTypeSourceTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var DeviceTypeTime = runtimeEntityType.AddProperty(
                "DeviceTypeTime",
                typeof(DateTime?),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("DeviceTypeTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<DeviceTypeTime>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true);
            DeviceTypeTime.AddAnnotation("Relational:ColumnType", "datetime");
            DeviceTypeTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Family = runtimeEntityType.AddProperty(
                "Family",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("Family", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<Family>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            Family.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            Family.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No column type annotation is added for numeric properties, so the provider's default
            // mapping applies: long? becomes a NULL-able bigint.
            var FamilySource = runtimeEntityType.AddProperty(
                "FamilySource",
                typeof(long?),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("FamilySource", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<FamilySource>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true);
            FamilySource.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // byte? falls back to the provider default, a NULL-able tinyint holding 0 to 255.
            var FamilySourceTime = runtimeEntityType.AddProperty(
                "FamilySourceTime",
                typeof(byte?),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("FamilySourceTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<FamilySourceTime>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true);
            FamilySourceTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var FamilyTime = runtimeEntityType.AddProperty(
                "FamilyTime",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("FamilyTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<FamilyTime>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            FamilyTime.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            FamilyTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Also stored as a NULL-able bigint by default mapping, since no explicit column type
            // is given.
            var FirmwareLevel = runtimeEntityType.AddProperty(
                "FirmwareLevel",
                typeof(long?),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("FirmwareLevel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<FirmwareLevel>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true);
            FirmwareLevel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This DateTime? uses the same datetime column type, range and rounding as the other
            // timestamps.
            var FirmwareLevelSource = runtimeEntityType.AddProperty(
                "FirmwareLevelSource",
                typeof(DateTime?),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("FirmwareLevelSource", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<FirmwareLevelSource>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true);
            FirmwareLevelSource.AddAnnotation("Relational:ColumnType", "datetime");
            FirmwareLevelSource.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // String properties all follow one pattern: nullable, a declared maximum length, and
            // an explicit nvarchar column type in the annotation below.
            var FirmwareLevelSourceTime = runtimeEntityType.AddProperty(
                "FirmwareLevelSourceTime",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("FirmwareLevelSourceTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<FirmwareLevelSourceTime>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            FirmwareLevelSourceTime.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            FirmwareLevelSourceTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var FirmwareLevelTime = runtimeEntityType.AddProperty(
                "FirmwareLevelTime",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("FirmwareLevelTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<FirmwareLevelTime>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            FirmwareLevelTime.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            FirmwareLevelTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var OperatingSystem = runtimeEntityType.AddProperty(
                "OperatingSystem",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("OperatingSystem", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<OperatingSystem>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            OperatingSystem.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            OperatingSystem.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var OperatingSystemFamily = runtimeEntityType.AddProperty(
                "OperatingSystemFamily",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("OperatingSystemFamily", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<OperatingSystemFamily>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            OperatingSystemFamily.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            OperatingSystemFamily.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var OsEdition = runtimeEntityType.AddProperty(
                "OsEdition",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("OsEdition", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<OsEdition>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            OsEdition.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            OsEdition.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var OperatingSystemLifecycle = runtimeEntityType.AddProperty(
                "OperatingSystemLifecycle",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("OperatingSystemLifecycle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<OperatingSystemLifecycle>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            OperatingSystemLifecycle.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            OperatingSystemLifecycle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var OperatingSystemLifecycleSource = runtimeEntityType.AddProperty(
                "OperatingSystemLifecycleSource",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogOs).GetProperty("OperatingSystemLifecycleSource", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogOs).GetField("<OperatingSystemLifecycleSource>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 8);
            OperatingSystemLifecycleSource.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            OperatingSystemLifecycleSource.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds just Id, so Id alone identifies a row. The change tracker uses it to
            // resolve identity, so loading the same Id twice in one context yields one tracked
            // instance.
            var Key = runtimeEntityType.AddKey(
                new[] { Id });
            // Promoting the key to primary makes it the table's primary key and the target of
            // lookups such as Find.
            runtimeEntityType.SetPrimaryKey(Key);

            // The returned entity type is what CreateAnnotations expects to receive to finish the
            // table mapping.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds relational mapping that applies to the whole entity type rather than to any single
        /// property. It only adds annotations and changes no properties or keys.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null FunctionName, SqlQuery and view annotations together mean the type maps to a
            // table only, not to a table-valued function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Queries and commands address the table as
            // smapi.IOMT_DeviceCatalogOS_EntityFramework, so the schema and the table must both
            // exist in the database.
            runtimeEntityType.AddAnnotation("Relational:Schema", "smapi");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "IOMT_DeviceCatalogOS_EntityFramework");
            // False means inserts are sent as plain INSERT statements rather than through a stored
            // procedure.
            runtimeEntityType.AddAnnotation("Relational:TableManipulationsMapping:insertUsesStoredProcedure", false);
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
