/*
 * Describes how LinuxPhysicalProcessor maps to a SQL Server table as a prebuilt Entity Framework
 * Core runtime model, so the model is not rebuilt by convention at startup. Create registers the
 * entity type with its 26 scalar properties, its primary key on Id and a non-unique index on
 * HardwareId. CreateForeignKey1 then links HardwareId to the principal type's Id and adds the
 * eager-loaded Asset navigation, and CreateAnnotations places the type in the
 * dbo.LinuxPhysicalProcessor table. CreateForeignKey1 looks up HardwareId by name, so Create must
 * have run on the declaring type first, and the principal type must already hold a key on its Id
 * property.
 */
using PrineMex.Domain;
using PrineMex.Domain.Linux;
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks this class as Entity Framework internal API, so code outside the model
    /// that uses it gets analyzer warnings; the class has no state and only static builder methods.
    /// </summary>
    [EntityFrameworkInternal]
    public class LinuxPhysicalProcessorEntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can later pass it to CreateForeignKey1 and
        /// CreateAnnotations; baseEntityType is handed straight to AddEntityType and stays null
        /// when the type has no mapped base.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the runtime collections up front and match what this class adds: 26
            // AddProperty calls, one navigation and one foreign key in CreateForeignKey1, one
            // index and one key; a property added or removed below needs the count changed with
            // it.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxPhysicalProcessor",
                typeof(LinuxPhysicalProcessor),
                baseEntityType,
                propertyCount: 26,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is generated by the database on insert: with sentinel 0, an entity whose Id is
            // still 0 is treated as new and gets its value from the store, while any other value
            // is sent as given. The Throw save behavior makes changing Id on an entity that is
            // already saved fail at SaveChanges instead of updating the key.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Each property that has a Relational:ColumnName annotation gets a column of the same
            // name as the property, so renaming the C# property without changing this string would
            // leave the old column name in place.
            id.AddAnnotation("Relational:ColumnName", "Id");
            // IdentityColumn tells SQL Server to fill Id as an IDENTITY column; this is the only
            // property in the type with a strategy other than None.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // The string properties share one pattern: they are nullable, capped at 500
            // characters, and read and written through the backing field of the auto-property.
            var architecture = runtimeEntityType.AddProperty(
                "Architecture",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("Architecture", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<Architecture>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            architecture.AddAnnotation("Relational:ColumnName", "Architecture");
            // None means SQL Server generates no value for this column, so whatever the entity
            // holds, including null, is what gets stored.
            architecture.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var bogoMips = runtimeEntityType.AddProperty(
                "BogoMips",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("BogoMips", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<BogoMips>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            bogoMips.AddAnnotation("Relational:ColumnName", "BogoMips");
            bogoMips.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The nullable int properties, such as this one, are declared without a maxLength and
            // without a column-name annotation, unlike the string properties around them.
            var cpuIDField = runtimeEntityType.AddProperty(
                "CpuIDField",
                typeof(int?),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("CpuIDField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<CpuIDField>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Only the generation strategy is annotated here; a missing row value simply loads as
            // null into the int? property.
            cpuIDField.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var cpuMHz = runtimeEntityType.AddProperty(
                "CpuMHz",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("CpuMHz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<CpuMHz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            cpuMHz.AddAnnotation("Relational:ColumnName", "CpuMHz");
            cpuMHz.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // DateCreated is a required, non-nullable column with no value generation, so the
            // application must set it before insert; the sentinel is default(DateTime), the value
            // an unset DateTime holds.
            var dateCreated = runtimeEntityType.AddProperty(
                "DateCreated",
                typeof(DateTime),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("DateCreated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<DateCreated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Save as the after-save behavior lets DateCreated be changed and written back on
            // later updates; it is not locked once the row exists.
            dateCreated.AddAnnotation("Relational:ColumnName", "DateCreated");
            dateCreated.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var fpu = runtimeEntityType.AddProperty(
                "Fpu",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("Fpu", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<Fpu>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            fpu.AddAnnotation("Relational:ColumnName", "Fpu");
            fpu.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The name FPU_exception is used exactly as written, both for the reflection lookups
            // and for the column name, so the C# property must keep this spelling for GetProperty
            // and GetField to find it.
            var fPU_exception = runtimeEntityType.AddProperty(
                "FPU_exception",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("FPU_exception", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<FPU_exception>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            fPU_exception.AddAnnotation("Relational:ColumnName", "FPU_exception");
            fPU_exception.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // HardwareId is a required int with sentinel 0 and no nullable flag, because
            // CreateForeignKey1 makes it the required foreign key to the principal's Id; an entity
            // left at 0 carries no real reference.
            var hardwareId = runtimeEntityType.AddProperty(
                "HardwareId",
                typeof(int),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("HardwareId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<HardwareId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // No value generation here: the key value comes from the application or from the
            // related principal when EF fixes up the relationship.
            hardwareId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // DeclaredOnly means GetProperty and GetField only find members declared on
            // LinuxPhysicalProcessor itself, so moving such a property to a base class would make
            // these lookups return null.
            var invalidInstructions = runtimeEntityType.AddProperty(
                "InvalidInstructions",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("InvalidInstructions", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<InvalidInstructions>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            invalidInstructions.AddAnnotation("Relational:ColumnName", "InvalidInstructions");
            invalidInstructions.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var level1InstructionalCache = runtimeEntityType.AddProperty(
                "Level1InstructionalCache",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("Level1InstructionalCache", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<Level1InstructionalCache>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            level1InstructionalCache.AddAnnotation("Relational:ColumnName", "Level1InstructionalCache");
            level1InstructionalCache.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The local is called modelProperty rather than model because model is already the
            // RuntimeModel parameter of Create.
            var modelProperty = runtimeEntityType.AddProperty(
                "Model",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("Model", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<Model>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            modelProperty.AddAnnotation("Relational:ColumnName", "Model");
            modelProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var modelName = runtimeEntityType.AddProperty(
                "ModelName",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("ModelName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<ModelName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            modelName.AddAnnotation("Relational:ColumnName", "ModelName");
            modelName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ProcessorId, StorageManagementId and PerfDataId are plain nullable int columns in
            // this type; no key, index or foreign key is built on them here.
            var processorId = runtimeEntityType.AddProperty(
                "ProcessorId",
                typeof(int?),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("ProcessorId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<ProcessorId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            processorId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var processorName = runtimeEntityType.AddProperty(
                "ProcessorName",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("ProcessorName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<ProcessorName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            processorName.AddAnnotation("Relational:ColumnName", "ProcessorName");
            processorName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var powerManagement = runtimeEntityType.AddProperty(
                "PowerManagement",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("PowerManagement", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<PowerManagement>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            powerManagement.AddAnnotation("Relational:ColumnName", "PowerManagement");
            powerManagement.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var processorRevision = runtimeEntityType.AddProperty(
                "ProcessorRevision",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("ProcessorRevision", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<ProcessorRevision>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            processorRevision.AddAnnotation("Relational:ColumnName", "ProcessorRevision");
            processorRevision.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TlbCache follows the same string pattern: nullable, at most 500 characters, column
            // named after the property.
            var tlbCache = runtimeEntityType.AddProperty(
                "TlbCache",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("TlbCache", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<TlbCache>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            tlbCache.AddAnnotation("Relational:ColumnName", "TlbCache");
            tlbCache.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var vendor = runtimeEntityType.AddProperty(
                "Vendor",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("Vendor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<Vendor>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            vendor.AddAnnotation("Relational:ColumnName", "Vendor");
            vendor.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var vendorId = runtimeEntityType.AddProperty(
                "VendorId",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("VendorId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<VendorId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            vendorId.AddAnnotation("Relational:ColumnName", "VendorId");
            vendorId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // StorageManagementId appears only as a scalar property in this type; no relationship
            // is declared on it in this file.
            var storageManagementId = runtimeEntityType.AddProperty(
                "StorageManagementId",
                typeof(int?),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("StorageManagementId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<StorageManagementId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            storageManagementId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var perfDataId = runtimeEntityType.AddProperty(
                "PerfDataId",
                typeof(int?),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("PerfDataId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<PerfDataId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            perfDataId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            description.AddAnnotation("Relational:ColumnName", "Description");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Flags is stored as a single nullable string of at most 500 characters, so any longer
            // value would not fit the column.
            var flags = runtimeEntityType.AddProperty(
                "Flags",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("Flags", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<Flags>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            flags.AddAnnotation("Relational:ColumnName", "Flags");
            flags.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // CpuCores is kept as int? so a row can record no core count as null rather than as 0.
            var cpuCores = runtimeEntityType.AddProperty(
                "CpuCores",
                typeof(int?),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("CpuCores", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<CpuCores>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            cpuCores.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // CacheSize is stored as text, not as a number, so any arithmetic on it has to parse
            // the string first.
            var cacheSize = runtimeEntityType.AddProperty(
                "CacheSize",
                typeof(string),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("CacheSize", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<CacheSize>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            cacheSize.AddAnnotation("Relational:ColumnName", "CacheSize");
            cacheSize.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key is built from the Id property alone, so Id must be unique per row;
            // CreateForeignKey1 on other types can find this key through FindKey with Id.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Marking the key as primary is what makes it the identity used for tracking and the
            // target of foreign keys.
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique, unnamed index on HardwareId, the foreign-key column, so many processor
            // rows can point at the same principal and lookups by that column are indexed; the
            // local lSAssetId is assigned but not read again.
            var lSAssetId = runtimeEntityType.AddIndex(
                new[] { hardwareId },
                name: null,
                unique: false);

            // At this point the type has properties, key and index but no relationship or table
            // annotations; those come from CreateForeignKey1 and CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Wires this type as the dependent side of a relationship whose principal is passed in;
        /// the principal type must already hold a key on its Id property, and this type must
        /// already have HardwareId from Create.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The foreign key maps HardwareId to the principal's Id, is required, and uses cascade
            // delete, so deleting a principal row also deletes every LinuxPhysicalProcessor row
            // whose HardwareId equals its Id.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("HardwareId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Adds the Asset navigation on the dependent side of the key just created; eagerLoaded
            // true makes every query for LinuxPhysicalProcessor include the related Asset without
            // an explicit Include.
            var asset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                propertyInfo: typeof(LinuxPhysicalProcessor).GetProperty("Asset", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(LinuxPhysicalProcessor).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                eagerLoaded: true);

            // The key is returned so the caller can attach it elsewhere in the model, for example
            // as the inverse side on the principal type.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Table-level mapping: the rows live in dbo.LinuxPhysicalProcessor, and the type is bound
        /// to no function, view or raw SQL query.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null for FunctionName, SqlQuery, ViewName and ViewSchema states that none of these
            // mappings applies, leaving the table as the only source and target.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The dbo schema together with the table name below gives the full table reference
            // used in generated SQL.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is set explicitly, so it does not change if the DbSet or the class is
            // renamed.
            runtimeEntityType.AddAnnotation("Relational:TableName", "LinuxPhysicalProcessor");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the table as an ordinary disk-based SQL Server table rather than a
            // memory-optimized one.
            runtimeEntityType.AddAnnotation("SqlServer:MemoryOptimized", false);
        }
    }
}
