/*
 * Builds the runtime Entity Framework Core metadata for the PrinterDriver entity, mapping it to
 * the dbo.PrinterDriver SQL Server table without scanning the model at startup. Create registers
 * the 19 scalar properties with their column types and length limits, the PrinterDriverId primary
 * key and a non-unique index on UniId. CreateForeignKey1 then links UniId to the PrinterDriverId
 * key of a principal entity and adds navigations on both ends. CreateAnnotations attaches the
 * table-level mapping. CreateForeignKey1 looks up members by name, so it needs Create to have run
 * first for both entity types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Infrastructure.Internal;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore.SqlServer.Storage.Internal;
using Microsoft.EntityFrameworkCore.SqlServer.ValueGeneration.Internal;
using PrineMex.Domain.DriverScanning;
namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods. The attribute marks the type as part of EF Core's
    /// internal surface and not meant for application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class PrinterDriverEntityType
    {
        /// <summary>
        /// Returns the new entity type with all its properties, key and index in place, but with no
        /// foreign key or navigation yet. Those are added later by CreateForeignKey1. Pass
        /// baseEntityType only when PrinterDriver sits in an inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The count arguments pre-size the entity's internal collections and match what this
            // class adds: 19 properties here, plus one key, one unnamed index, one foreign key and
            // one navigation. If properties are added or removed, these numbers need to change
            // with them.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.DriverScanning.PrinterDriver",
                typeof(PrinterDriver),
                baseEntityType,
                propertyCount: 19,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each property is bound both to its CLR property and to the compiler-named
            // auto-property backing field, so EF Core can read and write the value without running
            // the setter. The sentinel 0L means a key of 0 counts as unset, so a new row with
            // PrinterDriverId 0 gets its value from the database. AfterSaveBehavior.Throw makes
            // any change to the key after the row is saved fail with an exception.
            var printerDriverId = runtimeEntityType.AddProperty(
                "PrinterDriverId",
                typeof(long),
                propertyInfo: typeof(PrinterDriver).GetProperty("PrinterDriverId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<PrinterDriverId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            printerDriverId.AddAnnotation("Relational:ColumnName", "PrinterDriverId");
            printerDriverId.AddAnnotation("Relational:ColumnType", "bigint");
            // The key is an IDENTITY column, so SQL Server assigns it on insert and EF Core reads
            // it back into the entity.
            printerDriverId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The local is named runtimeProperty and not after the property. PrintersUniId has no
            // column name or type annotation, so it maps to a column of the same name with the
            // provider's default type for int. Its sentinel 0 only matters for value generation,
            // and this property has none.
            var runtimeProperty = runtimeEntityType.AddProperty(
                "PrintersUniId",
                typeof(int),
                propertyInfo: typeof(PrinterDriver).GetProperty("PrintersUniId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<PrintersUniId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // Setting the strategy to None on this and every later non-key property keeps SQL
            // Server from treating any of them as identity or sequence columns.
            runtimeProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 250 and the nvarchar(250) column type below have to agree. nullable true
            // allows a null Name, stored as SQL NULL.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(PrinterDriver).GetProperty("Name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<Name>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 250,
                sentinel: null);
            name.AddAnnotation("Relational:ColumnType", "nvarchar(250)");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // NAme is a separate property and column from Name, even though the two differ only in
            // letter case. Both are nullable nvarchar(250).
            var nAme = runtimeEntityType.AddProperty(
                "NAme",
                typeof(string),
                propertyInfo: typeof(PrinterDriver).GetProperty("NAme", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<NAme>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 250,
                sentinel: null);
            nAme.AddAnnotation("Relational:ColumnType", "nvarchar(250)");
            nAme.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DriverVersion is capped at 50 characters. A longer value fails when SQL Server runs
            // the insert or update.
            var driverVersion = runtimeEntityType.AddProperty(
                "DriverVersion",
                typeof(string),
                propertyInfo: typeof(PrinterDriver).GetProperty("DriverVersion", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<DriverVersion>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50,
                sentinel: null);
            driverVersion.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            driverVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable DateTime with no sentinel. A null value is stored as NULL in a datetime2
            // column.
            var sourceDatetime = runtimeEntityType.AddProperty(
                "SourceDatetime",
                typeof(DateTime?),
                propertyInfo: typeof(PrinterDriver).GetProperty("SourceDatetime", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<SourceDatetime>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            sourceDatetime.AddAnnotation("Relational:ColumnType", "datetime2");
            sourceDatetime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Sort is an ordinary nullable nvarchar(250) column, written on insert and update like
            // the other string properties.
            var sort = runtimeEntityType.AddProperty(
                "Sort",
                typeof(string),
                propertyInfo: typeof(PrinterDriver).GetProperty("Sort", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<Sort>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 250,
                sentinel: null);
            sort.AddAnnotation("Relational:ColumnType", "nvarchar(250)");
            sort.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

#pragma warning disable 219, 612, 618
            // UniId is the dependent side of the foreign key set up in CreateForeignKey1 and the
            // only column in the index below. It is a non-nullable int, so every PrinterDriver row
            // carries a value for it.
            var uniId = runtimeEntityType.AddProperty(
                "UniId",
                typeof(int),
                propertyInfo: typeof(PrinterDriver).GetProperty("UniId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<UniId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
#pragma warning restore 219, 612, 618
            // The column name uniId starts with a lower-case letter while the property starts with
            // an upper-case one. SQL generated by EF Core uses this annotated name.
            uniId.AddAnnotation("Relational:ColumnName", "uniId");
            uniId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ChassisType allows at most 20 characters, the tightest limit among the string
            // columns.
            var chassisType = runtimeEntityType.AddProperty(
                "ChassisType",
                typeof(string),
                propertyInfo: typeof(PrinterDriver).GetProperty("ChassisType", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<ChassisType>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 20,
                sentinel: null);
            chassisType.AddAnnotation("Relational:ColumnType", "nvarchar(20)");
            chassisType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Driver is a plain string column, separate from the PrinterDriverUni navigation that
            // CreateForeignKey1 adds.
            var driver = runtimeEntityType.AddProperty(
                "Driver",
                typeof(string),
                propertyInfo: typeof(PrinterDriver).GetProperty("Driver", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<Driver>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 250,
                sentinel: null);
            driver.AddAnnotation("Relational:ColumnType", "nvarchar(250)");
            driver.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WindowsVersion is a nullable nvarchar(50) column.
            var windowsVersion = runtimeEntityType.AddProperty(
                "WindowsVersion",
                typeof(string),
                propertyInfo: typeof(PrinterDriver).GetProperty("WindowsVersion", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<WindowsVersion>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50,
                sentinel: null);
            windowsVersion.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            windowsVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property and column keep the name SYSTEMMonikerString, capitals included.
            var sYSTEMMonikerString = runtimeEntityType.AddProperty(
                "SYSTEMMonikerString",
                typeof(string),
                propertyInfo: typeof(PrinterDriver).GetProperty("SYSTEMMonikerString", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<SYSTEMMonikerString>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 250,
                sentinel: null);
            sYSTEMMonikerString.AddAnnotation("Relational:ColumnType", "nvarchar(250)");
            sYSTEMMonikerString.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OriginalFileName is a nullable nvarchar(250) column.
            var originalFileName = runtimeEntityType.AddProperty(
                "OriginalFileName",
                typeof(string),
                propertyInfo: typeof(PrinterDriver).GetProperty("OriginalFileName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<OriginalFileName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 250,
                sentinel: null);
            originalFileName.AddAnnotation("Relational:ColumnType", "nvarchar(250)");
            originalFileName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ValueGenerated.OnAddOrUpdate with Ignore both before and after save means EF Core
            // leaves this column out of INSERT and UPDATE statements and treats it as set by the
            // database. Values assigned in code are not saved. The sentinel is DateTime's default
            // of 0001-01-01 00:00:00, the value a new entity holds until it is read back.
            var createdDate = runtimeEntityType.AddProperty(
                "CreatedDate",
                typeof(DateTime),
                propertyInfo: typeof(PrinterDriver).GetProperty("CreatedDate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<CreatedDate>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                beforeSaveBehavior: PropertySaveBehavior.Ignore,
                afterSaveBehavior: PropertySaveBehavior.Ignore,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            createdDate.AddAnnotation("Relational:ColumnType", "datetime2");
            createdDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DisplayName is capped at 100 characters, matching its nvarchar(100) column type.
            var displayName = runtimeEntityType.AddProperty(
                "DisplayName",
                typeof(string),
                propertyInfo: typeof(PrinterDriver).GetProperty("DisplayName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<DisplayName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100,
                sentinel: null);
            displayName.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            displayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DriverPath is capped at 200 characters.
            var driverPath = runtimeEntityType.AddProperty(
                "DriverPath",
                typeof(string),
                propertyInfo: typeof(PrinterDriver).GetProperty("DriverPath", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<DriverPath>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200,
                sentinel: null);
            driverPath.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
            driverPath.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Architecture is a nullable nvarchar(50) column.
            var architecture = runtimeEntityType.AddProperty(
                "Architecture",
                typeof(string),
                propertyInfo: typeof(PrinterDriver).GetProperty("Architecture", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<Architecture>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50,
                sentinel: null);
            architecture.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            architecture.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Manufacturer is a nullable nvarchar(50) column.
            var manufacturer = runtimeEntityType.AddProperty(
                "Manufacturer",
                typeof(string),
                propertyInfo: typeof(PrinterDriver).GetProperty("Manufacturer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<Manufacturer>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50,
                sentinel: null);
            manufacturer.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            manufacturer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

#pragma warning disable 219, 612, 618
            // ExtraJSON is typed as a nullable int, so it maps to a nullable column of the
            // provider's default integer type. It has no column type annotation.
            var extraJson = runtimeEntityType.AddProperty(
                "ExtraJSON",
                typeof(int?),
                propertyInfo: typeof(PrinterDriver).GetProperty("ExtraJSON", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<ExtraJSON>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
#pragma warning restore 219, 612, 618
            extraJson.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key consists of PrinterDriverId alone. CreateForeignKey1 looks up a key
            // on this same property name on the principal type.
            var key = runtimeEntityType.AddKey(
                new[] { printerDriverId });
            runtimeEntityType.SetPrimaryKey(key);

#pragma warning disable 219, 612, 618
            // The index has no name and is not unique, so any number of PrinterDriver rows may
            // share one UniId. This matches the many-to-one foreign key built on the same column.
            var index = runtimeEntityType.AddIndex(
                new[] { uniId },
                name: null,
                unique: false);
#pragma warning restore 219, 612, 618

            // At this point the returned entity has no relationships. CreateForeignKey1 and
            // CreateAnnotations still need to be called on it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Both arguments must already have been built by their Create methods. The method finds
        /// UniId on the declaring type and the key on PrinterDriverId on the principal type by
        /// name, and the null-forgiving operators only silence the compiler's null warnings.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The relationship is required, so UniId must match an existing principal key. With
            // Cascade, deleting a principal row also deletes every PrinterDriver row that points
            // to it. With unique false, one principal can have many drivers.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UniId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("PrinterDriverId")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The dependent-side navigation gives each PrinterDriver a reference to its single
            // PrinterDriverUni. It is bound to the auto-property's backing field, like the scalar
            // properties.
            var printerDriverUni = declaringEntityType.AddNavigation("PrinterDriverUni",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrinterDriverUni),
                propertyInfo: typeof(PrinterDriver).GetProperty("PrinterDriverUni", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriver).GetField("<PrinterDriverUni>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The principal-side navigation is a List of PrinterDriver on PrinterDriverUni and
            // holds every driver whose UniId matches. The navigationCount of 1 passed in Create
            // covers only the dependent side. This one is counted on the principal entity type.
            var printerDriver = principalEntityType.AddNavigation("PrinterDriver",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<PrinterDriver>),
                propertyInfo: typeof(PrinterDriverUni).GetProperty("PrinterDriver", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrinterDriverUni).GetField("<PrinterDriver>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The caller receives the foreign key. Both navigations are already attached to their
            // entity types as side effects.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Call this after Create on the same entity type. It only adds annotations and does not
        /// depend on the foreign key.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query, view name and view schema mean the entity maps to a
            // table only. It is not mapped to a table-valued function, a raw SQL query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and table name together make the target dbo.PrinterDriver. Every
            // generated statement for this entity uses that qualified name.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "PrinterDriver");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("ANNOTATION_NAME", false);
        }
    }
}
