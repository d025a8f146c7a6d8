/*
 * Describes to Entity Framework Core how the SystemPackageSchedule domain class maps onto the
 * dbo.SystemPackageSchedule table in SQL Server, building that metadata in code against a
 * RuntimeModel. Create registers the entity type, adds its 24 scalar properties one after another
 * with their column names, store types and value-generation rules, then makes ScheduleId the
 * single primary key and returns the entity type. CreateAnnotations takes that returned entity
 * type and attaches the table, schema and migration settings, so it can only run after Create.
 * Every property is bound to the auto-property backing field of a public property declared on the
 * domain class itself.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using System.Reflection;
using ChangeTrackingStrategy = Microsoft.EntityFrameworkCore.ChangeTrackingStrategy;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds two static steps and no state of its own; each call works only on the RuntimeModel or
    /// RuntimeEntityType handed to it, so nothing is shared between calls.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class SystemPackageScheduleEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and fills it in. Order matters inside the method
        /// because the key at the end is built from the scheduleId property object created first.
        /// Passing a baseEntityType places this type under that base in a hierarchy; with the
        /// default null it stands as a root type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts declared here must agree with what follows: 24 AddProperty calls and one
            // AddKey call. Adding or removing a mapped property means changing propertyCount as
            // well, so the declared size keeps matching the properties actually added.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.SystemPackageSchedule",
                typeof(global::PrineMex.Domain.SystemPackageSchedule),
                baseEntityType,
                propertyCount: 24,
                keyCount: 1);

            // Reflection finds the public instance property declared directly on
            // SystemPackageSchedule and its auto-property backing field named
            // <ScheduleId>k__BackingField. Because of DeclaredOnly, moving the property to a base
            // class, or giving it a hand-written body, makes these lookups come back empty.
            // PreferField lets EF Core read and write that field directly, bypassing any getter or
            // setter logic. The key is typed int? on the class yet registered non-nullable, so it
            // is treated as required.
            var scheduleId = runtimeEntityType.AddProperty(
                "ScheduleId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("ScheduleId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<ScheduleId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The column name is set explicitly as ScheduleID. Hand-written SQL and migrations see
            // this name, while LINQ queries keep using the property name ScheduleId.
            scheduleId.AddAnnotation("Relational:Name", "ScheduleID");
            // Marks the column as an IDENTITY column. Together with ValueGenerated.OnAdd and
            // sentinel 0, a new entity whose key is still 0 is inserted without a key value, and
            // the database-assigned value is read back into the entity. PropertySaveBehavior.Throw
            // then makes any later change fail on save. Example: a new schedule saved with
            // ScheduleId 0 gets 42 from the table, and assigning 43 afterwards throws at
            // SaveChanges.
            scheduleId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Version is an optional int with no value generation and concurrencyToken false, so
            // EF Core does not compare it when updating rows; the application sets it like any
            // other field.
            var version = runtimeEntityType.AddProperty(
                "Version",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("Version", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<Version>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            // Maps to the column ScheduleVersion, one of several properties whose column name
            // differs from the property name, so SQL written by hand must use ScheduleVersion.
            version.AddAnnotation("Relational:Name", "ScheduleVersion");
            // None here, and on every later non-key property, rules out identity or sequence
            // generation, so inserts send whatever value the entity holds, including null.
            version.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Created is an optional DateTime written only by the application; no default or
            // generated value is configured for it here.
            var created = runtimeEntityType.AddProperty(
                "Created",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("Created", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<Created>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            created.AddAnnotation("Relational:Name", "Created");
            // The explicit datetime store type, rather than the provider's default datetime2,
            // keeps the column on SQL Server's older type. That type rounds time to steps of about
            // 1/300 of a second and only accepts dates from 1753 on. For example, 23:59:59.999 is
            // stored as 00:00:00.000 of the next day.
            created.AddAnnotation("Relational:ColumnType", "datetime");
            created.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateTimeUnit is an optional string with a maximum length of 100 recorded on the
            // property.
            var dateTimeUnit = runtimeEntityType.AddProperty(
                "DateTimeUnit",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("DateTimeUnit", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<DateTimeUnit>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100,
                sentinel: null);
            dateTimeUnit.AddAnnotation("Relational:Name", "DateTimeUnit");
            // The store type is set explicitly to text instead of being derived from the string's
            // length. The same holds for every string property in this entity.
            dateTimeUnit.AddAnnotation("Relational:ColumnType", "text");
            dateTimeUnit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Debug is a nullable bool with no column type annotation, so it takes the provider's
            // default mapping for bool and can store null.
            var debug = runtimeEntityType.AddProperty(
                "Debug",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("Debug", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<Debug>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            debug.AddAnnotation("Relational:Name", "Debug");
            debug.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EnableScan is a plain bool registered as non-nullable with sentinel false. The
            // column therefore always receives true or false, and a new entity left at its default
            // saves false.
            var enableScan = runtimeEntityType.AddProperty(
                "EnableScan",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("EnableScan", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<EnableScan>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            enableScan.AddAnnotation("Relational:Name", "EnableScan");
            enableScan.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastModified is a string of up to 100 characters, not a date type; any parsing or
            // formatting of it happens outside this mapping.
            var lastModified = runtimeEntityType.AddProperty(
                "LastModified",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("LastModified", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<LastModified>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100,
                sentinel: null);
            lastModified.AddAnnotation("Relational:Name", "LastModified");
            lastModified.AddAnnotation("Relational:ColumnType", "text");
            lastModified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Description allows up to 2000 characters, the largest limit in this entity; like the
            // other strings, it is optional.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("Description", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<Description>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 2000,
                sentinel: null);
            description.AddAnnotation("Relational:Name", "Description");
            description.AddAnnotation("Relational:ColumnType", "text");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Enabled follows the same rule as EnableScan: a required bool with sentinel false
            // whose value is always supplied by the application.
            var enabled = runtimeEntityType.AddProperty(
                "Enabled",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("Enabled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<Enabled>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            enabled.AddAnnotation("Relational:Name", "Enabled");
            enabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EndDate is registered as a nullable int with the provider's default mapping, unlike
            // StartDate below, which is a DateTime. The two are not interchangeable in queries.
            var endDate = runtimeEntityType.AddProperty(
                "EndDate",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("EndDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<EndDate>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            endDate.AddAnnotation("Relational:Name", "EndDate");
            endDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // StartDate is an optional DateTime. Its explicit datetime store type carries the same
            // rounding and range limits described for Created.
            var startDate = runtimeEntityType.AddProperty(
                "StartDate",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("StartDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<StartDate>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            startDate.AddAnnotation("Relational:Name", "StartDate");
            startDate.AddAnnotation("Relational:ColumnType", "datetime");
            startDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ScheduleName is optional and capped at 100 characters. Nothing here makes it unique,
            // since this method declares one key and no indexes.
            var scheduleName = runtimeEntityType.AddProperty(
                "ScheduleName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("ScheduleName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<ScheduleName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100,
                sentinel: null);
            scheduleName.AddAnnotation("Relational:Name", "ScheduleName");
            scheduleName.AddAnnotation("Relational:ColumnType", "text");
            scheduleName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Days is an optional int whose column is named ScheduleDays rather than Days, so
            // hand-written SQL must use that name.
            var days = runtimeEntityType.AddProperty(
                "Days",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("Days", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<Days>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            days.AddAnnotation("Relational:Name", "ScheduleDays");
            days.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IntervalValue is an optional int under its own name. This mapping applies no range
            // checks, so zero or negative values reach the database unchanged.
            var intervalValue = runtimeEntityType.AddProperty(
                "IntervalValue",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("IntervalValue", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<IntervalValue>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            intervalValue.AddAnnotation("Relational:Name", "IntervalValue");
            intervalValue.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastModifiedBy allows 200 characters, double the limit of LastModified, and is
            // stored as text like the other strings.
            var lastModifiedBy = runtimeEntityType.AddProperty(
                "LastModifiedBy",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("LastModifiedBy", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<LastModifiedBy>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200,
                sentinel: null);
            lastModifiedBy.AddAnnotation("Relational:Name", "LastModifiedBy");
            lastModifiedBy.AddAnnotation("Relational:ColumnType", "text");
            lastModifiedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MainSchedule is an optional string of up to 200 characters, stored as text.
            var mainSchedule = runtimeEntityType.AddProperty(
                "MainSchedule",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("MainSchedule", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<MainSchedule>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200,
                sentinel: null);
            mainSchedule.AddAnnotation("Relational:Name", "MainSchedule");
            mainSchedule.AddAnnotation("Relational:ColumnType", "text");
            mainSchedule.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WarningDTLastModified is an optional DateTime and, like Created and StartDate, is
            // stored as datetime. The same rounding therefore applies when comparing a saved value
            // with a DateTime still held in memory.
            var warningDTLastModified = runtimeEntityType.AddProperty(
                "WarningDTLastModified",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("WarningDTLastModified", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<WarningDTLastModified>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            warningDTLastModified.AddAnnotation("Relational:Name", "WarningDTLastModified");
            warningDTLastModified.AddAnnotation("Relational:ColumnType", "datetime");
            warningDTLastModified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ScheduleType is a nullable int with no value converter registered here, so it is
            // read and written as a raw number.
            var scheduleType = runtimeEntityType.AddProperty(
                "ScheduleType",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("ScheduleType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<ScheduleType>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            scheduleType.AddAnnotation("Relational:Name", "ScheduleType");
            scheduleType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SubPaths is stored as a nullable int, not as a string or a collection.
            var subPaths = runtimeEntityType.AddProperty(
                "SubPaths",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("SubPaths", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<SubPaths>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            subPaths.AddAnnotation("Relational:Name", "SubPaths");
            subPaths.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PollInLimitsBase is a nullable bool, so the column can hold null as a third state
            // besides true and false.
            var pollInLimitsBase = runtimeEntityType.AddProperty(
                "PollInLimitsBase",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("PollInLimitsBase", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<PollInLimitsBase>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            pollInLimitsBase.AddAnnotation("Relational:Name", "PollInLimitsBase");
            pollInLimitsBase.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Days2 mirrors Days: an optional int mapped to the column ScheduleDays2.
            var days2 = runtimeEntityType.AddProperty(
                "Days2",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("Days2", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<Days2>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            days2.AddAnnotation("Relational:Name", "ScheduleDays2");
            days2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UpdateInventory is a required bool with sentinel false, written with whatever value
            // the entity holds when it is inserted.
            var updateInventory = runtimeEntityType.AddProperty(
                "UpdateInventory",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("UpdateInventory", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<UpdateInventory>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            updateInventory.AddAnnotation("Relational:Name", "UpdateInventory");
            updateInventory.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EnableWakeUp is a nullable bool stored in the column ScheduleEnableWakeUp; unlike
            // EnableScan, it can be null.
            var enableWakeUp = runtimeEntityType.AddProperty(
                "EnableWakeUp",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("EnableWakeUp", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<EnableWakeUp>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            enableWakeUp.AddAnnotation("Relational:Name", "ScheduleEnableWakeUp");
            enableWakeUp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Options is a nullable int stored in the column ScheduleOptions. No enum or converter
            // is attached, so this mapping handles it only as a number.
            var options = runtimeEntityType.AddProperty(
                "Options",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetProperty("Options", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemPackageSchedule).GetField("<Options>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            options.AddAnnotation("Relational:Name", "ScheduleOptions");
            options.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from the same property object returned by the first AddProperty
            // call, so it must follow that call. It is the single key promised by keyCount.
            var key = runtimeEntityType.AddKey(
                new[] { scheduleId });
            // Making it the primary key lets EF Core track, find and update rows by ScheduleId.
            // Without it the entity type would have no identity.
            runtimeEntityType.SetPrimaryKey(key);

            // Returns the filled entity type so the caller can pass it on to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Applies table-level settings to the entity type returned by Create. It only adds
        /// annotations and touches no properties.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name, together with the null SqlQuery and view names below, leaves
            // the table as the only mapping target, so queries and saves go to
            // dbo.SystemPackageSchedule.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema is set to dbo explicitly rather than left to the connection's default
            // schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is fixed here, so renaming the domain class does not change which
            // table is used.
            runtimeEntityType.AddAnnotation("Relational:TableName", "SystemPackageSchedule");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps this table under migrations, so changes to its mapping show up when
            // migrations are created.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
#pragma warning restore 219, 612, 618
#nullable restore
