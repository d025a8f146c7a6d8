/*
 * Builds the runtime Entity Framework Core metadata for PrineMex.Domain.SystemUpdate. Create
 * registers the entity type on a RuntimeModel, adds an int ID followed by a long run of DateTime
 * and DateTime? properties, then makes ID the primary key and returns the entity type.
 * CreateAnnotations takes that same returned object and maps it to the dbo.ASSET_SYSTEM_UPDATE
 * table, so it only makes sense after Create. Each property is bound to the CLR class through
 * reflection and carries SQL Server annotations, and most also get a getutcdate() column default.
 * No state is kept between calls beyond the model and entity type passed in.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as EF Core internal API, so EF's analyzer warns when other
    /// code refers to it directly. The class holds no fields; both methods are static and act only
    /// on the metadata objects handed to them.
    /// </summary>
    [EntityFrameworkInternal]
    public class SystemUpdateEntityType
    {
        /// <summary>
        /// Registers SystemUpdate on model and returns the filled-in RuntimeEntityType. Properties
        /// have to be added before AddKey, because the key is built from the ID RuntimeProperty
        /// held in a local, and the primary key is set last. With the default null baseEntityType
        /// the entity is the root of its hierarchy; a non-null value makes it derive from that type
        /// in the model.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name string and CLR type tie the metadata to the domain class; sharedClrType
            // false means this CLR type backs exactly one entity type. propertyCount 70 matches
            // the AddProperty calls below, navigationCount 0 matches the absence of navigations
            // and keyCount 1 matches the single AddKey, so keep these numbers in step when columns
            // or keys are added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.SystemUpdate",
                typeof(PrineMex.Domain.SystemUpdate),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 70,
                navigationCount: 0,
                keyCount: 1);

            // ID is the only int property and the only key column. ValueGenerated.OnAdd with
            // sentinel 0 means a new entity whose ID still holds 0 is treated as having no key
            // yet, so the value comes from the database on insert and is read back after saving;
            // afterSaveBehavior Throw makes EF reject a changed ID on an entity that is already
            // saved. DeclaredOnly makes both lookups return null for members declared on a base
            // class, and GetField finds a non-public field only if it is named exactly ID.
            var ID = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server generate the key as an IDENTITY column, so the
            // database chooses each new ID; that is why a new SystemUpdate must keep ID at the
            // sentinel 0 rather than setting it by hand.
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // First of the nullable timestamp columns: nullable true lets the column hold NULL. No
            // sentinel argument is passed here, so it keeps the default sentinel null, which has
            // the same effect as the explicit sentinel: null on the properties that follow.
            var DateOpened = runtimeEntityType.AddProperty(
                "DateOpened",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("DateOpened", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("DateOpened", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // getutcdate() is SQL Server's current UTC date and time, so a row inserted without
            // this column gets the server clock instead of a client-side value; the default is
            // part of the database schema, not of the C# class.
            DateOpened.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            // None keeps this column out of SQL Server's identity and sequence generation, so ID
            // stays the only IDENTITY column; every later property sets the same strategy.
            DateOpened.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as DateOpened: DateTime?, nullable, with null as its unset value, so a
            // NULL read from the column comes back as a null DateTime? on the entity.
            var DateDownloaded = runtimeEntityType.AddProperty(
                "DateDownloaded",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("DateDownloaded", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("DateDownloaded", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            // Like every getutcdate() default here, it applies only when an insert leaves the
            // column out; updates never refresh the value from the server clock.
            DateDownloaded.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            DateDownloaded.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable timestamp whose sentinel is null: an entity holding null is the "not set"
            // case for EF, while any real DateTime counts as a supplied value.
            var DateCheckedCloud = runtimeEntityType.AddProperty(
                "DateCheckedCloud",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("DateCheckedCloud", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("DateCheckedCloud", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            DateCheckedCloud.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            DateCheckedCloud.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Mapped like the other nullable timestamps; EF reads and writes through the
            // non-public backing field when GetField finds one with this exact name, and otherwise
            // through the public property.
            var DateInstalled = runtimeEntityType.AddProperty(
                "DateInstalled",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("DateInstalled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("DateInstalled", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            DateInstalled.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            DateInstalled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Registered as DateTime?, and the type given here is what EF uses to read and write
            // the value, so it has to agree with the declared type of this property on
            // SystemUpdate.
            var PatchServerName = runtimeEntityType.AddProperty(
                "PatchServerName",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("PatchServerName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("PatchServerName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            PatchServerName.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            PatchServerName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A plain nullable DateTime? column, not part of any key or relationship:
            // navigationCount is 0 and the only key added below uses ID alone.
            var TargetGroupID = runtimeEntityType.AddProperty(
                "TargetGroupID",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("TargetGroupID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("TargetGroupID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            TargetGroupID.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            TargetGroupID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed DateTime? with null as its unset value; a NULL in the column round-trips as
            // null and any stored value comes back as a DateTime.
            var IsDeployed = runtimeEntityType.AddProperty(
                "IsDeployed",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("IsDeployed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("IsDeployed", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            IsDeployed.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            IsDeployed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable timestamp with a null sentinel and a server UTC default, added with the
            // same reflection lookups as its neighbours.
            var IsObsolete = runtimeEntityType.AddProperty(
                "IsObsolete",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("IsObsolete", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("IsObsolete", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            IsObsolete.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            IsObsolete.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No Relational:ColumnName annotation is attached, so the column name follows the
            // property name passed first to AddProperty, by EF's naming convention.
            var IsOpsrampDeployed = runtimeEntityType.AddProperty(
                "IsOpsrampDeployed",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("IsOpsrampDeployed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("IsOpsrampDeployed", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            IsOpsrampDeployed.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            IsOpsrampDeployed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Another nullable DateTime? with a null sentinel; removing a block like this one
            // means lowering propertyCount in AddEntityType as well.
            var IsPatchmanagementDeployed = runtimeEntityType.AddProperty(
                "IsPatchmanagementDeployed",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("IsPatchmanagementDeployed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("IsPatchmanagementDeployed", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            IsPatchmanagementDeployed.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            IsPatchmanagementDeployed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // First non-nullable DateTime: nullable is omitted, so the column is NOT NULL. The
            // sentinel new DateTime(1, 1, 1, 0, 0, 0, 0, Unspecified) equals default(DateTime),
            // i.e. DateTime.MinValue, which is what a freshly constructed SystemUpdate holds until
            // the property is assigned, so EF treats that value as "not set".
            var DailyRuleRunDate = runtimeEntityType.AddProperty(
                "DailyRuleRunDate",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("DailyRuleRunDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("DailyRuleRunDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // For this NOT NULL column the server default gives an insert that omits the value a
            // non-null UTC timestamp instead of violating the constraint.
            DailyRuleRunDate.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            DailyRuleRunDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike DailyRuleRunDate this is DateTime? and nullable, so the column accepts NULL
            // and its sentinel is null rather than DateTime.MinValue.
            var WeeklyRuleRunDate = runtimeEntityType.AddProperty(
                "WeeklyRuleRunDate",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("WeeklyRuleRunDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("WeeklyRuleRunDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            WeeklyRuleRunDate.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            WeeklyRuleRunDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column with a null sentinel and the getutcdate() default.
            var LicenseExpireDate = runtimeEntityType.AddProperty(
                "LicenseExpireDate",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("LicenseExpireDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("LicenseExpireDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            LicenseExpireDate.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            LicenseExpireDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Each AddProperty returns a RuntimeProperty that is kept in a local only so the
            // annotations that follow can be attached to it; AgentInstalled is otherwise mapped
            // like its neighbours.
            var AgentInstalled = runtimeEntityType.AddProperty(
                "AgentInstalled",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("AgentInstalled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("AgentInstalled", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            AgentInstalled.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            AgentInstalled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable timestamp; the field lookup uses NonPublic without Public, so a public
            // field named ScanDate would not be found and EF would fall back to the property.
            var ScanDate = runtimeEntityType.AddProperty(
                "ScanDate",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("ScanDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("ScanDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            ScanDate.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            ScanDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? like its neighbours, but no Relational:DefaultValueSql annotation
            // follows, so the column has no database default and an insert that omits it stores
            // NULL.
            var PackageType = runtimeEntityType.AddProperty(
                "PackageType",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("PackageType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("PackageType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            // Only the strategy annotation is set for PackageType, keeping it off identity
            // generation like every other non-key column.
            PackageType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable timestamp mapped in the usual way, with a null sentinel and the
            // getutcdate() default that PackageType lacks.
            var OpsrampDeployed = runtimeEntityType.AddProperty(
                "OpsrampDeployed",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("OpsrampDeployed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("OpsrampDeployed", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            OpsrampDeployed.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            OpsrampDeployed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable DateTime: the column is NOT NULL and the sentinel is DateTime.MinValue,
            // matching default(DateTime) on a new SystemUpdate.
            var Name = runtimeEntityType.AddProperty(
                "Name",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("Name", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            Name.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            Name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column; null on the entity is the sentinel, so only a non-null
            // value counts as explicitly set.
            var Version = runtimeEntityType.AddProperty(
                "Version",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("Version", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("Version", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            Version.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            Version.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? with the standard pair of annotations; the order of these
            // AddProperty calls does not pick the key, which is chosen explicitly at the end of
            // Create.
            var Description = runtimeEntityType.AddProperty(
                "Description",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("Description", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            Description.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            Description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column; the local named Action hides the System.Action type name
            // within this method, so any use of that delegate type here would need its full name.
            var Action = runtimeEntityType.AddProperty(
                "Action",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("Action", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("Action", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            Action.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            Action.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required DateTime with DateTime.MinValue as sentinel, so the column is NOT NULL and
            // a property never assigned counts as unset.
            var UnknownColumn1 = runtimeEntityType.AddProperty(
                "UnknownColumn1",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn1", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            UnknownColumn1.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column whose null sentinel makes a never-assigned value the "not
            // set" case.
            var Size = runtimeEntityType.AddProperty(
                "Size",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("Size", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("Size", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            Size.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            Size.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Each property block is self-contained, so one column can be re-typed or removed
            // without touching its neighbours, provided propertyCount is adjusted to match.
            var ApprovalStatus = runtimeEntityType.AddProperty(
                "ApprovalStatus",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("ApprovalStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("ApprovalStatus", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            ApprovalStatus.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            ApprovalStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable timestamp; its server default and strategy are attached after AddProperty,
            // because annotations go on the RuntimeProperty that call returns.
            var Category = runtimeEntityType.AddProperty(
                "Category",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("Category", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("Category", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            Category.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            Category.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? with a null sentinel and the getutcdate() default.
            var Recommended = runtimeEntityType.AddProperty(
                "Recommended",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("Recommended", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("Recommended", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            Recommended.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            Recommended.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required DateTime (NOT NULL) with DateTime.MinValue as its unset value; one of the
            // two properties that carry an extra custom annotation.
            var IsCumulative = runtimeEntityType.AddProperty(
                "IsCumulative",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("IsCumulative", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("IsCumulative", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // A custom key/value pair stored with this property's metadata; nothing in this method
            // reads it, and it can be retrieved at run time with
            // FindAnnotation("UnknownAnnotation").
            IsCumulative.AddAnnotation("UnknownAnnotation", "UnknownValue1");
            IsCumulative.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            IsCumulative.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Because DateTime cannot be null, this required column's sentinel has to be a real
            // value, DateTime.MinValue, instead of null.
            var IsMultilingualPackage = runtimeEntityType.AddProperty(
                "IsMultilingualPackage",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("IsMultilingualPackage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("IsMultilingualPackage", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            IsMultilingualPackage.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            IsMultilingualPackage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required DateTime with the same MinValue sentinel; an insert that omits the column
            // falls back to the server's UTC time through getutcdate().
            var ReleaseDate = runtimeEntityType.AddProperty(
                "ReleaseDate",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("ReleaseDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("ReleaseDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            ReleaseDate.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            ReleaseDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column with the usual null sentinel.
            var PriorTo = runtimeEntityType.AddProperty(
                "PriorTo",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("PriorTo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("PriorTo", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            PriorTo.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            PriorTo.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column; the None strategy set below means SQL Server attaches no
            // sequence or identity to it.
            var SequenceNumber = runtimeEntityType.AddProperty(
                "SequenceNumber",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("SequenceNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("SequenceNumber", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            SequenceNumber.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            SequenceNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column mapped with a null sentinel and a server UTC default.
            var IsNotice = runtimeEntityType.AddProperty(
                "IsNotice",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("IsNotice", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("IsNotice", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            IsNotice.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            IsNotice.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required DateTime (NOT NULL) with DateTime.MinValue as sentinel, and the second
            // property to carry the custom UnknownAnnotation key.
            var MoreInformation = runtimeEntityType.AddProperty(
                "MoreInformation",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("MoreInformation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("MoreInformation", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Same annotation key as on IsCumulative but a different value, so code that reads it
            // has to look it up per property rather than assume one shared value.
            MoreInformation.AddAnnotation("UnknownAnnotation", "UnknownValue2");
            MoreInformation.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            MoreInformation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // With navigationCount 0 this is not a relationship to another entity, only a nullable
            // DateTime? column.
            var DependsOnUpdate = runtimeEntityType.AddProperty(
                "DependsOnUpdate",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("DependsOnUpdate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("DependsOnUpdate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            DependsOnUpdate.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            DependsOnUpdate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Also a plain nullable DateTime? column with no foreign key or navigation attached.
            var SupersedesUpdate = runtimeEntityType.AddProperty(
                "SupersedesUpdate",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("SupersedesUpdate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("SupersedesUpdate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            SupersedesUpdate.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            SupersedesUpdate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column with a null sentinel and the server UTC default.
            var InstallationType = runtimeEntityType.AddProperty(
                "InstallationType",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("InstallationType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("InstallationType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            InstallationType.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            InstallationType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same mapping as InstallationType: nullable, null sentinel, getutcdate() default, no
            // identity strategy.
            var UninstallationType = runtimeEntityType.AddProperty(
                "UninstallationType",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UninstallationType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UninstallationType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            UninstallationType.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UninstallationType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column; its default and strategy annotations follow the common
            // pattern.
            var OpenInstaller = runtimeEntityType.AddProperty(
                "OpenInstaller",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("OpenInstaller", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("OpenInstaller", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            OpenInstaller.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            OpenInstaller.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column mapped exactly like OpenInstaller.
            var CloseInstaller = runtimeEntityType.AddProperty(
                "CloseInstaller",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("CloseInstaller", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("CloseInstaller", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            CloseInstaller.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            CloseInstaller.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The name is used as it stands for the model property, the property and field lookups
            // and, by convention, the column.
            var Axn = runtimeEntityType.AddProperty(
                "Axn",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("Axn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("Axn", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            Axn.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            Axn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column; no value converter argument is passed, so values move
            // between entity and column as DateTime? unchanged.
            var BitMask = runtimeEntityType.AddProperty(
                "BitMask",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("BitMask", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("BitMask", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            BitMask.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            BitMask.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable timestamp with a null sentinel and the getutcdate() default.
            var DisplayStyle = runtimeEntityType.AddProperty(
                "DisplayStyle",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("DisplayStyle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("DisplayStyle", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            DisplayStyle.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            DisplayStyle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column; a NULL stored here reads back as null rather than a
            // default DateTime.
            var Status = runtimeEntityType.AddProperty(
                "Status",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("Status", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            Status.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            Status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column mapped with the common annotation pair.
            var Language = runtimeEntityType.AddProperty(
                "Language",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("Language", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("Language", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            Language.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            Language.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column with null as the unset value.
            var IsSuperseded = runtimeEntityType.AddProperty(
                "IsSuperseded",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("IsSuperseded", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("IsSuperseded", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            IsSuperseded.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            IsSuperseded.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime?; like the other nullable columns, it needs the nullable: true
            // argument or the column would be treated as NOT NULL.
            var ExtendedStatusFlags = runtimeEntityType.AddProperty(
                "ExtendedStatusFlags",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("ExtendedStatusFlags", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("ExtendedStatusFlags", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            ExtendedStatusFlags.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            ExtendedStatusFlags.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column with a null sentinel and server UTC default.
            var ValidationStatus = runtimeEntityType.AddProperty(
                "ValidationStatus",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("ValidationStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("ValidationStatus", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            ValidationStatus.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            ValidationStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column mapped in the same way as its neighbours.
            var Details = runtimeEntityType.AddProperty(
                "Details",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("Details", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("Details", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            Details.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            Details.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column; the reflection lookups return null if the class renames
            // this member, leaving EF without a member to bind.
            var IsServicePack = runtimeEntityType.AddProperty(
                "IsServicePack",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("IsServicePack", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("IsServicePack", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            IsServicePack.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            IsServicePack.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Last of the named nullable timestamps before the UnknownColumn series, with the
            // usual null sentinel and getutcdate() default.
            var ConfigurationReviewDate = runtimeEntityType.AddProperty(
                "ConfigurationReviewDate",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("ConfigurationReviewDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("ConfigurationReviewDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            ConfigurationReviewDate.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            ConfigurationReviewDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Start of the numbered UnknownColumn properties, mapped by their names as they stand;
            // this one is a nullable DateTime?.
            var UnknownColumn2 = runtimeEntityType.AddProperty(
                "UnknownColumn2",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn2", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            UnknownColumn2.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column with a null sentinel.
            var UnknownColumn3 = runtimeEntityType.AddProperty(
                "UnknownColumn3",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn3", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn3", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            UnknownColumn3.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn3.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column with the common annotation pair.
            var UnknownColumn4 = runtimeEntityType.AddProperty(
                "UnknownColumn4",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn4", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn4", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            UnknownColumn4.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn4.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column; an insert that omits it gets the server UTC time.
            var UnknownColumn5 = runtimeEntityType.AddProperty(
                "UnknownColumn5",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn5", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn5", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            UnknownColumn5.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn5.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column with null as the unset value.
            var UnknownColumn6 = runtimeEntityType.AddProperty(
                "UnknownColumn6",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn6", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn6", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            UnknownColumn6.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn6.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column mapped like the rest of the series.
            var UnknownColumn7 = runtimeEntityType.AddProperty(
                "UnknownColumn7",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn7", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn7", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            UnknownColumn7.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn7.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required DateTime in the series: no nullable argument, so NOT NULL, with
            // DateTime.MinValue as sentinel.
            var UnknownColumn8 = runtimeEntityType.AddProperty(
                "UnknownColumn8",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn8", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn8", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            UnknownColumn8.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn8.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Back to a nullable DateTime? with a null sentinel.
            var UnknownColumn9 = runtimeEntityType.AddProperty(
                "UnknownColumn9",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn9", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn9", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            UnknownColumn9.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn9.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column with the server UTC default.
            var UnknownColumn10 = runtimeEntityType.AddProperty(
                "UnknownColumn10",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn10", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn10", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            UnknownColumn10.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn10.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required DateTime (NOT NULL) whose DateTime.MinValue sentinel matches a
            // never-assigned property.
            var UnknownColumn11 = runtimeEntityType.AddProperty(
                "UnknownColumn11",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn11", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn11", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            UnknownColumn11.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn11.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Another required DateTime with the MinValue sentinel, so the column rejects NULL.
            var UnknownColumn12 = runtimeEntityType.AddProperty(
                "UnknownColumn12",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn12", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn12", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            UnknownColumn12.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn12.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column with a null sentinel.
            var UnknownColumn13 = runtimeEntityType.AddProperty(
                "UnknownColumn13",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn13", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn13", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            UnknownColumn13.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn13.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required DateTime (NOT NULL) with DateTime.MinValue as its unset value, the last
            // non-nullable property added.
            var UnknownColumn14 = runtimeEntityType.AddProperty(
                "UnknownColumn14",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn14", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn14", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            UnknownColumn14.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn14.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column with the common annotations.
            var UnknownColumn15 = runtimeEntityType.AddProperty(
                "UnknownColumn15",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn15", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn15", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            UnknownColumn15.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn15.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column with null as its sentinel.
            var UnknownColumn16 = runtimeEntityType.AddProperty(
                "UnknownColumn16",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn16", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn16", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            UnknownColumn16.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn16.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column with the server UTC default.
            var UnknownColumn17 = runtimeEntityType.AddProperty(
                "UnknownColumn17",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn17", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn17", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            UnknownColumn17.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn17.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column mapped like its neighbours.
            var UnknownColumn18 = runtimeEntityType.AddProperty(
                "UnknownColumn18",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn18", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn18", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            UnknownColumn18.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn18.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime? column with a null sentinel and getutcdate() default.
            var UnknownColumn19 = runtimeEntityType.AddProperty(
                "UnknownColumn19",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn19", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn19", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            UnknownColumn19.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            UnknownColumn19.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Last property added; nullable DateTime? with a null sentinel, and like PackageType
            // it gets no DefaultValueSql annotation.
            var UnknownColumn20 = runtimeEntityType.AddProperty(
                "UnknownColumn20",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.SystemUpdate).GetProperty("UnknownColumn20", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.SystemUpdate).GetField("UnknownColumn20", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            // Without a server default, an insert that omits this column stores NULL, which the
            // nullable mapping allows.
            UnknownColumn20.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from the ID RuntimeProperty created at the top, so ID must already
            // be added; this single key matches keyCount 1 in AddEntityType.
            var runtimeKey = runtimeEntityType.AddKey(
                new[] { ID });
            // Making ID the primary key means the change tracker identifies SystemUpdate instances
            // by it, so two tracked instances with the same ID conflict.
            runtimeEntityType.SetPrimaryKey(runtimeKey);

            // Returns the entity type so the caller can pass it to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds table-level mapping to an entity type that Create has already returned; it adds
        /// annotations only, no properties or keys.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function name, SQL query, view name and view schema leave the entity mapped to
            // a table alone, not to a function, raw SQL query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together make dbo.ASSET_SYSTEM_UPDATE the table every query
            // and save targets, so renaming the table means changing these strings.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ASSET_SYSTEM_UPDATE");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Autoincrement false is a setting for the SQLite provider; the SQL Server IDENTITY on
            // ID is set separately by the property annotation in Create.
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
