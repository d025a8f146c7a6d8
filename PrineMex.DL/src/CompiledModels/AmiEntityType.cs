/*
 * Builds Entity Framework Core runtime metadata for the Ami domain class and maps it to the DB.Ami
 * table with SQL Server annotations. Create registers the entity type on a RuntimeModel and adds
 * its 21 properties, each bound to the reflected CLR property and its auto-property backing field.
 * Each property then gets column-name, column-type and value-generation annotations, and Id
 * becomes the only primary key. CreateAnnotations adds the table-level mapping to the
 * RuntimeEntityType that Create returns, so Create must run first.
 */
namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marks the class as Entity Framework Core internal API, so EF's analyzers warn when
    /// application code uses it directly.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class AmiEntityType
    {
        /// <summary>
        /// Returns the populated entity type so the caller can pass it on, for example to
        /// CreateAnnotations. With the default baseEntityType of null, Ami is registered as a root
        /// type with no base.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The declared counts match what the body adds: 21 AddProperty calls, one AddKey, and
            // no foreign keys, indexes or derived types. When a property or key is added or
            // removed, update the matching count here as well.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AWS.EC2.Ami",
                typeof(PrineMex.Domain.AWS.EC2.Ami),
                baseEntityType,
                propertyCount: 21,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                derivedTypesCount: 0,
                namedIndexCount: 0,
                keyCount: 1);

            // Id is the key property. Its sentinel of 0 marks an unset key, so a new entity whose
            // Id is still 0 gets a generated value on add (ValueGenerated.OnAdd).
            // AfterSaveBehavior.Throw makes any change to Id on an entity that is already saved
            // fail instead of being written. PreferField means EF reads and writes the backing
            // field directly rather than going through the property. The null-forgiving operators
            // only silence warnings: if the property or its auto-property backing field is
            // renamed, reflection returns null.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("Id", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<Id>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd);
            // The column is named AmiId even though the CLR property is Id. Raw SQL and
            // column-based queries must use AmiId.
            id.AddAnnotation("Relational:ColumnName", "AmiId");
            // Id is an identity column, so SQL Server assigns the value on insert. Together with
            // the 0 sentinel, the key stays 0 in memory until SaveChanges reads the generated
            // value back.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Optional string with a maxLength facet of 50. DeclaredOnly limits the reflection
            // lookups to members declared on Ami itself, so a property inherited from a base class
            // would not be found here.
            var accountOwnerAliasId = runtimeEntityType.AddProperty(
                "AccountOwnerAliasId",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("AccountOwnerAliasId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<AccountOwnerAliasId>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            accountOwnerAliasId.AddAnnotation("Relational:ColumnName", "AccountOwnerAliasId");
            // The explicit column type nvarchar(255) names the SQL type for this column,
            // independently of the maxLength of 50 given above. Several string properties below
            // share this pattern, so changing one of the two settings does not change the other.
            accountOwnerAliasId.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            // None turns off SQL Server identity or sequence generation for this column, so its
            // value always comes from the entity. Every non-key property in this type carries the
            // same setting.
            accountOwnerAliasId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The property is literally named ami and is a nullable DateTime. Null is stored as
            // SQL NULL.
            var ami = runtimeEntityType.AddProperty(
                "ami",
                typeof(System.Nullable<System.DateTime>),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("ami", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<ami>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            ami.AddAnnotation("Relational:ColumnName", "ami");
            // datetime2 is given explicitly as the store type for this nullable date.
            ami.AddAnnotation("Relational:ColumnType", "datetime2");
            ami.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string whose maxLength of 255 matches its nvarchar(255) column type, unlike
            // the 50-length properties.
            var architecture = runtimeEntityType.AddProperty(
                "Architecture",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("Architecture", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<Architecture>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            architecture.AddAnnotation("Relational:ColumnName", "Architecture");
            architecture.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            architecture.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable bool with no ColumnType annotation, so the SQL Server provider's default
            // bool mapping sets the store type. Null stays distinct from false.
            var asset = runtimeEntityType.AddProperty(
                "Asset",
                typeof(System.Nullable<bool>),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("Asset", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<Asset>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            asset.AddAnnotation("Relational:ColumnName", "Asset");
            asset.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Assetid, with a lower-case i, is a separate string property from the bool Asset
            // above. Both the property and the column use this spelling exactly.
            var assetid = runtimeEntityType.AddProperty(
                "Assetid",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("Assetid", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<Assetid>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            assetid.AddAnnotation("Relational:ColumnName", "Assetid");
            assetid.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            assetid.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // BootMode omits nullable: true, so EF treats it as required. Saving an Ami whose
            // BootMode is null fails, while every other string property here accepts null.
            var bootMode = runtimeEntityType.AddProperty(
                "BootMode",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("BootMode", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<BootMode>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 50);
            bootMode.AddAnnotation("Relational:ColumnName", "BootMode");
            bootMode.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            bootMode.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string with maxLength 255 and an nvarchar(255) column.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("Description", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<Description>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            description.AddAnnotation("Relational:ColumnName", "Description");
            description.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string, maxLength 50, stored as nvarchar(255).
            var hypervisor = runtimeEntityType.AddProperty(
                "Hypervisor",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("Hypervisor", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<Hypervisor>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            hypervisor.AddAnnotation("Relational:ColumnName", "Hypervisor");
            hypervisor.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            hypervisor.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string, maxLength 50, stored as nvarchar(255).
            var imageLocation = runtimeEntityType.AddProperty(
                "ImageLocation",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("ImageLocation", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<ImageLocation>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            imageLocation.AddAnnotation("Relational:ColumnName", "ImageLocation");
            imageLocation.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            imageLocation.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LastSyncDate is a non-nullable DateTime and must always hold a value. Its sentinel
            // is DateTime's default (year 1, month 1, day 1, midnight, Unspecified kind), the
            // value EF treats as not set.
            var lastSyncDate = runtimeEntityType.AddProperty(
                "LastSyncDate",
                typeof(System.DateTime),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("LastSyncDate", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<LastSyncDate>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));
            lastSyncDate.AddAnnotation("Relational:ColumnName", "LastSyncDate");
            // datetime2 covers the full DateTime range, including the year-1 default value used as
            // the sentinel. The older datetime SQL type cannot store that value.
            lastSyncDate.AddAnnotation("Relational:ColumnType", "datetime2");
            lastSyncDate.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string with maxLength 255. Location is a separate property from
            // ImageLocation above, and each maps to its own column.
            var location = runtimeEntityType.AddProperty(
                "Location",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("Location", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<Location>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            location.AddAnnotation("Relational:ColumnName", "Location");
            location.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            location.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string, maxLength 50, stored as nvarchar(255).
            var platform = runtimeEntityType.AddProperty(
                "Platform",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("Platform", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<Platform>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            platform.AddAnnotation("Relational:ColumnName", "Platform");
            platform.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            platform.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string, maxLength 50, stored as nvarchar(255).
            var productCode = runtimeEntityType.AddProperty(
                "ProductCode",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("ProductCode", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<ProductCode>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            productCode.AddAnnotation("Relational:ColumnName", "ProductCode");
            productCode.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            productCode.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The variable uses the verbatim identifier @public because public is a C# keyword.
            // The model name, property name and column name are all plain Public.
            var @public = runtimeEntityType.AddProperty(
                "Public",
                typeof(System.Nullable<bool>),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("Public", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<Public>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            // Like Asset, this nullable bool has only a column name and no ColumnType, so its
            // store type comes from the provider's default bool mapping.
            @public.AddAnnotation("Relational:ColumnName", "Public");
            @public.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string, maxLength 50, stored as nvarchar(255).
            var ramdiskId = runtimeEntityType.AddProperty(
                "RamdiskId",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("RamdiskId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<RamdiskId>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            ramdiskId.AddAnnotation("Relational:ColumnName", "RamdiskId");
            ramdiskId.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            ramdiskId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string, maxLength 50, stored as nvarchar(255).
            var rootDeviceName = runtimeEntityType.AddProperty(
                "RootDeviceName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("RootDeviceName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<RootDeviceName>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            rootDeviceName.AddAnnotation("Relational:ColumnName", "RootDeviceName");
            rootDeviceName.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            rootDeviceName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string, maxLength 50, stored as nvarchar(255).
            var rootDeviceType = runtimeEntityType.AddProperty(
                "RootDeviceType",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("RootDeviceType", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<RootDeviceType>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            rootDeviceType.AddAnnotation("Relational:ColumnName", "RootDeviceType");
            rootDeviceType.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            rootDeviceType.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string, maxLength 50, stored as nvarchar(255).
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("State", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<State>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            state.AddAnnotation("Relational:ColumnName", "State");
            state.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string with maxLength 255, which matches its nvarchar(255) column.
            var stateReason = runtimeEntityType.AddProperty(
                "StateReason",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("StateReason", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<StateReason>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            stateReason.AddAnnotation("Relational:ColumnName", "StateReason");
            stateReason.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            stateReason.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string with maxLength 255, which matches its nvarchar(255) column. This is
            // the last of the 21 properties counted in the AddEntityType call.
            var virtualizationType = runtimeEntityType.AddProperty(
                "VirtualizationType",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetProperty("VirtualizationType", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.Ami).GetField("<VirtualizationType>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            virtualizationType.AddAnnotation("Relational:ColumnName", "VirtualizationType");
            virtualizationType.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            virtualizationType.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Builds the single key from Id alone. This matches keyCount: 1 and the identity
            // column above.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Making the key primary is what lets EF track and look up Ami instances by Id.
            // Without it, the entity type would have a key but no primary key.
            runtimeEntityType.SetPrimaryKey(key);

            // The returned object carries properties and key but no table mapping yet.
            // CreateAnnotations adds that mapping to this same instance.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds entity-level annotations to the RuntimeEntityType that Create returned. It only
        /// adds annotations and creates no properties, so it needs that object to exist already.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null FunctionName, together with the null SqlQuery and view entries below, leaves
            // the table as the only store object Ami is mapped to.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Queries and DDL address the table as DB.Ami, in the DB schema rather than the
            // connection's default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "DB");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name Ami matches the class name. Renaming the class does not change it,
            // because the name is fixed here.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Ami");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Stores a custom mandatory annotation with the value false, next to the relational
            // ones. It has no Relational: or SqlServer: prefix, so the relational provider does
            // not use it for the table mapping.
            runtimeEntityType.AddAnnotation("mandatory", false);
        }
    }
}
