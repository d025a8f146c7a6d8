/*
 * Builds the Entity Framework Core runtime metadata for the VmwareProductInfo entity from code,
 * without reading the entity classes for mapping attributes. Create registers the columns, the Id
 * primary key and two filtered unique indexes. CreateForeignKey1 and CreateForeignKey2 then link
 * the entity one-to-one to Esxi and to VCenter through the EsxiLSId and VCenterId columns, and
 * CreateAnnotations maps it to the IT.VmwareProductInfo table. No state is kept between calls:
 * everything is written into the RuntimeModel and RuntimeEntityType objects passed in. Create has
 * to run before either foreign-key method, because those look up properties that Create adds, and
 * each principal type must already have its Id key.
 */
namespace PrineMex.DL.CompiledModels
{
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    /// <summary>
    /// The class has no fields and only static methods, so each call changes only the model objects
    /// it is given.
    /// </summary>
    [EntityFrameworkInternal]
    public class VmwareProductInfoEntityType
    {
        /// <summary>
        /// Adds the entity type to the model, fills in every scalar property, the key and the
        /// indexes, and returns the type so the caller can pass it on to the foreign-key and
        /// annotation methods. The baseEntityType argument is passed straight through, so leaving
        /// it null registers the type without a base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts match what this method and the two foreign-key methods add: 17
            // properties, two navigations (esxi and vcenter), two foreign keys, two unnamed
            // indexes and one key. Keep them in step when a member is added or removed.
            RuntimeEntityType runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.vCenter.VmwareProductInfo",
                typeof(PrineMex.Domain.vCenter.VmwareProductInfo),
                baseEntityType,
                propertyCount: 17,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // The database fills in Id when a row is inserted. The sentinel 0 is the value EF
            // treats as unset, so a new entity with Id 0 gets a generated key. afterSaveBehavior
            // Throw makes any change to Id after the row is saved raise an exception.
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareProductInfo).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Seed 1 and increment 1 means the first row gets Id 1, the next gets 2, and so on.
            // The following annotation tells the SQL Server provider to produce these values with
            // an identity column.
            Id.AddAnnotation("SqlServer:Identity", "1, 1");
            Id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // A string marked nullable: true maps to a column that accepts NULL. maxLength caps
            // the column size, here at 255 characters.
            var CreatedBy = runtimeEntityType.AddProperty(
                "CreatedBy",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("CreatedBy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            CreatedBy.AddAnnotation("CosmosDB:DiagnosticsLogger", "<DiagnosticsLogger>k__BackingField");
            // ValueGenerationStrategy None, repeated on every property except Id, tells the
            // provider that the database does not generate this value.
            CreatedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var CreatedOn = runtimeEntityType.AddProperty(
                "CreatedOn",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("CreatedOn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            CreatedOn.AddAnnotation("CosmosDB:DiagnosticsLogger", "<DiagnosticsLogger>k__BackingField");
            CreatedOn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Description has no nullable argument, so it is required and maps to a NOT NULL
            // column; saving an entity whose Description is null fails. DisplayName, ProductLine,
            // ProductName and VersionCheckConfiguration follow the same rule.
            var Description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            Description.AddAnnotation("CosmosDB:DiagnosticsLogger", "<DiagnosticsLogger>k__BackingField");
            Description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var DisplayName = runtimeEntityType.AddProperty(
                "DisplayName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("DisplayName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 255);
            DisplayName.AddAnnotation("CosmosDB:DiagnosticsLogger", "<DiagnosticsLogger>k__BackingField");
            DisplayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EsxiLSId has no property or field on the entity class, so it is a shadow property.
            // EF keeps its value in the change tracker, and code reads and writes it through the
            // entity entry rather than through a class member. CreateForeignKey1 uses it as the
            // foreign key.
            var EsxiLSId = runtimeEntityType.AddProperty(
                "EsxiLSId",
                typeof(int?),
                nullable: true);
            EsxiLSId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ModifiedByUser = runtimeEntityType.AddProperty(
                "ModifiedByUser",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("ModifiedByUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 36);
            ModifiedByUser.AddAnnotation("CosmosDB:DiagnosticsLogger", "<DiagnosticsLogger>k__BackingField");
            ModifiedByUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ModifiedOn = runtimeEntityType.AddProperty(
                "ModifiedOn",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("ModifiedOn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            ModifiedOn.AddAnnotation("CosmosDB:DiagnosticsLogger", "<DiagnosticsLogger>k__BackingField");
            ModifiedOn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ProductAppVendor = runtimeEntityType.AddProperty(
                "ProductAppVendor",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("ProductAppVendor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            ProductAppVendor.AddAnnotation("CosmosDB:DiagnosticsLogger", "<DiagnosticsLogger>k__BackingField");
            ProductAppVendor.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ProductAppVendorId = runtimeEntityType.AddProperty(
                "ProductAppVendorId",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("ProductAppVendorId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            ProductAppVendorId.AddAnnotation("CosmosDB:DiagnosticsLogger", "<DiagnosticsLogger>k__BackingField");
            ProductAppVendorId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ProductEdition = runtimeEntityType.AddProperty(
                "ProductEdition",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("ProductEdition", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            ProductEdition.AddAnnotation("CosmosDB:DiagnosticsLogger", "<DiagnosticsLogger>k__BackingField");
            ProductEdition.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ProductLine = runtimeEntityType.AddProperty(
                "ProductLine",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("ProductLine", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 255);
            ProductLine.AddAnnotation("CosmosDB:DiagnosticsLogger", "<DiagnosticsLogger>k__BackingField");
            ProductLine.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ProductName = runtimeEntityType.AddProperty(
                "ProductName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("ProductName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            ProductName.AddAnnotation("CosmosDB:DiagnosticsLogger", "<DiagnosticsLogger>k__BackingField");
            ProductName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ProductUnlicensedReleaseCode = runtimeEntityType.AddProperty(
                "ProductUnlicensedReleaseCode",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("ProductUnlicensedReleaseCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            ProductUnlicensedReleaseCode.AddAnnotation("CosmosDB:DiagnosticsLogger", "<DiagnosticsLogger>k__BackingField");
            ProductUnlicensedReleaseCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like EsxiLSId, VCenterId is a shadow property with no class member.
            // CreateForeignKey2 uses it as the foreign key to VCenter.
            var VCenterId = runtimeEntityType.AddProperty(
                "VCenterId",
                typeof(int?),
                nullable: true);
            VCenterId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var VersionCheckConfiguration = runtimeEntityType.AddProperty(
                "VersionCheckConfiguration",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("VersionCheckConfiguration", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 255);
            VersionCheckConfiguration.AddAnnotation("CosmosDB:DiagnosticsLogger", "<DiagnosticsLogger>k__BackingField");
            VersionCheckConfiguration.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var VsanDELId = runtimeEntityType.AddProperty(
                "VsanDELId",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("VsanDELId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            VsanDELId.AddAnnotation("CosmosDB:DiagnosticsLogger", "<DiagnosticsLogger>k__BackingField");
            VsanDELId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is Id alone. The foreign-key methods look up the principal's key the
            // same way, through its Id property.
            var key = runtimeEntityType.AddKey(
                new[] { Id });
            runtimeEntityType.SetPrimaryKey(key);

            // This unique index on EsxiLSId backs the one-to-one link to Esxi made in
            // CreateForeignKey1, so two product-info rows cannot point at the same Esxi.
            var index = runtimeEntityType.AddIndex(
                new[] { EsxiLSId },
                name: null,
                unique: true);
            // The filter leaves rows whose EsxiLSId is 0 or NULL out of the index, because in SQL
            // a NULL compared with 0 is not true. Two rows with EsxiLSId 5 collide, but two rows
            // with 0, or two rows with NULL, can both exist.
            index.AddAnnotation("Relational:Filter", "([EsxiLSId]<>(0))");

            // This second index does the same for VCenterId and backs the one-to-one link made in
            // CreateForeignKey2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { VCenterId },
                name: null,
                unique: true);
            // As with EsxiLSId, only non-zero, non-null VCenterId values have to be unique.
            index0.AddAnnotation("Relational:Filter", "([VCenterId]<>(0))");

            return runtimeEntityType;
        }

        /// <summary>
        /// Links VmwareProductInfo, the dependent passed as declaringEntityType, to Esxi, the
        /// principal, through EsxiLSId, and adds a navigation on each side. FindProperty finds
        /// nothing unless Create has already run on the declaring type, and FindKey needs the
        /// principal's Id key to exist.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // unique: true makes the relationship one-to-one, which matches the unique index on
            // EsxiLSId. With DeleteBehavior.Restrict, EF does not delete or clear the product-info
            // row when its Esxi is deleted, so deleting an Esxi that is still referenced is
            // refused rather than cascaded.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("EsxiLSId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                unique: true);

            // The esxi navigation sits on VmwareProductInfo (onDependent: true) and is stored in
            // the backing field of the auto-property with the same name.
            var esxi = declaringEntityType.AddNavigation("esxi",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.vCenter.Esxi),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("esxi", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("<esxi>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The reverse navigation, vmwareProductInfo, is added to Esxi (onDependent: false), so
            // an Esxi can reach its single product-info row through the same foreign key.
            var vmwareProductInfo = principalEntityType.AddNavigation("vmwareProductInfo",
                runtimeForeignKey,
                onDependent: false,
                typeof(PrineMex.Domain.vCenter.VmwareProductInfo),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Esxi).GetProperty("vmwareProductInfo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Esxi).GetField("<vmwareProductInfo>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Has the same shape as CreateForeignKey1, but links to VCenter through the VCenterId
        /// shadow property. It has the same ordering needs: Create must already have run on the
        /// declaring type.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The relationship is again one-to-one with Restrict delete behavior, which matches
            // the filtered unique index on VCenterId.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VCenterId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                unique: true);

            // The vcenter navigation on VmwareProductInfo is the dependent side of this
            // relationship.
            var vcenter = declaringEntityType.AddNavigation("vcenter",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.vCenter.VCenter),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetProperty("vcenter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VmwareProductInfo).GetField("<vcenter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // VCenter gets a navigation with the same name as the one Esxi receives,
            // vmwareProductInfo, but it is a separate navigation on a separate type, tied to this
            // second foreign key.
            var vmwareProductInfo = principalEntityType.AddNavigation("vmwareProductInfo",
                runtimeForeignKey,
                onDependent: false,
                typeof(PrineMex.Domain.vCenter.VmwareProductInfo),
                propertyInfo: typeof(PrineMex.Domain.vCenter.VCenter).GetProperty("vmwareProductInfo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.VCenter).GetField("<vmwareProductInfo>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping on the type returned by Create: rows are stored in table
        /// VmwareProductInfo in schema IT.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL-query, view and view-schema entries mean the entity is mapped
            // only to the table, not to a function, a raw query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "IT");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "VmwareProductInfo");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("_TemporalIsLinearHistory", false);
        }
    }
}
