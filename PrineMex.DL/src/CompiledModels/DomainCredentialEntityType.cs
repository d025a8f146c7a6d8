/*
 * Builds the Entity Framework Core runtime metadata for DomainCredential so the model does not
 * have to be built at startup. Create registers the six scalar properties, the primary key on Id
 * and an index on SystemID. CreateForeignKey1 must run after Create, and after the principal type
 * has its key, because it finds SystemID and the principal's Id key by name. CreateAnnotations
 * then adds the table-level relational settings. Each property and the navigation are accessed
 * through compiler backing fields rather than their accessors.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 648

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds no state; each method only adds metadata to the runtime objects passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class DomainCredentialEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's collections up front and match what gets added: six
            // properties, one key and one unnamed index here, plus the one foreign key and one
            // navigation that CreateForeignKey1 adds later.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargetCredentials.DomainCredential",
                typeof(global::PrineMex.Domain.ScanningTargetCredentials.DomainCredential),
                baseEntityType,
                propertyCount: 6,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Identity key: with sentinel 0, a new entity whose Id is still 0 gets its value from
            // the database on insert. PropertySaveBehavior.Throw makes EF throw if the key is
            // changed after it has been saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(long),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.DomainCredential).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.DomainCredential).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            id.AddAnnotation("BackingField", "<ID>k__BackingField");
            // The column is named ID while the property is Id, so raw SQL must use the column
            // name.
            id.AddAnnotation("Relational:ColumnName", "ID");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Optional string of at most 128 characters.
            var credentials = runtimeEntityType.AddProperty(
                "Credentials",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.DomainCredential).GetProperty("Credentials", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.DomainCredential).GetField("<Credentials>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 128);
            credentials.AddAnnotation("Relational:ColumnName", "Credentials");
            credentials.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // With sentinel false, EF treats a false value as unset. With no column name
            // annotation, the column takes the property name by convention.
            var deleted = runtimeEntityType.AddProperty(
                "Deleted",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.DomainCredential).GetProperty("Deleted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.DomainCredential).GetField("<Deleted>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            deleted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Not marked nullable, so unlike Credentials this string is required. It holds at most
            // 150 characters.
            var networkAddress = runtimeEntityType.AddProperty(
                "NetworkAddress",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.DomainCredential).GetProperty("NetworkAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.DomainCredential).GetField("<NetworkAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 150);
            networkAddress.AddAnnotation("Relational:ColumnName", "NetworkAddress");
            networkAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the foreign key column that CreateForeignKey1 looks up by this exact name,
            // so the two names must stay in step.
            var system = runtimeEntityType.AddProperty(
                "SystemID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.DomainCredential).GetProperty("SystemID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.DomainCredential).GetField("<SystemID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            system.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, so a missing Type is stored as NULL rather than 0.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.DomainCredential).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.DomainCredential).GetField("<Type>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key on Id alone becomes the primary key, which EF uses to track and update each
            // row.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique index on the foreign key column, so many credentials can share one
            // SystemID value and still be found through the index.
            var index = runtimeEntityType.AddIndex(
                new[] { system },
                unique: false);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required and cascading: every credential needs an existing principal row, and
            // deleting that principal deletes its credentials. With unique set to false, one
            // principal can have many credentials.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SystemID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The navigation exists only on the dependent side. It is not loaded together with the
            // credential; it is loaded lazily on first access when lazy loading is configured.
            var systemCredential = declaringEntityType.AddNavigation("SystemCredential",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.SystemCredential),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.DomainCredential).GetProperty("SystemCredential", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.DomainCredential).GetField("<SystemCredential>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the DomainCredential table in the default schema, not to a function,
        /// view or raw SQL query, and keeps that table under migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "DomainCredential");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
