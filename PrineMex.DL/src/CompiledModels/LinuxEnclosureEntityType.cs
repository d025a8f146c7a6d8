/*
 * Builds the runtime Entity Framework Core metadata for `LinuxEnclosure`, mapping it to the SQL
 * Server table `dbo.LinuxEnclosure`. `Create` registers the entity with its ten scalar properties,
 * its primary key on `Id` and an index on `AssetId`, then returns the entity type for the later
 * steps. `CreateForeignKey1` can run only after `Create` and after the `Asset` entity type exists,
 * because it looks up `AssetId` on this type and the `Id` key on the principal.
 * `CreateAnnotations` then attaches the table, schema and migration settings to the same entity
 * type object.
 */
using System.Reflection;
using PrineMex.Domain;
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// EF Core's internal-API attribute marks this class as part of the model-building surface, not
    /// an application API.
    /// </summary>
    [EntityFrameworkInternal]
    public class LinuxEnclosureEntityType
    {
        /// <summary>
        /// Registers the entity under its full type name; a null `baseEntityType` means
        /// `LinuxEnclosure` has no mapped parent type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts size the entity's collections up front and match what follows: ten
            // properties, one navigation (`Asset`), one foreign key, one unnamed index and one
            // key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxEnclosure",
                typeof(LinuxEnclosure),
                baseEntityType,
                propertyCount: 10,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each property is bound to both its public property and its auto-property backing
            // field; `PreferField` makes EF read and write the field directly, skipping any setter
            // logic. With `OnAdd` and sentinel 0, an `Id` of 0 counts as unset, so the value comes
            // from the database on insert; `Throw` makes any change to `Id` after saving fail.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                typeof(LinuxEnclosure).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(LinuxEnclosure).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                nullable: false,
                sentinel: 0);
            // The database column is `EnclosureID`, not `Id`, so raw SQL must use that name.
            id.AddAnnotation("Relational:ColumnName", "EnclosureID");
            // `IdentityColumn` lets SQL Server assign the key on insert, which is what the 0
            // sentinel relies on.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // `AssetId` is required and never generated, so the caller must set it before saving;
            // it later becomes the foreign key to `Asset`.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                typeof(LinuxEnclosure).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(LinuxEnclosure).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                sentinel: 0);
            // `None` keeps SQL Server from treating this non-key int as an identity or sequence
            // column.
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable types carry no sentinel here because null already marks "no value".
            var chassisTemperatureCelsius = runtimeEntityType.AddProperty(
                "ChassisTemperatureCelsius",
                typeof(decimal?),
                typeof(LinuxEnclosure).GetProperty("ChassisTemperatureCelsius", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(LinuxEnclosure).GetField("<ChassisTemperatureCelsius>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            // Two fractional digits are stored, so a reading such as 41.257 does not keep its
            // third decimal place.
            chassisTemperatureCelsius.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            chassisTemperatureCelsius.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable `DateTime` whose sentinel is `default(DateTime)`; that value is what
            // EF sees on an entity whose field was never assigned.
            var driverVersion = runtimeEntityType.AddProperty(
                "DriverVersion",
                typeof(DateTime),
                typeof(LinuxEnclosure).GetProperty("DriverVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(LinuxEnclosure).GetField("<DriverVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // SQL Server's `datetime` has a smaller range and coarser precision than .NET
            // `DateTime`, so the column bounds the values that can be stored.
            driverVersion.AddAnnotation("Relational:ColumnType", "datetime");
            driverVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable bool, giving three states: true, false, or not recorded.
            var is5Gconn = runtimeEntityType.AddProperty(
                "Is5GConn",
                typeof(bool?),
                typeof(LinuxEnclosure).GetProperty("Is5GConn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(LinuxEnclosure).GetField("<Is5GConn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            is5Gconn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // String properties record a maxLength and also an explicit column type; the
            // `Relational:ColumnType` annotation is what determines the SQL type of the column.
            var modelProperty = runtimeEntityType.AddProperty(
                "Model",
                typeof(string),
                typeof(LinuxEnclosure).GetProperty("Model", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(LinuxEnclosure).GetField("<Model>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                nullable: true,
                maxLength: 450,
                sentinel: null);
            // `varchar` is non-Unicode, so characters outside the column's code page may not
            // survive a round trip.
            modelProperty.AddAnnotation("Relational:ColumnType", "varchar(300)");
            modelProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var oSReleaseInfo = runtimeEntityType.AddProperty(
                "OSReleaseInfo",
                typeof(decimal?),
                typeof(LinuxEnclosure).GetProperty("OSReleaseInfo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(LinuxEnclosure).GetField("<OSReleaseInfo>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            oSReleaseInfo.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            oSReleaseInfo.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as the other strings, but stored under a different column name.
            var oSVersion = runtimeEntityType.AddProperty(
                "OSVersion",
                typeof(string),
                typeof(LinuxEnclosure).GetProperty("OSVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(LinuxEnclosure).GetField("<OSVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                nullable: true,
                maxLength: 300,
                sentinel: null);
            // The column is `OperatingSystemVersion`, so queries written in SQL must use that name
            // rather than `OSVersion`.
            oSVersion.AddAnnotation("Relational:ColumnName", "OperatingSystemVersion");
            oSVersion.AddAnnotation("Relational:ColumnType", "varchar(300)");
            oSVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var powerInfo = runtimeEntityType.AddProperty(
                "PowerInfo",
                typeof(string),
                typeof(LinuxEnclosure).GetProperty("PowerInfo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(LinuxEnclosure).GetField("<PowerInfo>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                nullable: true,
                maxLength: 300,
                sentinel: null);
            powerInfo.AddAnnotation("Relational:ColumnType", "varchar(300)");
            powerInfo.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The last scalar property; it is also nullable and stored as `varchar(300)`.
            var systemSerialNumber = runtimeEntityType.AddProperty(
                "SystemSerialNumber",
                typeof(string),
                typeof(LinuxEnclosure).GetProperty("SystemSerialNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(LinuxEnclosure).GetField("<SystemSerialNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                nullable: true,
                maxLength: 300,
                sentinel: null);
            systemSerialNumber.AddAnnotation("Relational:ColumnType", "varchar(300)");
            systemSerialNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is `Id` alone; the change tracker uses it to tell one tracked
            // `LinuxEnclosure` from another.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // An index on `AssetId` alone, covering the column used by the foreign key that
            // `CreateForeignKey1` adds.
            var index = runtimeEntityType.AddIndex(
                new[] { assetId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links `LinuxEnclosure.AssetId` to the principal's `Id` key. The `FindProperty` and
        /// `FindKey` lookups depend on `Create` having already run for both entity types. `unique:
        /// true` makes the relationship one-to-one, so no two enclosures may share the same
        /// `AssetId`.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // `ClientSetNull` means deleting the principal is handled by EF for tracked dependents
            // rather than by a database cascade.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: true);

            // Adds the `Asset` navigation on the dependent side of the key.
            // `FieldDuringConstruction` makes EF set the backing field while materializing query
            // results, and use the property at other times.
            var asset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                typeof(LinuxEnclosure).GetProperty("Asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(LinuxEnclosure).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                PropertyAccessMode.FieldDuringConstruction);

            // Returned so the caller can wire the key into the rest of the model.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Runs after `Create` on the same entity type and fixes how it maps to the database.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query, view name and view schema leave the table as the only
            // mapping target, so queries and saves both go to `dbo.LinuxEnclosure`.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LinuxEnclosure");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps this table under migrations, so schema changes to it are scripted like
            // any other table.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
