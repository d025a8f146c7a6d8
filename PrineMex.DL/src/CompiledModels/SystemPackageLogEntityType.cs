/*
 * Builds the Entity Framework Core runtime metadata that maps SystemPackageLog objects to rows of
 * a SQL Server table. Create registers the entity type on the given RuntimeModel. It adds
 * seventeen scalar properties, each bound by reflection to the class's public property and its
 * auto-property backing field, and makes Id the single primary key. CreateAnnotations then
 * attaches the table-level mapping to the entity type that Create returned. The sizes passed to
 * AddEntityType describe what Create adds afterwards, so adding or removing a property means
 * changing both places.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using PrineMex.Domain;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    /// <summary>
    /// Holds only static methods and no state; every call works on the RuntimeModel or
    /// RuntimeEntityType passed in.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class SystemPackageLogEntityType
    {
        /// <summary>
        /// Registers the entity on model and returns it; baseEntityType defaults to null, so the
        /// entity has no base type unless one is passed. Each lookup below uses DeclaredOnly, so a
        /// property moved to a base class, or rewritten with a differently named backing field,
        /// makes GetProperty or GetField return null.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The sizes describe what follows: 17 AddProperty calls, one AddKey, and no
            // navigations or skip navigations. sharedClrType false means this is not a shared-type
            // entity, so the CLR type alone identifies it.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.SystemPackageLog",
                typeof(SystemPackageLog),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 17,
                navigationCount: 0,
                skipNavigationCount: 0,
                keyCount: 1);

            // ValueGenerated.OnAdd with sentinel 0 means an entity added while Id is still 0 is
            // treated as having no key yet, and the database supplies one.
            // PropertySaveBehavior.Throw makes a change to Id on an already saved entity fail at
            // SaveChanges.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(SystemPackageLog).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes the key a SQL Server IDENTITY column; it is the only property
            // here with a strategy other than None.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var installed = runtimeEntityType.AddProperty(
                "Installed",
                typeof(DateTime),
                propertyInfo: typeof(SystemPackageLog).GetProperty("Installed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<Installed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // The SQL Server default GETUTCDATE() fills the column only for an INSERT that leaves
            // this column out.
            installed.AddAnnotation("Relational:DefaultValueSql", "GETUTCDATE()");
            // None keeps SQL Server identity and sequence strategies off this column, and the same
            // annotation does so for every non-key property below.
            installed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GetProperty and GetField match names case-sensitively here, so "ID" binds to its own
            // nullable int property and backing field, separate from the key Id. It has no key
            // role and no value generation.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int?),
                propertyInfo: typeof(SystemPackageLog).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var logEntry = runtimeEntityType.AddProperty(
                "LogEntry",
                typeof(string),
                propertyInfo: typeof(SystemPackageLog).GetProperty("LogEntry", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<LogEntry>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 300);
            // The explicit column type sets the store type to NVARCHAR(MAX) for this and each
            // string column below, so the database column type comes from this annotation and not
            // from the maxLength given to AddProperty.
            logEntry.AddAnnotation("Relational:ColumnType", "NVARCHAR(MAX)");
            logEntry.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var logLocation = runtimeEntityType.AddProperty(
                "LogLocation",
                typeof(string),
                propertyInfo: typeof(SystemPackageLog).GetProperty("LogLocation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<LogLocation>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 300);
            logLocation.AddAnnotation("Relational:ColumnType", "NVARCHAR(MAX)");
            logLocation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var note = runtimeEntityType.AddProperty(
                "Note",
                typeof(string),
                propertyInfo: typeof(SystemPackageLog).GetProperty("Note", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<Note>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1000);
            note.AddAnnotation("Relational:ColumnType", "NVARCHAR(MAX)");
            note.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var packageName = runtimeEntityType.AddProperty(
                "PackageName",
                typeof(string),
                propertyInfo: typeof(SystemPackageLog).GetProperty("PackageName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<PackageName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            packageName.AddAnnotation("Relational:ColumnType", "NVARCHAR(MAX)");
            packageName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var packageSlug = runtimeEntityType.AddProperty(
                "PackageSlug",
                typeof(string),
                propertyInfo: typeof(SystemPackageLog).GetProperty("PackageSlug", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<PackageSlug>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            packageSlug.AddAnnotation("Relational:ColumnType", "NVARCHAR(MAX)");
            packageSlug.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var packageVersion = runtimeEntityType.AddProperty(
                "PackageVersion",
                typeof(string),
                propertyInfo: typeof(SystemPackageLog).GetProperty("PackageVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<PackageVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            packageVersion.AddAnnotation("Relational:ColumnType", "NVARCHAR(MAX)");
            packageVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable ints such as SPID, Status and StepNumber use null as their sentinel, the
            // value EF compares against to decide whether the property was set.
            var sPID = runtimeEntityType.AddProperty(
                "SPID",
                typeof(int?),
                propertyInfo: typeof(SystemPackageLog).GetProperty("SPID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<SPID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            sPID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a non-nullable int with sentinel 0, unlike SPID above, which allows null.
            var spidAssignedToDate = runtimeEntityType.AddProperty(
                "SPIDAssignedToDate",
                typeof(int),
                propertyInfo: typeof(SystemPackageLog).GetProperty("SPIDAssignedToDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<SPIDAssignedToDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            spidAssignedToDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int?),
                propertyInfo: typeof(SystemPackageLog).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var stepNumber = runtimeEntityType.AddProperty(
                "StepNumber",
                typeof(int?),
                propertyInfo: typeof(SystemPackageLog).GetProperty("StepNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<StepNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            stepNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The mapped CLR property is Version; the local variable's casing plays no part in the
            // mapping.
            var vERSION = runtimeEntityType.AddProperty(
                "Version",
                typeof(string),
                propertyInfo: typeof(SystemPackageLog).GetProperty("Version", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<Version>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 60);
            vERSION.AddAnnotation("Relational:ColumnType", "NVARCHAR(MAX)");
            vERSION.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // nullable is not passed for the value-type properties Installed, SPIDAssignedToDate,
            // WaitForRestart and WorkerProcessing, so they map as required columns whose sentinels
            // are the CLR defaults, such as false here and 0 below.
            var waitForRestart = runtimeEntityType.AddProperty(
                "WaitForRestart",
                typeof(bool),
                propertyInfo: typeof(SystemPackageLog).GetProperty("WaitForRestart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<WaitForRestart>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            waitForRestart.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var workerProcessing = runtimeEntityType.AddProperty(
                "WorkerProcessing",
                typeof(int),
                propertyInfo: typeof(SystemPackageLog).GetProperty("WorkerProcessing", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<WorkerProcessing>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            workerProcessing.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ZipServer is the seventeenth property, which brings the total to the propertyCount
            // declared in AddEntityType.
            var zipServer = runtimeEntityType.AddProperty(
                "ZipServer",
                typeof(string),
                propertyInfo: typeof(SystemPackageLog).GetProperty("ZipServer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemPackageLog).GetField("<ZipServer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            zipServer.AddAnnotation("Relational:ColumnType", "NVARCHAR(MAX)");
            zipServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds id alone. AddKey runs first because SetPrimaryKey takes a key already
            // created on this entity type.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // The returned instance is the one CreateAnnotations expects to receive.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the relational mapping: schema dbo and the table named below, with null function,
        /// SQL query and view entries, so the entity maps only to that table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Rows are read from and written to dbo.DT_LSPKYLOG. The table name is set here and
            // not taken from the class name, so renaming SystemPackageLog leaves the mapping
            // unchanged.
            runtimeEntityType.AddAnnotation("Relational:TableName", "DT_LSPKYLOG");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false keeps the table under migrations, so migrations create and alter it to match
            // the columns defined in Create.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
