/*
 * Describes the disk image entity to Entity Framework Core as part of a prebuilt runtime model, so
 * the model does not have to be built from conventions when the app starts. Create registers the
 * type on the shared RuntimeModel and adds its 18 columns, the Id primary key and the StorageId
 * index. CreateForeignKey1 then links that type to the storage type through StorageId and gives
 * the storage type a collection of images. CreateAnnotations maps the type to its table. The
 * RuntimeEntityType that Create returns is the state that all three methods share, so Create must
 * run first for this type and for the storage type.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds no fields and no instance members; its three static methods act only on the model
    /// objects passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class CitrixVirtualDiskImageEntityType
    {
        /// <summary>
        /// Builds the runtime metadata for one disk image row: its 18 columns, the primary key and
        /// the StorageId index. The relation to storage is added separately by CreateForeignKey1,
        /// and table settings by CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts given here size the type's internal collections up front. They must equal
            // the number of properties, foreign keys, indexes and keys added below and in
            // CreateForeignKey1. Adding a column means raising propertyCount, here 18.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixVirtualDiskImage",
                typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage),
                baseEntityType,
                propertyCount: 18,
                navigationCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Field access mode makes EF read and write the compiler-generated backing field
            // directly and skip the property accessors, so any logic in a setter is not run during
            // materialization. The reflection lookups are exact and case-sensitive, and
            // DeclaredOnly limits them to members declared on this class. afterSaveBehavior Throw
            // means that changing Id on an entity that is already saved makes SaveChanges throw
            // instead of trying to rewrite the key.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // The identity strategy makes SQL Server assign Id on insert. Together with the
            // sentinel of 0, an entity whose Id is still 0 counts as new and is inserted without
            // an Id value. Any other Id is treated as already stored.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // A nullable bool has three states: true, false and null. By the SQL Server type
            // mapping it is stored as a nullable bit column.
            var FeatureFlags = runtimeEntityType.AddProperty(
                "FeatureFlags",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("FeatureFlags", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<FeatureFlags>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true);
            // None switches off any SQL Server value generation, so the value saved is exactly
            // what the entity holds, including null.
            FeatureFlags.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EF Core does not check the 150-character limit before saving. A longer value is sent
            // to the database, and SQL Server rejects the insert or update.
            var Format = runtimeEntityType.AddProperty(
                "Format",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("Format", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<Format>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true,
                maxLength: 150);
            // The explicit column type fixes the SQL type used by migrations and parameters. Here
            // maxLength 150 gives nvarchar(150) on the database side.
            Format.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            // Every column in this type except Id carries this None strategy. Only Id gets a value
            // from the database.
            Format.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Null is kept apart from false here. Reading a row where the column is NULL gives
            // null, not false.
            var isFullyCloned = runtimeEntityType.AddProperty(
                "IsFullyCloned",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("IsFullyCloned", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<IsFullyCloned>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true);
            isFullyCloned.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text column limited to 150 characters, set up the same way as Format.
            var lockedBy = runtimeEntityType.AddProperty(
                "LockedBy",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("LockedBy", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<LockedBy>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true,
                maxLength: 150);
            // This column type matches the maxLength above, so the SQL type and EF's own length
            // metadata agree.
            lockedBy.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            lockedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Another optional three-state flag, stored and read exactly as the entity holds it.
            var onStorage = runtimeEntityType.AddProperty(
                "OnStorage",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("OnStorage", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<OnStorage>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true);
            onStorage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The declared type is bool?, so this column takes true, false or null like the other
            // flags, whatever its name suggests.
            var maxOverheadSize = runtimeEntityType.AddProperty(
                "MaxOverheadSize",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("MaxOverheadSize", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<MaxOverheadSize>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true);
            maxOverheadSize.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This column is mapped by its declared type bool?, not by its name. It is stored as a
            // nullable flag and holds no date or time.
            var modificationDateTime = runtimeEntityType.AddProperty(
                "ModificationDateTime",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("ModificationDateTime", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<ModificationDateTime>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true);
            modificationDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Permissions is the only string column here with nullable false. The column is NOT
            // NULL, so saving an image whose Permissions is null fails in the database.
            var permissions = runtimeEntityType.AddProperty(
                "Permissions",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("Permissions", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<Permissions>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: false,
                maxLength: 150);
            permissions.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            permissions.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var publisher = runtimeEntityType.AddProperty(
                "Publisher",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("Publisher", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<Publisher>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true,
                maxLength: 50);
            publisher.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            publisher.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable, so an unknown size is stored as NULL and not as 0.
            var size = runtimeEntityType.AddProperty(
                "Size",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("Size", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<Size>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true);
            // bigint matches the 64-bit long, so sizes above 2,147,483,647 bytes (about 2 GiB) fit
            // without overflow.
            size.AddAnnotation("Relational:ColumnType", "bigint");
            size.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This flag and SM_OnTestMode below are separate nullable columns. Setting one never
            // changes the other.
            var SM_InTestMode = runtimeEntityType.AddProperty(
                "SM_InTestMode",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("SM_InTestMode", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<SM_InTestMode>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true);
            SM_InTestMode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var SM_OnTestMode = runtimeEntityType.AddProperty(
                "SM_OnTestMode",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("SM_OnTestMode", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<SM_OnTestMode>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true);
            SM_OnTestMode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // StorageId is the foreign key column that CreateForeignKey1 uses. The sentinel 0
            // marks it as not yet set, so EF can fill it in by fixup. For example, adding an image
            // to the collection of a storage whose Id is 5 gives the image StorageId 5 when
            // changes are detected. If the storage is also new, its generated Id is copied in
            // after the storage row is inserted.
            var storageId = runtimeEntityType.AddProperty(
                "StorageId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("StorageId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<StorageId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: false,
                sentinel: 0);
            // The database supplies no value, so StorageId comes from the entity or from fixup. It
            // is NOT NULL, so it must point at an existing storage row when the image is saved.
            storageId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // One more optional flag of type bool?, with no column type given, so the provider's
            // default mapping applies.
            var VHDX_BlockSize = runtimeEntityType.AddProperty(
                "VHDX_BlockSize",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("VHDX_BlockSize", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<VHDX_BlockSize>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true);
            VHDX_BlockSize.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The name starts with a lowercase letter. The property name and the backing field
            // name must match the class member exactly, because the reflection lookup is
            // case-sensitive.
            var vhdxFileNonCompatibleFeatures = runtimeEntityType.AddProperty(
                "vhdxFileNonCompatibleFeatures",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("vhdxFileNonCompatibleFeatures", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<vhdxFileNonCompatibleFeatures>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true,
                maxLength: 50);
            vhdxFileNonCompatibleFeatures.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            vhdxFileNonCompatibleFeatures.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text column limited to 150 characters. Its lowercase name is matched
            // exactly, as with vhdxFileNonCompatibleFeatures.
            var ovfFile = runtimeEntityType.AddProperty(
                "ovfFile",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("ovfFile", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<ovfFile>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true,
                maxLength: 150);
            ovfFile.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            ovfFile.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable 64-bit value that mirrors Size. NULL means no capacity is recorded.
            var virtualCapacity = runtimeEntityType.AddProperty(
                "virtualCapacity",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetProperty("virtualCapacity", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage).GetField("<virtualCapacity>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field,
                nullable: true);
            // The same bigint mapping as Size, so capacities above the int range are stored
            // without loss.
            virtualCapacity.AddAnnotation("Relational:ColumnType", "bigint");
            virtualCapacity.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the single Id column. Other types that reference an image must
            // target this key.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Making this key the primary key also makes Id the identity key for change tracking.
            // If two different instances with the same Id are attached to one context, EF throws
            // instead of tracking both.
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on StorageId backs the foreign key. It keeps lookups of the
            // images for one storage, and the cascade delete, from scanning the whole table.
            var index = runtimeEntityType.AddIndex(
                new[] { storageId });

            // The returned type is what CreateForeignKey1 receives as declaringEntityType and what
            // CreateAnnotations receives as runtimeEntityType.
            return runtimeEntityType;
        }

        /// <summary>
        /// Callers must run Create for both this type and the storage type before this method,
        /// because it reads properties and the key that those calls add.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // StorageId must match a key property named Id on the principal type passed in.
            // FindProperty and FindKey are looked up by name, so renaming either side's Id or
            // StorageId breaks this lookup at model build time.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("StorageId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The collection lives only on the storage side (onDependent false). The image type
            // has no navigation back, which is why navigationCount is 0 in Create.
            var citrixVirtualDiskImages = principalEntityType.AddNavigation("CitrixVirtualDiskImages",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.Citrix.CitrixVirtualDiskImage>),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixStorage).GetProperty("CitrixVirtualDiskImages", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixStorage).GetField("<CitrixVirtualDiskImages>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Field);

            // The navigation is added to the principal as a side effect. Only the foreign key
            // itself is returned to the caller.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the table mapping: the rows live in C_Citrix_virtualDiskImage. A null schema leaves
        /// the schema to the model's default.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // With a null schema, the table name below is qualified with the model's default
            // schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            // This exact name is used in the generated SQL and in migrations. Changing it renames
            // the table that the model targets.
            runtimeEntityType.AddAnnotation("Relational:TableName", "C_Citrix_virtualDiskImage");
            // No view name is set, so queries and saves both go to the table.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // A view schema is set although the view name is null, so this type maps to the table
            // only and not to a view.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "dbo");
            // No table-valued function is mapped, so EF does not read this type through a
            // function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // No raw SQL query is set as the source, so EF builds its SELECT statements from the
            // table mapping above.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // False keeps this table under migrations, so changes to the columns above produce
            // schema changes.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
