/*
 * Builds the EF Core runtime metadata for AdUserPathScanningTarget and maps it onto the SQL Server
 * table dbo.ad_user_paths_scanningtargets. The metadata covers ten scalar columns, an embedded
 * weekly ScanSchedule, an Id primary key, an index on ScanPropertyTypeId and a required cascading
 * link to AsServer. Create registers the columns and calls ScanScheduleComplexProperty.Create,
 * which adds fourteen schedule columns to the same row; only after that are the key and index set.
 * CreateForeignKey1 looks up properties by name, both on the entity returned by Create and on the
 * principal, so it needs both entity types to already hold their properties and keys.
 * CreateAnnotations attaches the table mapping, and the methods share no state beyond the
 * RuntimeEntityType objects passed between them.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ralvorix;
using PrineMex.Domain;
using PrineMex.Domain.ScanSchedules;
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels;

/// <summary>
/// Holds only static builders and is never instantiated here; EntityFrameworkInternal marks it as
/// EF Core infrastructure rather than application API.
/// </summary>
[EntityFrameworkInternal]
public class AdUserPathScanningTargetEntityType
{
    /// <summary>
    /// Registers the scan target entity with its scalar columns, the embedded schedule, the primary
    /// key and the index; the counts passed to AddEntityType must match what is added here and in
    /// CreateForeignKey1.
    /// </summary>
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
    {
        // The counts must agree with what is actually added. There are ten properties, from Id
        // through ScanPropertyTypeId below, and one complex property, ScanSchedule. There is one
        // key and one index, plus the single foreign key and single navigation that
        // CreateForeignKey1 adds later. Adding or removing a member means updating the matching
        // count here.
        var runtimeEntityType = model.AddEntityType(
            "PrineMex.Domain.ScanningTargets.AdUserPathScanningTarget",
            typeof(AdUserPathScanningTarget),
            baseEntityType,
            propertyCount: 10,
            navigationCount: 1,
            complexPropertyCount: 1,
            foreignKeyCount: 1,
            unnamedIndexCount: 1,
            keyCount: 1);

        // Id is looked up on ScanningTarget, not on the entity class, because DeclaredOnly makes
        // GetProperty and GetField see only members declared on the named type. If Id moved to
        // another class, both lookups would return null. Sentinel 0 marks an unsaved entity so the
        // identity value is fetched on insert, and Throw makes any change to Id after saving raise
        // an exception.
        var id = runtimeEntityType.AddProperty(
            "Id",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            valueGenerated: ValueGenerated.OnAdd,
            afterSaveBehavior: PropertySaveBehavior.Throw,
            sentinel: 0);
        // The key column is lowercase id, while most other columns keep their C# names, so
        // hand-written SQL must use id.
        id.AddAnnotation("Relational:ColumnName", "id");
        // The database assigns the key with an IDENTITY column, so no value is sent on insert.
        id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

        // PreferField makes EF Core read and write the <Description>k__BackingField field
        // directly, so any logic in the property setter is bypassed when rows are loaded. The
        // column is nullable with a null sentinel, so a missing description is stored as NULL.
        var description = runtimeEntityType.AddProperty(
            "Description",
            typeof(string),
            propertyInfo: typeof(ScanningTarget).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(ScanningTarget).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            sentinel: null,
            maxLength: 128);
        description.AddAnnotation("Relational:ColumnName", "Description");
        // Column type nvarchar together with maxLength gives a bounded Unicode column, for example
        // nvarchar(128) here.
        description.AddAnnotation("Relational:ColumnType", "nvarchar");
        // None tells the SQL Server provider that the database supplies no value for this column,
        // so whatever the entity holds is written. Every non-key column in this mapping, including
        // all fourteen schedule columns, uses the same setting.
        description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // With maxLength 1000 this becomes nvarchar(1000), still within the 4000-character limit
        // SQL Server allows for a sized nvarchar. The text columns differ in width: 128 for
        // Description, 1000 here and 250 for Name.
        var displayName = runtimeEntityType.AddProperty(
            "DisplayName",
            typeof(string),
            propertyInfo: typeof(ScanningTarget).GetProperty("DisplayName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(ScanningTarget).GetField("<DisplayName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            sentinel: null,
            maxLength: 1000);
        displayName.AddAnnotation("Relational:ColumnName", "DisplayName");
        displayName.AddAnnotation("Relational:ColumnType", "nvarchar");
        displayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // IsEnabled and Skip are non-nullable bools with sentinel false, so a new target that
        // never sets them is saved with false in both columns.
        var isEnabled = runtimeEntityType.AddProperty(
            "IsEnabled",
            typeof(bool),
            propertyInfo: typeof(ScanningTarget).GetProperty("IsEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(ScanningTarget).GetField("<IsEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            sentinel: false);
        isEnabled.AddAnnotation("Relational:ColumnName", "IsEnabled");
        isEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Unlike Description and DisplayName, Name passes no sentinel, but it is also nullable. An
        // unset Name is therefore stored as NULL in an nvarchar(250) column.
        var name = runtimeEntityType.AddProperty(
            "Name",
            typeof(string),
            propertyInfo: typeof(ScanningTarget).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(ScanningTarget).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 250);
        name.AddAnnotation("Relational:ColumnName", "Name");
        name.AddAnnotation("Relational:ColumnType", "nvarchar");
        name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The nullable DateTime lets the column hold NULL, so a target with no recorded last
        // execution is told apart from one that has a real timestamp.
        var stamLastExecute = runtimeEntityType.AddProperty(
            "StamLastExecute",
            typeof(DateTime?),
            propertyInfo: typeof(ScanningTarget).GetProperty("StamLastExecute", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(ScanningTarget).GetField("<StamLastExecute>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            sentinel: null);
        stamLastExecute.AddAnnotation("Relational:ColumnName", "StamLastExecute");
        // The SQL Server datetime type stores less precision than DateTime, so the time read back
        // can differ slightly from the one written.
        stamLastExecute.AddAnnotation("Relational:ColumnType", "datetime");
        stamLastExecute.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // PathScanType, TargetPath and ScanPropertyTypeId are the only string properties here not
        // marked nullable, so their columns are NOT NULL and a row with any of them null is
        // rejected on save. PathScanType and TargetPath are declared on AdUserPathScanningTarget
        // itself, while every other scalar here comes from ScanningTarget.
        var pathScanType = runtimeEntityType.AddProperty(
            "PathScanType",
            typeof(string),
            propertyInfo: typeof(AdUserPathScanningTarget).GetProperty("PathScanType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(AdUserPathScanningTarget).GetField("<PathScanType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            maxLength: 150);
        pathScanType.AddAnnotation("Relational:ColumnName", "PathScanType");
        pathScanType.AddAnnotation("Relational:ColumnType", "nvarchar");
        pathScanType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Skip is declared on ScanningTarget, so its reflection lookups target that class, like
        // the other shared columns.
        var skip = runtimeEntityType.AddProperty(
            "Skip",
            typeof(bool),
            propertyInfo: typeof(ScanningTarget).GetProperty("Skip", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(ScanningTarget).GetField("<Skip>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            sentinel: false);
        skip.AddAnnotation("Relational:ColumnName", "Skip");
        skip.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // TargetPath allows up to 1024 characters, giving nvarchar(1024), the widest column in
        // this mapping.
        var targetPath = runtimeEntityType.AddProperty(
            "TargetPath",
            typeof(string),
            propertyInfo: typeof(AdUserPathScanningTarget).GetProperty("TargetPath", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(AdUserPathScanningTarget).GetField("<TargetPath>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            maxLength: 1024);
        targetPath.AddAnnotation("Relational:ColumnName", "TargetPath");
        targetPath.AddAnnotation("Relational:ColumnType", "nvarchar");
        targetPath.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // ScanPropertyTypeId carries the foreign key value as a string of at most 60 characters.
        // CreateForeignKey1 finds it by this C# name, so changing the name string here breaks that
        // lookup.
        var scanPropertyTypeId = runtimeEntityType.AddProperty(
            "ScanPropertyTypeId",
            typeof(string),
            propertyInfo: typeof(ScanningTarget).GetProperty("ScanPropertyTypeId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(ScanningTarget).GetField("<ScanPropertyTypeId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            maxLength: 60);
        // The C# name ScanPropertyTypeId maps to the column scan_prop_type_id; queries written in
        // SQL must use the column name.
        scanPropertyTypeId.AddAnnotation("Relational:ColumnName", "scan_prop_type_id");
        scanPropertyTypeId.AddAnnotation("Relational:ColumnType", "nvarchar");
        scanPropertyTypeId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The complex property is added before the key and index so that the whole property set is
        // in place when keys are built.
        ScanScheduleComplexProperty.Create(runtimeEntityType);
        // AddKey only declares the key; it becomes the primary key on the next step. The index
        // below is built from the same ScanPropertyTypeId property object, not from a column name.
        var key = runtimeEntityType.AddKey(
            new[] { id });
        // Id alone is the primary key; no other column or combination is declared unique here.
        runtimeEntityType.SetPrimaryKey(key);

        // Non-unique index on the foreign key column, so looking up targets by their scanning
        // server, and cascade deletes, avoid a full table scan.
        var index = runtimeEntityType.AddIndex(
            new[] { scanPropertyTypeId });

        // The returned entity type is the one CreateForeignKey1 searches by property name and
        // CreateAnnotations maps to a table. The index needs no variable afterwards because it
        // stays registered on the entity type.
        return runtimeEntityType;
    }

    /// <summary>
    /// Called after both entity types exist, because the foreign key needs the principal's key to
    /// be already registered.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        // The dependent ScanPropertyTypeId is matched against a principal key built on the
        // property named scan_prop_type_id; if the principal has no such key, FindKey returns null
        // and the null-forgiving operator hides it until AddForeignKey receives it.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ScanPropertyTypeId") },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("scan_prop_type_id") })!,
            principalEntityType,
            deleteBehavior: DeleteBehavior.Cascade,
            required: true);

        // The navigation is declared on the dependent side, so the target holds the reference to
        // the principal and the principal holds no collection back.
        var scanPropertyType = declaringEntityType.AddNavigation("ScanPropertyType",
            runtimeForeignKey,
            onDependent: true,
            typeof(AsServer),
            propertyInfo: typeof(AdUserPathScanningTarget).GetProperty("ScanPropertyType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(AdUserPathScanningTarget).GetField("<ScanPropertyType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField);

        // The link is required and cascading: ScanPropertyTypeId must hold a value matching the
        // principal's key, and deleting an AsServer row removes every target pointing to it. Only
        // the foreign key is returned; the navigation stays registered on the dependent type.
        return runtimeForeignKey;
    }

    /// <summary>
    /// Maps the entity to dbo.ad_user_paths_scanningtargets as a plain table, not a view, function
    /// or raw SQL query.
    /// </summary>
    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        // Because the schema is named explicitly, SQL targets dbo.ad_user_paths_scanningtargets
        // whatever default schema the connection has.
        runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        // The same table name is repeated on the ScanSchedule complex type below, and the two must
        // be kept in step.
        runtimeEntityType.AddAnnotation("Relational:TableName", "ad_user_paths_scanningtargets");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        // False keeps this table under migrations, so schema changes here are expected to come
        // with a migration.
        runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
    }

    /// <summary>
    /// Builds the weekly schedule: one enable flag and one time per weekday, all stored as columns
    /// of the owning row.
    /// </summary>
    public static class ScanScheduleComplexProperty
    {
        /// <summary>
        /// The property is exposed through ScanningTarget&lt;ScanScheduleBase&gt;, but its backing
        /// field _scanSchedule is looked up on AdUserPathScanningTarget, and with PreferField EF
        /// Core writes loaded schedules into that field. propertyCount 14 equals seven weekdays
        /// times one flag and one time each.
        /// </summary>
        public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
        {
            // The ScanSchedule values live in the same table as the owning row, so every weekday
            // flag and time below is a column of ad_user_paths_scanningtargets rather than a
            // separate table; the complex type repeats the table name and schema so its columns
            // resolve there.
            var scanSchedulecomplexProperty = declaringType.AddComplexProperty("ScanSchedule", typeof(ScanScheduleBase), "PrineMex.Domain.ScanSchedules.ScanScheduleBase", typeof(ScanScheduleBase),
                propertyInfo: typeof(ScanningTarget<ScanScheduleBase>).GetProperty("ScanSchedule", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdUserPathScanningTarget).GetField("_scanSchedule", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                propertyCount: 14);
            // The properties below are added to the complex type, not to the entity, so they count
            // toward its 14 and not toward the entity's 10.
            var complexType = scanSchedulecomplexProperty.ComplexType;

            // The day flags keep their plain day names as column names, while the times get a
            // scanschedule_ prefix.
            var friday = complexType.AddProperty(
                "Friday",
                typeof(bool),
                propertyInfo: typeof(ScanScheduleBase).GetProperty("Friday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanScheduleBase).GetField("<Friday>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            // The flag and the time of a day are separate columns with no link in this mapping, so
            // turning a day off leaves its stored time in place.
            friday.AddAnnotation("Relational:ColumnName", "Friday");
            friday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The sentinel is DateTime's default value, in year 1, which lies below the lowest
            // value the SQL Server datetime type can hold. Each time must therefore be set to a
            // value that type accepts before the row is saved.
            var fridayTime = complexType.AddProperty(
                "FridayTime",
                typeof(DateTime),
                propertyInfo: typeof(ScanScheduleBase).GetProperty("FridayTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanScheduleBase).GetField("<FridayTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Only the time of day is meaningful by name, yet the full date part is stored too.
            fridayTime.AddAnnotation("Relational:ColumnName", "scanschedule_fridaytime");
            fridayTime.AddAnnotation("Relational:ColumnType", "datetime");
            fridayTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The days are added in alphabetical order, Friday, Monday, Saturday, Sunday,
            // Thursday, Tuesday, Wednesday, so neighbouring days of the week are not neighbours
            // here.
            var monday = complexType.AddProperty(
                "Monday",
                typeof(bool),
                propertyInfo: typeof(ScanScheduleBase).GetProperty("Monday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanScheduleBase).GetField("<Monday>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            monday.AddAnnotation("Relational:ColumnName", "Monday");
            monday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var mondayTime = complexType.AddProperty(
                "MondayTime",
                typeof(DateTime),
                propertyInfo: typeof(ScanScheduleBase).GetProperty("MondayTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanScheduleBase).GetField("<MondayTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            mondayTime.AddAnnotation("Relational:ColumnName", "scanschedule_mondaytime");
            mondayTime.AddAnnotation("Relational:ColumnType", "datetime");
            mondayTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Each day repeats one pattern: a non-nullable bool flag and a non-nullable DateTime
            // time. All fourteen columns are written for every row, even when a day's flag is
            // false.
            var saturday = complexType.AddProperty(
                "Saturday",
                typeof(bool),
                propertyInfo: typeof(ScanScheduleBase).GetProperty("Saturday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanScheduleBase).GetField("<Saturday>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            saturday.AddAnnotation("Relational:ColumnName", "Saturday");
            saturday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var saturdayTime = complexType.AddProperty(
                "SaturdayTime",
                typeof(DateTime),
                propertyInfo: typeof(ScanScheduleBase).GetProperty("SaturdayTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanScheduleBase).GetField("<SaturdayTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            saturdayTime.AddAnnotation("Relational:ColumnName", "scanschedule_saturdaytime");
            saturdayTime.AddAnnotation("Relational:ColumnType", "datetime");
            saturdayTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var sunday = complexType.AddProperty(
                "Sunday",
                typeof(bool),
                propertyInfo: typeof(ScanScheduleBase).GetProperty("Sunday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanScheduleBase).GetField("<Sunday>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            sunday.AddAnnotation("Relational:ColumnName", "Sunday");
            sunday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var sundayTime = complexType.AddProperty(
                "SundayTime",
                typeof(DateTime),
                propertyInfo: typeof(ScanScheduleBase).GetProperty("SundayTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanScheduleBase).GetField("<SundayTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Time columns are named scanschedule_ plus the lowercased property name; for example,
            // SundayTime becomes scanschedule_sundaytime.
            sundayTime.AddAnnotation("Relational:ColumnName", "scanschedule_sundaytime");
            sundayTime.AddAnnotation("Relational:ColumnType", "datetime");
            sundayTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var thursday = complexType.AddProperty(
                "Thursday",
                typeof(bool),
                propertyInfo: typeof(ScanScheduleBase).GetProperty("Thursday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanScheduleBase).GetField("<Thursday>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            thursday.AddAnnotation("Relational:ColumnName", "Thursday");
            thursday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var thursdayTime = complexType.AddProperty(
                "ThursdayTime",
                typeof(DateTime),
                propertyInfo: typeof(ScanScheduleBase).GetProperty("ThursdayTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanScheduleBase).GetField("<ThursdayTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            thursdayTime.AddAnnotation("Relational:ColumnName", "scanschedule_thursdaytime");
            thursdayTime.AddAnnotation("Relational:ColumnType", "datetime");
            thursdayTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var tuesday = complexType.AddProperty(
                "Tuesday",
                typeof(bool),
                propertyInfo: typeof(ScanScheduleBase).GetProperty("Tuesday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanScheduleBase).GetField("<Tuesday>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            tuesday.AddAnnotation("Relational:ColumnName", "Tuesday");
            tuesday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var tuesdayTime = complexType.AddProperty(
                "TuesdayTime",
                typeof(DateTime),
                propertyInfo: typeof(ScanScheduleBase).GetProperty("TuesdayTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanScheduleBase).GetField("<TuesdayTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            tuesdayTime.AddAnnotation("Relational:ColumnName", "scanschedule_tuesdaytime");
            tuesdayTime.AddAnnotation("Relational:ColumnType", "datetime");
            tuesdayTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var wednesday = complexType.AddProperty(
                "Wednesday",
                typeof(bool),
                propertyInfo: typeof(ScanScheduleBase).GetProperty("Wednesday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanScheduleBase).GetField("<Wednesday>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            wednesday.AddAnnotation("Relational:ColumnName", "Wednesday");
            wednesday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var wednesdayTime = complexType.AddProperty(
                "WednesdayTime",
                typeof(DateTime),
                propertyInfo: typeof(ScanScheduleBase).GetProperty("WednesdayTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanScheduleBase).GetField("<WednesdayTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // WednesdayTime is the last of the fourteen. A new schedule property needs its own
            // AddProperty here and a higher propertyCount above.
            wednesdayTime.AddAnnotation("Relational:ColumnName", "scanschedule_wednesdaytime");
            wednesdayTime.AddAnnotation("Relational:ColumnType", "datetime");
            wednesdayTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // These annotations put the complex type in the same dbo table as the entity; a
            // different table name here would not split it out.
            complexType.AddAnnotation("Relational:FunctionName", null);
            complexType.AddAnnotation("Relational:Schema", "dbo");
            complexType.AddAnnotation("Relational:SqlQuery", null);
            complexType.AddAnnotation("Relational:TableName", "ad_user_paths_scanningtargets");
            complexType.AddAnnotation("Relational:ViewName", null);
            complexType.AddAnnotation("Relational:ViewSchema", null);
            // The entity's Create ignores this return value, because AddComplexProperty has
            // already attached the property to declaringType.
            return scanSchedulecomplexProperty;
        }
    }
}
