/*
 * Builds Entity Framework Core runtime metadata for the WarrantyApiKey entity directly from fixed
 * values, so its mapping is set in code rather than worked out from conventions. Create registers
 * the entity type on a RuntimeModel, adds its fifteen properties with their column facets and SQL
 * Server annotations, and makes Id the primary key. CreateAnnotations then attaches the table
 * mapping, schema dbo and table WarrantyApiKeys. The two methods share only the RuntimeEntityType
 * that Create returns, so Create must run first and its result is what CreateAnnotations should be
 * given.
 */
namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks this class as Entity Framework internal API, whose RuntimeModel and
    /// RuntimeEntityType members can change between library releases, so the calls below depend on
    /// the exact Entity Framework Core package in use.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class WarrantyApiKeyEntityType
    {
        
        /// <summary>
        /// Returns the new entity type so the caller can pass it on, for example to
        /// CreateAnnotations. The optional baseEntityType defaults to null, which registers
        /// WarrantyApiKey as a root type with no inheritance parent.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // propertyCount and keyCount let the model size its storage up front and must match
            // what follows. There are 15 AddProperty calls, from Id through Type, and one AddKey,
            // so adding or removing a property below means changing 15 as well.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Warranty.WarrantyApiKey",
                typeof(PrineMex.Domain.Warranty.WarrantyApiKey),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 15,
                keyCount: 1);

            // Each property is bound through GetProperty and GetField with DeclaredOnly, so only
            // members declared on WarrantyApiKey itself are found. If a property moved to a base
            // class or stopped being an auto-property, the lookup would return null.
            // PropertyAccessMode.Property makes Entity Framework read and write through the public
            // getter and setter instead of the backing field.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetProperty("Id", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetField("<Id>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.Property,
                sentinel: 0);
            // IdentityColumn maps Id to a SQL Server IDENTITY column, which is where the OnAdd
            // value above comes from.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // bool? with nullable: true lets the column hold NULL, so a null IsAvailable is a
            // third state apart from true and false.
            var isAvailable = runtimeEntityType.AddProperty(
                "IsAvailable",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetProperty("IsAvailable", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetField("<IsAvailable>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.Property);
            // A strategy of None on this and each later non-key property means SQL Server
            // generates no identity or sequence value for it. Whatever the entity holds is written
            // as is.
            isAvailable.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // IsDefault is a non-nullable bool with no nullable flag, so its column is NOT NULL.
            // Its sentinel, false, is the CLR default, so a new entity writes false unless it is
            // set.
            var isDefault = runtimeEntityType.AddProperty(
                "IsDefault",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetProperty("IsDefault", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetField("<IsDefault>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.Property,
                sentinel: false);
            isDefault.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Key is nullable with maxLength 256. Together with the fixed-length annotation below,
            // this gives a fixed-width nchar(256) column on SQL Server.
            var key = runtimeEntityType.AddProperty(
                "Key",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetProperty("Key", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetField("<Key>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.Property);
            // Fixed-length columns on SQL Server pad shorter values with trailing spaces, so a
            // three-character Key can be read back as 256 characters. Comparisons in code may need
            // trimming.
            key.AddAnnotation("Relational:IsFixedLength", true);
            key.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Both the property and its column use an integer type, so any value stored here is a
            // number, not a DateTime.
            var lastScanDate = runtimeEntityType.AddProperty(
                "LastScanDate",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetProperty("LastScanDate", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetField("<LastScanDate>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.Property);
            lastScanDate.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LastScanDateUtc and the next property, LastScanDateUTC, are separate CLR properties
            // and differ only in letter case. Each has its own GetProperty and GetField lookup,
            // which C# reflection matches case-sensitively.
            var lastScanDateUtc = runtimeEntityType.AddProperty(
                "LastScanDateUtc",
                typeof(System.DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetProperty("LastScanDateUtc", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetField("<LastScanDateUtc>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.Property);
            lastScanDateUtc.AddAnnotation("Relational:ColumnName", "LastScanDateUTC");
            lastScanDateUtc.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var lastScanDateUTC = runtimeEntityType.AddProperty(
                "LastScanDateUTC",
                typeof(System.DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetProperty("LastScanDateUTC", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetField("<LastScanDateUTC>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.Property);
            lastScanDateUTC.AddAnnotation("Relational:ColumnName", "LastScanDateUTC");
            lastScanDateUTC.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MaxRequests, NrOfAgents and Requests below are all nullable ints, so their columns
            // allow NULL and an absent count is stored as NULL, not 0.
            var maxRequests = runtimeEntityType.AddProperty(
                "MaxRequests",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetProperty("MaxRequests", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetField("<MaxRequests>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.Property);
            maxRequests.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var nrOfAgents = runtimeEntityType.AddProperty(
                "NrOfAgents",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetProperty("NrOfAgents", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetField("<NrOfAgents>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.Property);
            nrOfAgents.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var requests = runtimeEntityType.AddProperty(
                "Requests",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetProperty("Requests", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetField("<Requests>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.Property);
            requests.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // RequestsLastDayTotal is stored as text, not a number, in a fixed-length column of
            // 256 characters. Values read back are padded the same way as Key.
            var requestsLastDayTotal = runtimeEntityType.AddProperty(
                "RequestsLastDayTotal",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetProperty("RequestsLastDayTotal", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetField("<RequestsLastDayTotal>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.Property);
            requestsLastDayTotal.AddAnnotation("Relational:IsFixedLength", true);
            requestsLastDayTotal.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // RequestsLastMonthTotal is a nullable int, unlike the string-typed daily total above,
            // so the two totals are read and written through different CLR types.
            var requestsLastMonthTotal = runtimeEntityType.AddProperty(
                "RequestsLastMonthTotal",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetProperty("RequestsLastMonthTotal", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetField("<RequestsLastMonthTotal>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.Property);
            requestsLastMonthTotal.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SiteName allows up to 255 characters. With IsFixedLength it is a padded fixed-width
            // column, so a shorter name returns with trailing spaces.
            var siteName = runtimeEntityType.AddProperty(
                "SiteName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetProperty("SiteName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetField("<SiteName>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.Property);
            siteName.AddAnnotation("Relational:IsFixedLength", true);
            siteName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SitesOverLimit is a nullable bool, so, as with IsAvailable, NULL is kept apart from
            // false.
            var sitesOverLimit = runtimeEntityType.AddProperty(
                "SitesOverLimit",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetProperty("SitesOverLimit", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetField("<SitesOverLimit>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.Property);
            sitesOverLimit.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Type has no nullable argument, which makes it required and its column NOT NULL.
            // Saving a WarrantyApiKey with a null Type fails, while Key and SiteName accept null.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetProperty("Type", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Warranty.WarrantyApiKey).GetField("<Type>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 100,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.Property);
            // Type is padded to 100 characters by this fixed-length setting, so stored values
            // compared with literals may need trimming.
            type.AddAnnotation("Relational:IsFixedLength", true);
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key is built from the id property object created above, not from the name. It
            // must exist before SetPrimaryKey can mark it as the primary key, and it is the only
            // key on this entity, matching keyCount: 1.
            var key0 = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key0);

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds table-level relational annotations to the entity type passed in. It expects one
        /// that Create has already built, since only the type itself is changed here and no
        /// properties are added.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null function name, together with the null SqlQuery, ViewName and ViewSchema
            // below, records that this entity is not mapped to a database function, a raw SQL
            // query or a view, so only the table mapping applies.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together place the entity in dbo.WarrantyApiKeys. Changing
            // either one points every query and save for this entity at a different table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "WarrantyApiKeys");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false keeps the WarrantyApiKeys table under migrations, so schema changes to these
            // columns are expected to come through migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
