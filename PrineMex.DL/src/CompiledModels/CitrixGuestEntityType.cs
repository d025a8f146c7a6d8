/*
 * Builds the Entity Framework Core runtime metadata for the CitrixGuest domain type and maps it to
 * the SQL Server table dbo.tCitrixGuests. Create registers 43 scalar properties, each bound to a
 * non-public field with PreferField access, and then adds the identity primary key and two
 * indexes. CreateForeignKey1 and CreateForeignKey2 tie FleetId and HostRefId to the appliance and
 * host types and give each of those types a CitrixGuests collection. CreateSkipNavigation1 links
 * guests to virtual interfaces through a join type and pairs that link with its inverse when the
 * inverse exists. These later methods look up properties and keys by their string names, so Create
 * must already have run, and the principal and join types must already carry the keys and foreign
 * key being searched for. CreateAnnotations supplies the table, the schema and the null view,
 * function and query entries.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Text.Json;
    using PrineMex.DL;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    
    #pragma warning disable 219, 612, 618
    #nullable disable
    
    /// <summary>
    /// This attribute marks the class as internal to Entity Framework Core. The RuntimeModel calls
    /// it uses can change between EF releases, so the class has to be rebuilt whenever the EF
    /// version or the CitrixGuest mapping changes.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class CitrixGuestEntityType
    {
        /// <summary>
        /// Adds the guest type to model and fills in only its columns, key and indexes.
        /// Relationships are added by the other methods, which find FleetId, HostRefId and
        /// CItrixGuestId by their string names, so renaming one of those strings here means
        /// renaming it there too. baseEntityType defaults to null, which registers the type with no
        /// base type. Every reflection lookup passes DeclaredOnly, so each property and field must
        /// be declared on CitrixGuest itself; a member inherited from a base class is not found.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's internal storage up front: 43 properties, 2
            // navigations, 1 skip navigation, 2 foreign keys, 2 unnamed indexes and 1 key. Keep
            // them equal to what this class and the foreign-key and skip-navigation methods
            // actually add. If a column is added or removed below, update propertyCount in the
            // same change.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixGuest",
                typeof(global::PrineMex.Domain.Citrix.CitrixGuest),
                baseEntityType,
                propertyCount: 43,
                navigationCount: 2,
                skipNavigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);
            
            // The primary key is an identity column. The sentinel of 0 means a guest whose key is
            // still 0 counts as new, so SQL Server assigns the value on insert. A key set by hand
            // to a non-zero value is sent as given. Because afterSaveBehavior is Throw, changing
            // the key of a guest that has already been saved throws on SaveChanges instead of
            // writing the new key.
            var cItrixGuestId = runtimeEntityType.AddProperty(
                $"CItrixGuestId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("CItrixGuestId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_cItrixGuestId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Only the key uses the IdentityColumn strategy. Every other column is marked None so
            // that no identity, sequence or HiLo generation applies to it.
            cItrixGuestId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
            
            // PreferField makes EF read and write _collector directly when it loads and saves
            // rows, so any logic in the Collector getter or setter is bypassed. Every property
            // below uses the same access mode with its own field.
            var collector = runtimeEntityType.AddProperty(
                $"Collector",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("Collector", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_collector", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            // The column is varchar, which is non-Unicode. Characters outside the database code
            // page do not survive a round trip. Together with maxLength 100, a value longer than
            // 100 characters is rejected by SQL Server on save rather than cut short. The same
            // applies to the other varchar columns, each with its own length: 150 for DomainName
            // and userName, 50 for md5 and 300 for metadata.
            collector.AddAnnotation("Relational:ColumnType", "varchar");
            // Because the column is nullable, a null Collector is stored as NULL and an empty
            // string is stored as an empty string. These are distinct values in the column, and a
            // filter on one does not match the other.
            collector.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // DesignParentGuid is held as text rather than as a uniqueidentifier. Equality in
            // queries is therefore a string comparison under the column's collation, so two
            // spellings of the same GUID, such as with and without braces, compare as different
            // strings.
            var designParentGuid = runtimeEntityType.AddProperty(
                $"DesignParentGuid",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("DesignParentGuid", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_designParentGuid", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            // A GUID in its usual 36-character hyphenated text form fits well inside the
            // 100-character limit set above.
            designParentGuid.AddAnnotation("Relational:ColumnType", "varchar");
            designParentGuid.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // DesignParentKey and DesignParentGuid are separate nullable columns, and nothing in
            // this mapping requires them to be set together or to agree.
            var designParentKey = runtimeEntityType.AddProperty(
                $"DesignParentKey",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("DesignParentKey", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_designParentKey", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            designParentKey.AddAnnotation("Relational:ColumnType", "varchar");
            designParentKey.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // FleetId is the nullable foreign key to the appliance (see CreateForeignKey1). A null
            // value means the guest belongs to no appliance. The index on this column is created
            // at the end of Create.
            var fleetId = runtimeEntityType.AddProperty(
                $"FleetId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("FleetId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_fleetId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            // FleetId is filled in either by the application or by EF relationship fixup. When a
            // tracked guest is added to an appliance's CitrixGuests list, EF copies the
            // appliance's FleetId key value into this column before saving.
            fleetId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // This is a non-nullable int with a sentinel of 0. EF treats 0 as "not set", so an
            // insert never has to supply a value. No store default is declared here, so the value
            // written is still 0.
            var fleetLogIncarnation = runtimeEntityType.AddProperty(
                $"FleetLogIncarnation",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("FleetLogIncarnation", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_fleetLogIncarnation", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            // The column is a SQL Server int, so values above 2,147,483,647 cannot be stored.
            // FleetLogSeqId next to it is a long, whose range reaches 9,223,372,036,854,775,807.
            fleetLogIncarnation.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // FleetLogSeqId is nullable, so NULL and 0 are different stored values, and code that
            // reads it has to handle null before using the number.
            var fleetLogSeqId = runtimeEntityType.AddProperty(
                $"FleetLogSeqId",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("FleetLogSeqId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_fleetLogSeqId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            // bigint is also the type SQL Server uses for a long by default. This annotation pins
            // the type rather than changing it, and removing it would leave the column type the
            // same.
            fleetLogSeqId.AddAnnotation("Relational:ColumnType", "bigint");
            fleetLogSeqId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // DomainName allows 150 characters, half again the 100 used by most string columns
            // here. Copying a full-length DomainName into a 100-character column such as
            // machineName would exceed that column's limit and fail on save.
            var domainName = runtimeEntityType.AddProperty(
                $"DomainName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("DomainName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_domainName", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 150);
            domainName.AddAnnotation("Relational:ColumnType", "varchar");
            domainName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // PowerState has neither a maxLength nor a column type, so it takes the default string
            // mapping, nvarchar(max), which is Unicode and has no length limit, unlike the bounded
            // varchar columns around it. The field named here is the auto-property's backing
            // field, so renaming the property changes the field name this lookup expects.
            var powerState = runtimeEntityType.AddProperty(
                $"PowerState",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("PowerState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("<PowerState>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            powerState.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // ParentKey, like DesignParentKey, is plain text with no foreign key declared on it.
            // The database therefore does not check that it matches any row.
            var parentKey = runtimeEntityType.AddProperty(
                $"ParentKey",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("ParentKey", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_parentKey", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            parentKey.AddAnnotation("Relational:ColumnType", "varchar");
            parentKey.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // ForkId is a nullable bigint with no relationship declared on it, so it is stored and
            // queried as a plain number.
            var forkId = runtimeEntityType.AddProperty(
                $"ForkId",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("ForkId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_forkId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            forkId.AddAnnotation("Relational:ColumnType", "bigint");
            forkId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // HostRefId is the nullable foreign key to the host (see CreateForeignKey2). A guest
            // can have a host, an appliance, both or neither.
            var hostRefId = runtimeEntityType.AddProperty(
                $"HostRefId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("HostRefId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_hostRefId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            // HostRefId follows the same pattern as FleetId. It has no value generation, it is
            // filled in by the application or by fixup when a guest is added to a host's
            // CitrixGuests list, and it is indexed at the end of Create.
            hostRefId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // State differs from PowerState in two ways: it is capped at 100 characters and it is
            // stored as varchar, while PowerState is unbounded nvarchar. Both are auto-properties,
            // so the fields named for them are their backing fields.
            var state = runtimeEntityType.AddProperty(
                $"State",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("State", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("<State>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            state.AddAnnotation("Relational:ColumnType", "varchar");
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // This column is stored as float (double). allocatedMemoryMBNonRefresh below is
            // bigint, so copying a value between the two drops any fractional megabytes.
            var allocatedMemoryMB = runtimeEntityType.AddProperty(
                $"allocatedMemoryMB",
                typeof(double?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("allocatedMemoryMB", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_allocatedMemoryMB", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            // float is SQL Server's 8-byte floating-point type and matches double. Fractions are
            // kept but stored approximately; for example, 0.1 has no exact form, so an equality
            // filter against a computed value can miss a row.
            allocatedMemoryMB.AddAnnotation("Relational:ColumnType", "float");
            // With no value generation, every insert sends the value held in _allocatedMemoryMB as
            // it stands, null included.
            allocatedMemoryMB.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // The datetime column type accepts only dates from the year 1753 onward, with roughly
            // 3 ms precision. Earlier DateTime values fail on save, and finer times come back
            // rounded. The same applies to deleteDate, endDate and updateDate.
            var createDate = runtimeEntityType.AddProperty(
                $"createDate",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("createDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_createDate", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            // Without this annotation, EF would map a DateTime to datetime2 on SQL Server. The
            // explicit datetime type brings the range and rounding limits described above.
            createDate.AddAnnotation("Relational:ColumnType", "datetime");
            createDate.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            var remarks = runtimeEntityType.AddProperty(
                $"Remarks",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("Remarks", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_remarks", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            remarks.AddAnnotation("Relational:ColumnType", "varchar");
            remarks.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // deleteDate is an ordinary nullable column, and nothing here filters out rows that
            // have a value in it. Queries see those rows unless they test the column themselves.
            var deleteDate = runtimeEntityType.AddProperty(
                $"deleteDate",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("deleteDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_deleteDate", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            deleteDate.AddAnnotation("Relational:ColumnType", "datetime");
            deleteDate.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // endDate rounds like createDate, to steps of .000, .003 and .007 seconds. For
            // example, 12:00:00.001 is saved as 12:00:00.000, so two times a millisecond apart can
            // come back equal, and comparisons with endDate should allow for that.
            var endDate = runtimeEntityType.AddProperty(
                $"endDate",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("endDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_endDate", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            endDate.AddAnnotation("Relational:ColumnType", "datetime");
            endDate.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // userVisibility is a nullable bool with no column type, so SQL Server stores it as
            // bit and it has three states: null, false and true. A LINQ filter on userVisibility
            // == true leaves out the null rows as well as the false ones.
            var userVisibility = runtimeEntityType.AddProperty(
                $"userVisibility",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("userVisibility", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_userVisibility", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            userVisibility.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // ramGB is a whole number in a bigint, while allocatedMemoryMB is a float. Nothing in
            // this mapping keeps the two consistent with each other.
            var ramGB = runtimeEntityType.AddProperty(
                $"ramGB",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("ramGB", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_ramGB", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            ramGB.AddAnnotation("Relational:ColumnType", "bigint");
            ramGB.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // updaterId is a bigint with no foreign key declared, so the database does not check
            // it against any other table.
            var updaterId = runtimeEntityType.AddProperty(
                $"updaterId",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("updaterId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_updaterId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            updaterId.AddAnnotation("Relational:ColumnType", "bigint");
            updaterId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // virtualCPUs and processorCount are separate nullable bigints, and each has a
            // NonRefresh counterpart further down. This mapping treats all four as independent
            // columns.
            var virtualCPUs = runtimeEntityType.AddProperty(
                $"virtualCPUs",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("virtualCPUs", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_virtualCPUs", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            virtualCPUs.AddAnnotation("Relational:ColumnType", "bigint");
            virtualCPUs.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // The property names StorageId1 and storageId2 differ in the case of their first
            // letter. GetProperty and GetField here are case-sensitive because no IgnoreCase flag
            // is passed, so each string must match the declared member exactly.
            var storageId1 = runtimeEntityType.AddProperty(
                $"StorageId1",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("StorageId1", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_storageId1", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            storageId1.AddAnnotation("Relational:ColumnType", "bigint");
            storageId1.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // storageId2, like StorageId1, has no foreign key declared, so neither column is
            // checked against another table.
            var storageId2 = runtimeEntityType.AddProperty(
                $"storageId2",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("storageId2", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_storageId2", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            storageId2.AddAnnotation("Relational:ColumnType", "bigint");
            storageId2.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // processorCount is not linked to virtualCPUs in this mapping. A guest can hold
            // different values in the two, or a number in one and null in the other.
            var processorCount = runtimeEntityType.AddProperty(
                $"processorCount",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("processorCount", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_processorCount", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            processorCount.AddAnnotation("Relational:ColumnType", "bigint");
            processorCount.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // Each NonRefresh column, such as this one, is stored separately from its counterpart
            // without the suffix. Saving a change to updaterId leaves updaterIdNonRefresh
            // untouched, and the reverse is also true.
            var updaterIdNonRefresh = runtimeEntityType.AddProperty(
                $"updaterIdNonRefresh",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("updaterIdNonRefresh", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_updaterIdNonRefresh", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            updaterIdNonRefresh.AddAnnotation("Relational:ColumnType", "bigint");
            updaterIdNonRefresh.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // userName is the only string column declared non-nullable. Saving a guest whose
            // userName is null fails, so callers must set it before inserting.
            var userName = runtimeEntityType.AddProperty(
                $"userName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("userName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_userName", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 150);
            // With nullable false, the column is NOT NULL. A guest whose userName is an empty
            // string still saves, because only null is rejected.
            userName.AddAnnotation("Relational:ColumnType", "varchar");
            userName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            var virtualCPUsNonRefresh = runtimeEntityType.AddProperty(
                $"virtualCPUsNonRefresh",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("virtualCPUsNonRefresh", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_virtualCPUsNonRefresh", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            virtualCPUsNonRefresh.AddAnnotation("Relational:ColumnType", "bigint");
            virtualCPUsNonRefresh.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // VirtualDiskIds is a single varchar string column, not a relationship. Unlike
            // VirtualInterfaces, which is set up through CreateSkipNavigation1, it has no join
            // table, and all of its content must fit in 100 characters.
            var virtualDiskIds = runtimeEntityType.AddProperty(
                $"VirtualDiskIds",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("VirtualDiskIds", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_virtualDiskIds", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            virtualDiskIds.AddAnnotation("Relational:ColumnType", "varchar");
            virtualDiskIds.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // site has no index in this mapping, so filtering guests by site reads the whole
            // table. Only FleetId and HostRefId are indexed.
            var site = runtimeEntityType.AddProperty(
                $"site",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("site", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_site", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            site.AddAnnotation("Relational:ColumnType", "varchar");
            site.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            var tag = runtimeEntityType.AddProperty(
                $"tag",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("tag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_tag", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            tag.AddAnnotation("Relational:ColumnType", "varchar");
            tag.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // templateGroupPath and templatePath each allow 100 characters. A path of 120
            // characters would fail on save, and storing it would need a larger maxLength here and
            // in the database column.
            var templateGroupPath = runtimeEntityType.AddProperty(
                $"templateGroupPath",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("templateGroupPath", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_templateGroupPath", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            templateGroupPath.AddAnnotation("Relational:ColumnType", "varchar");
            templateGroupPath.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            var templatePath = runtimeEntityType.AddProperty(
                $"templatePath",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("templatePath", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_templatePath", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            templatePath.AddAnnotation("Relational:ColumnType", "varchar");
            templatePath.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // machineName is not indexed or unique here, so several guests can share a name, and a
            // lookup by machineName can return more than one row.
            var machineName = runtimeEntityType.AddProperty(
                $"machineName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("machineName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_machineName", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            machineName.AddAnnotation("Relational:ColumnType", "varchar");
            machineName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // site and siteNonRefresh, and likewise tag and tagNonRefresh, share the same varchar
            // type and 100-character limit, so a value that fits in one of a pair fits in the
            // other.
            var siteNonRefresh = runtimeEntityType.AddProperty(
                $"siteNonRefresh",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("siteNonRefresh", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_siteNonRefresh", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            siteNonRefresh.AddAnnotation("Relational:ColumnType", "varchar");
            siteNonRefresh.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            var tagNonRefresh = runtimeEntityType.AddProperty(
                $"tagNonRefresh",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("tagNonRefresh", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_tagNonRefresh", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            tagNonRefresh.AddAnnotation("Relational:ColumnType", "varchar");
            tagNonRefresh.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            var processorCountNonRefresh = runtimeEntityType.AddProperty(
                $"processorCountNonRefresh",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("processorCountNonRefresh", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_processorCountNonRefresh", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            processorCountNonRefresh.AddAnnotation("Relational:ColumnType", "bigint");
            processorCountNonRefresh.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            var allocatedMemoryMBNonRefresh = runtimeEntityType.AddProperty(
                $"allocatedMemoryMBNonRefresh",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("allocatedMemoryMBNonRefresh", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_allocatedMemoryMBNonRefresh", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            allocatedMemoryMBNonRefresh.AddAnnotation("Relational:ColumnType", "bigint");
            allocatedMemoryMBNonRefresh.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // updateDate is only a stored column. Nothing in this mapping sets it on save, because
            // it has neither value generation nor a store default.
            var updateDate = runtimeEntityType.AddProperty(
                $"updateDate",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("updateDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_updateDate", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            updateDate.AddAnnotation("Relational:ColumnType", "datetime");
            updateDate.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // md5 allows 50 characters. If it holds a hexadecimal MD5 digest, that digest is 32
            // characters long and fits.
            var md5 = runtimeEntityType.AddProperty(
                $"md5",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("md5", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_md5", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            md5.AddAnnotation("Relational:ColumnType", "varchar");
            md5.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // At 300 characters, metadata is the widest bounded column in this type. It is held as
            // a plain string, so queries can reach its content only through string comparison.
            var metadata = runtimeEntityType.AddProperty(
                $"metadata",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("metadata", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_metadata", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 300);
            metadata.AddAnnotation("Relational:ColumnType", "varchar");
            metadata.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // createDateNonRefresh and updateDateNonRefresh are held as bigint (long). The
            // matching createDate and updateDate columns are datetime. Any conversion between the
            // two forms happens outside this mapping.
            var createDateNonRefresh = runtimeEntityType.AddProperty(
                $"createDateNonRefresh",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("createDateNonRefresh", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_createDateNonRefresh", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            createDateNonRefresh.AddAnnotation("Relational:ColumnType", "bigint");
            createDateNonRefresh.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            var updateDateNonRefresh = runtimeEntityType.AddProperty(
                $"updateDateNonRefresh",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("updateDateNonRefresh", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("_updateDateNonRefresh", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            updateDateNonRefresh.AddAnnotation("Relational:ColumnType", "bigint");
            updateDateNonRefresh.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // The primary key is the single identity column CItrixGuestId. The skip navigation
            // joins on it, so changing the key also affects CreateSkipNavigation1.
            var key1 = runtimeEntityType.AddKey(
                new[] { cItrixGuestId });
            // key1 is the only key on this type, since keyCount is 1, so FindKey on CItrixGuestId
            // in CreateSkipNavigation1 returns this key.
            runtimeEntityType.SetPrimaryKey(key1);
            
            // These two indexes cover the two foreign-key columns. They let lookups of a fleet's
            // guests and a host's guests avoid full table scans.
            var index0 = runtimeEntityType.AddIndex(
                new[] { fleetId });
            
            // Neither index is declared unique, so many guests can share one FleetId or one
            // HostRefId. Both are unnamed, which matches the unnamedIndexCount of 2 given above.
            var index1 = runtimeEntityType.AddIndex(
                new[] { hostRefId });
            
            // The returned type is what the other methods here expect as declaringEntityType.
            // Until they run, it has no foreign keys or skip navigation, and until
            // CreateAnnotations runs it has no table name.
            return runtimeEntityType;
        }
    
        /// <summary>
        /// Links each guest's FleetId to the appliance key that is made of the appliance's own
        /// FleetId property. FindKey returns a key only if the appliance type declares one on
        /// FleetId, so that key must exist before this method runs.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // When an appliance is deleted, ClientSetNull sets FleetId to null in memory only on
            // the guests the context is tracking. A migration built from this mapping gives the
            // database constraint no delete action, so deleting an appliance that rows outside the
            // context still reference is rejected by the database.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FleetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("FleetId") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);
    
            // The navigation is added on the appliance side only, as its CitrixGuests list. The
            // guest itself has no reference back to the appliance. The list is read and written
            // through the _citrixGuests field.
            principalEntityType.AddNavigation("CitrixGuests",
                runtimeForeignKey,
                onDependent: false,
                clrType: typeof(List<global::PrineMex.Domain.Citrix.CitrixGuest>),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixAppliance).GetProperty("CitrixGuests", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixAppliance).GetField("_citrixGuests", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
    
            // Returns the appliance foreign key with the CitrixGuests navigation already attached
            // to it.
            return runtimeForeignKey;
        }
    
        /// <summary>
        /// Links each guest's HostRefId to the host key on HostRefId, with the same rules as
        /// CreateForeignKey1. The host must already declare that key, and ClientSetNull clears the
        /// column only on tracked guests.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // This link is independent of the appliance link from CreateForeignKey1. Clearing
            // HostRefId does not touch FleetId, and a guest appears in a host's list and an
            // appliance's list through separate keys.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("HostRefId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("HostRefId") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);
    
            // As with the appliance, only the host gets a collection navigation, CitrixGuests,
            // backed by _citrixGuests. No reference to the host is added on the guest.
            principalEntityType.AddNavigation("CitrixGuests",
                runtimeForeignKey,
                onDependent: false,
                clrType: typeof(List<global::PrineMex.Domain.Citrix.CitrixGuest>),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("CitrixGuests", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("_citrixGuests", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
    
            // Returns the host foreign key with the host's CitrixGuests navigation already
            // attached to it.
            return runtimeForeignKey;
        }
    
        /// <summary>
        /// Maps the many-to-many link from a guest to its virtual interfaces through
        /// joinEntityType. The join type must already hold a foreign key on CItrixGuestId pointing
        /// at this entity's primary key. If it does not, FindForeignKey yields null and the skip
        /// navigation has nothing to follow.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeSkipNavigation CreateSkipNavigation1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType targetEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType joinEntityType)
        {
            // The foreign key passed here runs from the join type's CItrixGuestId to this type's
            // key, and it tells EF which join rows belong to a guest. CItrixGuestId must be
            // spelled exactly the same on the join type and on this type. When loading, EF fills a
            // List of CitrixVirtualInterface through the auto-property's backing field.
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation(
                "VirtualInterfaces",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("CItrixGuestId") },
                    declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("CItrixGuestId") }),
                    declaringEntityType),
                collection: true,
                onDependent: false,
                clrType: typeof(List<global::PrineMex.Domain.Citrix.CitrixVirtualInterface>),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("VirtualInterfaces", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("<VirtualInterfaces>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // The inverse may not exist yet, depending on which side is built first. Whichever
            // side is built second finds the other and links both directions, so after both sides
            // are created each one points to the other. If the target has no CitrixGuests skip
            // navigation, this link stays one-way.
            var inverse = targetEntityType.FindSkipNavigation("CitrixGuests");
            if (inverse != null)
            {
                // Inverse is set on both objects so that the pair is symmetric. Without the second
                // assignment, the target's CitrixGuests would report no inverse even though this
                // side names it.
                runtimeSkipNavigation.Inverse = inverse;
                inverse.Inverse = runtimeSkipNavigation;
            }
    
            // Returns the skip navigation whether or not an inverse was found.
            return runtimeSkipNavigation;
        }
    
        /// <summary>
        /// These settings map the entity to the table dbo.tCitrixGuests. The null function, query
        /// and view entries mean it is read from and written to that table only, not through a
        /// view, function or raw SQL query.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together give dbo.tCitrixGuests. Guest queries and commands
            // use that name, so the table must exist under the dbo schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // No property sets a column name, so each column takes its property's name with the
            // casing kept, for example CItrixGuestId and allocatedMemoryMB. The database columns
            // must be named the same way.
            runtimeEntityType.AddAnnotation("Relational:TableName", "tCitrixGuests");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("GuardProperties", false);
        }
    }
}
