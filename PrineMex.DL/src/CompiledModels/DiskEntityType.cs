/*
 * Describes how the Disk domain class maps to the SQL Server table Azure.Disk, as EF Core runtime
 * metadata that needs no model building at startup. Create registers the entity type with its
 * fourteen properties, primary key and index. CreateForeignKey1 links it to the ResourceGroup
 * entity, and CreateAnnotations sets the table mapping. Create must run before CreateForeignKey1,
 * because the foreign key looks up the ResourceGroupId property by name. Six of the properties are
 * declared on AzureBaseType, and the rest are declared on Disk itself.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Microsoft.Data.SqlClient;

    /// <summary>
    /// Holds only static factory methods and keeps no state; each call works on the RuntimeModel or
    /// entity types passed to it.
    /// </summary>
    [EntityFrameworkInternal]
    public class DiskEntityType
    {
        /// <summary>
        /// Returns the entity type with all its scalar properties, the primary key on Id and the
        /// index on ResourceGroupId; relationships and table annotations are added later by the
        /// other two methods.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity type's internal collections, so they must match the calls
            // below: fourteen AddProperty calls, one foreign key (added by CreateForeignKey1), one
            // unnamed index and one key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureScanning.Disk",
                typeof(global::PrineMex.Domain.AzureScanning.Disk),
                baseEntityType,
                propertyCount: 14,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Inherited members are reflected on AzureBaseType rather than Disk, because
            // BindingFlags.DeclaredOnly finds only members declared on the type queried. The
            // "<Id>k__BackingField" name is the C# auto-property backing field, which EF can read
            // and write directly.
            var iD = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // With a sentinel of 0, an entity whose Id is still 0 counts as new, so SQL Server
            // assigns the value through the identity column. Because of
            // PropertySaveBehavior.Throw, changing Id after it is saved throws instead of updating
            // the key.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AzureId has no nullable flag, so it is required, unlike most of the string columns
            // below.
            var azureID = runtimeEntityType.AddProperty(
                "AzureId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("AzureId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<AzureId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 500);
            // varchar makes the column non-Unicode, so characters outside the column's code page
            // are not kept exactly; the same holds for every other varchar column here.
            azureID.AddAnnotation("Relational:ColumnType", "varchar");
            // None marks a column as having no identity or sequence behaviour; EF writes whatever
            // value the entity holds.
            azureID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var azureOSType = runtimeEntityType.AddProperty(
                "AzureOSType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetProperty("AzureOSType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetField("<AzureOSType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 25);
            azureOSType.AddAnnotation("Relational:ColumnType", "varchar");
            azureOSType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var azureProvisioningState = runtimeEntityType.AddProperty(
                "AzureProvisioningState",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetProperty("AzureProvisioningState", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetField("<AzureProvisioningState>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 25);
            azureProvisioningState.AddAnnotation("Relational:ColumnType", "varchar");
            azureProvisioningState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var azureType = runtimeEntityType.AddProperty(
                "AzureType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("AzureType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<AzureType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 255);
            azureType.AddAnnotation("Relational:ColumnType", "varchar");
            azureType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The local variable is called azureZones, but the mapped property and column are
            // ZonesInternal, a 25-character nullable string on Disk.
            var azureZones = runtimeEntityType.AddProperty(
                "ZonesInternal",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetProperty("ZonesInternal", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetField("<ZonesInternal>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 25);
            azureZones.AddAnnotation("Relational:ColumnType", "varchar");
            azureZones.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var containedDatabaseName = runtimeEntityType.AddProperty(
                "ContainedDatabaseName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("ContainedDatabaseName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<ContainedDatabaseName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            containedDatabaseName.AddAnnotation("Relational:ColumnType", "varchar");
            containedDatabaseName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var defaultLocation = runtimeEntityType.AddProperty(
                "DefaultLocation",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("DefaultLocation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<DefaultLocation>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            defaultLocation.AddAnnotation("Relational:ColumnType", "varchar");
            defaultLocation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DiskIops has no column type annotation, so the provider's default mapping for a
            // nullable int is used.
            var diskIops = runtimeEntityType.AddProperty(
                "DiskIops",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetProperty("DiskIops", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetField("<DiskIops>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            diskIops.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ResourceGroupId is a non-nullable int, so every disk row must point at a resource
            // group; its sentinel of 0 marks a value that has not been set.
            var resourceGroupID = runtimeEntityType.AddProperty(
                "ResourceGroupId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetProperty("ResourceGroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetField("<ResourceGroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // Column name and property name are the same here, so this annotation only pins the
            // name explicitly.
            resourceGroupID.AddAnnotation("Relational:ColumnName", "ResourceGroupId");
            resourceGroupID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var storageTier = runtimeEntityType.AddProperty(
                "StorageTier",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetProperty("StorageTier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetField("<StorageTier>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 25);
            storageTier.AddAnnotation("Relational:ColumnType", "varchar");
            storageTier.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Both the CLR property and the backing field are named SubscriptionID, but the column
            // is SubscriptionId (see the annotation below).
            var subscriptionID = runtimeEntityType.AddProperty(
                "SubscriptionID",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("SubscriptionID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<SubscriptionID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Property,
                nullable: true,
                maxLength: 2000);
            subscriptionID.AddAnnotation("Relational:ColumnName", "SubscriptionId");
            subscriptionID.AddAnnotation("Relational:ColumnType", "varchar");
            subscriptionID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property is named lastUpdateDataTime on both the entity and the column.
            var lastUpdateDataTime = runtimeEntityType.AddProperty(
                "lastUpdateDataTime",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetProperty("lastUpdateDataTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetField("<lastUpdateDataTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // SQL Server datetime rounds to about 3 ms, so a DateTime read back may differ
            // slightly from the one saved.
            lastUpdateDataTime.AddAnnotation("Relational:ColumnType", "datetime");
            lastUpdateDataTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lastUpdateScript = runtimeEntityType.AddProperty(
                "lastUpdateScript",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetProperty("lastUpdateScript", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.Disk).GetField("<lastUpdateScript>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Property,
                nullable: true,
                maxLength: 100);
            lastUpdateScript.AddAnnotation("Relational:ColumnName", "lastUpdateScript");
            lastUpdateScript.AddAnnotation("Relational:ColumnType", "varchar");
            lastUpdateScript.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column key on Id is the only key this type declares; CreateForeignKey1 on
            // another type can find it through FindKey on Id.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // The unnamed index on ResourceGroupId covers the foreign key column that
            // CreateForeignKey1 uses, which speeds up loading a resource group's disks.
            var index = runtimeEntityType.AddIndex(
                new[] { resourceGroupID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the required many-to-one link from Disk.ResourceGroupId to the Id key of
        /// principalEntityType. It also adds the Disks collection navigation on ResourceGroup. It
        /// expects principalEntityType to already have a key on Id; otherwise FindKey returns no
        /// key to attach to.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // DeleteBehavior.NoAction means deleting a resource group does not cascade to its
            // disks, so any dependent disks must be removed or moved first, or the database
            // rejects the delete. Because of required: true, a disk cannot exist without a
            // resource group, and ownership: false keeps Disk a standalone entity rather than an
            // owned type.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ResourceGroupId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.NoAction,
                required: true,
                ownership: false);

            // Only the principal side gets a navigation here (onDependent: false), so
            // ResourceGroup.Disks is a List<Disk> and no reference back to the resource group is
            // registered on Disk by this call. Disks is not eager-loaded, but with lazy loading on
            // it can be filled the first time it is accessed.
            principalEntityType.AddNavigation("Disks", runtimeForeignKey, onDependent: false, typeof(List<global::PrineMex.Domain.AzureScanning.Disk>), propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.ResourceGroup).GetProperty("Disks", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.ResourceGroup).GetField("<Disks>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), eagerLoaded: false, lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the Disk table in the Azure schema. It should be called on the entity
        /// type returned by Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The function, SQL query and view entries are left null, so the entity is mapped only
            // to its table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "Azure");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Disk");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, migrations create and alter the Azure.Disk table like any other table in
            // the model.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
