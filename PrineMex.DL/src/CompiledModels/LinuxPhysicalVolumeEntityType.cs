/*
 * Registers the LinuxPhysicalVolume entity with an Entity Framework Core runtime model: its mapped
 * properties and their SQL Server column types, an int primary key, an index on VolumeGroupId, a
 * required cascading link to LinuxVolumeGroup, and table-level relational annotations. Create must
 * run first because CreateForeignKey1 finds this entity's properties by name. CreateForeignKey1
 * also needs the LinuxVolumeGroup entity type to exist already, with a key on its Id property.
 * CreateAnnotations then attaches the table mapping. Each property binds through reflection to a
 * public declared instance property and its auto-property backing field.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Reflection;
using BindingFlags = System.Reflection.BindingFlags;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class LinuxPhysicalVolumeEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The capacity counts must match what is added below: 9 properties (Id through
            // VolumeGroupId), 1 key, 1 unnamed index, 1 foreign key, and 1 navigation on this
            // type. The PhysicalVolumes collection is added to the principal type, so it is not
            // counted here.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxPhysicalVolume",
                typeof(LinuxPhysicalVolume),
                baseEntityType,
                propertyCount: 9,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The database assigns Id on insert. The sentinel of 0 marks an unset key, so an
            // entity with Id 0 is inserted without a value. Throw after save means a tracked
            // entity's Id cannot be changed once it is persisted.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(LinuxPhysicalVolume).GetProperty("Id", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(LinuxPhysicalVolume).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // Identity seed 1 and increment 1, so the first row gets Id 1 and each later row gets
            // the next integer.
            id.AddAnnotation("SqlServer:Identity", "1, 1");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // ComputerId is a nullable long stored as decimal(15,0). The column holds whole
            // numbers of at most 15 digits, far fewer than the 19 digits a long can carry.
            var computerId = runtimeEntityType.AddProperty(
                "ComputerId",
                typeof(long?),
                propertyInfo: typeof(LinuxPhysicalVolume).GetProperty("ComputerId", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(LinuxPhysicalVolume).GetField("<ComputerId>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            computerId.AddAnnotation("Relational:ColumnType", "decimal(15,0)");
            // Strategy None keeps SQL Server from treating this numeric column as an identity or
            // sequence column.
            computerId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Device is optional text. The 500-character limit is enforced both in the model and
            // in the nvarchar(500) column.
            var device = runtimeEntityType.AddProperty(
                "Device",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalVolume).GetProperty("Device", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(LinuxPhysicalVolume).GetField("<Device>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 500);
            device.AddAnnotation("Relational:ColumnType", "nvarchar(500)");
            device.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastScan is a required DateTime whose sentinel is default(DateTime), year 1. The SQL
            // Server datetime column type starts at the year 1753, so a value left at that default
            // lies outside the column's range.
            var lastScan = runtimeEntityType.AddProperty(
                "LastScan",
                typeof(DateTime),
                propertyInfo: typeof(LinuxPhysicalVolume).GetProperty("LastScan", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(LinuxPhysicalVolume).GetField("<LastScan>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            lastScan.AddAnnotation("Relational:ColumnType", "datetime");
            lastScan.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalVolume).GetProperty("Name", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(LinuxPhysicalVolume).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 500);
            name.AddAnnotation("Relational:ColumnType", "nvarchar(500)");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ScanClosed and Scanned use the same nullable long to decimal(15,0) mapping as
            // ComputerId, with the same 15-digit range.
            var scanClosed = runtimeEntityType.AddProperty(
                "ScanClosed",
                typeof(long?),
                propertyInfo: typeof(LinuxPhysicalVolume).GetProperty("ScanClosed", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(LinuxPhysicalVolume).GetField("<ScanClosed>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            scanClosed.AddAnnotation("Relational:ColumnType", "decimal(15,0)");
            scanClosed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var scanned = runtimeEntityType.AddProperty(
                "Scanned",
                typeof(long?),
                propertyInfo: typeof(LinuxPhysicalVolume).GetProperty("Scanned", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(LinuxPhysicalVolume).GetField("<Scanned>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            scanned.AddAnnotation("Relational:ColumnType", "decimal(15,0)");
            scanned.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ScanResult is optional text capped at 500 characters, like Device and Name.
            var scanResult = runtimeEntityType.AddProperty(
                "ScanResult",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalVolume).GetProperty("ScanResult", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(LinuxPhysicalVolume).GetField("<ScanResult>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 500);
            scanResult.AddAnnotation("Relational:ColumnType", "nvarchar(500)");
            scanResult.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VolumeGroupId is the non-nullable foreign key to LinuxVolumeGroup. It has no column
            // type annotation, so the provider's default int mapping applies.
            var volumeGroupId = runtimeEntityType.AddProperty(
                "VolumeGroupId",
                typeof(int),
                propertyInfo: typeof(LinuxPhysicalVolume).GetProperty("VolumeGroupId", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(LinuxPhysicalVolume).GetField("<VolumeGroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: 0);
            volumeGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is Id alone. SetPrimaryKey must follow AddKey because it takes the
            // key object that AddKey returns.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on VolumeGroupId backs the foreign key added in
            // CreateForeignKey1, so finding a group's volumes does not scan the whole table.
            var index = runtimeEntityType.AddIndex(
                new[] { volumeGroupId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Builds the relationship from this entity's VolumeGroupId to the principal's Id key. The
        /// null-forgiving operators assume both lookups succeed, so Create for both types must
        /// already have run. Cascade delete removes a group's physical volumes along with it.
        /// Required means every physical volume must belong to a group.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VolumeGroupId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // This is the reference navigation on the dependent side, so a LinuxPhysicalVolume
            // exposes its single owning LinuxVolumeGroup.
            var volumeGroup = declaringEntityType.AddNavigation("VolumeGroup",
                runtimeForeignKey,
                onDependent: true,
                typeof(LinuxVolumeGroup),
                propertyInfo: typeof(LinuxPhysicalVolume).GetProperty("VolumeGroup", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(LinuxPhysicalVolume).GetField("<VolumeGroup>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            // This is the inverse collection on LinuxVolumeGroup, typed as List of
            // LinuxPhysicalVolume. It is bound to that class's own property and backing field, not
            // to this entity's.
            var physicalVolumes = principalEntityType.AddNavigation("PhysicalVolumes",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<LinuxPhysicalVolume>),
                propertyInfo: typeof(LinuxVolumeGroup).GetProperty("PhysicalVolumes", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(LinuxVolumeGroup).GetField("<PhysicalVolumes>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            // The foreign key is returned so the caller can keep a reference to the relationship
            // object.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table LinuxPhysicalVolume with a null schema, so the database's
        /// default schema applies. The null function, SQL query and view annotations mean it is not
        /// mapped to any of those. The false flag keeps the table included in migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LinuxPhysicalVolume");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
