/*
 * Builds Entity Framework Core's read-only runtime metadata for the IomtDeviceCatalogModel entity.
 * Create registers the entity type on the given RuntimeModel and adds its 26 scalar properties,
 * with their CLR types, nullability, length limits and SQL Server annotations. It then makes Id
 * the single primary key and returns the entity type. CreateAnnotations takes that returned entity
 * type and attaches entity-level annotations, so it can only run after Create has produced the
 * object. No foreign keys, navigations or indexes are declared, so this entity stands alone in the
 * model.
 */
namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as Entity Framework Core internal API, so referencing it from
    /// application code triggers the library's internal-usage analyzer warning.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class IomtDeviceCatalogModelEntityType
    {
        /// <summary>
        /// Adds the entity type to model and returns it with every property and the key in place.
        /// baseEntityType stays null unless the caller places this type under a parent in an
        /// inheritance hierarchy. Each property below follows one pattern: a name string, a CLR
        /// type, and reflection handles to the public property and its auto-property backing field.
        /// Both handles are looked up with DeclaredOnly, so a member inherited from a base class
        /// would not be found.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The declared counts match what follows: 26 AddProperty calls, one AddKey, and no
            // foreign keys or unnamed indexes. Adding or removing a property below means changing
            // propertyCount so the two stay in step. The first argument is the entity's full type
            // name, which identifies it in the model.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.IoMT.IomtDeviceCatalogModel",
                typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel),
                baseEntityType,
                propertyCount: 26,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                keyCount: 1);

            // GetProperty and GetField return null when a name no longer matches, so these strings
            // have to follow any rename in the entity class. PreferField makes EF read and write
            // the backing field directly instead of the property accessors. afterSaveBehavior
            // Throw makes EF throw if Id is changed on an entity that has already been saved. The
            // sentinel is the value EF treats as "no value assigned".
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0L);
            // Strategy None tells the SQL Server provider not to make Id an identity column, so
            // the application must supply every key value. Two new rows with the same Id would
            // collide on the primary key.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required long, and together with Id the only property given PreferField. EF treats 0
            // as its unassigned sentinel.
            var companyId = runtimeEntityType.AddProperty(
                "CompanyId",
                typeof(long),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("CompanyId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<CompanyId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0L);
            // The same None strategy is repeated on every property below, so none of them maps to
            // a SQL Server identity column.
            companyId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable DateTime. No propertyAccessMode is passed here or on any later property, so
            // they use the model's default access mode rather than PreferField.
            var clLog = runtimeEntityType.AddProperty(
                "ClLog",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("ClLog", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<ClLog>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // GETUTCDATE() is the SQL Server function for the current UTC date and time. When an
            // insert leaves this column out, the row gets the database server's clock value, not
            // the application's.
            clLog.AddAnnotation("SqlServer:HasDefaultValueSql", "GETUTCDATE()");
            clLog.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same shape as ClLog: a nullable DateTime whose column defaults to the server's UTC
            // time.
            var clModified = runtimeEntityType.AddProperty(
                "ClModified",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("ClModified", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<ClModified>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            clModified.AddAnnotation("SqlServer:HasDefaultValueSql", "GETUTCDATE()");
            clModified.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable long, separate from CompanyId. With foreignKeyCount 0 and no relationship
            // added, EF does not link the two or any other table.
            var companyId0 = runtimeEntityType.AddProperty(
                "CompanyId0",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("CompanyId0", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<CompanyId0>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            companyId0.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string limited to 256 characters. maxLength sets the column size used when
            // the schema is built.
            var macAddress = runtimeEntityType.AddProperty(
                "MacAddress",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("MacAddress", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<MacAddress>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            macAddress.AddAnnotation("SqlServer:HasDefaultValueSql", "MacAddress");
            macAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required bool. Its sentinel is false, so EF reads false as the unassigned value.
            var managed = runtimeEntityType.AddProperty(
                "Managed",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("Managed", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<Managed>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            managed.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required DateTime. Its sentinel is year 1, month 1, day 1 at midnight with
            // Unspecified kind, which equals default(DateTime). A freshly constructed entity
            // therefore holds exactly the unassigned value.
            var column1 = runtimeEntityType.AddProperty(
                "Column1",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("Column1", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<Column1>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            // Because Column1 cannot be null, the server-side UTC default is the value source
            // whenever the insert omits the column.
            column1.AddAnnotation("SqlServer:HasDefaultValueSql", "GETUTCDATE()");
            column1.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable DateTime with the same GETUTCDATE() column default as ClLog and ClModified.
            var systemModelFamily = runtimeEntityType.AddProperty(
                "SystemModelFamily",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("SystemModelFamily", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<SystemModelFamily>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            systemModelFamily.AddAnnotation("SqlServer:HasDefaultValueSql", "GETUTCDATE()");
            systemModelFamily.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string, at most 256 characters, carrying the same default-value annotation
            // as MacAddress.
            var category = runtimeEntityType.AddProperty(
                "Category",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("Category", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<Category>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            category.AddAnnotation("SqlServer:HasDefaultValueSql", "MacAddress");
            category.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable byte, so stored values range from 0 to 255. A larger number cannot even be
            // assigned to the CLR property.
            var productId = runtimeEntityType.AddProperty(
                "ProductId",
                typeof(byte?),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("ProductId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<ProductId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            productId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string with a 1024-character limit, the widest column on this entity. It
            // has the same default-value annotation as MacAddress.
            var regionLongName = runtimeEntityType.AddProperty(
                "RegionLongName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("RegionLongName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<RegionLongName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1024);
            regionLongName.AddAnnotation("SqlServer:HasDefaultValueSql", "MacAddress");
            regionLongName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string limited to 512 characters, with the same default-value annotation as
            // MacAddress.
            var brand = runtimeEntityType.AddProperty(
                "Brand",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("Brand", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<Brand>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 512);
            brand.AddAnnotation("SqlServer:HasDefaultValueSql", "MacAddress");
            brand.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The local is called modelProperty because model is already the method's parameter
            // name. It maps the entity's Model property, a nullable byte that holds 0 to 255.
            var modelProperty = runtimeEntityType.AddProperty(
                "Model",
                typeof(byte?),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("Model", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<Model>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            modelProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string of up to 64 characters, with the same default-value annotation as
            // MacAddress.
            var regionDescription = runtimeEntityType.AddProperty(
                "RegionDescription",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("RegionDescription", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<RegionDescription>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            regionDescription.AddAnnotation("SqlServer:HasDefaultValueSql", "MacAddress");
            regionDescription.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string of up to 64 characters, matching RegionDescription in size and
            // default annotation.
            var regionCode = runtimeEntityType.AddProperty(
                "RegionCode",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("RegionCode", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<RegionCode>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            regionCode.AddAnnotation("SqlServer:HasDefaultValueSql", "MacAddress");
            regionCode.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The local named type maps the entity's Type property, a nullable DateTime whose
            // column defaults to GETUTCDATE().
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("Type", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<Type>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            type.AddAnnotation("SqlServer:HasDefaultValueSql", "GETUTCDATE()");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable bool, so the column holds three states: true, false or null.
            var systemVersion = runtimeEntityType.AddProperty(
                "SystemVersion",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("SystemVersion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<SystemVersion>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            systemVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string of up to 64 characters, with the same default-value annotation as
            // MacAddress.
            var iomt = runtimeEntityType.AddProperty(
                "Iomt",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("Iomt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<Iomt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            iomt.AddAnnotation("SqlServer:HasDefaultValueSql", "MacAddress");
            iomt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable bool, so the column holds true, false or null.
            var ink = runtimeEntityType.AddProperty(
                "Ink",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("Ink", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<Ink>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            ink.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Another three-state nullable bool, declared exactly like Ink.
            var deviceType = runtimeEntityType.AddProperty(
                "DeviceType",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("DeviceType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<DeviceType>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            deviceType.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string of up to 64 characters, with the same default-value annotation as
            // MacAddress.
            var manufacturer = runtimeEntityType.AddProperty(
                "Manufacturer",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("Manufacturer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<Manufacturer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            manufacturer.AddAnnotation("SqlServer:HasDefaultValueSql", "MacAddress");
            manufacturer.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string of up to 64 characters, declared like Manufacturer.
            var environment = runtimeEntityType.AddProperty(
                "Environment",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("Environment", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<Environment>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            environment.AddAnnotation("SqlServer:HasDefaultValueSql", "MacAddress");
            environment.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string of up to 256 characters, with the same default-value annotation as
            // MacAddress.
            var deviceCatalogOwner = runtimeEntityType.AddProperty(
                "DeviceCatalogOwner",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("DeviceCatalogOwner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<DeviceCatalogOwner>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            deviceCatalogOwner.AddAnnotation("SqlServer:HasDefaultValueSql", "MacAddress");
            deviceCatalogOwner.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string of up to 64 characters, even though its name reads like a flag. It
            // carries the same default-value annotation as MacAddress.
            var allowCoqPreset = runtimeEntityType.AddProperty(
                "AllowCoqPreset",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("AllowCoqPreset", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<AllowCoqPreset>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            allowCoqPreset.AddAnnotation("SqlServer:HasDefaultValueSql", "MacAddress");
            allowCoqPreset.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required long, like CompanyId but without PreferField. Its sentinel is 0.
            var approved = runtimeEntityType.AddProperty(
                "Approved",
                typeof(long),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetProperty("Approved", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDeviceCatalogModel).GetField("<Approved>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0L);
            approved.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Builds a single-column key from the id property created above, so the key can only
            // be added after that property exists.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // AddKey only registers the key; this call makes it the primary key that EF uses for
            // identity tracking and updates.
            runtimeEntityType.SetPrimaryKey(key);

            // The caller passes this same instance to CreateAnnotations. The 26 properties and the
            // key are already attached at this point.
            return runtimeEntityType;
        }

        /// <summary>
        /// Attaches entity-level annotations to the instance returned by Create, so calling it
        /// first would have no entity type to work on.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // ContainerName, DiscriminatorValue, EntityTypeDiscriminatorValue and
            // EntityTypeOwnership are set to null, so each annotation exists but holds no value.
            runtimeEntityType.AddAnnotation("ContainerName", null);
            // The discriminator property name is recorded as Discriminator. The discriminator
            // value for this type stays null on the next line.
            runtimeEntityType.AddAnnotation("DiscriminatorProperty", "Discriminator");
            runtimeEntityType.AddAnnotation("DiscriminatorValue", null);
            // The defining navigation name is the empty string.
            runtimeEntityType.AddAnnotation("EntityTypeDefiningNavigationName", "");
            runtimeEntityType.AddAnnotation("EntityTypeDiscriminatorValue", null);
            runtimeEntityType.AddAnnotation("EntityTypeOwnership", null);
            // false keeps this entity's table among those that migrations create and alter.
            runtimeEntityType.AddAnnotation("IsTableExcludedFromMigrations", false);
        }
    }
}
