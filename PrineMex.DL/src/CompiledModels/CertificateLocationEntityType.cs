/*
 * Describes the CertificateLocation entity to Entity Framework Core as ready-made runtime
 * metadata, so the model does not have to be worked out from conventions. Create registers the
 * entity type on a RuntimeModel with its six scalar properties, primary key and one index, and
 * returns it. CreateForeignKey1 has to run afterwards, once the principal entity type exists,
 * because it looks up properties and a key on both types by name. CreateAnnotations then attaches
 * the table-level relational settings. The property names and backing-field names used here must
 * match the domain class.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using PrineMex.Domain.CertificateScanning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Every method here is static and works only on the model objects its caller passes in.
    /// </summary>
    [EntityFrameworkInternal]
    public class CertificateLocationEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's member collections: six properties, one navigation on
            // this side, one foreign key, one unnamed index and one key. Adding members means
            // updating these counts. A null baseEntityType registers the entity with no
            // inheritance parent.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.CertificateScanning.CertificateLocation",
                typeof(CertificateLocation),
                baseEntityType,
                propertyCount: 6,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // PreferField makes EF read and write the auto-property backing field directly.
            // GetField finds it by the compiler's "<Id>k__BackingField" naming, so an explicitly
            // declared field would not be found. With OnAdd and sentinel 0L, an Id still equal to
            // 0 marks the entity as new and lets the database supply the value. Throw makes any
            // change to Id after saving raise an exception.
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(long),
                propertyInfo: typeof(CertificateLocation).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CertificateLocation).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            // NameInModel records the database column name where it differs from the property
            // name, here "id".
            Id.AddAnnotation("SqlServer:NameInModel", "id");
            // Identity pairs with OnAdd: SQL Server assigns the number on insert, and EF reads it
            // back into the backing field.
            Id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var CertificateId = runtimeEntityType.AddProperty(
                "CertificateId",
                typeof(long),
                propertyInfo: typeof(CertificateLocation).GetProperty("CertificateId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CertificateLocation).GetField("<CertificateId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // No SQL Server value generation is set, so EF sends whatever value the entity holds.
            CertificateId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var CurrentAssetId = runtimeEntityType.AddProperty(
                "CurrentAssetId",
                typeof(long),
                propertyInfo: typeof(CertificateLocation).GetProperty("CurrentAssetId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CertificateLocation).GetField("<CurrentAssetId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0L);
            // The CurrentAssetId property is stored in a column named CurrentAssetID.
            CurrentAssetId.AddAnnotation("SqlServer:NameInModel", "CurrentAssetID");
            CurrentAssetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength caps Hostname at 50 characters in the column definition.
            var Hostname = runtimeEntityType.AddProperty(
                "Hostname",
                typeof(string),
                propertyInfo: typeof(CertificateLocation).GetProperty("Hostname", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CertificateLocation).GetField("<Hostname>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 50);
            Hostname.AddAnnotation("SqlServer:NameInModel", "Hostname");
            Hostname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OnAddOrUpdate combined with Ignore before and after save means EF leaves this value
            // out of inserts and updates and reads it back from the row instead. Assigning
            // LastScanned in code therefore never changes what is stored. The sentinel is
            // default(DateTime).
            var LastScanned = runtimeEntityType.AddProperty(
                "LastScanned",
                typeof(DateTime),
                propertyInfo: typeof(CertificateLocation).GetProperty("LastScanned", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CertificateLocation).GetField("<LastScanned>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                beforeSaveBehavior: PropertySaveBehavior.Ignore,
                afterSaveBehavior: PropertySaveBehavior.Ignore,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Column name is LastSeen, not LastScanned; raw SQL must use that name.
            LastScanned.AddAnnotation("SqlServer:NameInModel", "LastSeen");
            LastScanned.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // StorageLocation is capped at 330 characters and stored in column storageLocation.
            var StorageLocation = runtimeEntityType.AddProperty(
                "StorageLocation",
                typeof(string),
                propertyInfo: typeof(CertificateLocation).GetProperty("StorageLocation", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CertificateLocation).GetField("<StorageLocation>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 330);
            StorageLocation.AddAnnotation("SqlServer:NameInModel", "storageLocation");
            StorageLocation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AddKey must come before SetPrimaryKey, since only a key already on the type can be
            // made primary.
            var key = runtimeEntityType.AddKey(
                new[] { Id });
            runtimeEntityType.SetPrimaryKey(key);

            // This is a non-unique index over CurrentAssetId. It serves lookups through the
            // foreign key that CreateForeignKey1 defines on the same column.
            var index = runtimeEntityType.AddIndex(
                new[] { CurrentAssetId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Joins this type's CurrentAssetId to the principal key built on a property also named
        /// CurrentAssetId, so that key must already exist on the principal type. Cascade deletes a
        /// principal's CertificateLocation rows along with it. required true means every location
        /// must point to an existing principal.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CurrentAssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("CurrentAssetId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Scan is the reference navigation on the dependent side, typed as Certificate, from a
            // location to its principal.
            var scan = declaringEntityType.AddNavigation("Scan",
                runtimeForeignKey,
                onDependent: true,
                typeof(Certificate),
                propertyInfo: typeof(CertificateLocation).GetProperty("Scan", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CertificateLocation).GetField("<Scan>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Titles is the collection navigation on the principal side. It holds every
            // CertificateLocation whose CurrentAssetId matches the principal's key, and EF fills
            // it through the named backing field.
            var titles = principalEntityType.AddNavigation("Titles",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<CertificateLocation>),
                propertyInfo: typeof(Certificate).GetProperty("Titles", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Certificate).GetField("<CaCertificateLocations>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The caller receives the foreign key, which is already attached to both entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Call after Create. The annotations map the entity to table tCertLocation with no schema
        /// set. The null function, SQL query and view annotations leave the table as its only
        /// mapping.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "tCertLocation");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UserMapping", false);
        }
    }
}
