/*
 * Describes, as ready-built EF Core runtime metadata, how the AzureVirtualMachine entity maps to a
 * relational table with SQL Server column types and value generation. Create registers the entity
 * type with its 29 scalar properties, primary key and two indexes, and returns it.
 * CreateForeignKey1 and CreateForeignKey2 then find properties on that returned type by name and
 * link them to principal types that already have an "Id" key, so Create must run first.
 * CreateAnnotations adds table-level settings to the same object. The only shared state is the
 * RuntimeModel and the RuntimeEntityType objects passed between these static calls.
 */
namespace PrineMex.DL.CompiledModels
{
    using PrineMex.Domain;
    using PrineMex.Domain.AzureScanning;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>
    /// Holds only static factory methods, so nothing here is instantiated and all state lives in
    /// the metadata objects passed in and out. The EntityFrameworkInternal attribute marks it as
    /// part of EF Core's internal API surface, and EF's analyzer warns when application code
    /// references such types.
    /// </summary>
    [EntityFrameworkInternal]
    public class AzureVirtualMachineEntityType
    {
        /// <summary>
        /// Registers the entity type on the model and returns it for the foreign-key and annotation
        /// methods. baseEntityType defaults to null, which makes the type the root of its own
        /// hierarchy. Members declared on AzureBaseType are mapped here as ordinary columns of this
        /// type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The count arguments size the metadata collections in advance, so keep them in step
            // with the calls below when adding or removing members. propertyCount 29 equals the
            // AddProperty calls, foreignKeyCount 2 equals CreateForeignKey1 and CreateForeignKey2,
            // unnamedIndexCount 2 equals the two AddIndex calls, and keyCount 1 equals the single
            // AddKey.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureScanning.AzureVirtualMachine",
                typeof(AzureVirtualMachine),
                baseEntityType,
                propertyCount: 29,
                navigationCount: 4,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ValueGenerated.OnAdd with sentinel 0 makes EF treat an entity whose Id is still 0 as
            // new and take its Id from the database on insert. For example, adding a VM with Id 0
            // leaves it holding the new identity value after SaveChanges.
            // PropertySaveBehavior.Throw makes changing Id on an already saved entity raise an
            // exception at save time. The reflection lookups use AzureBaseType because
            // DeclaredOnly does not find inherited members when searching AzureVirtualMachine.
            var ID = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(AzureBaseType).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureBaseType).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGeneratorFactory: null,
                sentinel: 0);
            // Ties the OnAdd generation to a SQL Server IDENTITY column. Every other property in
            // this file gets None, so Id is the only value the database generates this way.
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // A non-nullable int that CreateForeignKey1 turns into the required foreign key behind
            // the Subscription navigation. Create also indexes it below. It passes no
            // valueGenerated argument, so nothing generates it and the caller must set it.
            var SourceInstanceID = runtimeEntityType.AddProperty(
                "SourceInstanceID",
                typeof(int),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("SourceInstanceID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<SourceInstanceID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGeneratorFactory: null,
                sentinel: 0);
            SourceInstanceID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Tag passes no nullable: true, so unlike most strings in this file it is non-nullable
            // in the model. It is declared on AzureBaseType and holds up to 500 characters.
            var Tag = runtimeEntityType.AddProperty(
                "Tag",
                typeof(string),
                propertyInfo: typeof(AzureBaseType).GetProperty("Tag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureBaseType).GetField("<Tag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 500);
            // varchar stores non-Unicode text, so under a non-UTF-8 collation, characters outside
            // the database code page may not survive a round trip. This holds for every varchar
            // string column in the file, and each one pairs the type with its own maxLength.
            Tag.AddAnnotation("Relational:ColumnType", "varchar");
            Tag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of up to 255 characters. Null is allowed both on the entity and in
            // the column, and this holds for every string below that passes nullable: true.
            var AzureVMId = runtimeEntityType.AddProperty(
                "AzureVMId",
                typeof(string),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("AzureVMId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<AzureVMId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            AzureVMId.AddAnnotation("Relational:ColumnType", "varchar");
            AzureVMId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var AzureVMName = runtimeEntityType.AddProperty(
                "AzureVMName",
                typeof(string),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("AzureVMName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<AzureVMName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            AzureVMName.AddAnnotation("Relational:ColumnType", "varchar");
            AzureVMName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var AzureVMOsAuthenticationType = runtimeEntityType.AddProperty(
                "AzureVMOsAuthenticationType",
                typeof(string),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("AzureVMOsAuthenticationType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<AzureVMOsAuthenticationType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            AzureVMOsAuthenticationType.AddAnnotation("Relational:ColumnType", "varchar");
            AzureVMOsAuthenticationType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var AzureVMOsName = runtimeEntityType.AddProperty(
                "AzureVMOsName",
                typeof(string),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("AzureVMOsName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<AzureVMOsName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            AzureVMOsName.AddAnnotation("Relational:ColumnType", "varchar");
            AzureVMOsName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // At 25 characters, this is one of the tightest limits in the file, and only
            // AzureVMSize's 20 is smaller. With SQL Server's default settings, a longer value
            // makes the insert or update fail with a truncation error rather than being cut short.
            var AzureVMPlanPublisher = runtimeEntityType.AddProperty(
                "AzureVMPlanPublisher",
                typeof(string),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("AzureVMPlanPublisher", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<AzureVMPlanPublisher>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 25);
            AzureVMPlanPublisher.AddAnnotation("Relational:ColumnType", "varchar");
            AzureVMPlanPublisher.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The boolean flags use ValueGenerated.Never with sentinel false. Nothing generates
            // them, so false is stored as a real value, and the same pattern applies to the next
            // two flags.
            var CheckFullAzureVmDetailsSpecified = runtimeEntityType.AddProperty(
                "CheckFullAzureVmDetailsSpecified",
                typeof(bool),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("CheckFullAzureVmDetailsSpecified", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<CheckFullAzureVmDetailsSpecified>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            CheckFullAzureVmDetailsSpecified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var DatadisksSpecified = runtimeEntityType.AddProperty(
                "DatadisksSpecified",
                typeof(bool),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("DatadisksSpecified", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<DatadisksSpecified>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            DatadisksSpecified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var BootDiagnosticsEnabled = runtimeEntityType.AddProperty(
                "BootDiagnosticsEnabled",
                typeof(bool),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("BootDiagnosticsEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<BootDiagnosticsEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            BootDiagnosticsEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable DateTime mapped to SQL Server datetime, which rounds to steps of .000,
            // .003 or .007 seconds and cannot store dates before 1753. For example, 12:00:00.005
            // reads back as 12:00:00.007, and DateTime.MinValue cannot be saved, while null is
            // stored as NULL.
            var DateStamp = runtimeEntityType.AddProperty(
                "DateStamp",
                typeof(DateTime?),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("DateStamp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<DateStamp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            DateStamp.AddAnnotation("Relational:ColumnType", "datetime");
            DateStamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var InstanceView = runtimeEntityType.AddProperty(
                "InstanceView",
                typeof(string),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("InstanceView", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<InstanceView>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            InstanceView.AddAnnotation("Relational:ColumnType", "varchar");
            InstanceView.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var LastRunPowerStateVms = runtimeEntityType.AddProperty(
                "LastRunPowerStateVms",
                typeof(string),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("LastRunPowerStateVms", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<LastRunPowerStateVms>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            LastRunPowerStateVms.AddAnnotation("Relational:ColumnType", "varchar");
            LastRunPowerStateVms.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The int counters use ValueGenerated.Never with sentinel 0, so 0 is stored as a real
            // count. For example, a VM with no data disks saves MaxDataDiskCount as 0, and the
            // same applies to MaxMemoryInMB, NetworkInterfacesCount and ProcessorsCount.
            var MaxDataDiskCount = runtimeEntityType.AddProperty(
                "MaxDataDiskCount",
                typeof(int),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("MaxDataDiskCount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<MaxDataDiskCount>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            MaxDataDiskCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var MaxMemoryInMB = runtimeEntityType.AddProperty(
                "MaxMemoryInMB",
                typeof(int),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("MaxMemoryInMB", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<MaxMemoryInMB>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            MaxMemoryInMB.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like Tag, Name comes from AzureBaseType and is non-nullable in the model, with a
            // 255-character limit.
            var Name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(AzureBaseType).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureBaseType).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 255);
            Name.AddAnnotation("Relational:ColumnType", "varchar");
            Name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var NetworkInterfacesCount = runtimeEntityType.AddProperty(
                "NetworkInterfacesCount",
                typeof(int),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("NetworkInterfacesCount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<NetworkInterfacesCount>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            NetworkInterfacesCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ProcessorsCount = runtimeEntityType.AddProperty(
                "ProcessorsCount",
                typeof(int),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("ProcessorsCount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<ProcessorsCount>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            ProcessorsCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var AzureUserId = runtimeEntityType.AddProperty(
                "AzureUserId",
                typeof(string),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("AzureUserId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<AzureUserId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            AzureUserId.AddAnnotation("Relational:ColumnType", "varchar");
            AzureUserId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AzureVMSize has the smallest string limit in the file, at 20 characters.
            var AzureVMSize = runtimeEntityType.AddProperty(
                "AzureVMSize",
                typeof(string),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("AzureVMSize", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<AzureVMSize>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20);
            AzureVMSize.AddAnnotation("Relational:ColumnType", "varchar");
            AzureVMSize.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var AzureUserType = runtimeEntityType.AddProperty(
                "AzureUserType",
                typeof(string),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("AzureUserType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<AzureUserType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            AzureUserType.AddAnnotation("Relational:ColumnType", "varchar");
            AzureUserType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This optional 50-character string is separate from the int AzureResourceGroupIdFk
            // below. Only that int property takes part in the relationship built by
            // CreateForeignKey2.
            var AzureResourceGroupId = runtimeEntityType.AddProperty(
                "AzureResourceGroupId",
                typeof(string),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("AzureResourceGroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<AzureResourceGroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            AzureResourceGroupId.AddAnnotation("Relational:ColumnType", "varchar");
            AzureResourceGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Os and Source are also declared on AzureBaseType, so they are looked up there. Both
            // are nullable with a 50-character limit.
            var Os = runtimeEntityType.AddProperty(
                "Os",
                typeof(string),
                propertyInfo: typeof(AzureBaseType).GetProperty("Os", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureBaseType).GetField("<Os>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            Os.AddAnnotation("Relational:ColumnType", "varchar");
            Os.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Source = runtimeEntityType.AddProperty(
                "Source",
                typeof(string),
                propertyInfo: typeof(AzureBaseType).GetProperty("Source", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureBaseType).GetField("<Source>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            Source.AddAnnotation("Relational:ColumnType", "varchar");
            Source.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Role is stored as a plain int that is never generated.
            var Role = runtimeEntityType.AddProperty(
                "Role",
                typeof(int),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("Role", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<Role>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            Role.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The int foreign-key column used by CreateForeignKey2 and indexed in Create. The
            // Cosmos:PropertyName annotation matters only under the Cosmos provider, where it
            // names the JSON property after the CLR property, and the SQL Server column mapping
            // does not use it.
            var AzureResourceGroupIdFk = runtimeEntityType.AddProperty(
                "AzureResourceGroupIdFk",
                typeof(int),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("AzureResourceGroupIdFk", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<AzureResourceGroupIdFk>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            AzureResourceGroupIdFk.AddAnnotation("Cosmos:PropertyName", "AzureResourceGroupIdFk");
            AzureResourceGroupIdFk.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var AzureResourceGroupType = runtimeEntityType.AddProperty(
                "AzureResourceGroupType",
                typeof(string),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("AzureResourceGroupType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<AzureResourceGroupType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            AzureResourceGroupType.AddAnnotation("Relational:ColumnType", "varchar");
            AzureResourceGroupType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PropertyAccessMode.Property makes EF read and write this value through the public
            // getter and setter instead of the backing field, so any logic in those accessors runs
            // on load and save. The other properties here keep the default access mode.
            // SyncClientSearch is the longest string in the file at 2000 characters.
            var SyncClientSearch = runtimeEntityType.AddProperty(
                "SyncClientSearch",
                typeof(string),
                propertyInfo: typeof(AzureBaseType).GetProperty("SyncClientSearch", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureBaseType).GetField("<SyncClientSearch>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Property,
                nullable: true,
                maxLength: 2000);
            SyncClientSearch.AddAnnotation("Cosmos:PropertyName", "SyncClientSearch");
            SyncClientSearch.AddAnnotation("Relational:ColumnType", "varchar");
            SyncClientSearch.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A single-column key on Id. It must exist before SetPrimaryKey is called, because
            // that call takes the key object returned here.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on SourceInstanceID, the column behind the first foreign key.
            // AddIndex is given no unique flag.
            var index = runtimeEntityType.AddIndex(
                new[] { SourceInstanceID });

            // A second non-unique index, on AzureResourceGroupIdFk, the column behind the second
            // foreign key.
            var index0 = runtimeEntityType.AddIndex(
                new[] { AzureResourceGroupIdFk });

            // The caller passes this object on to CreateForeignKey1, CreateForeignKey2 and
            // CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links SourceInstanceID to the principal's key on "Id". Create must already have run on
        /// declaringEntityType, and the principal must already have that key, because both are
        /// found by name here. required: true means each VM must reference an existing principal
        /// row. Cascade means deleting that principal also deletes its VMs.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SourceInstanceID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation sits on the dependent (onDependent: true) and is typed Asset, so a
            // VM's Subscription property loads the row that SourceInstanceID points to. This
            // method adds no inverse collection on the principal.
            var subscription = declaringEntityType.AddNavigation("Subscription",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                propertyInfo: typeof(AzureVirtualMachine).GetProperty("Subscription", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureVirtualMachine).GetField("<Subscription>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The caller gets the foreign key back to finish wiring the model.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links AzureResourceGroupIdFk to the principal's "Id" key, with the same ordering
        /// requirements as CreateForeignKey1. Because the relationship is required with Cascade
        /// delete, deleting a principal row removes every VM that references it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AzureResourceGroupIdFk") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Here the navigation goes on the principal (onDependent: false), as a
            // List<AzureVirtualMachine> holding every VM whose AzureResourceGroupIdFk equals that
            // principal's Id. Its property and field are read from ResourceGroup, so the principal
            // passed in must be the entity type for ResourceGroup. No reference navigation back
            // from the VM is added here.
            var virtualMachines = principalEntityType.AddNavigation("VirtualMachines",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AzureVirtualMachine>),
                propertyInfo: typeof(ResourceGroup).GetProperty("VirtualMachines", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ResourceGroup).GetField("<VirtualMachines>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Returned like the first foreign key so the caller can finish wiring the model.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches provider-level settings to the type that Create returned. It touches no
        /// properties, so it does not depend on the foreign keys being created first.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The Cosmos annotations matter only if the model is used with the Cosmos provider. A
            // null container name leaves the choice of container to that provider, while the
            // database name is a fixed string.
            runtimeEntityType.AddAnnotation("Cosmos:ContainerName", null);
            runtimeEntityType.AddAnnotation("Cosmos:DatabaseName", "RalvorixDBDEV");
            // A null schema means the database's default schema is used, and the table is named
            // after the entity.
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AzureVirtualMachine");
            // With a null view name and view schema, the entity maps to the table alone and not to
            // a view. IsTableExcludedFromMigrations set to false keeps the table under migrations,
            // which create and alter it.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
