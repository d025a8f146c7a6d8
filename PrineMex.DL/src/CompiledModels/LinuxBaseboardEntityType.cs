/*
 * Builds Entity Framework Core runtime metadata that maps the LinuxBaseboard entity to the
 * dbo.LinuxBaseboardInfo table on SQL Server. Create registers the entity with its scalar
 * properties, its primary key and an index on AssetId. CreateForeignKey1 then ties AssetId to a
 * principal entity's key and adds the eagerly loaded Asset navigation. CreateAnnotations attaches
 * the table-level settings. CreateForeignKey1 looks up "AssetId" on both entity types, so Create
 * must already have run for this type, and the principal type must have an AssetId property with a
 * key on it.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using PrineMex.Domain;
using PrineMex.Domain.Linux;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static builders; the model-building code calls them with the shared RuntimeModel
    /// and passes the entity returned by Create to the other two methods.
    /// </summary>
    [EntityFrameworkInternal]
    public class LinuxBaseboardEntityType
    {
        /// <summary>
        /// Adds the entity under its full type name; a null baseEntityType means it has no
        /// inheritance parent. Each AddProperty call names both a property and a backing field so
        /// EF can bind values by reflection.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxBaseboard",
                typeof(LinuxBaseboard),
                baseEntityType);

            // A sentinel of 0 marks an unsaved key: an entity with LinuxBaseboardId 0 is inserted
            // and the database supplies the value (OnAdd). Throw means any change to the key after
            // it is saved raises an exception. FieldDuringConstruction makes EF write
            // _linuxBaseboardId when it loads rows and use the property at other times.
            var linuxBaseboardId = runtimeEntityType.AddProperty(
                "LinuxBaseboardId",
                typeof(int),
                propertyInfo: typeof(LinuxBaseboard).GetProperty("LinuxBaseboardId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxBaseboard).GetField("_linuxBaseboardId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Seed 1, increment 1: the first inserted row gets 1, the next gets 2, and so on.
            linuxBaseboardId.AddAnnotation("SqlServer:Identity", "1, 1");
            linuxBaseboardId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetId is an ordinary int set by the caller, with no value generation; it is stored
            // through the auto-property's backing field.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(LinuxBaseboard).GetProperty("AssetId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxBaseboard).GetField("<AssetId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                sentinel: 0);
            // None stops SQL Server from treating this int column as an identity column.
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is DateTime.MinValue (year 1), which EF treats as "not set".
            var dateModified = runtimeEntityType.AddProperty(
                "DateModified",
                typeof(DateTime),
                propertyInfo: typeof(LinuxBaseboard).GetProperty("DateModified", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxBaseboard).GetField("_dateModified", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // The SQL Server datetime type only holds dates from 1753 onward, so any value written
            // must be in that range.
            dateModified.AddAnnotation("Relational:ColumnType", "datetime");
            dateModified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Manufacturer and the string properties after it are nullable and limited to 50
            // characters.
            var manufacturer = runtimeEntityType.AddProperty(
                "Manufacturer",
                typeof(string),
                propertyInfo: typeof(LinuxBaseboard).GetProperty("Manufacturer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxBaseboard).GetField("<Manufacturer>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                maxLength: 50);
            // The varchar column type stores non-Unicode text rather than nvarchar.
            manufacturer.AddAnnotation("Relational:ColumnType", "varchar");
            manufacturer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike Manufacturer, Product is bound to the explicit field _product rather than an
            // auto-property backing field.
            var product = runtimeEntityType.AddProperty(
                "Product",
                typeof(string),
                propertyInfo: typeof(LinuxBaseboard).GetProperty("Product", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxBaseboard).GetField("_product", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                maxLength: 50);
            product.AddAnnotation("Relational:ColumnType", "varchar");
            product.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SerialNumber follows the same nullable, 50-character varchar pattern and uses an
            // auto-property backing field.
            var serialNumber = runtimeEntityType.AddProperty(
                "SerialNumber",
                typeof(string),
                propertyInfo: typeof(LinuxBaseboard).GetProperty("SerialNumber", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxBaseboard).GetField("<SerialNumber>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                maxLength: 50);
            serialNumber.AddAnnotation("Relational:ColumnType", "varchar");
            serialNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Version uses the same mapping as SerialNumber.
            var version = runtimeEntityType.AddProperty(
                "Version",
                typeof(string),
                propertyInfo: typeof(LinuxBaseboard).GetProperty("Version", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxBaseboard).GetField("<Version>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                maxLength: 50);
            version.AddAnnotation("Relational:ColumnType", "varchar");
            version.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CpuModel and MemoryModel use named private fields as their backing storage.
            var cpuModel = runtimeEntityType.AddProperty(
                "CpuModel",
                typeof(string),
                propertyInfo: typeof(LinuxBaseboard).GetProperty("CpuModel", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxBaseboard).GetField("_cpuModel", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                maxLength: 50);
            cpuModel.AddAnnotation("Relational:ColumnType", "varchar");
            cpuModel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var memoryModel = runtimeEntityType.AddProperty(
                "MemoryModel",
                typeof(string),
                propertyInfo: typeof(LinuxBaseboard).GetProperty("MemoryModel", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxBaseboard).GetField("_memoryModel", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                maxLength: 50);
            memoryModel.AddAnnotation("Relational:ColumnType", "varchar");
            memoryModel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the single identity column LinuxBaseboardId.
            var key = runtimeEntityType.AddKey(
                new[] { linuxBaseboardId });
            runtimeEntityType.SetPrimaryKey(key);

            // Index on AssetId, the column the foreign key in CreateForeignKey1 uses; this call
            // does not mark the index as unique.
            var index = runtimeEntityType.AddIndex(
                new[] { assetId });

            // Returns the entity so the caller can pass it to CreateForeignKey1 and
            // CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links this entity to its Asset; the principal type must have a key made up of its own
        /// AssetId property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // unique: true makes the relationship one-to-one, so an asset has at most one
            // baseboard row. With ClientCascade, deleting a tracked asset also deletes its tracked
            // baseboard in the context; the database is not told to cascade.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AssetId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientCascade,
                unique: true);

            // The navigation sits on the dependent (baseboard) side. eagerLoaded: true makes every
            // query for baseboards load the related Asset automatically.
            var asset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                propertyInfo: typeof(LinuxBaseboard).GetProperty("Asset", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxBaseboard).GetField("<Asset>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // Returns the foreign key so the caller can attach more settings to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping for the whole entity; call it after Create has built the
        /// entity.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view settings mean the entity maps only to a table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name differs from the class name, so SQL refers to LinuxBaseboardInfo.
            runtimeEntityType.AddAnnotation("Relational:TableName", "LinuxBaseboardInfo");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false keeps this table under migrations, so schema changes to it are scripted.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
