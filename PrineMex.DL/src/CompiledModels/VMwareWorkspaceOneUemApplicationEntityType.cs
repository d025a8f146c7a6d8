/*
 * Describes to Entity Framework Core at run time how VMwareWorkspaceOneUemApplication maps to the
 * SQL Server table dbo.UemApplications. Create registers the entity type with its eleven
 * properties, its primary key and one index. CreateForeignKey1 then links this type to the device
 * entity type and adds the device's collection navigation. CreateAnnotations sets the table-level
 * mapping. CreateForeignKey1 looks up the "_UemDeviceId" property here and the "Id" key on the
 * principal, so Create must already have run for both entity types before it is called.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using PrineMex.Domain.VMwareWorkspaceOneUem;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage;

    /// <summary>
    /// Marked as Entity Framework internal API; its static methods only add metadata to the
    /// RuntimeModel or RuntimeEntityType passed in and keep no state of their own.
    /// </summary>
    [EntityFrameworkInternal]
    public class VMwareWorkspaceOneUemApplicationEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType match what is added later: eleven properties, one key
        /// and one unnamed index here, and the one foreign key that CreateForeignKey1 adds. No
        /// navigation is declared on this side, so navigationCount is zero. Snapshot tracking means
        /// changes are found by comparing each entity with a copy of its values taken when it was
        /// loaded.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemApplication",
                typeof(VMwareWorkspaceOneUemApplication),
                baseEntityType,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                propertyBag: false,
                propertyCount: 11,
                navigationCount: 0,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // With sentinel 0, an entity whose Id is still 0 counts as new and gets its key from
            // the identity column on insert. Throw makes SaveChanges fail if Id is changed after
            // the row has been saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(VMwareWorkspaceOneUemApplication).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VMwareWorkspaceOneUemApplication).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("Relational:ColumnName", "Id");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Guid is capped at 200 characters, and unlike Name and the Used* strings it does not
            // pass nullable: true.
            var guid = runtimeEntityType.AddProperty(
                "Guid",
                typeof(string),
                propertyInfo: typeof(VMwareWorkspaceOneUemApplication).GetProperty("Guid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VMwareWorkspaceOneUemApplication).GetField("<Guid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 200);
            guid.AddAnnotation("Relational:ColumnName", "Guid");
            // The explicit column type matches maxLength 200, so the model and the database column
            // agree on the limit.
            guid.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            // None means the database never generates this value, so the application must supply
            // it.
            guid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(VMwareWorkspaceOneUemApplication).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VMwareWorkspaceOneUemApplication).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            name.AddAnnotation("Relational:ColumnName", "Name");
            name.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Pending is a nullable bool, so null is stored and read back as distinct from false.
            var pending = runtimeEntityType.AddProperty(
                "Pending",
                typeof(bool?),
                propertyInfo: typeof(VMwareWorkspaceOneUemApplication).GetProperty("Pending", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VMwareWorkspaceOneUemApplication).GetField("<Pending>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            pending.AddAnnotation("Relational:ColumnName", "Pending");
            pending.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is default(DateTime), which marks the value as not set. The column type
            // is datetime, which accepts dates only from 1753 onward, so a real date has to be
            // assigned before saving.
            var scanDateTime = runtimeEntityType.AddProperty(
                "ScanDateTime",
                typeof(DateTime),
                propertyInfo: typeof(VMwareWorkspaceOneUemApplication).GetProperty("ScanDateTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VMwareWorkspaceOneUemApplication).GetField("<ScanDateTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            scanDateTime.AddAnnotation("Relational:ColumnName", "ScanDateTime");
            scanDateTime.AddAnnotation("Relational:ColumnType", "datetime");
            scanDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ServerGuid passes nullable: false and is limited to 200 characters.
            var serverGuid = runtimeEntityType.AddProperty(
                "ServerGuid",
                typeof(string),
                propertyInfo: typeof(VMwareWorkspaceOneUemApplication).GetProperty("ServerGuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VMwareWorkspaceOneUemApplication).GetField("<ServerGuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                maxLength: 200);
            serverGuid.AddAnnotation("Relational:ColumnName", "ServerGuid");
            serverGuid.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            serverGuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This property is backed by the field "__UemDevice_Id" rather than a compiler backing
            // field, and its column is named UemDeviceId. CreateForeignKey1 finds it by the name
            // "_UemDeviceId", so renaming it requires changing both places.
            var uemDevice_Id = runtimeEntityType.AddProperty(
                "_UemDeviceId",
                typeof(int),
                propertyInfo: typeof(VMwareWorkspaceOneUemApplication).GetProperty("_UemDeviceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VMwareWorkspaceOneUemApplication).GetField("__UemDevice_Id", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            uemDevice_Id.AddAnnotation("Relational:ColumnName", "UemDeviceId");
            uemDevice_Id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UsedBuild sets no ColumnType, so it takes the provider's default mapping for a
            // nullable int.
            var usedBuild = runtimeEntityType.AddProperty(
                "UsedBuild",
                typeof(int?),
                propertyInfo: typeof(VMwareWorkspaceOneUemApplication).GetProperty("UsedBuild", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VMwareWorkspaceOneUemApplication).GetField("<UsedBuild>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            usedBuild.AddAnnotation("Relational:ColumnName", "UsedBuild");
            usedBuild.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UsedLocale, UsedRegion and UsedVersion share the same optional nvarchar(200) shape.
            var usedLocale = runtimeEntityType.AddProperty(
                "UsedLocale",
                typeof(string),
                propertyInfo: typeof(VMwareWorkspaceOneUemApplication).GetProperty("UsedLocale", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VMwareWorkspaceOneUemApplication).GetField("<UsedLocale>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            usedLocale.AddAnnotation("Relational:ColumnName", "UsedLocale");
            usedLocale.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            usedLocale.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var usedRegion = runtimeEntityType.AddProperty(
                "UsedRegion",
                typeof(string),
                propertyInfo: typeof(VMwareWorkspaceOneUemApplication).GetProperty("UsedRegion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VMwareWorkspaceOneUemApplication).GetField("<UsedRegion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            usedRegion.AddAnnotation("Relational:ColumnName", "UsedRegion");
            usedRegion.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            usedRegion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var usedVersion = runtimeEntityType.AddProperty(
                "UsedVersion",
                typeof(string),
                propertyInfo: typeof(VMwareWorkspaceOneUemApplication).GetProperty("UsedVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VMwareWorkspaceOneUemApplication).GetField("<UsedVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            usedVersion.AddAnnotation("Relational:ColumnName", "UsedVersion");
            usedVersion.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            usedVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AddKey only registers a key over Id. SetPrimaryKey then makes that key the one used
            // for identity resolution and for the foreign key from the device side.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This index covers the foreign key column. It is non-unique because one device can
            // own many application rows, for example three rows that all carry UemDeviceId 7.
            var index = runtimeEntityType.AddIndex(
                new[] { uemDevice_Id },
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the many-to-one link from applications to devices and returns it. It must be called
        /// after Create has run for both entity types and before the model is used.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required: true means every application row must reference an existing device's Id.
            // Cascade means deleting a device also deletes its dependent applications. unique:
            // false allows several applications per device.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("_UemDeviceId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: false);
            // The navigation is added on the principal (onDependent: false) as a List of
            // applications. PreferField makes EF read and write the backing field directly instead
            // of the property. Lazy loading is permitted but not eager, so the list is filled only
            // by an explicit include, an explicit load, or a configured lazy loader.
            var uemApplications = principalEntityType.AddNavigation("UemApplications",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<VMwareWorkspaceOneUemApplication>),
                propertyInfo: typeof(VMwareWorkspaceOneUemDevice).GetProperty("UemApplications", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VMwareWorkspaceOneUemDevice).GetField("<UemApplications>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the table-level mapping for the entity type; it is called separately from Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, query and view annotations leave the entity mapped only to the
            // table set below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "UemApplications");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, SQL Server saves for this table do not read generated values
            // such as Id through an OUTPUT clause. A different statement shape is used to return
            // them.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
