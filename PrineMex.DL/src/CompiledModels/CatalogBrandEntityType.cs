/*
 * Describes the CatalogBrand entity to Entity Framework Core at runtime, so the model does not
 * have to be built by convention scanning. Create registers the type on a RuntimeModel and adds
 * its 23 properties one by one, each bound to a CLR property and its auto-property backing field,
 * with nullability, save behavior, length limit and SQL Server column type. It then makes Id the
 * single primary key and returns the new entity type. CreateAnnotations adds the relational
 * mapping to an entity type such as that one, placing it in table UPLOADCAPPSTORE of schema dbo.
 * The two methods share no state; the RuntimeEntityType returned by Create and passed to
 * CreateAnnotations is their only link.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as Entity Framework internal surface, so code outside the
    /// framework that uses it draws analyzer warnings. It is called with a model to fill in, not
    /// instantiated.
    /// </summary>
    [EntityFrameworkInternal]
    public class CatalogBrandEntityType
    {
        /// <summary>
        /// Builds the entity type and all of its scalar properties and its key in a single pass. A
        /// null baseEntityType makes CatalogBrand a root type with no inheritance parent. The
        /// returned object is fully keyed but carries no table mapping until CreateAnnotations runs
        /// on it.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The string name and the CLR type identify the entity. sharedClrType false means this
            // CLR type backs only this one entity type. A null indexerPropertyInfo means no
            // property is reached through an indexer. propertyCount 23 matches the 23 AddProperty
            // calls below and keyCount 1 matches the single AddKey, so adding or removing a
            // property or key means changing these numbers too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Recognition.CatalogBrand",
                typeof(PrineMex.Domain.Recognition.CatalogBrand),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 23,
                keyCount: 1);

            // BindingFlags.DeclaredOnly limits both lookups to members declared directly on
            // CatalogBrand. If Id moved to a base class, or stopped being an auto-property with a
            // "<Id>k__BackingField" field, the lookup would return null. afterSaveBehavior Throw
            // makes SaveChanges fail if a tracked, already saved entity has its key value changed.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw);
            id.AddAnnotation("Relational:ColumnType", "bigint");
            // No IDENTITY strategy and no value generation on the property mean the database does
            // not assign Id. The value set on the entity is written as is when it is inserted.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same pattern as the other string columns below. nullable true allows NULL in the
            // column. beforeSaveBehavior Save puts the value into the INSERT, and
            // afterSaveBehavior Save lets a later change be written by an UPDATE. maxLength 128 is
            // the character limit the model records for the value.
            var adName = runtimeEntityType.AddProperty(
                "ADName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("ADName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<ADName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 128);
            // The store type name is given without a length. The limit the model knows for this
            // column comes from the property's maxLength of 128.
            adName.AddAnnotation("Relational:ColumnType", "nvarchar");
            // Every property in this entity carries this None annotation, including the text, date
            // and byte columns. None of them is set up for database-generated values.
            adName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable text of up to 128 characters, saved on insert and update like ADName.
            var autoDownloadedCab = runtimeEntityType.AddProperty(
                "AutoDownloadedCab",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("AutoDownloadedCab", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<AutoDownloadedCab>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 128);
            autoDownloadedCab.AddAnnotation("Relational:ColumnType", "nvarchar");
            autoDownloadedCab.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same as AutoDownloadedCab but with a longer limit of 256 characters.
            var autoDownloadedMsi = runtimeEntityType.AddProperty(
                "AutoDownloadedMsi",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("AutoDownloadedMsi", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<AutoDownloadedMsi>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 256);
            autoDownloadedMsi.AddAnnotation("Relational:ColumnType", "nvarchar");
            autoDownloadedMsi.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Held as a string of at most 10 characters rather than a bool. Whatever values it
            // takes are set by the code that writes the entity, not by this mapping.
            var canDownload = runtimeEntityType.AddProperty(
                "CanDownload",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("CanDownload", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<CanDownload>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 10);
            canDownload.AddAnnotation("Relational:ColumnType", "nvarchar");
            canDownload.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CappFile and CappIcon below are both nullable text limited to 64 characters.
            var cappFile = runtimeEntityType.AddProperty(
                "CappFile",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("CappFile", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<CappFile>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 64);
            cappFile.AddAnnotation("Relational:ColumnType", "nvarchar");
            cappFile.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var cappIcon = runtimeEntityType.AddProperty(
                "CappIcon",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("CappIcon", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<CappIcon>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 64);
            cappIcon.AddAnnotation("Relational:ColumnType", "nvarchar");
            cappIcon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the one non-nullable property besides Id, so every row gets a value. The
            // sentinel is default(DateTime), the value Entity Framework treats as "not set" for
            // this property. Without nullable: true, a null can never be stored here.
            var cappUpdated = runtimeEntityType.AddProperty(
                "CappUpdated",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("CappUpdated", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<CappUpdated>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Both date columns use the SQL Server datetime type, and Entity Framework converts
            // between it and the CLR DateTime.
            cappUpdated.AddAnnotation("Relational:ColumnType", "datetime");
            cappUpdated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike CappUpdated, this is DateTime? with nullable true. A null on the entity is
            // written as NULL, so the value can be left unset.
            var cappUploaded = runtimeEntityType.AddProperty(
                "CappUploaded",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("CappUploaded", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<CappUploaded>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            cappUploaded.AddAnnotation("Relational:ColumnType", "datetime");
            cappUploaded.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CaseSensitive is text limited to 64 characters, and CaseSensitiveRegex below allows
            // 128. Both are nullable.
            var caseSensitive = runtimeEntityType.AddProperty(
                "CaseSensitive",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("CaseSensitive", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<CaseSensitive>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 64);
            caseSensitive.AddAnnotation("Relational:ColumnType", "nvarchar");
            caseSensitive.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var caseSensitiveRegex = runtimeEntityType.AddProperty(
                "CaseSensitiveRegex",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("CaseSensitiveRegex", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<CaseSensitiveRegex>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 128);
            caseSensitiveRegex.AddAnnotation("Relational:ColumnType", "nvarchar");
            caseSensitiveRegex.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable byte, so the value is either null or a number from 0 to 255.
            var connexionStatus = runtimeEntityType.AddProperty(
                "ConnexionStatus",
                typeof(byte?),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("ConnexionStatus", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<ConnexionStatus>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // tinyint holds 0 to 255, the same range as byte, so every non-null value fits without
            // conversion.
            connexionStatus.AddAnnotation("Relational:ColumnType", "tinyint");
            connexionStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The Cve-prefixed properties that follow are all nullable text. CveFirefoxClassName
            // and CveVulnerabilities allow 256 characters, and CveJavaVersion, CveUserName and
            // CveVulnerabilityScore allow 64.
            var cveFirefoxClassName = runtimeEntityType.AddProperty(
                "CveFirefoxClassName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("CveFirefoxClassName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<CveFirefoxClassName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 256);
            cveFirefoxClassName.AddAnnotation("Relational:ColumnType", "nvarchar");
            cveFirefoxClassName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as text rather than a number, so any version comparison has to be done by the
            // code that reads it.
            var cveJavaVersion = runtimeEntityType.AddProperty(
                "CveJavaVersion",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("CveJavaVersion", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<CveJavaVersion>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 64);
            cveJavaVersion.AddAnnotation("Relational:ColumnType", "nvarchar");
            cveJavaVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var cveUserName = runtimeEntityType.AddProperty(
                "CveUserName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("CveUserName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<CveUserName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 64);
            cveUserName.AddAnnotation("Relational:ColumnType", "nvarchar");
            cveUserName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var cveVulnerabilities = runtimeEntityType.AddProperty(
                "CveVulnerabilities",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("CveVulnerabilities", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<CveVulnerabilities>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 256);
            cveVulnerabilities.AddAnnotation("Relational:ColumnType", "nvarchar");
            cveVulnerabilities.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The score is kept as text of up to 64 characters, not as a numeric type. Any
            // ordering of scores in SQL is therefore a string ordering.
            var cveVulnerabilityScore = runtimeEntityType.AddProperty(
                "CveVulnerabilityScore",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("CveVulnerabilityScore", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<CveVulnerabilityScore>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 64);
            cveVulnerabilityScore.AddAnnotation("Relational:ColumnType", "nvarchar");
            cveVulnerabilityScore.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DownloadedCabDate, DownloadedInfDate and DownloadedMsiDate are strings of up to 256
            // characters, not DateTime. The database stores whatever text the entity holds, and
            // parsing it is left to the callers.
            var downloadedCabDate = runtimeEntityType.AddProperty(
                "DownloadedCabDate",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("DownloadedCabDate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<DownloadedCabDate>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 256);
            downloadedCabDate.AddAnnotation("Relational:ColumnType", "nvarchar");
            downloadedCabDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var downloadedInfDate = runtimeEntityType.AddProperty(
                "DownloadedInfDate",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("DownloadedInfDate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<DownloadedInfDate>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 256);
            downloadedInfDate.AddAnnotation("Relational:ColumnType", "nvarchar");
            downloadedInfDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var downloadedMsiDate = runtimeEntityType.AddProperty(
                "DownloadedMsiDate",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("DownloadedMsiDate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<DownloadedMsiDate>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 256);
            downloadedMsiDate.AddAnnotation("Relational:ColumnType", "nvarchar");
            downloadedMsiDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable version text limited to 64 characters, saved on insert and update.
            var downloadVersion = runtimeEntityType.AddProperty(
                "DownloadVersion",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("DownloadVersion", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<DownloadVersion>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 64);
            downloadVersion.AddAnnotation("Relational:ColumnType", "nvarchar");
            downloadVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The shortest column in the entity, capped at 8 characters.
            var encoding = runtimeEntityType.AddProperty(
                "Encoding",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("Encoding", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<Encoding>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 8);
            encoding.AddAnnotation("Relational:ColumnType", "nvarchar");
            encoding.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FirefoxClassName has a limit of 64 characters, while CveFirefoxClassName allows 256.
            // Copying a value from one to the other has to respect the smaller limit.
            var firefoxClassName = runtimeEntityType.AddProperty(
                "FirefoxClassName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetProperty("FirefoxClassName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Recognition.CatalogBrand).GetField("<FirefoxClassName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 64);
            firefoxClassName.AddAnnotation("Relational:ColumnType", "nvarchar");
            firefoxClassName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key can only be built from properties already added above, which is why this
            // step comes after every AddProperty call. Its single member is the non-nullable Id.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Making this key primary is what the Throw after-save behavior on Id protects. Each
            // row is identified by Id alone.
            runtimeEntityType.SetPrimaryKey(key);

            // The caller receives the keyed entity type and still has to run CreateAnnotations on
            // it before it is mapped to a table.
            return runtimeEntityType;
        }

        /// <summary>
        /// Sets how the entity maps to the database. It only adds annotations and does not touch
        /// the properties or key that Create built.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // FunctionName, SqlQuery, ViewName and ViewSchema are all null. The entity is
            // therefore not mapped to a function, a raw SQL query or a view, and reads and writes
            // go to the table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Table names are qualified with the dbo schema, so SQL is issued against
            // dbo.UPLOADCAPPSTORE.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is set explicitly and differs from the class name. Renaming
            // CatalogBrand would not change the table it reads and writes.
            runtimeEntityType.AddAnnotation("Relational:TableName", "UPLOADCAPPSTORE");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UpdateSqlQuery", false);
        }
    }
}
