/*
 * Builds the runtime EF Core metadata for the ScanSchedule entity: 18 scalar properties, a
 * single-column int primary key and a SQL Server table mapping. Create registers the entity type
 * on the given RuntimeModel. It binds each property through reflection to a public instance
 * property and its auto-property backing field on ScanSchedule, ScanScheduleBase or
 * RecurringScanSchedule, and then declares the key on Id. CreateAnnotations must then be called
 * with the entity type that Create returned, to attach the table, schema and empty function, query
 * and view mappings. Neither method keeps state of its own; everything it builds is stored in the
 * model passed in.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Static holder for the two metadata-building methods; the EntityFrameworkInternal attribute
    /// marks it as EF Core infrastructure rather than an API for application code to call.
    /// </summary>
    [EntityFrameworkInternal]
    public class ScanScheduleEntityType
    {
        /// <summary>
        /// With baseEntityType left null, ScanSchedule becomes a root entity type; passing a parent
        /// places it under that type in an inheritance hierarchy. The returned object is the one
        /// CreateAnnotations expects.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // propertyCount and keyCount reserve room for the 18 AddProperty calls and the single
            // AddKey that follow, so they should be kept equal to those calls when properties are
            // added or removed. The discriminator value is the string that marks this type's rows
            // when a hierarchy shares one table.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanSchedules.ScanSchedule",
                typeof(PrineMex.Domain.ScanSchedules.ScanSchedule),
                baseEntityType,
                discriminatorValue: "DiscriminatorValue",
                propertyCount: 18,
                keyCount: 1);

            // Id is reflected on ScanSchedule itself, and DeclaredOnly means the lookup finds
            // nothing if the property is declared on a base class instead. Sentinel 0 together
            // with OnAdd makes an entity whose Id is 0 count as new, so its key comes from the
            // database on insert. Throw makes SaveChanges fail if Id is changed after the row has
            // been saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.ScanSchedule).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.ScanSchedule).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw);
            // Pins the column name to Id explicitly instead of leaving it to naming conventions.
            id.AddAnnotation("Relational:ColumnName", "Id");
            // Id becomes a SQL Server IDENTITY column; the database assigns the value on INSERT
            // and EF reads it back into the entity. SQL Server allows only one IDENTITY column per
            // table, which is why every other property below is set to None.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // IsDeleted and the twelve properties after it are reflected on ScanScheduleBase with
            // DeclaredOnly, so each of them must be declared directly on that class. PreferField
            // makes EF read and write the auto-property backing field rather than going through
            // the property accessors. The sentinel false equals the CLR default.
            var isDeleted = runtimeEntityType.AddProperty(
                "IsDeleted",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("IsDeleted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<IsDeleted>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            // None means no key-generation strategy applies, so the value written is whatever the
            // entity holds.
            isDeleted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel, year 1 with Unspecified kind, is default(DateTime), so an
            // uninitialised value counts as unset.
            var lwCreatedDate = runtimeEntityType.AddProperty(
                "LwCreatedDate",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("LwCreatedDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<LwCreatedDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified));
            // SQL Server's datetime type starts at 1753-01-01 and stores time in steps of about
            // 3.33 ms. A value still at default(DateTime) therefore cannot be stored, and finer
            // ticks are rounded on a round trip.
            lwCreatedDate.AddAnnotation("Relational:ColumnType", "datetime");
            // Same as the other non-key columns: no generation strategy, so the entity's value is
            // written unchanged.
            lwCreatedDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Registered as bool with sentinel false. No ColumnType annotation follows, so the
            // provider's default column type for bool applies.
            var lwModifiedDate = runtimeEntityType.AddProperty(
                "LwModifiedDate",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("LwModifiedDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<LwModifiedDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            // No generation strategy; the stored value comes straight from the entity.
            lwModifiedDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Registered as a plain DateTime with neither a concurrency-token flag nor a
            // ValueGenerated setting. EF therefore neither compares it on update nor refreshes it
            // after a save.
            var lwRowVersion = runtimeEntityType.AddProperty(
                "LwRowVersion",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("LwRowVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<LwRowVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified));
            // Uses the same datetime column type as the other DateTime properties, so the same
            // range and rounding limits apply.
            lwRowVersion.AddAnnotation("Relational:ColumnType", "datetime");
            // No generation strategy for this column.
            lwRowVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Registered as bool with sentinel false, and stored with the provider's default bool
            // column type.
            var agentId = runtimeEntityType.AddProperty(
                "AgentId",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("AgentId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<AgentId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            // No generation strategy for this column.
            agentId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateTime property with default(DateTime) as its sentinel.
            var executeNow = runtimeEntityType.AddProperty(
                "ExecuteNow",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("ExecuteNow", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<ExecuteNow>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified));
            // datetime column; values before 1753 are rejected by SQL Server.
            executeNow.AddAnnotation("Relational:ColumnType", "datetime");
            executeNow.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // bool property taken from ScanScheduleBase, with false as its unset value.
            var inheritFromServerGroup = runtimeEntityType.AddProperty(
                "InheritFromServerGroup",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("InheritFromServerGroup", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<InheritFromServerGroup>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            inheritFromServerGroup.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Registered with DateTime as its CLR type and year 1 as its sentinel, and mapped to a
            // datetime column below.
            var isActive = runtimeEntityType.AddProperty(
                "IsActive",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("IsActive", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<IsActive>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified));
            isActive.AddAnnotation("Relational:ColumnType", "datetime");
            isActive.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // bool property with false as its sentinel and no explicit column type.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateTime property named Type, held in a local called typeProperty.
            var typeProperty = runtimeEntityType.AddProperty(
                "Type",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<Type>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified));
            // datetime column, with the same 1753 lower bound and rounding.
            typeProperty.AddAnnotation("Relational:ColumnType", "datetime");
            typeProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Flag6 and Date6, and likewise Flag7 and Date7, are added as bool and DateTime pairs
            // with the same settings as the properties above.
            var flag6 = runtimeEntityType.AddProperty(
                "Flag6",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("Flag6", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<Flag6>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            flag6.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateTime with default(DateTime) as its sentinel.
            var date6 = runtimeEntityType.AddProperty(
                "Date6",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("Date6", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<Date6>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified));
            // datetime column type, as for the other DateTime properties.
            date6.AddAnnotation("Relational:ColumnType", "datetime");
            date6.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // bool with sentinel false.
            var flag7 = runtimeEntityType.AddProperty(
                "Flag7",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("Flag7", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<Flag7>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            flag7.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateTime with default(DateTime) as its sentinel.
            var date7 = runtimeEntityType.AddProperty(
                "Date7",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("Date7", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<Date7>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified));
            // datetime column type.
            date7.AddAnnotation("Relational:ColumnType", "datetime");
            date7.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The three Recur properties are reflected on RecurringScanSchedule with DeclaredOnly,
            // yet they are registered on this entity type, so all 18 columns sit in the same table
            // row.
            var recurTypeOverride = runtimeEntityType.AddProperty(
                "RecurTypeOverride",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.RecurringScanSchedule).GetProperty("RecurTypeOverride", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.RecurringScanSchedule).GetField("<RecurTypeOverride>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            recurTypeOverride.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property name is used exactly as declared on RecurringScanSchedule; the
            // reflected name must match character for character or the lookup returns nothing.
            var recurUseLegacyReoccurance = runtimeEntityType.AddProperty(
                "RecurUseLegacyReoccurance",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.RecurringScanSchedule).GetProperty("RecurUseLegacyReoccurance", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.RecurringScanSchedule).GetField("<RecurUseLegacyReoccurance>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            recurUseLegacyReoccurance.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // int property with sentinel 0; unlike Id, it gets no IDENTITY, so 0 is stored as an
            // ordinary value.
            var recurDuration = runtimeEntityType.AddProperty(
                "RecurDuration",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.ScanSchedules.RecurringScanSchedule).GetProperty("RecurDuration", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanSchedules.RecurringScanSchedule).GetField("<RecurDuration>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // None keeps this int column from being treated as database-generated, so 0 is written
            // as given.
            recurDuration.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key can only be built after its property exists, because AddKey takes the
            // property object. It has a single column, Id.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Makes Id the identity the change tracker uses; tracking two instances with the same
            // non-zero Id in one context fails.
            runtimeEntityType.SetPrimaryKey(key);

            // The caller passes this object on to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Runs separately from Create and must receive the entity type that Create returned, so
        /// that the table mapping attaches to the same metadata object.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the entity is not mapped to a table-valued function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the Ralvorix schema, not the default dbo schema. Queries and
            // migrations target Ralvorix.ScanSchedule.
            runtimeEntityType.AddAnnotation("Relational:Schema", "Ralvorix");
            // No raw SQL query is used as the entity's source, so reads go to the table.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Table name used together with the schema set just above.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ScanSchedule");
            // A null view name means the entity is read from the table, not a view.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // With no view, there is no view schema either.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Only the SQLite provider reads this setting; under SQL Server the key is generated
            // by the IDENTITY column configured in Create.
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
