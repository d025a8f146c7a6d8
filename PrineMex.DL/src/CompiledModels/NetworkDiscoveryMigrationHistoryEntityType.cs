/*
 * Describes the NetworkDiscoveryMigrationHistory entity to Entity Framework Core as prebuilt
 * runtime metadata. Create registers the entity type in a RuntimeModel with nine mapped
 * properties, an Id primary key and a non-unique index on Guid. CreateForeignKey1 then links each
 * history row to a required NetworkDiscoveryMigration and adds navigations on both sides.
 * CreateAnnotations attaches entity-level annotations. CreateForeignKey1 finds properties and keys
 * by name, so it must run after Create has built this type and after the principal type has its Id
 * key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds static builder methods only and keeps no state; each method works solely on the
    /// RuntimeModel or entity types passed to it.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class NetworkDiscoveryMigrationHistoryEntityType
    {
        /// <summary>
        /// Builds and returns the entity type, passing baseEntityType straight to AddEntityType.
        /// The counts given there are 9 properties, 1 navigation, 1 foreign key, 1 unnamed index
        /// and 1 key. They match the members added here and in CreateForeignKey1, so they must be
        /// kept in step if members are added or removed.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory",
                typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory),
                baseEntityType,
                propertyCount: 9,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is the store-generated key. With ValueGenerated.OnAdd and sentinel 0, an entity
            // added with Id still 0 gets its value from the database. PropertySaveBehavior.Throw
            // makes any change to Id after it has been saved raise an exception. PreferField makes
            // EF read and write the auto-property backing field rather than the property.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd);
            // Maps the key to a SQL Server IDENTITY column, which supplies the OnAdd value.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // nullable: false makes this a required, non-null column, so a null RequestHash cannot
            // be saved.
            var requestHash = runtimeEntityType.AddProperty(
                "RequestHash",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetProperty("RequestHash", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetField("<RequestHash>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            // Jet annotations are stored only as named metadata on the property; this one carries
            // the RequestHash index name.
            requestHash.AddAnnotation("Jet:DropIndexOperation", "IX_NetworkDiscoveryMigrationHistory_RequestHash");
            // No SQL Server value generation is configured, so the application must supply the
            // value itself.
            requestHash.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var response = runtimeEntityType.AddProperty(
                "Response",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetProperty("Response", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetField("<Response>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            // Response carries the same index-name annotation as RequestHash. The annotation is
            // only metadata and adds no index; this type's only index is on Guid.
            response.AddAnnotation("Jet:DropIndexOperation", "IX_NetworkDiscoveryMigrationHistory_RequestHash");
            response.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Guid is the column behind this type's single index, which is added by AddIndex
            // below.
            var guid = runtimeEntityType.AddProperty(
                "Guid",
                typeof(Guid),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetProperty("Guid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetField("<Guid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            guid.AddAnnotation("Jet:DropIndexOperation", "IX_NetworkDiscoveryMigrationHistory_Guid");
            guid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the foreign-key column. It is not kept in a local because CreateForeignKey1
            // looks it up again by this exact name, so renaming it here means changing that lookup
            // too.
            runtimeEntityType.AddProperty(
                "NetworkDiscoveryMigrationId",
                typeof(Guid),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetProperty("NetworkDiscoveryMigrationId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetField("<NetworkDiscoveryMigrationId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Attempt is a required int with no value generation, so whatever the caller sets,
            // including 0, is stored as given.
            runtimeEntityType.AddProperty(
                "Attempt",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetProperty("Attempt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetField("<Attempt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WasSuccessful is a required bool; false is its CLR default and its sentinel, and
            // with no value generation it is simply stored.
            runtimeEntityType.AddProperty(
                "WasSuccessful",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetProperty("WasSuccessful", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetField("<WasSuccessful>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Errors is required like the other strings, so a row must still hold a non-null
            // Errors value even when an attempt had none.
            var errors = runtimeEntityType.AddProperty(
                "Errors",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetProperty("Errors", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetField("<Errors>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            errors.AddAnnotation("Jet:DropIndexOperation", "IX_NetworkDiscoveryMigrationHistory_RequestHash");
            errors.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel new DateTime(1, 1, 1) equals default(DateTime). With no value
            // generation and a required column, the caller must assign CreatedAt, or that default
            // is what gets saved.
            var createdAt = runtimeEntityType.AddProperty(
                "CreatedAt",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetProperty("CreatedAt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetField("<CreatedAt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            createdAt.AddAnnotation("Jet:DropIndexOperation", "IX_NetworkDiscoveryMigrationHistory_CreatedAt");
            createdAt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is Id alone. SetPrimaryKey must come after AddKey because it takes
            // the key object that AddKey returns.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // unique: false lets several history rows share the same Guid; the index speeds
            // lookups by Guid without enforcing uniqueness.
            var index = runtimeEntityType.AddIndex(
                new[] { guid },
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links the dependent history type to its principal NetworkDiscoveryMigration type and
        /// returns the new foreign key. Both lookups use the null-forgiving operator. The dependent
        /// must therefore already contain NetworkDiscoveryMigrationId, and the principal must
        /// already have a key on its Id property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required: true means every history row must reference a migration.
            // DeleteBehavior.Cascade means deleting that migration also deletes its history rows.
            // ownership: false keeps history rows as separate entities rather than owned data.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("NetworkDiscoveryMigrationId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                ownership: false);

            // Reference navigation on the dependent side (onDependent: true), exposed as
            // history.NetworkDiscoveryMigration. It is not eager loaded, so it stays unloaded
            // unless a query includes it or lazy loading, which lazyLoadingEnabled permits, fills
            // it on first access.
            var networkDiscoveryMigration = declaringEntityType.AddNavigation("NetworkDiscoveryMigration",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetProperty("NetworkDiscoveryMigration", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory).GetField("<NetworkDiscoveryMigration>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Inverse collection on the principal, typed List<NetworkDiscoveryMigrationHistory>,
            // so one migration holds many history rows. It is added to principalEntityType even
            // though this class describes the dependent type.
            var networkDiscoveryMigrationHistories = principalEntityType.AddNavigation("NetworkDiscoveryMigrationHistories",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.Lec.NetworkDiscoveryMigrationHistory>),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetProperty("NetworkDiscoveryMigrationHistories", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetField("<NetworkDiscoveryMigrationHistories>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Both navigations have already been attached to this foreign key by the calls above.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches entity-level annotations by key; a null value is stored as a null annotation
        /// value rather than skipped.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Jet:DropIndexOperation:IX_NetworkDiscoveryMigrationHistory_RequestHash", null);
            runtimeEntityType.AddAnnotation("Jet:MigrationHistoryComplete", "0");
            runtimeEntityType.AddAnnotation("Jet:MigrationHistoryEmbeddedTargetTable", null);
            runtimeEntityType.AddAnnotation("Jet:MigrationHistorySkippedRefactorings:__H4sIAAAAAAAACtLRz85JLMlNVSgpSk1TyMivrMpMrLBLSs0szi8tSk3Jz0svTSpJzM1MVtLRUapIScwDczOLSxW0QCKlxanFmcn5xRkgZVCmcmZJqkJeYi5TiV9+aYlKWH5RLlAgLz81F2hecGlpcmp+Tg7QeA+gWcZAS4H2AdXAzSwCSmEoMIQojHcEGQ40xRDiOKgxJZmpeQpwA40UjCtLU4EOMsIQglXgDi0x03BKzE4FupIRg4cfxHGm6ATA3FQgVKMbVgT0Ib+icUB1i9MLqksgpnDoaqR4r/zS0mQgq+C2FQEdpoh/7TGIEQo0FuhFEJBNkayLn0ICEhgJt80YaDtMAEQJt+GEgFyGG4DgEYgZDFQLeTvADQCqgbgd4RqgN8Op+AwhAGU4A7NJZk5ifnEq0AFMKIwKdDBDGQMJm+FU/ASk0ACowAgo5gLGYXgCGOvhDUIypyLdcQrsVh9klKHABCXUiUoBAAA=", "NetworkDiscoveryMigrationHistory");
            runtimeEntityType.AddAnnotation("Jet:Relational:FromSqlSpec", null);
            runtimeEntityType.AddAnnotation("Jet:Relational:SqlQuerySpec", null);
            // Marks the mapped SQL Server table as not memory-optimized.
            runtimeEntityType.AddAnnotation("SqlServer:MemoryOptimized", false);
        }
    }
}
