/*
 * Builds the Entity Framework Core runtime metadata that maps the domain OperatingSystem record to
 * a SQL Server table, so EF can skip building this mapping by convention at startup. Create
 * registers the type with all 39 scalar properties. AssetIdFk and AuditIdFk come first and the
 * rest follow in name order, ignoring case. Each property carries its nullability, length or
 * numeric precision, collation and value-generation settings, and Create then sets the primary key
 * and one index. CreateForeignKey1 ties AuditIdFk to Asset's Id and adds Asset's collection
 * navigation, so it must run after both entity types exist. CreateAnnotations adds the table and
 * schema mapping to the same RuntimeEntityType that Create returned; nothing here talks to the
 * database, it only shapes the SQL EF writes and how it tracks changes.
 */
namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marks this type as internal to Entity Framework Core. Its shape follows the EF runtime
    /// metadata API, so it can change between EF releases with no notice.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class OperatingSystemEntityType
    {
        /// <summary>
        /// Builds the runtime metadata for PrineMex.Domain.OperatingSystem inside the given
        /// model. Each property binds to its public instance property and to the matching private
        /// backing field by exact name. A field or property renamed on the domain type makes the
        /// GetField or GetProperty lookup return null, and the null-forgiving use fails when the
        /// model is built.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The type is registered by its full CLR name, and the rest of the model refers to it
            // by that name.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.OperatingSystem",
                typeof(global::PrineMex.Domain.OperatingSystem),
                baseEntityType,
                propertyCount: 39,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                namedIndexCount: 0,
                keyCount: 1);

            // This is the primary key and is generated on insert. The sentinel of 0 marks the
            // value as unset, so the database assigns it. Throw after save means any change to the
            // value after the row is stored raises an exception instead of being saved.
            var assetIdFk = runtimeEntityType.AddProperty("AssetIdFk", typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("AssetIdFk", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("assetIdFk", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            // SQL Server creates this column as IDENTITY, so inserts must not supply an explicit
            // value unless identity insert is enabled.
            assetIdFk.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Never generated, so the caller must set it before saving. A value of 0 matches the
            // sentinel and is treated as unset, and the required foreign key then needs a matching
            // Asset Id.
            var auditIdFk = runtimeEntityType.AddProperty("AuditIdFk", typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("AuditIdFk", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("auditIdFk", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            // None means SQL Server generates no value for this column, neither identity nor
            // sequence.
            auditIdFk.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable text capped at 450 characters. Longer strings are rejected by SQL Server on
            // save.
            var architecture = runtimeEntityType.AddProperty("Architecture", typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("Architecture", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("architecture", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 450);
            // The string given here is passed to SQL Server as the column collation exactly as written.
            architecture.AddAnnotation("Relational:Collation", "Turkish_CI_AS");
            // Every text column repeats the None strategy. For strings it changes nothing in
            // practice, because SQL Server allows identity only on integer or scale-0 numeric
            // columns.
            architecture.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Caption binds to the backing field C# creates for an auto-property, named
            // <Caption>k__BackingField. If Caption gets a hand-written body with its own field,
            // that name no longer exists and the field lookup below returns null.
            var caption = runtimeEntityType.AddProperty("Caption", typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("Caption", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("<Caption>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 450);
            // In Turkish_CI_AS, comparisons in SQL ignore case but keep accents, and case pairs
            // follow Turkish rules, where i pairs with dotted İ rather than I. A database filter
            // on 'WIN' therefore need not match 'win'.
            caption.AddAnnotation("Relational:Collation", "Turkish_CI_AS");
            // With generation off, a new entity whose Caption is still null is inserted as NULL.
            // EF supplies no default of its own.
            caption.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Capped at 50 characters. A longer value is rejected on save, not truncated by EF.
            var codeSet = runtimeEntityType.AddProperty("Codeset", typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("Codeset", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("<Codeset>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50);
            // Codeset gets the same collation, so its 50-character cap and its comparisons behave
            // like Caption's, only with a shorter limit.
            codeSet.AddAnnotation("Relational:Collation", "Turkish_CI_AS");
            // Nothing here converts or trims Codeset, so the value on the entity is what goes into
            // the INSERT or UPDATE.
            codeSet.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Countrycode follows the Codeset pattern: nullable, at most 50 characters, and bound
            // to an auto-property backing field, so the same binding rule as Caption applies.
            var countryCode = runtimeEntityType.AddProperty("Countrycode", typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("Countrycode", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("<Countrycode>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50);
            // All text columns in this type share one collation, so SQL comparing two of them
            // needs no COLLATE clause. Comparing one with a column of a different collation in raw
            // SQL can raise a collation conflict.
            countryCode.AddAnnotation("Relational:Collation", "Turkish_CI_AS");
            // Because no value is generated, EF writes Countrycode's current value, including
            // null, whenever the row is inserted.
            countryCode.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // numeric(18,0) keeps whole numbers only, up to 18 digits. A value such as 12.7 is
            // rounded by SQL Server to 13 when stored, and reads back as 13.
            var end = runtimeEntityType.AddProperty("End", typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("End", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("end", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            // The store type is given as the bare name numeric. Together with precision 18 and
            // scale 0 above, the largest magnitude the column holds is 999,999,999,999,999,999.
            end.AddAnnotation("Relational:ColumnType", "numeric");
            // A numeric(18,0) column could serve as an identity column, so this None is what keeps
            // End an ordinary value that the application supplies.
            end.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Eol has no sentinel and no generation, so both false and null are written exactly as
            // set rather than being treated as unset.
            var eol = runtimeEntityType.AddProperty("Eol", typeof(global::System.Nullable<bool>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("Eol", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("eol", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Sets the column name to match the property name explicitly, so renaming the property
            // alone does not rename the column.
            eol.AddAnnotation("Relational:ColumnName", "Eol");
            // With no strategy, a null Eol on insert is written as NULL and not replaced by any
            // generated value.
            eol.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // EolAdditional repeats the nullable bool pattern of Eol and is bound to the private
            // field eolAdditional by its exact name.
            var eolAdditional = runtimeEntityType.AddProperty("EolAdditional", typeof(global::System.Nullable<bool>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("EolAdditional", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("eolAdditional", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Only Eol, EolAdditional, EolTs and EolTsAdditional carry a column-name annotation.
            // Every other property takes its column name from its property name by convention.
            eolAdditional.AddAnnotation("Relational:ColumnName", "EolAdditional");
            // As with Eol, the application alone decides this value on insert and on update.
            eolAdditional.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // EolTs is saved after load as well as before (both behaviors are Save), so a change
            // made to a tracked entity is written on the next SaveChanges.
            var eolTs = runtimeEntityType.AddProperty("EolTs", typeof(global::System.Nullable<bool>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("EolTs", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("eolTs", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // An explicit column name takes precedence over any naming convention applied to the
            // model, so this column stays EolTs.
            eolTs.AddAnnotation("Relational:ColumnName", "EolTs");
            // This matches the other non-key properties. AssetIdFk is the only property with an
            // identity strategy.
            eolTs.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Unlike the other numeric columns, this one pins both the column name and the type.
            var eolTsAdditional = runtimeEntityType.AddProperty("EolTsAdditional", typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("EolTsAdditional", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("eolTsAdditional", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            // EolTsAdditional is the only decimal property with a pinned column name. The three
            // others with pinned names are nullable bools.
            eolTsAdditional.AddAnnotation("Relational:ColumnName", "EolTsAdditional");
            // In SQL Server numeric and decimal are the same type, so this column behaves like
            // every other numeric(18,0) column here.
            eolTsAdditional.AddAnnotation("Relational:ColumnType", "numeric");
            // EolTsAdditional therefore holds only what the application sets, and null stays NULL.
            eolTsAdditional.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable bool, mapped by convention to SQL Server bit. Null, true and false are all
            // distinct stored states.
            var eta = runtimeEntityType.AddProperty("ETA", typeof(global::System.Nullable<bool>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("ETA", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("eta", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // ETA has no column-name annotation, so the column is named ETA, taken from the
            // property name exactly as spelled.
            eta.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // FirstInstallDate is a nullable decimal stored in numeric(18,0). EF applies no
            // conversion between the CLR value and the column beyond the precision and scale given
            // here.
            var firstInstallDate = runtimeEntityType.AddProperty("FirstInstallDate", typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("FirstInstallDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("firstInstallDate", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            // With scale 0, a value read back never has fractional digits. An in-memory value with
            // a fraction can therefore differ from the same entity after a reload.
            firstInstallDate.AddAnnotation("Relational:ColumnType", "numeric");
            // Not generated, so a new entity's FirstInstallDate goes into the INSERT as it stands,
            // null included.
            firstInstallDate.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable int with no explicit column type, so the provider maps it by convention to
            // int.
            var isProblematic = runtimeEntityType.AddProperty("IsProblematic", typeof(global::System.Nullable<int>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("IsProblematic", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("isProblematic", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // The CLR int already limits IsProblematic to -2,147,483,648 through 2,147,483,647,
            // the same range as SQL Server int, so no stored value can fall outside it.
            isProblematic.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The column type is datetime, which stores time to roughly 3 ms steps, so
            // sub-millisecond parts of a DateTime are lost on round trip. It is nullable, so null
            // means no value.
            var isVirtual = runtimeEntityType.AddProperty("IsVirtual", typeof(global::System.Nullable<global::System.DateTime>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("IsVirtual", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("isVirtual", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // datetime rounds milliseconds to .000, .003 or .007 steps. For example, 10:00:00.005
            // is stored as 10:00:00.007, and anything before 1753-01-01 cannot be stored at all.
            isVirtual.AddAnnotation("Relational:ColumnType", "datetime");
            // Nothing generates IsVirtual, so it stays null on a new entity until the code assigns
            // it.
            isVirtual.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable bool mapped by convention. No explicit column type is set here.
            var lastBuildRequiredDateTime = runtimeEntityType.AddProperty("LastBuildRequiredDateTime", typeof(global::System.Nullable<bool>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("LastBuildRequiredDateTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("lastBuildRequiredDateTime", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // LastBuildRequiredDateTime is nullable and never generated, so EF leaves it null on
            // new entities unless the code sets a value.
            lastBuildRequiredDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is a required DateTime whose sentinel is DateTime.MinValue (0001-01-01). SQL
            // Server's datetime type starts at 1753-01-01, so an unset value cannot be stored in
            // this column as it is.
            var lastBuildVersion = runtimeEntityType.AddProperty("LastBuildVersion", typeof(global::System.DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("LastBuildVersion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("lastBuildVersion", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            // LastBuildVersion is not nullable, so its column is NOT NULL. A loaded row always has
            // a value, and a new entity needs a date within datetime's range before saving.
            lastBuildVersion.AddAnnotation("Relational:ColumnType", "datetime");
            // Because nothing generates the value, EF sends whatever date the property holds on
            // insert, even when it still equals the sentinel.
            lastBuildVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LastBuildVersionARC shares End's nullable numeric(18,0) pattern. It binds to field
            // lastBuildVersionARC, and that lookup is case-sensitive.
            var lastBuildVersionARC = runtimeEntityType.AddProperty("LastBuildVersionARC", typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("LastBuildVersionARC", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("lastBuildVersionARC", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            // With scale 0, a value of 0.4 is stored as 0, and after a reload it cannot be told
            // apart from an explicit 0.
            lastBuildVersionARC.AddAnnotation("Relational:ColumnType", "numeric");
            // No strategy, so this column only ever holds what the entity carries at save time.
            lastBuildVersionARC.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LastBuildVersionRPC matches LastBuildVersionARC in type, precision and scale. The
            // model sets no relation between the two columns.
            var lastBuildVersionRPC = runtimeEntityType.AddProperty("LastBuildVersionRPC", typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("LastBuildVersionRPC", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("lastBuildVersionRPC", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            // Precision 18 allows at most 18 digits. The 19-digit value 1,000,000,000,000,000,000
            // does not fit in numeric(18,0).
            lastBuildVersionRPC.AddAnnotation("Relational:ColumnType", "numeric");
            // As with the other decimals, EF assigns nothing here before insert.
            lastBuildVersionRPC.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Capped at 450 characters, the same as the other long text columns.
            var majorRelease = runtimeEntityType.AddProperty("MajorRelease", typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("MajorRelease", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("majorRelease", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 450);
            // MajorRelease uses the Turkish collation as well, so equality and ordering in SQL
            // follow those casing rules and not .NET's ordinal string comparison used in memory.
            majorRelease.AddAnnotation("Relational:Collation", "Turkish_CI_AS");
            // No generated value, so a null MajorRelease is stored as NULL.
            majorRelease.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Oscversion's property and field names differ only in the case of the first letter.
            // Both reflection lookups are case-sensitive, so each name must stay exactly as
            // written.
            var oscversion = runtimeEntityType.AddProperty("Oscversion", typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("Oscversion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("oscversion", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            // Stored as numeric(18,0), like the other whole-number decimal columns.
            oscversion.AddAnnotation("Relational:ColumnType", "numeric");
            // Oscversion is supplied only by the application.
            oscversion.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ProductType binds to an auto-property backing field, as Caption does, but maps to a
            // numeric column rather than text.
            var productType = runtimeEntityType.AddProperty("ProductType", typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("ProductType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("<ProductType>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            // Because the store type is numeric, SQL compares and sorts ProductType as a number.
            // For example, 9 sorts before 10.
            productType.AddAnnotation("Relational:ColumnType", "numeric");
            // Never generated, so the insert carries the entity's value unchanged.
            productType.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ROS binds to field ros. The property name is upper case and the field name lower
            // case, and neither lookup ignores case.
            var ros = runtimeEntityType.AddProperty("ROS", typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("ROS", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("ros", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            // Another numeric(18,0) column, so the same 18-digit, whole-number limits apply.
            ros.AddAnnotation("Relational:ColumnType", "numeric");
            // ROS is written from the entity as is on every insert and update.
            ros.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // RPC is nullable text of at most 50 characters, bound to field rpc, unlike the
            // numeric ROS just above it.
            var rpc = runtimeEntityType.AddProperty("RPC", typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("RPC", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("rpc", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50);
            // Under the Turkish collation, sorting by RPC in SQL follows Turkish alphabet order,
            // where letters such as Ç and Ş have their own positions.
            rpc.AddAnnotation("Relational:Collation", "Turkish_CI_AS");
            // No generated value; a null RPC is stored as NULL.
            rpc.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The backing field name is all lower case, so the field must keep exactly this name
            // for the lookup to bind.
            var rpcTs = runtimeEntityType.AddProperty("RPCTs", typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("RPCTs", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("rpcts", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50);
            // RPCTs shares the Turkish collation, so a case-insensitive filter on it follows
            // Turkish casing for i and I.
            rpcTs.AddAnnotation("Relational:Collation", "Turkish_CI_AS");
            // RPCTs is set only by the application.
            rpcTs.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ScrV2 is nullable text of at most 50 characters, bound to field scrV2.
            var scrV2 = runtimeEntityType.AddProperty("ScrV2", typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("ScrV2", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("scrV2", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50);
            // The same collation applies, so ScrV2 can be compared in SQL with the other text
            // columns without a COLLATE clause.
            scrV2.AddAnnotation("Relational:Collation", "Turkish_CI_AS");
            // Never generated, so the entity's value goes straight into the INSERT.
            scrV2.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ScrV3 is numeric, while ScrV2, ScrV5 and ScrV6 are text, so code that copies values
            // between them must convert types explicitly.
            var scrV3 = runtimeEntityType.AddProperty("ScrV3", typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("ScrV3", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("scrV3", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            // ScrV3 uses the numeric store type with precision 18 and scale 0.
            scrV3.AddAnnotation("Relational:ColumnType", "numeric");
            // The application supplies ScrV3; EF adds nothing before insert.
            scrV3.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ScrV5 allows up to 450 characters, unlike ScrV2 and ScrV6, which stop at 50.
            var scrV5 = runtimeEntityType.AddProperty("ScrV5", typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("ScrV5", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("scrV5", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 450);
            // With nvarchar, each of ScrV5's 450 units takes two bytes, so a full value uses 900
            // bytes.
            scrV5.AddAnnotation("Relational:Collation", "Turkish_CI_AS");
            // ScrV5 is written exactly as the entity holds it.
            scrV5.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ScrV6 returns to the 50-character cap and binds to field scrV6.
            var scrV6 = runtimeEntityType.AddProperty("ScrV6", typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("ScrV6", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("scrV6", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50);
            // Same Turkish collation as the other text columns.
            scrV6.AddAnnotation("Relational:Collation", "Turkish_CI_AS");
            // Never generated; a null ScrV6 is saved as NULL.
            scrV6.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ServicePack is a nullable whole number bound to field servicePack. Null and 0 are
            // distinct stored states.
            var servicePack = runtimeEntityType.AddProperty("ServicePack", typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("ServicePack", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("servicePack", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            // ServicePack is stored as numeric(18,0), like its neighbours SpMajor and SpMinor.
            servicePack.AddAnnotation("Relational:ColumnType", "numeric");
            // No strategy, so only the application sets ServicePack.
            servicePack.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SpMajor is a nullable decimal bound to field spMajor, with the same precision and
            // scale as ServicePack.
            var spMajor = runtimeEntityType.AddProperty("SpMajor", typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("SpMajor", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("spMajor", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            // numeric with scale 0, so SpMajor reads back without any fraction.
            spMajor.AddAnnotation("Relational:ColumnType", "numeric");
            // SpMajor is inserted and updated from the entity's value alone.
            spMajor.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SpMinor mirrors SpMajor in type and limits and binds to field spMinor.
            var spMinor = runtimeEntityType.AddProperty("SpMinor", typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("SpMinor", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("spMinor", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            // Stored as numeric(18,0); a value of 2.5 saved here cannot come back with its
            // fraction.
            spMinor.AddAnnotation("Relational:ColumnType", "numeric");
            // SpMinor is never generated.
            spMinor.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SPU binds to field spu; the all-capital property name and the all-lower-case field
            // name must both stay exactly as written.
            var spu = runtimeEntityType.AddProperty("SPU", typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("SPU", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("spu", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            // SPU uses the same numeric(18,0) store type.
            spu.AddAnnotation("Relational:ColumnType", "numeric");
            // Nothing generates SPU; it keeps whatever the entity holds.
            spu.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Start is text of up to 450 characters, while End is numeric(18,0). The model sets no
            // relation between them.
            var start = runtimeEntityType.AddProperty("Start", typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("Start", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("start", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 450);
            // Start shares the Turkish collation, so ordering by Start in SQL is by text under
            // that collation.
            start.AddAnnotation("Relational:Collation", "Turkish_CI_AS");
            // Never generated; a null Start is stored as NULL.
            start.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Status is nullable text of at most 50 characters, bound to field status.
            var status = runtimeEntityType.AddProperty("Status", typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("status", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50);
            status.AddAnnotation("Relational:Collation", "Turkish_CI_AS");
            // Status is supplied only by the application.
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TimeZone is a nullable whole number in numeric(18,0), bound to field timeZone.
            var timeZone = runtimeEntityType.AddProperty("TimeZone", typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("TimeZone", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("timeZone", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            // With scale 0, a TimeZone value with a fraction, such as 5.5, cannot be kept exactly
            // in this column.
            timeZone.AddAnnotation("Relational:ColumnType", "numeric");
            // Nothing generates TimeZone.
            timeZone.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TsMajorRel is a nullable numeric(18,0) value bound to field tsMajorRel.
            var tsMajorRel = runtimeEntityType.AddProperty("TsMajorRel", typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("TsMajorRel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("tsMajorRel", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            // Same numeric store type and limits as the other decimal columns.
            tsMajorRel.AddAnnotation("Relational:ColumnType", "numeric");
            // TsMajorRel is written from the entity as is.
            tsMajorRel.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Updated is nullable text of at most 50 characters, bound to field updated. No value
            // is generated for it on save.
            var updated = runtimeEntityType.AddProperty("Updated", typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("Updated", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("updated", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50);
            // Updated uses the same Turkish collation as the other text columns.
            updated.AddAnnotation("Relational:Collation", "Turkish_CI_AS");
            // With no generation, EF never refreshes Updated on its own; the code must set it
            // before saving.
            updated.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Capped at 300 characters, the only text column with this length.
            var versionMajor = runtimeEntityType.AddProperty("VersionMajor", typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetProperty("VersionMajor", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.OperatingSystem).GetField("versionMajor", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 300);
            // VersionMajor takes the shared collation as well, with its 300-character limit.
            versionMajor.AddAnnotation("Relational:Collation", "Turkish_CI_AS");
            // The last property, like every property except AssetIdFk, has no generation strategy.
            versionMajor.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key is AssetIdFk alone. Any two rows must differ in it, and the identity
            // column supplies a new value for each insert.
            var key = runtimeEntityType.AddKey(
                new[] { assetIdFk });
            // SetPrimaryKey must follow AddKey, because the key has to exist first. Tracking two
            // entities with the same nonzero AssetIdFk in one context throws, while new entities
            // left at 0 get temporary values until the identity column assigns real ones.
            runtimeEntityType.SetPrimaryKey(key);

            // This is an unnamed, non-unique index on AuditIdFk. It serves the foreign-key lookups
            // from Asset, and many rows may share one value.
            var index = runtimeEntityType.AddIndex(
                new[] { auditIdFk });

            // The foreign key is added separately through CreateForeignKey1, so this method must
            // run first for the principal lookup to find this type's properties.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AuditIdFk to the Id key of the principal type, which is Asset. The link is
        /// required, so every row must carry an existing Id. Cascade means that deleting an Asset
        /// also deletes its rows here.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey only succeed if Create has already run for this type and
            // Asset already has a key on Id. Otherwise a lookup yields null and the link cannot be
            // built.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuditIdFk")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // The navigation lives on Asset (onDependent: false) as a List of these records. It is
            // not eager loaded, so queries must include it explicitly to fill it.
            principalEntityType.AddNavigation("OperatingSystems", runtimeForeignKey, onDependent: false, typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.OperatingSystem>), propertyInfo: typeof(global::PrineMex.Domain.Asset).GetProperty("OperatingSystems", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, fieldInfo: typeof(global::PrineMex.Domain.Asset).GetField("<Operatingsystems>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!, eagerLoaded: false);

            // The caller receives the new foreign key to attach any further metadata to it.
            return runtimeForeignKey;
        }
        /// <summary>
        /// Maps the type to the table dbo.OperatingSystem. The null function, query and view
        /// annotations mean reads and writes go straight to the table.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the type is not read through a table-valued function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in schema dbo, so generated SQL qualifies it as dbo.OperatingSystem.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            // A null SQL query means no raw SQL source replaces the table for reads.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is set explicitly, so renaming the CLR class alone leaves the table
            // name unchanged.
            runtimeEntityType.AddAnnotation("Relational:TableName", "OperatingSystem");
            // A null view name means no view is mapped for reading this type.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // With no view, no view schema is needed either.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // This annotation is read only by the SQLite provider and has no bearing on SQL
            // Server.
            runtimeEntityType.AddAnnotation("Sqlite:UseAutoincrement", false);
        }
    }
}
