/*
 * Builds the runtime Entity Framework Core metadata for CertificateKeyUsage and maps it to the
 * dbo.CertificateKeyUsage table. The mapping has four scalar properties, an identity primary key,
 * an index on CertifID and a required cascading link to Certificate. Create registers the entity
 * and its columns on the model. CreateForeignKey1 then ties CertifID to the principal Certificate
 * key and adds the Certificate.CertificateKeyUsages collection navigation, and CreateAnnotations
 * sets the table-level relational mapping. Order matters: the foreign key looks up properties that
 * must already exist on both entity types.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using PrineMex.Domain.CertificateScanning;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    [EntityFrameworkInternal]
    public class CertificateKeyUsageEntityType
    {
        /// <summary>
        /// The count arguments match what this method and CreateForeignKey1 add: four properties,
        /// one key, one index and one foreign key.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.CertificateScanning.CertificateKeyUsage",
                typeof(CertificateKeyUsage),
                baseEntityType,
                propertyCount: 4,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // CKUID is filled by the database on insert through the identity strategy below. The
            // sentinel 0 marks a new entity whose key is still unset, and Throw makes any change
            // to the key after saving an error. PreferField, used on every property here, makes EF
            // read and write the auto-property backing field directly rather than going through
            // the property.
            var cKUid = runtimeEntityType.AddProperty(
                "CKUID",
                typeof(long),
                propertyInfo: typeof(CertificateKeyUsage).GetProperty("CKUID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CertificateKeyUsage).GetField("<CKUID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0L);
            cKUid.AddAnnotation("SqlServer:ColumnType", "1, 1");
            cKUid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // CertifID has no value generation, so the application must supply it;
            // CreateForeignKey1 makes it the foreign key to Certificate.
            var certifID = runtimeEntityType.AddProperty(
                "CertifID",
                typeof(long),
                propertyInfo: typeof(CertificateKeyUsage).GetProperty("CertifID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CertificateKeyUsage).GetField("<CertifID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0L);
            certifID.AddAnnotation("SqlServer:ColumnType", "1, 1");
            certifID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ScanType is stored as an int, and the application supplies its value.
            var ScanType = runtimeEntityType.AddProperty(
                "ScanType",
                typeof(int),
                propertyInfo: typeof(CertificateKeyUsage).GetProperty("ScanType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CertificateKeyUsage).GetField("<ScanType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            ScanType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Timestamp is produced by the database on both insert and update. The Ignore
            // behaviors leave any value set on the entity out of INSERT and UPDATE statements, and
            // EF reads the stored value back after saving. Its sentinel is the default DateTime.
            var Timestamp = runtimeEntityType.AddProperty(
                "Timestamp",
                typeof(DateTime),
                propertyInfo: typeof(CertificateKeyUsage).GetProperty("Timestamp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CertificateKeyUsage).GetField("<Timestamp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                beforeSaveBehavior: PropertySaveBehavior.Ignore,
                afterSaveBehavior: PropertySaveBehavior.Ignore,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            Timestamp.AddAnnotation("Relational:ColumnType", "datetime");
            Timestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key consists of CKUID alone.
            var key = runtimeEntityType.AddKey(
                new[] { cKUid });
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on CertifID, the column used by the foreign key, so many key
            // usages may share one certificate.
            var index = runtimeEntityType.AddIndex(
                new[] { certifID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Call only after Create has run for both entity types, because the principal must already
        /// have a key made of its own CertifID property; the results of both lookups are
        /// dereferenced with the null-forgiving operator.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required with cascade: every key usage must reference an existing Certificate, and
            // deleting a Certificate deletes its key usages.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CertifID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("CertifID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Only the principal side gets a navigation (onDependent is false). No navigation from
            // CertificateKeyUsage back to Certificate is added here.
            principalEntityType.AddNavigation("CertificateKeyUsages",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<CertificateKeyUsage>),
                propertyInfo: typeof(Certificate).GetProperty("CertificateKeyUsages", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Certificate).GetField("<CertificateKeyUsages>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the CertificateKeyUsage table in schema dbo rather than to a
        /// function, view or SQL query, and keeps that table under migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "CertificateKeyUsage");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
