/*
 * Builds Entity Framework Core runtime metadata for the IntuneScanningTarget entity, stored as
 * table IntuneScanningTarget in schema UserAccess. Create registers the entity's nine scalar
 * properties, the Id primary key and a non-unique index on IntuneScanScheduleID. CreateForeignKey1
 * then joins IntuneScanScheduleID to a principal's Id and adds the IntuneScanSchedule reference.
 * CreateAnnotations attaches the table mapping. CreateForeignKey1 finds properties by name, so
 * Create must already have run on both entity types. Eight properties bind to members of the
 * ScanningTarget type; only IntuneScanScheduleID and the navigation bind to IntuneScanningTarget
 * itself.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Linq.Expressions;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Conventions;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Microsoft.EntityFrameworkCore.ValueGeneration.Internal;

    /// <summary>
    /// Holds only static builders and no state, so each call works only on the model and entity
    /// types passed to it.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class IntuneScanningTargetEntityType
    {
        /// <summary>
        /// Adds the entity under its CLR full name. The base entity type may be null. The counts
        /// state how many properties, navigations, foreign keys, indexes and keys the type will
        /// carry.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargets.IntuneScanningTarget",
                typeof(global::PrineMex.Domain.ScanningTargets.IntuneScanningTarget),
                baseEntityType,
                propertyCount: 9,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Binds through the compiler-generated backing field as well as the property. With
            // ValueGenerated.OnAdd and a sentinel of 0, an Id still at 0 counts as unset and is
            // left to the database on insert. PropertySaveBehavior.Throw makes any change to Id
            // after the row is saved raise an exception instead of being written.
            var iD = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The identity-column strategy has SQL Server produce Id values, for example 1, 2, 3
            // for successive inserts.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Optional string mapped with a maximum length of 128 characters.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            name.AddAnnotation("SqlServer:DefaultValueSql", false);
            // No value generation strategy, so Name is written only from what the entity holds.
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string limited to 1000 characters, bound like the other inherited
            // properties through its backing field.
            var sourceHash = runtimeEntityType.AddProperty(
                "SourceHash",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("SourceHash", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<SourceHash>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1000);
            sourceHash.AddAnnotation("SqlServer:DefaultValueSql", false);
            sourceHash.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool with sentinel false. Because no variable is kept for it, its
            // annotation is chained directly onto the AddProperty result.
            runtimeEntityType.AddProperty(
                "IsDeleted",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("IsDeleted", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<IsDeleted>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 500 characters, used as it stands.
            var clr = runtimeEntityType.AddProperty(
                "Clr",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Clr", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Clr>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            clr.AddAnnotation("SqlServer:DefaultValueSql", false);
            clr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime, so a row can have no next scan date.
            var nextScanDate = runtimeEntityType.AddProperty(
                "NextScanDate",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("NextScanDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<NextScanDate>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // Records getdate() as the column's default on the database side.
            nextScanDate.AddAnnotation("SqlServer:DefaultValueSql", "(getdate())");
            nextScanDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool with sentinel false, set up in the same chained form as IsDeleted.
            runtimeEntityType.AddProperty(
                "IsScanningActive",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("IsScanningActive", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<IsScanningActive>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The only scalar property bound to IntuneScanningTarget rather than to
            // ScanningTarget. It is a required int that CreateForeignKey1 later turns into the
            // foreign key column.
            var intuneScanScheduleID = runtimeEntityType.AddProperty(
                "IntuneScanScheduleID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.IntuneScanningTarget).GetProperty("IntuneScanScheduleID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.IntuneScanningTarget).GetField("<IntuneScanScheduleID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            intuneScanScheduleID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required string limited to 60 characters, unlike the optional Name and SourceHash.
            var displayName = runtimeEntityType.AddProperty(
                "DisplayName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("DisplayName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<DisplayName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                maxLength: 60);
            displayName.AddAnnotation("SqlServer:DefaultValueSql", false);
            displayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds only Id. It is also the key that other entity types can refer to by
            // Id.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // The index is non-unique, so many targets can point at the same schedule ID. It also
            // speeds up lookups over the foreign key column.
            runtimeEntityType.AddIndex(
                new[] { intuneScanScheduleID },
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// Looks up IntuneScanScheduleID on this entity and Id on the principal by name. Both
        /// entity types must therefore be fully built by Create before this runs. The principal key
        /// is located by its single Id property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required with ClientSetNull: the database is not told to cascade deletes. Clearing
            // the key on tracked dependents is left to the context.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("IntuneScanScheduleID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true);

            // onDependent true places the IntuneScanSchedule reference on this entity, the side
            // holding the key. eagerLoaded true makes queries load the schedule without an
            // explicit Include. The property lookup also accepts non-public members.
            var intuneScanSchedule = declaringEntityType.AddNavigation("IntuneScanSchedule",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.ScanSchedules.ScanSchedule),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.IntuneScanningTarget).GetProperty("IntuneScanSchedule", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.IntuneScanningTarget).GetField("<IntuneScanSchedule>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // Returns the foreign key so the caller can keep building on the same relationship
            // object.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping once the entity's members exist. It shows where and how the
        /// entity's rows are stored.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries mean the entity maps only to its
            // table, not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "UserAccess");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name and schema together give UserAccess.IntuneScanningTarget.
            runtimeEntityType.AddAnnotation("Relational:TableName", "IntuneScanningTarget");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps this table under migrations, so schema changes to it are generated as
            // usual.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
