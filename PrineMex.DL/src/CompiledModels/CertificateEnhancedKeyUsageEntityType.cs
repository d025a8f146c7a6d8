/*
 * Builds the Entity Framework Core runtime metadata for certificate enhanced key usage rows, one
 * row per usage linked to a parent certificate, without running model building at startup. Create
 * must run first: it registers the entity with its five scalar properties, primary key and index.
 * CreateForeignKey1 then uses those properties to link each row to an existing principal entity
 * type and adds the collection navigation on the certificate side. CreateAnnotations maps the
 * entity to its table. The property and column settings here fix how values are generated and
 * written when saving.
 */
namespace PrineMex.DL.CompiledModels
{
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class CertificateEnhancedKeyUsageEntityType
    {
        /// <summary>
        /// Passing baseEntityType registers this type as derived from it; null leaves it a root
        /// type. The caller supplies the shared model, and every later method in this class works
        /// on the entity type returned here.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // These counts match what the type ends up with: five AddProperty calls below, one
            // key, one unnamed index here, and the one foreign key that CreateForeignKey1 adds.
            // Snapshot tracking means changes are detected by comparing against values captured at
            // load time.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.CertificateScanning.CertificateEnhancedKeyUsage",
                typeof(PrineMex.Domain.CertificateScanning.CertificateEnhancedKeyUsage),
                baseEntityType,
                sharedClrType: false,
                changeTrackingStrategy: Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 5,
                navigationCount: 0,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is generated on insert. The sentinel 0 marks an unset key: an entity with Id 0
            // gets a database-generated value, while Id 7 set in code is sent as given because of
            // the Save before-save behavior. Changing Id after the row is saved throws.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(long),
                propertyInfo: typeof(PrineMex.Domain.CertificateScanning.CertificateEnhancedKeyUsage).GetProperty("Id", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.CertificateScanning.CertificateEnhancedKeyUsage).GetField("<Id>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0L);
            id.AddAnnotation("Relational:ColumnOrder", 0);
            // IdentityColumn makes SQL Server produce the key values for Id.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // This property has no before-save behavior or nullability argument and is never
            // generated, so the application must set it before saving.
            var certificateFileId = runtimeEntityType.AddProperty(
                "CertificateFileId",
                typeof(long),
                propertyInfo: typeof(PrineMex.Domain.CertificateScanning.CertificateEnhancedKeyUsage).GetProperty("CertificateFileId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.CertificateScanning.CertificateEnhancedKeyUsage).GetField("<CertificateFileId>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0L);
            // Order 4 puts this column last, even though it is the second property added. The
            // Relational:ColumnOrder values give Id 0, Created 1, Name 2, Oid 3 and
            // CertificateFileId 4.
            certificateFileId.AddAnnotation("Relational:ColumnOrder", 4);
            certificateFileId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Ignore before and after save means Entity Framework never writes Created on insert
            // or update. Together with OnAddOrUpdate, the database supplies the value each time
            // the row is written, and it is read back into the entity. DateTime.MinValue is the
            // unset marker.
            var created = runtimeEntityType.AddProperty(
                "Created",
                typeof(System.DateTime),
                propertyInfo: typeof(PrineMex.Domain.CertificateScanning.CertificateEnhancedKeyUsage).GetProperty("Created", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.CertificateScanning.CertificateEnhancedKeyUsage).GetField("<Created>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Ignore,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAddOrUpdate,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Ignore);
            created.AddAnnotation("Relational:ColumnOrder", 1);
            created.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Name may be null and is capped at 200 characters.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.CertificateScanning.CertificateEnhancedKeyUsage).GetProperty("Name", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.CertificateScanning.CertificateEnhancedKeyUsage).GetField("<Name>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                sentinel: null,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            name.AddAnnotation("Relational:ColumnOrder", 2);
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Oid is capped at 200 characters like Name. Without nullable: true it is registered
            // as a non-nullable column.
            var oid = runtimeEntityType.AddProperty(
                "Oid",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.CertificateScanning.CertificateEnhancedKeyUsage).GetProperty("Oid", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.CertificateScanning.CertificateEnhancedKeyUsage).GetField("<Oid>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 200,
                sentinel: null,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            oid.AddAnnotation("Relational:ColumnOrder", 3);
            oid.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key is Id alone. Registering the key does not make it primary until
            // SetPrimaryKey is called.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on CertificateFileId is the one counted as unnamedIndexCount, and
            // it backs lookups by parent certificate.
            var index = runtimeEntityType.AddIndex(
                new[] { certificateFileId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Call this only after Create has run for declaringEntityType and the principal type
        /// already has its key. Both sides are looked up with FindProperty and FindKey, so those
        /// must already exist.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Unique false lets one certificate own many usage rows. Required true means every row
            // needs a parent. Cascade means deleting the parent deletes its usage rows. The
            // principal key is the one found on the principal's CertificateFileId property.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CertificateFileId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("CertificateFileId") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // onDependent false places the navigation on the principal, exposed as a List of
            // usages on Certificate and bound to its auto-property backing field. No navigation
            // back to the certificate is added on the usage side.
            var certificateEnhancedKeyUsages = principalEntityType.AddNavigation("CertificateEnhancedKeyUsages",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<PrineMex.Domain.CertificateScanning.CertificateEnhancedKeyUsage>),
                propertyInfo: typeof(PrineMex.Domain.CertificateScanning.Certificate).GetProperty("CertificateEnhancedKeyUsages", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.CertificateScanning.Certificate).GetField("<CertificateEnhancedKeyUsages>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to a table rather than a view, function or raw SQL query. Entries set to
        /// null declare that no such mapping exists.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name matches the entity class name. With a null schema, the database's
            // default schema is used.
            runtimeEntityType.AddAnnotation("Relational:TableName", "CertificateEnhancedKeyUsage");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps this table under migrations, so schema changes to it are generated in
            // migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
