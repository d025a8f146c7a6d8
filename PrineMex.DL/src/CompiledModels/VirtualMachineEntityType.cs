/*
 * Describes to Entity Framework Core's runtime model how the VirtualMachine domain class maps to
 * the dbo.VirtualMachines SQL Server table: its 27 properties and their columns, one key, three
 * indexes and three relationships. Create builds the entity type inside the RuntimeModel passed
 * in. The three CreateForeignKey methods then link it to principal entity types, finding
 * properties by name. CreateAnnotations adds the table-level mapping. Create must run before the
 * foreign key methods, since they look up AssetKey, DomainKey and ParentId on the entity type it
 * built, and each principal type must already have a key on its AssetId property.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PrineMex.DL;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static builders and no state of its own; everything they produce is stored in the
    /// RuntimeModel and the entity types handed to them.
    /// </summary>
    [EntityFrameworkInternal]
    public class VirtualMachineEntityType
    {
        /// <summary>
        /// Registers VirtualMachine under its full CLR type name, with a null baseEntityType
        /// meaning it has no base in the hierarchy, then adds properties, the primary key and
        /// indexes in that order. The returned entity type is what callers pass as
        /// declaringEntityType to the foreign key methods and to CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts agree with what follows: 27 AddProperty calls, 3 foreign keys, 3 unnamed
            // indexes and 1 key; keep them in step when adding or removing members.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.vCenter.VirtualMachine",
                typeof(global::PrineMex.Domain.vCenter.VirtualMachine),
                baseEntityType,
                propertyCount: 27,
                navigationCount: 4,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // The identity key. Because a new entity whose AssetId still holds the sentinel 0
            // counts as unset, the database supplies the value on insert; afterSaveBehavior Throw
            // makes changing it on an already saved entity fail on save. Reads and writes go
            // through the auto-property backing field, not the getter or setter.
            var AssetID = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The CLR name is AssetId while the column is AssetID; queries use the property name
            // and only SQL uses this column name.
            AssetID.AddAnnotation("Relational:ColumnName", "AssetID");
            // Maps the key to a SQL Server IDENTITY column, so the stored value comes from the
            // database and is read back after the insert.
            AssetID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Non-nullable foreign key to the principal in CreateForeignKey1, so every row must
            // hold an existing principal AssetId; it is accessed through the private field
            // assetKey.
            var AssetKey = runtimeEntityType.AddProperty(
                "AssetKey",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("AssetKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("assetKey", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // None keeps this non-key int from being treated as an identity or sequence column;
            // every other property below carries the same setting.
            AssetKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable enum property with no column type annotation, so its stored form follows
            // the provider's default mapping for the enum.
            var AssetType = runtimeEntityType.AddProperty(
                "AssetType",
                typeof(global::PrineMex.Utilities.BaseClasses.AssetTypes?),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("AssetType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_assetType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Sets the sentinel as whichever enum value converts from provider value 0, so that
            // value counts as "not set" for this property.
            AssetType.SetSentinelFromProviderValue(0);
            AssetType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable date accessed through the field createdDate.
            var CreatedDate = runtimeEntityType.AddProperty(
                "CreatedDate",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("CreatedDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("createdDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // SQL Server datetime rather than datetime2: it holds dates from 1753 onward with
            // about 3.33 ms precision, so finer times are rounded on save.
            CreatedDate.AddAnnotation("Relational:ColumnType", "datetime");
            CreatedDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Declared without nullable: true, so unlike the other strings here DateStamp is
            // required and its column does not accept null; 255 characters at most.
            var DateStamp = runtimeEntityType.AddProperty(
                "DateStamp",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("DateStamp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_dateStamp", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 255);
            DateStamp.AddAnnotation("Relational:ColumnName", "DateStamp");
            // The column type text carries no length; the 255-character limit is held by maxLength
            // above.
            DateStamp.AddAnnotation("Relational:ColumnType", "nvarchar");
            DateStamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable foreign key used by CreateForeignKey2; null means the row has no related
            // principal on that relationship.
            var DomainKey = runtimeEntityType.AddProperty(
                "DomainKey",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("DomainKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("domainKey", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            DomainKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 50 characters, accessed through the field username.
            var Username = runtimeEntityType.AddProperty(
                "Username",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("Username", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("username", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            Username.AddAnnotation("Relational:ColumnType", "nvarchar");
            Username.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IPList and the following IP are separate columns with separate backing fields,
            // ipList and _ipAddress.
            var IPList = runtimeEntityType.AddProperty(
                "IPList",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("IPList", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("ipList", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            IPList.AddAnnotation("Relational:ColumnType", "nvarchar");
            IPList.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Backed by the field _ipAddress even though the property and column are both named
            // IP.
            var IP = runtimeEntityType.AddProperty(
                "IP",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("IP", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_ipAddress", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            IP.AddAnnotation("Relational:ColumnName", "IP");
            IP.AddAnnotation("Relational:ColumnType", "nvarchar");
            IP.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable foreign key to the Esxi principal set up in CreateForeignKey3; null leaves
            // the machine without an EsxiParent.
            var ParentId = runtimeEntityType.AddProperty(
                "ParentId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("ParentId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_parentId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            ParentId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored through the auto-property backing field, so any logic in the HostName setter
            // is skipped when entities are materialized.
            var HostName = runtimeEntityType.AddProperty(
                "HostName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("HostName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("<HostName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            HostName.AddAnnotation("Relational:ColumnType", "nvarchar");
            HostName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // 36 characters fits a GUID in its canonical hyphenated text form, 32 hex digits plus
            // 4 hyphens.
            var SmbiosUuid = runtimeEntityType.AddProperty(
                "SmbiosUuid",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("SmbiosUuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_smbiosuuid", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 36);
            SmbiosUuid.AddAnnotation("Relational:ColumnType", "nvarchar");
            SmbiosUuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of up to 256 characters, one more than the 255 used elsewhere,
            // accessed through the field _bootManager.
            var BootManager = runtimeEntityType.AddProperty(
                "BootManager",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("BootManager", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_bootManager", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            BootManager.AddAnnotation("Relational:ColumnType", "nvarchar");
            BootManager.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional 50-character string accessed through the field _cluster.
            var Cluster = runtimeEntityType.AddProperty(
                "Cluster",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("Cluster", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_cluster", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            Cluster.AddAnnotation("Relational:ColumnType", "nvarchar");
            Cluster.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional 50-character string accessed through the field _firmwareType.
            var FirmwareType = runtimeEntityType.AddProperty(
                "FirmwareType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("FirmwareType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_firmwareType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            FirmwareType.AddAnnotation("Relational:ColumnType", "nvarchar");
            FirmwareType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional 50-character string accessed through the field hostSystem.
            var HostSystem = runtimeEntityType.AddProperty(
                "HostSystem",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("HostSystem", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("hostSystem", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            HostSystem.AddAnnotation("Relational:ColumnType", "nvarchar");
            HostSystem.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property, the field _provisionedSpaceInGB and the column ProvisionedSpaceInGB
            // have different names; LINQ uses TotalHardDrive, SQL uses the column name.
            var TotalHardDrive = runtimeEntityType.AddProperty(
                "TotalHardDrive",
                typeof(decimal?),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("TotalHardDrive", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_provisionedSpaceInGB", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                precision: 18,
                scale: 0);
            TotalHardDrive.AddAnnotation("Relational:ColumnName", "ProvisionedSpaceInGB");
            // Scale 0 keeps no fractional digits, so a value such as 120.5 cannot be stored with
            // its .5 part.
            TotalHardDrive.AddAnnotation("Relational:ColumnType", "decimal(18,0)");
            TotalHardDrive.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property RamSize maps to the column RamInMegaByte through the field
            // _ramInMegaByte.
            var RamSize = runtimeEntityType.AddProperty(
                "RamSize",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("RamSize", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_ramInMegaByte", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            RamSize.AddAnnotation("Relational:ColumnName", "RamInMegaByte");
            RamSize.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No column name or type annotation, so the column is MemoryTotalMB with the
            // provider's default int type.
            var MemoryTotalMB = runtimeEntityType.AddProperty(
                "MemoryTotalMB",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("MemoryTotalMB", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("memoryTotalMB", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            MemoryTotalMB.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Backed by the field _totalCores but stored in a column named CpuCores, since no
            // column name annotation overrides it.
            var CpuCores = runtimeEntityType.AddProperty(
                "CpuCores",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("CpuCores", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_totalCores", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            CpuCores.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // byte? stored as tinyint, so values are limited to 0 through 255; the column is named
            // MaxRuntimeCPU.
            var PeakCpu = runtimeEntityType.AddProperty(
                "PeakCpu",
                typeof(byte?),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("PeakCpu", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_maxRuntimeCPU", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            PeakCpu.AddAnnotation("Relational:ColumnName", "MaxRuntimeCPU");
            PeakCpu.AddAnnotation("Relational:ColumnType", "tinyint");
            PeakCpu.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same byte and tinyint limits as PeakCpu, stored in the column MaxRuntimeMemory.
            var PeakMemory = runtimeEntityType.AddProperty(
                "PeakMemory",
                typeof(byte?),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("PeakMemory", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_maxRuntimeMemory", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            PeakMemory.AddAnnotation("Relational:ColumnName", "MaxRuntimeMemory");
            PeakMemory.AddAnnotation("Relational:ColumnType", "tinyint");
            PeakMemory.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional 50-character string accessed through the field _toolRunningStatus.
            var ToolRunningStatus = runtimeEntityType.AddProperty(
                "ToolRunningStatus",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("ToolRunningStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_toolRunningStatus", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            ToolRunningStatus.AddAnnotation("Relational:ColumnType", "nvarchar");
            ToolRunningStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // byte? stored as tinyint in the column MaxRamSizeMB, so a size above 255 cannot be
            // represented.
            var MaxRamSize = runtimeEntityType.AddProperty(
                "MaxRamSize",
                typeof(byte?),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("MaxRamSize", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_maxRamSizeMB", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            MaxRamSize.AddAnnotation("Relational:ColumnName", "MaxRamSizeMB");
            MaxRamSize.AddAnnotation("Relational:ColumnType", "tinyint");
            MaxRamSize.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // long? mapped to bigint, giving a full 64-bit range.
            var FreePhysicalMemory = runtimeEntityType.AddProperty(
                "FreePhysicalMemory",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("FreePhysicalMemory", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_freePhysicalMemory", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            FreePhysicalMemory.AddAnnotation("Relational:ColumnType", "bigint");
            FreePhysicalMemory.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The local variable is named UUID but the property and column are Uuid; the value is
            // read through the auto-property backing field and holds up to 36 characters.
            var UUID = runtimeEntityType.AddProperty(
                "Uuid",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("Uuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("<Uuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 36);
            UUID.AddAnnotation("Relational:ColumnType", "nvarchar");
            UUID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional 50-character string accessed through the field _vmState.
            var VmState = runtimeEntityType.AddProperty(
                "VmState",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("VmState", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("_vmState", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            VmState.AddAnnotation("Relational:ColumnType", "nvarchar");
            VmState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key has to be added before it can be set as primary; it is a single-column key
            // on AssetID.
            var key = runtimeEntityType.AddKey(
                new[] { AssetID });
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique, unnamed indexes on each of the three foreign key columns, so many
            // machines may share the same AssetKey, DomainKey or ParentId. The index variable is
            // reassigned and never read, which is what the disabled warning 219 covers.
            var index = runtimeEntityType.AddIndex(
                new[] { AssetKey },
                name: null,
                unique: false);

            index = runtimeEntityType.AddIndex(
                new[] { DomainKey },
                name: null,
                unique: false);

            index = runtimeEntityType.AddIndex(
                new[] { ParentId },
                name: null,
                unique: false);

            // Returned so the caller can pass it on to the CreateForeignKey methods and
            // CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AssetKey to the principal's key on AssetId. That principal key must already exist
        /// on exactly that one property for FindKey to find it. Because the relationship is
        /// required and cascades, deleting the principal also deletes its VirtualMachine rows. Only
        /// the dependent-side navigation is added, so the principal gets no collection here.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetKey")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AssetId")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Adds the Asset reference on VirtualMachine, read and written through its
            // auto-property backing field.
            declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("Asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The foreign key is returned for the caller; the navigation has already been attached
            // to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links DomainKey to the principal's AssetId key. required is not set, so the relationship
        /// is optional. Restrict means a principal cannot be deleted while rows still point at it
        /// through DomainKey.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DomainKey")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AssetId")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict);

            // Adds a List<VirtualMachine> collection named VirtualMachines on the principal side.
            // Its property and backing field are looked up on DatastoreClusterDrsVmOverride.
            principalEntityType.AddNavigation("VirtualMachines",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.vCenter.VirtualMachine>),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.DatastoreClusterDrsVmOverride).GetProperty("VirtualMachines", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.DatastoreClusterDrsVmOverride).GetField("<VirtualMachines>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links ParentId to the principal's AssetId key using the default delete behavior, and the
        /// relationship is not required. It is the only relationship here with navigations on both
        /// ends.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ParentId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AssetId")! })!,
                principalEntityType);

            // The reference from a machine to its Esxi host, read and written through its
            // auto-property backing field.
            declaringEntityType.AddNavigation("EsxiParent",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.vCenter.Esxi),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("EsxiParent", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("<EsxiParent>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection on Esxi. Having both ends lets EF keep EsxiParent and
            // Esxi.VirtualMachines consistent when it fixes up tracked entities.
            principalEntityType.AddNavigation("VirtualMachines",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.vCenter.VirtualMachine>),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.Esxi).GetProperty("VirtualMachines", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.Esxi).GetField("<VirtualMachines>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Applies table-level mapping; call it on the entity type returned by Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view annotations mean the entity is mapped only to
            // the table below, not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with the table name below this places the entity in dbo.VirtualMachines.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "VirtualMachines");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turns off the OUTPUT clause when the SQL Server provider saves this table. Generated
            // values such as the AssetID identity are then read back with a different statement
            // form, which SQL Server needs, for instance, on tables that have triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
