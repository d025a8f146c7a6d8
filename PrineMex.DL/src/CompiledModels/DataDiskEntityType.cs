/*
 * Builds the Entity Framework Core runtime metadata that maps the DataDisk entity to SQL Server.
 * Create adds the entity type with its ten scalar properties, the key on Id and two indexes.
 * CreateForeignKey1 and CreateForeignKey2 then look those properties up by name to link DataDisk
 * to AzureVirtualMachine and to a Disk principal. CreateAnnotations adds the table and view
 * mapping. Create must run before either foreign-key method, and each principal type passed in
 * must already have an Id property with a key on it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using System.Collections.Generic;
using System.Reflection;
namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Has only static methods and keeps no state. Each method works on the RuntimeModel or
    /// RuntimeEntityType it is given.
    /// </summary>
    [EntityFrameworkInternal]
    public class DataDiskEntityType
    {
        /// <summary>
        /// With the default null! base, DataDisk is added as a root type; pass a base type only if
        /// it is already in the model.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null!)
        {
            // These counts describe what is added below: ten AddProperty calls, one navigation
            // (Disk, added in CreateForeignKey2), two foreign keys, two indexes and one key.
            // Update them whenever a member is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureScanning.DataDisk",
                typeof(global::PrineMex.Domain.AzureScanning.DataDisk),
                baseEntityType,
                propertyCount: 10,
                navigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // Sentinel 0 marks an unset Id, so a new entity with Id 0 gets a value on insert.
            // Throw makes SaveChanges fail if Id is changed after the row is saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // Maps Id to a SQL Server IDENTITY column, so the database assigns the key values.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // There is no nullable flag here, so this int column is required. It is the foreign
            // key used by CreateForeignKey1.
            var azureVirtualMachineId = runtimeEntityType.AddProperty(
                "AzureVirtualMachineId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetProperty("AzureVirtualMachineId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetField("<AzureVirtualMachineId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            azureVirtualMachineId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required, because it is not marked nullable. Its length limit of 20, together with
            // IsUnicode false, gives a non-Unicode column, so a 21-character value does not fit.
            var caching = runtimeEntityType.AddProperty(
                "Caching",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetProperty("Caching", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetField("_caching", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                maxLength: 20);
            caching.AddAnnotation("SqlServer:IsUnicode", false);
            caching.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable, so the foreign key built on it in CreateForeignKey2 is optional. A null
            // here means the disk has no linked Disk.
            var lunDeviceId = runtimeEntityType.AddProperty(
                "LunDeviceId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetProperty("LunDeviceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetField("_lunDeviceId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            lunDeviceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like Caching, this is a required non-Unicode string limited to 20 characters.
            var lunSerial = runtimeEntityType.AddProperty(
                "LunSerial",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetProperty("LunSerial", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetField("_lunSerial", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                maxLength: 20);
            lunSerial.AddAnnotation("SqlServer:IsUnicode", false);
            lunSerial.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string up to 1024 non-Unicode characters.
            var osType = runtimeEntityType.AddProperty(
                "OsType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetProperty("OsType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetField("_osType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 1024);
            osType.AddAnnotation("SqlServer:IsUnicode", false);
            osType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Sentinel false is the CLR default for bool, so a false value is treated as unset.
            var networkNameEnabled = runtimeEntityType.AddProperty(
                "NetworkNameEnabled",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetProperty("NetworkNameEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetField("_networkNameEnabled", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: false);
            networkNameEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A bool property separate from the string OsType above. The two names differ only in
            // letter case, so name-based lookups such as FindProperty must use the exact spelling.
            var oSType = runtimeEntityType.AddProperty(
                "OSType",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetProperty("OSType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetField("_OSType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: false);
            oSType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional int; null means the size is unknown, which is different from a size of 0.
            var sizeInMb = runtimeEntityType.AddProperty(
                "SizeInMb",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetProperty("SizeInMb", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetField("_sizeInMb", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            sizeInMb.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string up to 1024 non-Unicode characters, the same shape as OsType.
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetProperty("State", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetField("_state", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 1024);
            state.AddAnnotation("SqlServer:IsUnicode", false);
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Single-column primary key. CreateForeignKey1 and CreateForeignKey2 each call FindKey
            // on Id in their principal type, so this pattern depends on each principal type having
            // a matching key.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Index on the column of the required foreign key to AzureVirtualMachine.
            var index = runtimeEntityType.AddIndex(
                new[] { azureVirtualMachineId });

            // Index on the column of the optional foreign key to Disk.
            var index0 = runtimeEntityType.AddIndex(
                new[] { lunDeviceId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links each DataDisk to the AzureVirtualMachine that owns it through
        /// AzureVirtualMachineId. The foreign key is required and deletes cascade, so deleting a
        /// machine also deletes its data disks.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The null-forgiving lookups assume that Create has already run on declaringEntityType
            // and that the principal already has a key on Id. Otherwise FindKey returns null and
            // AddForeignKey gets a null key.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AzureVirtualMachineId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The collection navigation is placed on the principal (onDependent false) and reads
            // and writes through the _disks field. Because eagerLoaded is true, queries for
            // machines load their Disks without an explicit Include.
            var disks = principalEntityType.AddNavigation("Disks",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.AzureScanning.DataDisk>),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureVirtualMachine).GetProperty("Disks", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureVirtualMachine).GetField("_disks", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links a DataDisk to its principal through the nullable LunDeviceId. The navigation is
        /// typed as Disk. No required flag or delete behavior is given, so the relationship is
        /// optional and uses the default delete behavior.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LunDeviceId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType);

            // Reference navigation on DataDisk itself (onDependent true), eager loaded, so each
            // queried DataDisk comes with its Disk when LunDeviceId is set.
            var disk = declaringEntityType.AddNavigation("Disk",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.AzureScanning.Disk),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetProperty("Disk", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.DataDisk).GetField("k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Call this after Create. It only adds annotations and does not touch properties or keys.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:ViewDefinition", null);
            // The view SQL selects from DataDiskEntries under the alias dd. It is kept as a
            // string, so changes to properties do not update it.
            runtimeEntityType.AddAnnotation("Relational:ViewDefinitionSql", "SELECT [dd].[Id], [dd].[AzureVirtualMachineId], [dd].[Caching], [dd].[LunDeviceId], [dd].[LunSerial], [dd].[Name], [dd].[OsType], [dd].[NetworkNameEnabled], [dd].[OSType], [dd].[SizeInMb], [dd].[State]\nFROM [DataDiskEntries] AS [dd]");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Maps the entity to the DataDiskEntries table. The null Schema below leaves it in the
            // database's default schema.
            runtimeEntityType.AddAnnotation("Relational:TableName", "DataDiskEntries");
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            // With false, migrations create and change the DataDiskEntries table.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
