/*
 * Describes to Entity Framework Core how the SystemDriver class maps onto the SQL Server table
 * dbo.SystemDriver. Create registers the entity with its 18 scalar properties, a primary key on Id
 * and a non-unique index on LinkToGuid. CreateForeignKey1 then ties LinkToGuid to the Id key of
 * the SystemDriverUni entity and adds a navigation on each side. CreateAnnotations attaches the
 * table, schema and view settings. CreateForeignKey1 finds properties and keys by name, so Create
 * must already have run for SystemDriver, and the principal entity must already have its Id key,
 * before it is called.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Microsoft.EntityFrameworkCore.ValueGeneration;
    using PrineMex.Domain.DriverScanning;
    
    /// <summary>
    /// EntityFrameworkInternal marks this API as belonging to Entity Framework Core's own
    /// model-building infrastructure, not to direct application use.
    /// </summary>
    [EntityFrameworkInternal]
    public class SystemDriverEntityType
    {
        /// <summary>
        /// Builds the SystemDriver entity type inside the given RuntimeModel and returns it, so the
        /// caller can pass the same instance to CreateForeignKey1 and CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts tell the runtime entity how many members to expect, and they must match
            // what is added. The 18 properties are the AddProperty calls below, and the one key
            // and one unnamed index are added here. The one foreign key and one navigation on this
            // side come from CreateForeignKey1. Adding or removing a property means changing
            // propertyCount as well.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.DriverScanning.SystemDriver",
                typeof(SystemDriver),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 18,
                navigationCount: 1,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is an identity key. ValueGenerated.OnAdd with sentinel 0L means a new entity
            // whose Id is still 0 is inserted without an Id and then receives the
            // database-assigned value; for example, Id goes from 0 to the new identity number
            // after SaveChanges. PropertySaveBehavior.Throw makes SaveChanges fail if Id is
            // changed on an entity that was already saved. Each property is bound to its public
            // property and to the auto-property backing field, so EF can write values without
            // calling the setter. DeclaredOnly limits both lookups to members declared on
            // SystemDriver itself.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(long),
                propertyInfo: typeof(SystemDriver).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0L);
            // ColumnOrder only positions the column when the table is created; 0 puts Id first and
            // has no effect on reading or writing rows.
            id.AddAnnotation("Relational:ColumnOrder", 0);
            id.AddAnnotation("Relational:ColumnType", "bigint");
            // IdentityColumn makes SQL Server generate Id as an IDENTITY column. Every other
            // property sets None, so numeric columns such as Order or LinkToGuid never become
            // identity columns.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The boolean flags use false as sentinel and ValueGenerated.Never, so EF sends the
            // CLR value, false included, on every insert and never expects a database default.
            var isClassic = runtimeEntityType.AddProperty(
                "IsClassic",
                typeof(bool),
                propertyInfo: typeof(SystemDriver).GetProperty("IsClassic", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<IsClassic>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            isClassic.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var isDriverGroup = runtimeEntityType.AddProperty(
                "IsDriverGroup",
                typeof(bool),
                propertyInfo: typeof(SystemDriver).GetProperty("IsDriverGroup", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<IsDriverGroup>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            isDriverGroup.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var isEnabled = runtimeEntityType.AddProperty(
                "IsEnabled",
                typeof(bool),
                propertyInfo: typeof(SystemDriver).GetProperty("IsEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<IsEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            isEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LinkToGuid is the foreign-key column that CreateForeignKey1 points at the
            // principal's Id. Because it is a non-nullable int, every SystemDriver row must carry
            // a value, and this is what makes the relationship required.
            var linkToGuid = runtimeEntityType.AddProperty(
                "LinkToGuid",
                typeof(int),
                propertyInfo: typeof(SystemDriver).GetProperty("LinkToGuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<LinkToGuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            // Ordinal 19 only sets where LinkToGuid is placed among ordered columns when the table
            // is created; Id, at 0, comes before it.
            linkToGuid.AddAnnotation("Relational:ColumnOrder", 19);
            linkToGuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Order is a plain int column. It is stored exactly as set, with strategy None, so it
            // is not an identity column.
            var order = runtimeEntityType.AddProperty(
                "Order",
                typeof(int),
                propertyInfo: typeof(SystemDriver).GetProperty("Order", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<Order>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            order.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Path is nullable and limited to 20 characters. maxLength 20 and the explicit
            // nvarchar(20) type describe the same limit, so changing one without the other makes
            // the model and the created column disagree.
            var path = runtimeEntityType.AddProperty(
                "Path",
                typeof(string),
                propertyInfo: typeof(SystemDriver).GetProperty("Path", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<Path>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 20);
            path.AddAnnotation("Relational:ColumnType", "nvarchar(20)");
            path.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable long stored as bigint; rows without a value read back as null rather than
            // 0.
            var runDateControllerLong = runtimeEntityType.AddProperty(
                "RunDateControllerLong",
                typeof(long?),
                propertyInfo: typeof(SystemDriver).GetProperty("RunDateControllerLong", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<RunDateControllerLong>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            runDateControllerLong.AddAnnotation("Relational:ColumnType", "bigint");
            runDateControllerLong.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateControllerScanStart is filled in by the database. ValueGenerated.OnAddOrUpdate,
            // together with Ignore before and after save, means EF never writes this column on
            // insert or update, whatever the property holds, and reads the stored value back after
            // each save. The sentinel equals default(DateTime).
            var dateControllerScanStart = runtimeEntityType.AddProperty(
                "DateControllerScanStart",
                typeof(DateTime),
                propertyInfo: typeof(SystemDriver).GetProperty("DateControllerScanStart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<DateControllerScanStart>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                beforeSaveBehavior: PropertySaveBehavior.Ignore,
                afterSaveBehavior: PropertySaveBehavior.Ignore,
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // The column type is datetime rather than datetime2, so values read back carry that
            // type's coarser precision and narrower range.
            dateControllerScanStart.AddAnnotation("Relational:ColumnType", "datetime");
            dateControllerScanStart.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FileName accepts null and up to 250 characters, matching its nvarchar(250) column
            // type.
            var fileName = runtimeEntityType.AddProperty(
                "FileName",
                typeof(string),
                propertyInfo: typeof(SystemDriver).GetProperty("FileName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<FileName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 250);
            fileName.AddAnnotation("Relational:ColumnType", "nvarchar(250)");
            fileName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var mainPackageDLGuid = runtimeEntityType.AddProperty(
                "MainPackageDLGuid",
                typeof(long?),
                propertyInfo: typeof(SystemDriver).GetProperty("MainPackageDLGuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<MainPackageDLGuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            mainPackageDLGuid.AddAnnotation("Relational:ColumnType", "bigint");
            mainPackageDLGuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable string of at most 10 characters. It sits alongside RunDateControllerLong
            // as a separate column; no conversion between the two is defined in this mapping.
            var runDateControllerString = runtimeEntityType.AddProperty(
                "RunDateControllerString",
                typeof(string),
                propertyInfo: typeof(SystemDriver).GetProperty("RunDateControllerString", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<RunDateControllerString>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 10);
            runDateControllerString.AddAnnotation("Relational:ColumnType", "nvarchar(10)");
            runDateControllerString.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ScanMethod is stored as free text of at most 20 characters; nothing here restricts
            // it to a fixed set of values.
            var scanMethod = runtimeEntityType.AddProperty(
                "ScanMethod",
                typeof(string),
                propertyInfo: typeof(SystemDriver).GetProperty("ScanMethod", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<ScanMethod>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 20);
            scanMethod.AddAnnotation("Relational:ColumnType", "nvarchar(20)");
            scanMethod.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other string properties, TextTooLong has no nullable: true, so its column
            // is created NOT NULL and the database rejects a row where it is null. It is limited
            // to 10 characters.
            var textTooLong = runtimeEntityType.AddProperty(
                "TextTooLong",
                typeof(string),
                propertyInfo: typeof(SystemDriver).GetProperty("TextTooLong", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<TextTooLong>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 10);
            textTooLong.AddAnnotation("Relational:ColumnType", "nvarchar(10)");
            textTooLong.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Type is a nullable string of at most 50 characters, stored as nvarchar(50).
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(SystemDriver).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<Type>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 50);
            type.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsLicensed follows the same pattern as the other flags: a non-nullable bit column
            // that is always written from the CLR value.
            var isLicensed = runtimeEntityType.AddProperty(
                "IsLicensed",
                typeof(bool),
                propertyInfo: typeof(SystemDriver).GetProperty("IsLicensed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<IsLicensed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            isLicensed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Version is kept as text of at most 20 characters, so any ordering of versions in
            // queries is string ordering, not numeric ordering.
            var version = runtimeEntityType.AddProperty(
                "Version",
                typeof(string),
                propertyInfo: typeof(SystemDriver).GetProperty("Version", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<Version>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 20);
            version.AddAnnotation("Relational:ColumnType", "nvarchar(20)");
            version.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like MainPackageDLGuid, this is a nullable bigint; no relationship is attached to it
            // by this mapping.
            var windowsDLGuid = runtimeEntityType.AddProperty(
                "WindowsDLGuid",
                typeof(long?),
                propertyInfo: typeof(SystemDriver).GetProperty("WindowsDLGuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<WindowsDLGuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            windowsDLGuid.AddAnnotation("Relational:ColumnType", "bigint");
            windowsDLGuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SystemDriver rows are identified by Id alone. This is the single key counted in
            // keyCount, and setting it as the primary key gives the table its primary-key
            // constraint.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on LinkToGuid lets many SystemDriver rows share one
            // SystemDriverUni. It also serves lookups and cascade deletes through that foreign
            // key. With name null, the index name comes from EF's naming convention.
            var index = runtimeEntityType.AddIndex(
                new[] { linkToGuid },
                name: null,
                unique: false);

            // The same instance must go to CreateForeignKey1 as declaringEntityType and to
            // CreateAnnotations, so that all metadata ends up on one entity.
            return runtimeEntityType;
        }

        /// <summary>
        /// Creates the required many-to-one relationship from SystemDriver to SystemDriverUni and
        /// returns it. FindProperty and FindKey look members up by name, so both entity types must
        /// already be built before this call, with LinkToGuid on the declaring side and an Id key
        /// on the principal side.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade delete means deleting a SystemDriverUni also deletes every SystemDriver that
            // references it. required: true means a SystemDriver cannot exist without such a
            // reference.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LinkToGuid") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // A reference navigation on the dependent side. eagerLoaded false means it stays
            // unloaded unless it is included in a query or loaded explicitly. lazyLoadingEnabled
            // true allows it to be fetched on first access, provided lazy loading is turned on for
            // the context.
            var systemDriverUni = declaringEntityType.AddNavigation("SystemDriverUni",
                runtimeForeignKey,
                onDependent: true,
                typeof(SystemDriverUni),
                propertyInfo: typeof(SystemDriver).GetProperty("SystemDriverUni", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriver).GetField("<SystemDriverUni>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse collection on SystemDriverUni, typed List<SystemDriver>, gathers the
            // loaded drivers whose LinkToGuid equals that principal's Id. For example, two drivers
            // with LinkToGuid 5 both appear in the list of the SystemDriverUni whose Id is 5.
            var systemDriver = principalEntityType.AddNavigation("SystemDriver",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<SystemDriver>),
                propertyInfo: typeof(SystemDriverUni).GetProperty("SystemDriver", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemDriverUni).GetField("<SystemDriver>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The returned foreign key already carries both navigations, so the caller needs no
            // further wiring for this relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches the table mapping: the entity is stored in the table SystemDriver in schema
        /// dbo, and the null view settings together with IsView false state that no view is
        /// involved.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("DocumentationComment", null);
            // The table name is set explicitly, so it stays SystemDriver even if naming
            // conventions or the DbSet name would produce something else.
            runtimeEntityType.AddAnnotation("Relational:TableName", "SystemDriver");
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:ViewDefinitionSql", null);
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsView", false);
        }
    }
}
