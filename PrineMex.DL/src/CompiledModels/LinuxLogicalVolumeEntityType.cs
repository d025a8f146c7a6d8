/*
 * Describes to Entity Framework Core how LinuxLogicalVolume maps onto a SQL Server table, by
 * building its runtime metadata in code. Create registers the entity type with its nine scalar
 * properties, the RalvorixId primary key and an index on VolumeGroupRalvorixId. CreateForeignKey1
 * then links that column to the RalvorixId key of LinuxVolumeGroup and adds navigations on both
 * sides, and CreateAnnotations sets the table and schema. CreateForeignKey1 finds properties and
 * the principal key by name, so it can run only after Create has built this type and the volume
 * group type has its RalvorixId key. Each property is bound both to its public property and to its
 * auto-property backing field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using PrineMex.IDL;
using PrineMex.Domain.Linux;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static methods and keeps no state, so each call works on the RuntimeModel or
    /// entity type passed to it.
    /// </summary>
    [EntityFrameworkInternal]
    public class LinuxLogicalVolumeEntityType
    {
        /// <summary>
        /// baseEntityType stays null unless the caller sets up inheritance. The RuntimeEntityType
        /// returned here is the kind of object the other two methods expect as their entity-type
        /// argument.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match the members added below: nine properties, one key, one unnamed
            // index, one foreign key and one navigation on this side. They should be kept equal to
            // those members whenever a member is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxLogicalVolume",
                typeof(LinuxLogicalVolume),
                baseEntityType,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 9,
                complexPropertyCount: 0,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // RalvorixId is the identity key. ValueGenerated.OnAdd together with the
            // IdentityColumn strategy means SQL Server assigns the value on insert. The sentinel 0
            // marks an entity as not yet saved, so a new object must keep RalvorixId at 0.
            // PropertySaveBehavior.Throw makes any later change to a saved key fail instead of
            // being written.
            var ralvorixId = runtimeEntityType.AddProperty(
                "RalvorixId",
                typeof(int),
                propertyInfo: typeof(LinuxLogicalVolume).GetProperty("RalvorixId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxLogicalVolume).GetField("<RalvorixId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Each column carries two annotations, one for its SQL Server store type and one for
            // its value generation strategy. Here they are int and IdentityColumn, which go
            // together with the OnAdd setting above.
            ralvorixId.AddAnnotation("CompiledModel:Sidecar:/Metadata/Relational/ColumnCustomTypeSchema:0:", "int");
            ralvorixId.AddAnnotation("CompiledModel:Sidecar:/Relational/SqlServer/ValueGenerationStrategy:0:", SqlServerValueGenerationStrategy.IdentityColumn);

            // LvName is optional: nullable: true makes the column accept NULL. maxLength 500
            // matches the nvarchar(500) store type, so the two should change together. SQL Server
            // refuses a longer value when it is saved.
            var lvName = runtimeEntityType.AddProperty(
                "LvName",
                typeof(string),
                propertyInfo: typeof(LinuxLogicalVolume).GetProperty("LvName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxLogicalVolume).GetField("<LvName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 500,
                sentinel: null);
            lvName.AddAnnotation("CompiledModel:Sidecar:/Metadata/Relational/ColumnCustomTypeSchema:0:", "nvarchar(500)");
            // None means the database never supplies LvName, so the value written is whatever the
            // object holds.
            lvName.AddAnnotation("CompiledModel:Sidecar:/Relational/SqlServer/ValueGenerationStrategy:0:", SqlServerValueGenerationStrategy.None);

            // CreationTime is stored as datetime2(7), which keeps 100-nanosecond precision and the full
            // DateTime range.
            var lvTime = runtimeEntityType.AddProperty(
                "CreationTime",
                typeof(DateTime?),
                propertyInfo: typeof(LinuxLogicalVolume).GetProperty("CreationTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxLogicalVolume).GetField("<CreationTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            lvTime.AddAnnotation("CompiledModel:Sidecar:/Metadata/Relational/ColumnCustomTypeSchema:0:", "datetime2(7)");
            lvTime.AddAnnotation("CompiledModel:Sidecar:/Relational/SqlServer/ValueGenerationStrategy:0:", SqlServerValueGenerationStrategy.None);

            // LvUuid follows the same pattern as LvName: an optional nvarchar(500) column that is
            // written as given.
            var lvUuid = runtimeEntityType.AddProperty(
                "LvUuid",
                typeof(string),
                propertyInfo: typeof(LinuxLogicalVolume).GetProperty("LvUuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxLogicalVolume).GetField("<LvUuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 500,
                sentinel: null);
            lvUuid.AddAnnotation("CompiledModel:Sidecar:/Metadata/Relational/ColumnCustomTypeSchema:0:", "nvarchar(500)");
            lvUuid.AddAnnotation("CompiledModel:Sidecar:/Relational/SqlServer/ValueGenerationStrategy:0:", SqlServerValueGenerationStrategy.None);

            // LastChanged is a plain DateTime with no nullable flag, so its column is NOT NULL. An
            // object that never sets it stores default(DateTime), which is also the sentinel given
            // here.
            var lvTime2 = runtimeEntityType.AddProperty(
                "LastChanged",
                typeof(DateTime),
                propertyInfo: typeof(LinuxLogicalVolume).GetProperty("LastChanged", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxLogicalVolume).GetField("<LastChanged>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            lvTime2.AddAnnotation("CompiledModel:Sidecar:/Metadata/Relational/ColumnCustomTypeSchema:0:", "datetime2(7)");
            lvTime2.AddAnnotation("CompiledModel:Sidecar:/Relational/SqlServer/ValueGenerationStrategy:0:", SqlServerValueGenerationStrategy.None);

            // VgId is a separate string column and takes no part in the key or the foreign key;
            // the link to the volume group goes through VolumeGroupRalvorixId.
            var vgId = runtimeEntityType.AddProperty(
                "VgId",
                typeof(string),
                propertyInfo: typeof(LinuxLogicalVolume).GetProperty("VgId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxLogicalVolume).GetField("<VgId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 500,
                sentinel: null);
            vgId.AddAnnotation("CompiledModel:Sidecar:/Metadata/Relational/ColumnCustomTypeSchema:0:", "nvarchar(500)");
            vgId.AddAnnotation("CompiledModel:Sidecar:/Relational/SqlServer/ValueGenerationStrategy:0:", SqlServerValueGenerationStrategy.None);

            // TimeSinceLastPoll maps a nullable long to bigint, so the whole Int64 range fits and
            // null stays distinct from 0.
            var timeSinceLastPoll = runtimeEntityType.AddProperty(
                "TimeSinceLastPoll",
                typeof(long?),
                propertyInfo: typeof(LinuxLogicalVolume).GetProperty("TimeSinceLastPoll", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxLogicalVolume).GetField("<TimeSinceLastPoll>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            timeSinceLastPoll.AddAnnotation("CompiledModel:Sidecar:/Metadata/Relational/ColumnCustomTypeSchema:0:", "bigint");
            timeSinceLastPoll.AddAnnotation("CompiledModel:Sidecar:/Relational/SqlServer/ValueGenerationStrategy:0:", SqlServerValueGenerationStrategy.None);

            // Variant is another optional nvarchar(500) column, limited to 500 characters like
            // LvName.
            var variant = runtimeEntityType.AddProperty(
                "Variant",
                typeof(string),
                propertyInfo: typeof(LinuxLogicalVolume).GetProperty("Variant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxLogicalVolume).GetField("<Variant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 500,
                sentinel: null);
            variant.AddAnnotation("CompiledModel:Sidecar:/Metadata/Relational/ColumnCustomTypeSchema:0:", "nvarchar(500)");
            variant.AddAnnotation("CompiledModel:Sidecar:/Relational/SqlServer/ValueGenerationStrategy:0:", SqlServerValueGenerationStrategy.None);

            // VolumeGroupRalvorixId holds the foreign key value. It is a non-nullable int, which
            // matches the required relationship set up in CreateForeignKey1. When a volume is
            // attached through its VolumeGroup navigation, EF fills this value from the group's
            // key.
            var volumeGroupRalvorixId = runtimeEntityType.AddProperty(
                "VolumeGroupRalvorixId",
                typeof(int),
                propertyInfo: typeof(LinuxLogicalVolume).GetProperty("VolumeGroupRalvorixId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxLogicalVolume).GetField("<VolumeGroupRalvorixId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            volumeGroupRalvorixId.AddAnnotation("CompiledModel:Sidecar:/Relational/SqlServer/ValueGenerationStrategy:0:", SqlServerValueGenerationStrategy.None);

            // The key holds only ralvorixId, so rows are told apart by that identity value alone.
            // SetPrimaryKey must come after AddKey because it takes the key object that AddKey
            // returns.
            var key = runtimeEntityType.AddKey(
                new[] { ralvorixId });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed, non-unique index on the foreign key column speeds up finding all
            // volumes of one group, for example when a group's LinuxLogicalVolumes are loaded.
            // Many volumes can share one value.
            var index = runtimeEntityType.AddIndex(
                new[] { volumeGroupRalvorixId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Takes this entity type as declaringEntityType and the volume group type as
        /// principalEntityType. The null-forgiving operators take both RalvorixId lookups as found,
        /// so both types must already carry those properties and the key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent column VolumeGroupRalvorixId is matched to the volume group's
            // RalvorixId key. Because the link is required and the delete behavior is Cascade,
            // deleting a volume group also deletes its logical volumes. unique: false lets one
            // group own many volumes.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VolumeGroupRalvorixId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("RalvorixId")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false,
                ownership: false);

            // VolumeGroup sits on the dependent side (onDependent: true) and is a single reference
            // to the owning LinuxVolumeGroup.
            var volumeGroup = declaringEntityType.AddNavigation("VolumeGroup",
                runtimeForeignKey,
                onDependent: true,
                typeof(LinuxVolumeGroup),
                propertyInfo: typeof(LinuxLogicalVolume).GetProperty("VolumeGroup", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxLogicalVolume).GetField("<VolumeGroup>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // LinuxLogicalVolumes is the inverse collection on LinuxVolumeGroup, bound to a
            // List<LinuxLogicalVolume>. Because both navigations share runtimeForeignKey, a change
            // to either side lets tracked entities keep the other side and the foreign key value
            // in step.
            var linuxLogicalVolumes = principalEntityType.AddNavigation("LinuxLogicalVolumes",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<LinuxLogicalVolume>),
                propertyInfo: typeof(LinuxVolumeGroup).GetProperty("LinuxLogicalVolumes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxVolumeGroup).GetField("<LinuxLogicalVolumes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The foreign key is returned with both navigations already attached to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping for the table itself and is applied to the entity type that
        /// Create returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view settings leave the plain table as the only
            // source for queries and saves.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with the table name below, this sends every query and insert to
            // dbo.LinuxLogicalVolume, so changing either value moves all reads and writes to
            // another table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LinuxLogicalVolume");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false keeps this table under migrations, so changes to its columns are scripted like
            // those of any other mapped table.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
