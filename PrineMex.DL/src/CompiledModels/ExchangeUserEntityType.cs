#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// This attribute marks the type as EF Core infrastructure that the runtime model loads instead
    /// of building the model by convention. The metadata here must agree with the domain class and
    /// the database schema, or queries and saves fail at runtime.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class ExchangeUserEntityType
    {
        /// <summary>
        /// This method builds the runtime metadata for ExchangeUser: 72 column mappings, the
        /// identity primary key and the ExchangeId index. The relationships are added separately by
        /// CreateForeignKey1 and CreateSkipNavigation1 once the other entity types exist.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts pre-size the metadata collections and must agree with what this method
            // and the relationship methods add. There are 72 AddProperty calls below, one key and
            // one unnamed index. If a property is added or removed, propertyCount must change with
            // it.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Exchange.ExchangeUser",
                typeof(PrineMex.Domain.Exchange.ExchangeUser),
                baseEntityType,
                propertyCount: 72,
                navigationCount: 1,
                skipNavigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is an identity key. A value of 0 (the sentinel) counts as "not set", so the
            // database assigns the key on insert, and an entity with a nonzero Id is treated as
            // already stored. Throw on after-save means that changing Id on an already-saved
            // entity makes SaveChanges throw instead of updating the row.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("Id", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeUser).GetField("<Id>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                sentinel: 0);
            // The CLR property is Id, but the column is named ExchangeUserId. Raw SQL and
            // migrations must use the column name.
            id.AddAnnotation("Relational:ColumnName", "ExchangeUserId");
            // An identity column means SQL Server generates the values. Explicit inserts of Id
            // values fail unless IDENTITY_INSERT is switched on.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable bool columns use the default bit mapping. Null means "not known" and is
            // stored as SQL NULL, distinct from false.
            var allowEnrollment = runtimeEntityType.AddProperty(
                "AllowEnrollment",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("AllowEnrollment", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_allowEnrollment", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            // The None strategy keeps SQL Server from treating this column as identity or
            // sequence-generated. The value is always what the entity holds. The same applies to
            // every non-key property here.
            allowEnrollment.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // CN and Department allow 1024 characters, four times the 256 used by most other
            // columns. Values longer than this fail at the database rather than being truncated by
            // EF.
            var cn = runtimeEntityType.AddProperty(
                "CN",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("CN", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_cn", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 1024,
                nullable: true);
            // The column type gives only the base type, and maxLength supplies the size, giving
            // nvarchar(1024): up to 1024 UTF-16 code units, or 2048 bytes. The same pattern
            // applies to the string columns below.
            cn.AddAnnotation("Relational:ColumnType", "nvarchar");
            // CN has no value generation and no default value, so a user inserted with CN unset
            // sends NULL, which this nullable column accepts.
            cn.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // CompanyName is bound through the explicit private field _companyName. Under EF
            // Core's default field-preferring access, rows loaded from the database fill that
            // field directly, so code in the public setter does not run while entities are
            // materialized.
            var companyName = runtimeEntityType.AddProperty(
                "CompanyName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("CompanyName", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_companyName", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            // nvarchar keeps the column Unicode, so company names with characters outside a single
            // code page round-trip unchanged. A varchar column could lose such characters.
            companyName.AddAnnotation("Relational:ColumnType", "nvarchar");
            companyName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // CountryCode uses the common 256-character limit. nvarchar is variable-length, so a
            // two-character value takes two characters of storage with no padding, unlike a
            // fixed-length nchar column.
            var countryCode = runtimeEntityType.AddProperty(
                "CountryCode",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("CountryCode", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_countryCode", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            countryCode.AddAnnotation("Relational:ColumnType", "nvarchar");
            countryCode.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The field lookup passes DeclaredOnly, so _countryName must be declared on
            // ExchangeUser itself. If the field moved to a base class, GetField would not find it
            // and would return null. The same holds for every field and property looked up in this
            // method.
            var countryName = runtimeEntityType.AddProperty(
                "CountryName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("CountryName", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_countryName", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            // At 256 characters, CountryName holds up to 512 bytes of character data, two bytes
            // per UTF-16 code unit.
            countryName.AddAnnotation("Relational:ColumnType", "nvarchar");
            countryName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Department binds to the hidden backing field of an auto-property, while CN uses a
            // named private field. The global:: prefix only anchors the type name at the root
            // namespace and resolves to the same ExchangeUser type as the other lookups.
            var department = runtimeEntityType.AddProperty(
                "Department",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("Department", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeUser).GetField("<Department>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 1024,
                nullable: true);
            department.AddAnnotation("Relational:ColumnType", "nvarchar");
            department.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A 300-character DisplayName exceeds this 256-character column, so SQL Server rejects
            // the statement that carries it. SaveChanges wraps its commands in a transaction by
            // default, so the other changes from that call are rolled back as well.
            var displayName = runtimeEntityType.AddProperty(
                "DisplayName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("DisplayName", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeUser).GetField("<DisplayName>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            displayName.AddAnnotation("Relational:ColumnType", "nvarchar");
            displayName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Create adds no index on ExchangeObjectId. A query that filters on it therefore scans
            // the table, and the database lets two users hold the same value.
            var exchangeObjectId = runtimeEntityType.AddProperty(
                "ExchangeObjectId",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExchangeObjectId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_exchangeObjectId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            exchangeObjectId.AddAnnotation("Relational:ColumnType", "nvarchar");
            exchangeObjectId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The numbered extension attributes are independent nullable columns. Nothing in this
            // mapping links one to another, and an attribute left unset is stored as NULL.
            var extensionCustomAttribute1 = runtimeEntityType.AddProperty(
                "ExtensionCustomAttribute1",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExtensionCustomAttribute1", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_extensionCustomAttribute1", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            extensionCustomAttribute1.AddAnnotation("Relational:ColumnType", "nvarchar");
            extensionCustomAttribute1.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Reflection name lookups here are case-sensitive. The property must be spelled
            // ExtensionCustomAttribute2 and its field _extensionCustomAttribute2 exactly as in
            // these strings, or the lookup returns null.
            var extensionCustomAttribute2 = runtimeEntityType.AddProperty(
                "ExtensionCustomAttribute2",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExtensionCustomAttribute2", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_extensionCustomAttribute2", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            // An empty string written to any of these text columns is stored as an empty string,
            // which SQL treats as a value distinct from NULL. A filter for null will not return
            // it, and a filter for "" will not return NULL rows.
            extensionCustomAttribute2.AddAnnotation("Relational:ColumnType", "nvarchar");
            extensionCustomAttribute2.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // EmailAddresses has no length limit and maps to nvarchar(max), so the whole address
            // list fits in one value. Such a column cannot be an index key.
            var emailAddresses = runtimeEntityType.AddProperty(
                "EmailAddresses",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("EmailAddresses", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_emailAddresses", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            // The column type here includes its size. On the other string columns the size comes
            // from maxLength instead.
            emailAddresses.AddAnnotation("Relational:ColumnType", "nvarchar(max)");
            emailAddresses.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ExtensionCustomAttribute3, 4 and 15 allow 1024 characters. The other extension
            // attributes allow 256 or 50.
            var extensionCustomAttribute3 = runtimeEntityType.AddProperty(
                "ExtensionCustomAttribute3",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExtensionCustomAttribute3", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_extensionCustomAttribute3", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 1024,
                nullable: true);
            extensionCustomAttribute3.AddAnnotation("Relational:ColumnType", "nvarchar");
            extensionCustomAttribute3.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var extensionCustomAttribute4 = runtimeEntityType.AddProperty(
                "ExtensionCustomAttribute4",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExtensionCustomAttribute4", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_extensionCustomAttribute4", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 1024,
                nullable: true);
            extensionCustomAttribute4.AddAnnotation("Relational:ColumnType", "nvarchar");
            extensionCustomAttribute4.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ExtensionCustomAttribute5 drops back to the common 256 characters. A 1000-character
            // value that fits ExtensionCustomAttribute4 is rejected here.
            var extensionCustomAttribute5 = runtimeEntityType.AddProperty(
                "ExtensionCustomAttribute5",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExtensionCustomAttribute5", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_extensionCustomAttribute5", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            extensionCustomAttribute5.AddAnnotation("Relational:ColumnType", "nvarchar");
            extensionCustomAttribute5.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The length limit counts UTF-16 code units, the same unit as .NET string.Length, so
            // checking Length <= 256 before saving matches what this column accepts. A character
            // outside the Basic Multilingual Plane counts as two units, so 200 such characters
            // already need 400.
            var extensionCustomAttribute6 = runtimeEntityType.AddProperty(
                "ExtensionCustomAttribute6",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExtensionCustomAttribute6", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_extensionCustomAttribute6", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            extensionCustomAttribute6.AddAnnotation("Relational:ColumnType", "nvarchar");
            extensionCustomAttribute6.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Equality on nvarchar in SQL Server ignores trailing spaces. A filter translated to
            // SQL therefore matches "abc" against a stored "abc " even though the two .NET strings
            // differ.
            var extensionCustomAttribute7 = runtimeEntityType.AddProperty(
                "ExtensionCustomAttribute7",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExtensionCustomAttribute7", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_extensionCustomAttribute7", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            extensionCustomAttribute7.AddAnnotation("Relational:ColumnType", "nvarchar");
            extensionCustomAttribute7.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ExtensionCustomAttribute8 and ExtensionCustomAttribute11 allow only 50 characters,
            // unlike the other extension attributes, which allow 256 or 1024.
            var extensionCustomAttribute8 = runtimeEntityType.AddProperty(
                "ExtensionCustomAttribute8",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExtensionCustomAttribute8", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_extensionCustomAttribute8", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 50,
                nullable: true);
            extensionCustomAttribute8.AddAnnotation("Relational:ColumnType", "nvarchar");
            extensionCustomAttribute8.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // NetId is stored as uniqueidentifier. An empty Guid is stored as a value, not as
            // null.
            var netId = runtimeEntityType.AddProperty(
                "NetId",
                typeof(System.Nullable<System.Guid>),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("NetId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_netId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            // This maps the Guid to SQL Server's native uniqueidentifier type, not to a string.
            netId.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            // SQL Server orders uniqueidentifier values by its own byte-group order, which differs
            // from Guid.CompareTo in .NET. The same NetId values can therefore sort one way in a
            // query and another way in memory.
            netId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // No collation is set on any column in this model, so the database default decides
            // whether text comparisons are case-sensitive. The same comparison run in memory with
            // string equality is ordinal and can give a different answer.
            var extensionCustomAttribute9 = runtimeEntityType.AddProperty(
                "ExtensionCustomAttribute9",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExtensionCustomAttribute9", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_extensionCustomAttribute9", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            extensionCustomAttribute9.AddAnnotation("Relational:ColumnType", "nvarchar");
            extensionCustomAttribute9.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ExtensionCustomAttribute10 stores up to 256 characters, or 512 bytes. Its neighbour
            // ExtensionCustomAttribute11 holds only 50, so values cannot be moved freely between
            // the two.
            var extensionCustomAttribute10 = runtimeEntityType.AddProperty(
                "ExtensionCustomAttribute10",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExtensionCustomAttribute10", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_extensionCustomAttribute10", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            extensionCustomAttribute10.AddAnnotation("Relational:ColumnType", "nvarchar");
            extensionCustomAttribute10.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A 51-character string that fits ExtensionCustomAttribute10 fails here. The limit is
            // 100 bytes of data.
            var extensionCustomAttribute11 = runtimeEntityType.AddProperty(
                "ExtensionCustomAttribute11",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExtensionCustomAttribute11", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_extensionCustomAttribute11", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 50,
                nullable: true);
            extensionCustomAttribute11.AddAnnotation("Relational:ColumnType", "nvarchar");
            extensionCustomAttribute11.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Because ForwardingOn is bool?, a LINQ filter ForwardingOn != true is translated with
            // an added IS NULL test, so rows holding NULL are returned, matching C# semantics.
            // ForwardingOn == false leaves those rows out.
            var forwardingOn = runtimeEntityType.AddProperty(
                "ForwardingOn",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ForwardingOn", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_forwardingOn", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            forwardingOn.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // No default value is set for HiddenFromAddressListsEnabled. A new user saved without
            // setting it writes NULL, not false, and reads back as null.
            var hiddenFromAddressListsEnabled = runtimeEntityType.AddProperty(
                "HiddenFromAddressListsEnabled",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("HiddenFromAddressListsEnabled", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_hiddenFromAddressListsEnabled", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            hiddenFromAddressListsEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // OutlookArchive and OutlookArchiveRecovery are separate bit columns. The mapping
            // enforces no rule between them, so any mix of true, false and NULL can be stored.
            var outlookArchive = runtimeEntityType.AddProperty(
                "OutlookArchive",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("OutlookArchive", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_outlookArchive", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            outlookArchive.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // OutlookArchiveGuid and OutlookArchiveRecoveryGuid are declared as bool? here and map
            // to bit columns. The domain property types must stay bool? for the accessors to
            // match.
            var outlookArchiveGuid = runtimeEntityType.AddProperty(
                "OutlookArchiveGuid",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("OutlookArchiveGuid", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_outlookArchiveGuid", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            outlookArchiveGuid.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var outlookArchiveRecovery = runtimeEntityType.AddProperty(
                "OutlookArchiveRecovery",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("OutlookArchiveRecovery", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_outlookArchiveRecovery", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            outlookArchiveRecovery.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var outlookArchiveRecoveryGuid = runtimeEntityType.AddProperty(
                "OutlookArchiveRecoveryGuid",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("OutlookArchiveRecoveryGuid", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_outlookArchiveRecoveryGuid", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            outlookArchiveRecoveryGuid.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ExtensionCustomAttribute12 through 14 keep the 256-character limit. In this last
            // group only ExtensionCustomAttribute15 rises to 1024.
            var extensionCustomAttribute12 = runtimeEntityType.AddProperty(
                "ExtensionCustomAttribute12",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExtensionCustomAttribute12", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_extensionCustomAttribute12", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            extensionCustomAttribute12.AddAnnotation("Relational:ColumnType", "nvarchar");
            extensionCustomAttribute12.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var extensionCustomAttribute13 = runtimeEntityType.AddProperty(
                "ExtensionCustomAttribute13",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExtensionCustomAttribute13", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_extensionCustomAttribute13", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            extensionCustomAttribute13.AddAnnotation("Relational:ColumnType", "nvarchar");
            extensionCustomAttribute13.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var extensionCustomAttribute14 = runtimeEntityType.AddProperty(
                "ExtensionCustomAttribute14",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExtensionCustomAttribute14", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_extensionCustomAttribute14", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            extensionCustomAttribute14.AddAnnotation("Relational:ColumnType", "nvarchar");
            extensionCustomAttribute14.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var extensionCustomAttribute15 = runtimeEntityType.AddProperty(
                "ExtensionCustomAttribute15",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExtensionCustomAttribute15", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_extensionCustomAttribute15", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 1024,
                nullable: true);
            extensionCustomAttribute15.AddAnnotation("Relational:ColumnType", "nvarchar");
            extensionCustomAttribute15.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Identity is an ordinary nullable nvarchar(256) column bound to an auto-property
            // field. The key and its database-generated values belong to Id, not to this column.
            var identity = runtimeEntityType.AddProperty(
                "Identity",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("Identity", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeUser).GetField("<Identity>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            identity.AddAnnotation("Relational:ColumnType", "nvarchar");
            identity.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MailForwardingSmtpAddress is free text. The mapping checks no address format, so any
            // string of up to 256 characters is saved as given.
            var mailForwardingSmtpAddress = runtimeEntityType.AddProperty(
                "MailForwardingSmtpAddress",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("MailForwardingSmtpAddress", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_mailForwardingSmtpAddress", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            mailForwardingSmtpAddress.AddAnnotation("Relational:ColumnType", "nvarchar");
            mailForwardingSmtpAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Create adds no unique index on MailNickname, so the database accepts several users
            // with the same value.
            var mailNickname = runtimeEntityType.AddProperty(
                "MailNickname",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("MailNickname", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_mailNickname", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            mailNickname.AddAnnotation("Relational:ColumnType", "nvarchar");
            mailNickname.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Name is the only string column here without nullable: true, so it maps to NOT NULL.
            // Saving a user whose Name is null fails at the database.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("Name", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeUser).GetField("<Name>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256);
            // Name is required and has no default value. The NOT NULL column accepts an empty
            // string but rejects null, and the 256-character limit still applies.
            name.AddAnnotation("Relational:ColumnType", "nvarchar");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Origin has no explicit field, so EF binds to the compiler-generated backing field by
            // its fixed name. If the auto-property is turned into one with an explicit field, or
            // the property is renamed, this lookup returns null.
            var origin = runtimeEntityType.AddProperty(
                "Origin",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("Origin", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("<Origin>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 4000,
                nullable: true);
            // With 4000 characters, Origin uses the largest nvarchar size short of max: 4000
            // UTF-16 code units, about 8000 bytes. Any larger limit needs nvarchar(max).
            origin.AddAnnotation("Relational:ColumnType", "nvarchar");
            origin.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MicrosoftOnlineServicesId and UserPrincipalName, further down, are separate columns,
            // and the mapping does not keep their values in step.
            var microsoftOnlineServicesId = runtimeEntityType.AddProperty(
                "MicrosoftOnlineServicesId",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("MicrosoftOnlineServicesId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeUser).GetField("<MicrosoftOnlineServicesId>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            microsoftOnlineServicesId.AddAnnotation("Relational:ColumnType", "nvarchar");
            microsoftOnlineServicesId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Notes is capped at 300 characters.
            var notes = runtimeEntityType.AddProperty(
                "Notes",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("Notes", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeUser).GetField("<Notes>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 300,
                nullable: true);
            // For Notes, the nvarchar base type plus maxLength 300 gives nvarchar(300), which
            // holds up to 600 bytes.
            notes.AddAnnotation("Relational:ColumnType", "nvarchar");
            notes.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Office is nullable. An office left unset on a new user is saved as NULL and comes
            // back as null, not as an empty string.
            var office = runtimeEntityType.AddProperty(
                "Office",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("Office", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeUser).GetField("<Office>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            office.AddAnnotation("Relational:ColumnType", "nvarchar");
            office.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // OrganizationalUnit holds up to 256 characters. A longer value, wherever it comes
            // from, is refused on save rather than shortened.
            var organizationalUnit = runtimeEntityType.AddProperty(
                "OrganizationalUnit",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("OrganizationalUnit", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeUser).GetField("<OrganizationalUnit>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            organizationalUnit.AddAnnotation("Relational:ColumnType", "nvarchar");
            organizationalUnit.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // No unique index covers PrimarySmtpAddress here, so the database does not stop two
            // users from sharing one primary address.
            var primarySmtpAddress = runtimeEntityType.AddProperty(
                "PrimarySmtpAddress",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("PrimarySmtpAddress", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_primarySmtpAddress", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            primarySmtpAddress.AddAnnotation("Relational:ColumnType", "nvarchar");
            primarySmtpAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // PropertiesRaw has no value converter, so the string in _propertiesRaw is written as
            // it stands. Queries see it only as plain text and can match it only with string
            // comparisons.
            var propertiesRaw = runtimeEntityType.AddProperty(
                "PropertiesRaw",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("PropertiesRaw", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_propertiesRaw", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            propertiesRaw.AddAnnotation("Relational:ColumnType", "nvarchar");
            propertiesRaw.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // RuleCount is stored as text, not as a number, so sorting and comparing in SQL is
            // done by string rules: "10" sorts before "9".
            var ruleCount = runtimeEntityType.AddProperty(
                "RuleCount",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("RuleCount", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_ruleCount", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            // Because the column is text, it also accepts values that are not digits at all.
            // Numeric checks on RuleCount have to happen in .NET after reading.
            ruleCount.AddAnnotation("Relational:ColumnType", "nvarchar");
            ruleCount.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SipAddress follows the common rule: nullable text of up to 256 characters with no
            // format check or conversion.
            var sipAddress = runtimeEntityType.AddProperty(
                "SipAddress",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("SipAddress", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_sipAddress", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            sipAddress.AddAnnotation("Relational:ColumnType", "nvarchar");
            sipAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // No enum conversion is configured for State, so the column holds whatever string the
            // _state field carries.
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("State", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_state", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            state.AddAnnotation("Relational:ColumnType", "nvarchar");
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // UsageLocation is capped at 40 characters.
            var usageLocation = runtimeEntityType.AddProperty(
                "UsageLocation",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("UsageLocation", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_usageLocation", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 40,
                nullable: true);
            // With maxLength 40 the column becomes nvarchar(40), at most 80 bytes. A 41-character
            // UsageLocation is rejected on save.
            usageLocation.AddAnnotation("Relational:ColumnType", "nvarchar");
            usageLocation.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Title is capped at 50 characters. Longer values fail on save.
            var title = runtimeEntityType.AddProperty(
                "Title",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("Title", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeUser).GetField("<Title>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 50,
                nullable: true);
            // Title becomes nvarchar(50), which holds at most 100 bytes of data.
            title.AddAnnotation("Relational:ColumnType", "nvarchar");
            title.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TargetAddress uses the usual pattern: an explicit private field, nullable, and 256
            // characters.
            var targetAddress = runtimeEntityType.AddProperty(
                "TargetAddress",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("TargetAddress", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_targetAddress", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            targetAddress.AddAnnotation("Relational:ColumnType", "nvarchar");
            targetAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // PerimeterDisable and PerimeterOverride are independent nullable bit columns. The
            // mapping does not stop both from being true at once.
            var perimeterDisable = runtimeEntityType.AddProperty(
                "PerimeterDisable",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("PerimeterDisable", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_perimeterDisable", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            perimeterDisable.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var perimeterOverride = runtimeEntityType.AddProperty(
                "PerimeterOverride",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("PerimeterOverride", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_perimeterOverride", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            perimeterOverride.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // UserCertdata allows 256 characters, while UserCertificate below allows only 16. The
            // two limits are unrelated in this mapping.
            var userCertdata = runtimeEntityType.AddProperty(
                "UserCertdata",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("UserCertdata", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_userCertdata", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            userCertdata.AddAnnotation("Relational:ColumnType", "nvarchar");
            userCertdata.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // UserCertificate is capped at 16 characters. Values longer than this fail on save.
            var userCertificate = runtimeEntityType.AddProperty(
                "UserCertificate",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("UserCertificate", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_userCertificate", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 16,
                nullable: true);
            // nvarchar(16) holds 32 bytes of data. A 17-character string is already too long.
            userCertificate.AddAnnotation("Relational:ColumnType", "nvarchar");
            userCertificate.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ExchangeId has no nullable flag and is an int, so every user must carry an owning
            // server's Id. A value of 0 is the unset sentinel and will not match a real identity
            // key.
            var exchangeId = runtimeEntityType.AddProperty(
                "ExchangeId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("ExchangeId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_exchangeId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                sentinel: 0);
            // ExchangeId is not generated, so EF writes whatever the entity holds. When a user is
            // added to a tracked server's Users collection, relationship fix-up copies the
            // server's Id into it. For a new server, EF inserts the server first and carries the
            // generated key across before inserting the user.
            exchangeId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // UserPrincipal binds to _userPrincipal, while UserPrincipalName below binds to an
            // auto-property backing field. They are separate columns with the same 256-character
            // limit.
            var userPrincipal = runtimeEntityType.AddProperty(
                "UserPrincipal",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("UserPrincipal", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_userPrincipal", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            userPrincipal.AddAnnotation("Relational:ColumnType", "nvarchar");
            userPrincipal.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var userPrincipalName = runtimeEntityType.AddProperty(
                "UserPrincipalName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("UserPrincipalName", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeUser).GetField("<UserPrincipalName>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            userPrincipalName.AddAnnotation("Relational:ColumnType", "nvarchar");
            userPrincipalName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // UserSmimecertificate is mapped as text, not as a binary column. Only a string of up
            // to 256 characters fits.
            var userSmimecertificate = runtimeEntityType.AddProperty(
                "UserSmimecertificate",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("UserSmimecertificate", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_userSmimecertificate", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            userSmimecertificate.AddAnnotation("Relational:ColumnType", "nvarchar");
            userSmimecertificate.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // WindowsLiveId and WindowsNtAccount, further down, are independent nullable columns
            // with the same 256-character limit. No index or uniqueness rule is added for either.
            var windowsLiveId = runtimeEntityType.AddProperty(
                "WindowsLiveId",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("WindowsLiveId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_windowsLiveId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            windowsLiveId.AddAnnotation("Relational:ColumnType", "nvarchar");
            windowsLiveId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // OriginalFolderPath allows 1024 characters.
            var originalFolderPath = runtimeEntityType.AddProperty(
                "OriginalFolderPath",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("OriginalFolderPath", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_originalFolderPath", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 1024,
                nullable: true);
            // As nvarchar(1024), OriginalFolderPath holds up to 2048 bytes. A path longer than
            // 1024 characters is refused on save rather than shortened.
            originalFolderPath.AddAnnotation("Relational:ColumnType", "nvarchar");
            originalFolderPath.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var windowsNtAccount = runtimeEntityType.AddProperty(
                "WindowsNtAccount",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("WindowsNtAccount", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_windowsNtAccount", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            windowsNtAccount.AddAnnotation("Relational:ColumnType", "nvarchar");
            windowsNtAccount.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // StreetAddress stays at 256 characters, while StreetAddress1 to StreetAddress4 below
            // allow 1024. The five are separate columns, and the mapping combines none of them.
            var streetAddress = runtimeEntityType.AddProperty(
                "StreetAddress",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("StreetAddress", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeUser).GetField("<StreetAddress>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            streetAddress.AddAnnotation("Relational:ColumnType", "nvarchar");
            streetAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // BackEmail binds to the auto-property backing field, so its accessor must stay an
            // auto-property for the field lookup to succeed.
            var backEmail = runtimeEntityType.AddProperty(
                "BackEmail",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("BackEmail", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("<BackEmail>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            backEmail.AddAnnotation("Relational:ColumnType", "nvarchar");
            backEmail.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // XPublicFolderProperty binds to the auto-property backing field, like BackEmail.
            var xPublicFolderProperty = runtimeEntityType.AddProperty(
                "XPublicFolderProperty",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("XPublicFolderProperty", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("<XPublicFolderProperty>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            xPublicFolderProperty.AddAnnotation("Relational:ColumnType", "nvarchar");
            xPublicFolderProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // StreetAddress1 to StreetAddress4 bind to auto-property backing fields and allow 1024
            // characters each, up to 2048 bytes per column.
            var streetAddress1 = runtimeEntityType.AddProperty(
                "StreetAddress1",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("StreetAddress1", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("<StreetAddress1>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 1024,
                nullable: true);
            // Each of the four 1024-character street columns can hold 2048 bytes, so a row that
            // fills all four carries 8192 bytes in them alone. That is past SQL Server's 8060-byte
            // in-row size, and such variable-length data is moved to row-overflow storage rather
            // than rejected.
            streetAddress1.AddAnnotation("Relational:ColumnType", "nvarchar");
            streetAddress1.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var streetAddress2 = runtimeEntityType.AddProperty(
                "StreetAddress2",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("StreetAddress2", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("<StreetAddress2>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 1024,
                nullable: true);
            streetAddress2.AddAnnotation("Relational:ColumnType", "nvarchar");
            streetAddress2.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var streetAddress3 = runtimeEntityType.AddProperty(
                "StreetAddress3",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("StreetAddress3", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("<StreetAddress3>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 1024,
                nullable: true);
            streetAddress3.AddAnnotation("Relational:ColumnType", "nvarchar");
            streetAddress3.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var streetAddress4 = runtimeEntityType.AddProperty(
                "StreetAddress4",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("StreetAddress4", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("<StreetAddress4>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 1024,
                nullable: true);
            streetAddress4.AddAnnotation("Relational:ColumnType", "nvarchar");
            streetAddress4.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Plan is capped at 500 characters.
            var plan = runtimeEntityType.AddProperty(
                "Plan",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("Plan", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_plan", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 500,
                nullable: true);
            // Plan becomes nvarchar(500), which holds up to 1000 bytes of data.
            plan.AddAnnotation("Relational:ColumnType", "nvarchar");
            plan.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // These are datetime columns, not datetime2. SQL Server datetime accepts years 1753 to
            // 9999 and rounds to steps of about 3.33 ms, so DateTime.MinValue (year 1) fails to
            // save, and 12:00:00.001 is stored as 12:00:00.000. Use null rather than a default
            // DateTime to mean "unknown".
            var whenChanged = runtimeEntityType.AddProperty(
                "WhenChanged",
                typeof(System.Nullable<System.DateTime>),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("WhenChanged", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_whenChanged", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            // This is the legacy datetime store type, with the range and rounding described above.
            whenChanged.AddAnnotation("Relational:ColumnType", "datetime");
            // With no generation strategy and no default value, the database never fills
            // WhenChanged. It holds only what the entity sets before SaveChanges.
            whenChanged.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var whenCreated = runtimeEntityType.AddProperty(
                "WhenCreated",
                typeof(System.Nullable<System.DateTime>),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("WhenCreated", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("_whenCreated", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            // A value read from a datetime column comes back with DateTimeKind.Unspecified. A UTC
            // timestamp saved here no longer says it is UTC after a round trip.
            whenCreated.AddAnnotation("Relational:ColumnType", "datetime");
            whenCreated.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // WhenMailboxCreated binds to an auto-property backing field, while WhenChanged and
            // WhenCreated use explicit fields.
            var whenMailboxCreated = runtimeEntityType.AddProperty(
                "WhenMailboxCreated",
                typeof(System.Nullable<System.DateTime>),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("WhenMailboxCreated", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("<WhenMailboxCreated>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            // For example, 12:00:00.005 is stored as 12:00:00.007, because datetime keeps only
            // millisecond endings of .000, .003 and .007.
            whenMailboxCreated.AddAnnotation("Relational:ColumnType", "datetime");
            whenMailboxCreated.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This property binds to an auto-property backing field and maps to an nvarchar column
            // of 256 characters.
            var x = runtimeEntityType.AddProperty(
                "X",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetProperty("X", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeUser).GetField("<X>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256,
                nullable: true);
            x.AddAnnotation("Relational:ColumnType", "nvarchar");
            x.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The single-column key on Id is created before being set as the primary key. The
            // foreign key and the skip navigation below look this key up by Id, so changing it
            // means changing those lookups too.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // The primary key drives identity resolution. Within one context, two tracked
            // ExchangeUser instances with the same Id cannot coexist, and attaching a second one
            // throws instead of merging them.
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on ExchangeId backs the foreign key. It makes loading a server's
            // users, and the cascade delete of those users, a seek rather than a scan.
            var index = runtimeEntityType.AddIndex(
                new[] { exchangeId });

            // The key and index are complete at this point. The foreign key, the navigations and
            // the table annotations are attached later by the other methods.
            return runtimeEntityType;
        }

        /// <summary>
        /// This runs after both ExchangeUser and ExchangeServer exist, because it looks up
        /// ExchangeId on this type and the Id key on the server type. It returns the foreign key so
        /// that the caller can register it.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // ExchangeId is the required, non-unique foreign key to ExchangeServer.Id, so one
            // server owns many users. Because of Cascade, deleting a server also deletes its
            // users: EF deletes the tracked ones, and the database deletes the rest if its
            // constraint uses ON DELETE CASCADE. Because the key is required, removing a user from
            // its server's Users collection deletes the user rather than leaving a null
            // ExchangeId.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ExchangeId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The Users collection sits on ExchangeServer, not on this type. With PreferField, EF
            // reads and writes the private _users list directly and bypasses the property
            // accessor, so the collection must stay in _users for fix-up and lazy loading to see
            // it. If the field or the property is renamed, GetField or GetProperty returns null
            // and the navigation loses its accessor.
            var users = principalEntityType.AddNavigation("Users",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<PrineMex.Domain.Exchange.ExchangeUser>),
                propertyInfo: typeof(PrineMex.Domain.Exchange.ExchangeServer).GetProperty("Users", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Exchange.ExchangeServer).GetField("<Users>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // Only the foreign key is returned. The Users navigation was added to
            // principalEntityType and is reached through that type.
            return runtimeForeignKey;
        }

        /// <summary>
        /// This runs after the join entity and its foreign keys exist. The navigation is
        /// collection-only and is not eagerly loaded, so licences load only when included or loaded
        /// explicitly.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeSkipNavigation CreateSkipNavigation1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType targetEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType joinEntityType)
        {
            // Many-to-many from a user to ExchangeLicense through a join entity. The join entity's
            // ExchangeUserId foreign key points at this type's Id key, and it must already exist
            // on the join entity when this runs, or FindForeignKey returns null. Here the
            // ExchangeUserId name refers to the join entity's property, not to this table's
            // column.
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation("ExchangeUserLicenses",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("ExchangeUserId") },
                    declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("Id") }),
                    declaringEntityType),
                collection: true,
                onDependent: false,
                typeof(System.Collections.Generic.IEnumerable<PrineMex.Domain.Exchange.ExchangeLicense>),
                eagerLoaded: false);

            // Only the side that is created second can find its partner, so whichever skip
            // navigation comes later links both directions. If ExchangeLicense has no skip
            // navigation named "Users", the licences collection stays one-way and changes made
            // through it are not mirrored on the license side.
            var inverse = targetEntityType.FindSkipNavigation("Users");
            // The partner is found only under the exact name "Users" on the target type. If that
            // navigation is renamed and this string is not, the check fails quietly: no pairing is
            // made and no exception is raised.
            if (inverse != null)
            {
                // Both assignments are needed: EF uses Inverse to fix up the opposite collection
                // when a link is added or removed in memory.
                runtimeSkipNavigation.Inverse = inverse;
                // This second assignment closes the pair, so each navigation's Inverse points at
                // the other. Without it, the license side's Inverse would stay unset.
                inverse.Inverse = runtimeSkipNavigation;
            }

            // The caller receives the user-side navigation. The license-side one, if it was found,
            // was updated in place through inverse and is not returned.
            return runtimeSkipNavigation;
        }

        /// <summary>
        /// This maps the type to the table dbo.ExchangeUsers. The null function, SQL query and view
        /// annotations mean the type maps only to that table, never to a view, a function or a raw
        /// query.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null function name means no table-valued function is used to read this type.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // With the schema set explicitly, generated SQL targets ExchangeUsers in the dbo
            // schema. A table of the same name in another schema is not used.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            // No SQL query is mapped, so reads are built from the table rather than from stored
            // query text.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is ExchangeUsers in the dbo schema. Raw SQL and migrations must use
            // this name, not the class name.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ExchangeUsers");
            // A null view name keeps queries on the table, and no view is read in its place.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // With no view mapped, the view schema stays null as well, leaving dbo.ExchangeUsers
            // as the single mapping.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Setting this to false makes SaveChanges read back the database-generated
            // ExchangeUserId without an OUTPUT clause on the INSERT. SQL Server rejects a plain
            // OUTPUT clause on a table that has enabled triggers, so only set this to true if the
            // ExchangeUsers table has no triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
