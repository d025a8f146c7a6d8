#pragma warning disable 219, 612, 618
#nullable disable
namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marks this class as Entity Framework internal API, so analyzers flag any use of it from
    /// application code.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class LinuxPhysicalHardDiskEntityType
    {
        /// <summary>
        /// Leaving baseEntityType null registers the type with no inheritance parent. The returned
        /// entity type is the one CreateForeignKey1 and CreateAnnotations must receive later.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's metadata collections up front, so they have to match
            // what is actually added. That is 13 properties and 1 key and unnamed index here, plus
            // the 1 foreign key and 1 navigation that CreateForeignKey1 adds. Adding or removing a
            // member means updating these numbers.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxPhysicalHardDisk",
                typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk),
                baseEntityType,
                propertyCount: 13,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each property is bound through reflection with DeclaredOnly, so the property and
            // field must be declared on LinuxPhysicalHardDisk itself, not on a base class.
            // GetField returns null if the named field does not exist. Id is generated by the
            // store on insert, and PropertySaveBehavior.Throw makes EF throw if it changes after
            // the entity is saved. The sentinel 0 marks an unsaved key.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Column order only affects where Id sits when the table is created; a lower order
            // sorts earlier.
            id.AddAnnotation("Relational:ColumnOrder", (object)-2);
            // Makes Id a SQL Server IDENTITY column, so the database supplies the value on insert
            // instead of the client.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetId is not declared nullable, so it maps to a required int column. It is the
            // dependent column of the foreign key built in CreateForeignKey1, and the index added
            // at the end of Create covers it. Its sentinel 0 is how EF detects that it was never
            // set.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetProperty("AssetId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetField("<AssetId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            // Explicitly turns off SQL Server value generation, so AssetId is always written from
            // the entity's value.
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Unlike Id, Capacity is read and written through the explicit field _capacity rather
            // than an auto-property backing field. Code that sets the field directly therefore
            // still reaches the database. maxLength 500 bounds the column size, and nullable
            // allows a missing value.
            var capacity = runtimeEntityType.AddProperty(
                "Capacity",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetProperty("Capacity", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetField("_capacity", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 500);
            capacity.AddAnnotation("Relational:ColumnName", "[Capacity]");
            capacity.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Hidden is a nullable bool with no sentinel, so null is a storable value rather than
            // a marker for "not set".
            var hidden = runtimeEntityType.AddProperty(
                "Hidden",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetProperty("Hidden", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetField("_hidden", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            hidden.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LastChange is a non-nullable DateTime, so its column is required. The sentinel
            // default(DateTime) with Unspecified kind is the value EF treats as unset, so a
            // freshly constructed entity carries that value until the field is assigned.
            var lastChange = runtimeEntityType.AddProperty(
                "LastChange",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetProperty("LastChange", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetField("_lastChange", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            lastChange.AddAnnotation("Relational:ColumnName", "[LastChange]");
            lastChange.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The local is named model_ because model is already the method parameter. Model uses
            // the auto-property backing field, unlike most of the string columns that follow.
            var model_ = runtimeEntityType.AddProperty(
                "Model",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetProperty("Model", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetField("<Model>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 500);
            model_.AddAnnotation("Relational:ColumnName", "[Model]");
            model_.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 500);
            name.AddAnnotation("Relational:ColumnName", "[Name]");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // OperatingSystem reads and writes through _operatingSystem, with the same
            // 500-character nullable limit as the other text columns.
            var operatingSystem = runtimeEntityType.AddProperty(
                "OperatingSystem",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetProperty("OperatingSystem", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetField("_operatingSystem", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 500);
            // The column name differs from the property name, so raw SQL and migrations must use
            // Operating_system, while LINQ queries keep using OperatingSystem.
            operatingSystem.AddAnnotation("Relational:ColumnName", "[Operating_system]");
            operatingSystem.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // PnpDeviceId is stored through the field _pnpDeviceId and limited to 500 characters
            // like the other text properties.
            var pnpDeviceId = runtimeEntityType.AddProperty(
                "PnpDeviceId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetProperty("PnpDeviceId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetField("_pnpDeviceId", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 500);
            // The column name PNPDevice_ID does not follow the property's casing, so renaming the
            // property leaves the column name unchanged.
            pnpDeviceId.AddAnnotation("Relational:ColumnName", "[PNPDevice_ID]");
            pnpDeviceId.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetField("_status", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 500);
            status.AddAnnotation("Relational:ColumnName", "[Status]");
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TotalSectors is a nullable long with no length limit. Null is allowed and is not
            // treated as an unset marker.
            var totalSectors = runtimeEntityType.AddProperty(
                "TotalSectors",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetProperty("TotalSectors", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetField("_totalSectors", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            totalSectors.AddAnnotation("Relational:ColumnName", "[TotalSectors]");
            totalSectors.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Type is stored through the field _type, is nullable and is capped at 500 characters.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetProperty("Type", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetField("_type", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 500);
            type.AddAnnotation("Relational:ColumnName", "[Type]");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The property name here is UserSID with that exact casing. Reflection lookups are
            // case-sensitive, so the string must match the class member exactly.
            var userSid = runtimeEntityType.AddProperty(
                "UserSID",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetProperty("UserSID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetField("_userSID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 500);
            userSid.AddAnnotation("Relational:ColumnName", "[UserSID]");
            userSid.AddAnnotation("SqlServer:ValueGenerationStrategy", (object)Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key consists only of Id. CreateForeignKey1 looks up keys on the
            // principal side the same way, by finding the key built from an Id property.
            var runtimeKey = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(runtimeKey);

            // This is a plain non-unique index on AssetId, because no unique flag is passed. It
            // counts as the single unnamed index declared in AddEntityType, and it lets lookups by
            // Asset avoid a full scan.
            var runtimeIndex = runtimeEntityType.AddIndex(
                new[] { assetId });

            // The caller uses this entity type for CreateForeignKey1 and CreateAnnotations, so it
            // is returned rather than only added to the model.
            return runtimeEntityType;
        }

        /// <summary>
        /// Requires that Create already ran on declaringEntityType and that the principal type has
        /// a key on a property named Id. FindKey returns null if no such key exists. With Cascade,
        /// deleting an Asset row also deletes its disk rows. required: true means every disk must
        /// reference an existing Asset.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // onDependent: true places the Asset navigation on the disk side, and no inverse
            // collection is added on Asset here. This navigation is the single one counted in
            // Create's navigationCount.
            var asset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetProperty("Asset", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk).GetField("<Asset>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            // The foreign key is returned to the caller, while the navigation stays attached to
            // declaringEntityType.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets how the entity maps at the relational level. Only the table name is set. Function,
        /// SQL query and view mappings are left null, so the entity maps to a table alone, and a
        /// null schema leaves the database default schema in effect.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "[LinuxPhysicalHardDisk]");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Records the tracking annotation as false for this entity type.
            runtimeEntityType.AddAnnotation("Tracking:IsTracking", false);
        }
    }
}
#pragma warning restore 219, 612, 618
