/*
 * Builds the read-only Entity Framework Core metadata for the Office365License entity, so the
 * model does not have to be discovered by reflection when it is first used. Create adds the entity
 * type with its ten columns, a primary key on PassedLicenses and a non-unique index on
 * OrganizationId. CreateForeignKey1 and CreateSkipNavigation1 then wire it to other entity types,
 * and CreateAnnotations maps it to a table. Create must run before the other two methods, because
 * they find this entity's properties and key by name.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using PrineMex.Domain.Office365;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    /// <summary>
    /// Static factory for one entity's runtime metadata; it keeps no state of its own, so every
    /// call changes only the RuntimeModel or entity types passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class Office365LicenseEntityType
    {

        /// <summary>
        /// Creates the <see cref="RuntimeEntityType"/> in the given <see cref="RuntimeModel"/>.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // These counts size the entity's metadata collections up front; propertyCount 10
            // matches the ten AddProperty calls below, and keyCount and unnamedIndexCount match
            // the single AddKey and AddIndex calls, so adding or removing a member here means
            // changing the matching count.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Office365.Office365License",
                typeof(Office365License),
                baseEntityType,
                propertyCount: 10,
                navigationCount: 1,
                skipNavigationCount: 1,
                keyCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1);

            // PassedLicenses is the primary key; OnAdd with IdentityColumn lets SQL Server assign
            // it on insert, sentinel 0 tells EF that a value of 0 means "not set yet", and
            // PropertySaveBehavior.Throw makes EF throw if the key is changed after the row is
            // saved.
            var passedLicenses = runtimeEntityType.AddProperty(
                "PassedLicenses",
                typeof(int),
                propertyInfo: typeof(Office365License).GetProperty("PassedLicenses", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365License).GetField("<PassedLicenses>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            passedLicenses.AddAnnotation("Relational:ColumnName", "PassedLicenses");
            passedLicenses.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each property is bound to the public property declared on Office365License itself
            // (DeclaredOnly skips inherited members) and to its auto-property backing field;
            // PreferField makes EF read and write through that field. This column is nullable,
            // holds at most 32 characters and can be updated after saving.
            var Office365OrgId = runtimeEntityType.AddProperty(
                "Office365OrgId",
                typeof(string),
                propertyInfo: typeof(Office365License).GetProperty("Office365OrgId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365License).GetField("<Office365OrgId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 32);
            Office365OrgId.AddAnnotation("Relational:ColumnName", "Office365OrgId");
            Office365OrgId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike Office365OrgId this string is not marked nullable, so a row needs a SKU; it
            // is limited to 128 characters.
            var sku = runtimeEntityType.AddProperty(
                "SKU",
                typeof(string),
                propertyInfo: typeof(Office365License).GetProperty("SKU", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365License).GetField("<SKU>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 128);
            sku.AddAnnotation("Relational:ColumnName", "SKU");
            sku.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Plain int column with no value generation; sentinel 0 is the value EF treats as
            // unset, and no column-name annotation is added for it.
            var softwareId1 = runtimeEntityType.AddProperty(
                "SoftwareId1",
                typeof(int),
                propertyInfo: typeof(Office365License).GetProperty("SoftwareId1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365License).GetField("<SoftwareId1>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            softwareId1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OrganizationId is the dependent column of the required foreign key made in
            // CreateForeignKey1 and the only column of the index added below.
            var organizationId = runtimeEntityType.AddProperty(
                "OrganizationId",
                typeof(int),
                propertyInfo: typeof(Office365License).GetProperty("OrganizationId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365License).GetField("<OrganizationId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            organizationId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Compliance, Expired and Suspended are plain int columns with no value generation and
            // a sentinel of 0.
            var compliance = runtimeEntityType.AddProperty(
                "Compliance",
                typeof(int),
                propertyInfo: typeof(Office365License).GetProperty("Compliance", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365License).GetField("<Compliance>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            compliance.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var expired = runtimeEntityType.AddProperty(
                "Expired",
                typeof(int),
                propertyInfo: typeof(Office365License).GetProperty("Expired", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365License).GetField("<Expired>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            expired.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var suspended = runtimeEntityType.AddProperty(
                "Suspended",
                typeof(int),
                propertyInfo: typeof(Office365License).GetProperty("Suspended", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365License).GetField("<Suspended>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            suspended.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TagId uses a fixed non-empty Guid as its sentinel, so EF treats that exact value,
            // rather than Guid.Empty, as "not set".
            var tagId = runtimeEntityType.AddProperty(
                "TagId",
                typeof(Guid),
                propertyInfo: typeof(Office365License).GetProperty("TagId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365License).GetField("<TagId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new Guid("723d7ac5-44c5-4dc9-abd4-e77e48b8c96b"));
            tagId.AddAnnotation("Relational:ColumnName", "TagId");
            tagId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Updatable string column limited to 150 characters.
            var tenantSKU = runtimeEntityType.AddProperty(
                "TenantSKU",
                typeof(string),
                propertyInfo: typeof(Office365License).GetProperty("TenantSKU", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365License).GetField("<TenantSKU>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 150);
            tenantSKU.AddAnnotation("Relational:ColumnName", "TenantSKU");
            tenantSKU.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Single-column key; the FindKey lookups in CreateForeignKey1 and
            // CreateSkipNavigation1 rely on a key over PassedLicenses existing.
            var key = runtimeEntityType.AddKey(
                new[] { passedLicenses });
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique, so many licenses can carry the same OrganizationId value.
            var index = runtimeEntityType.AddIndex(
                new[] { organizationId },
                unique: false);

            // The caller passes this entity type back into the methods below.
            return runtimeEntityType;
        }

        /// <summary>
        /// The null-forgiving operators only silence compiler warnings and do no checking, so both
        /// the declaring type's OrganizationId property and the principal's key over its
        /// PassedLicenses property must already exist when this runs.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required with Cascade: every license row must reference an existing principal row,
            // and deleting that principal also deletes its licenses.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("OrganizationId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("PassedLicenses")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation is placed on the principal side (onDependent false) as a
            // List<Office365License> collection, bound by reflection to Office365Organization's
            // members; it is not eager-loaded, but lazy loading is allowed.
            var organization = principalEntityType.AddNavigation("Organization",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Office365License>),
                propertyInfo: typeof(Office365Organization).GetProperty("Organization", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365Organization).GetField("<Organization>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the many-to-many Users collection; it goes through the join entity's foreign key
        /// whose PassedLicenses column references this entity's PassedLicenses key, so the join
        /// type's foreign keys must exist before this call.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation1(RuntimeEntityType declaringEntityType, RuntimeEntityType targetEntityType, RuntimeEntityType joinEntityType)
        {
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation("Users",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("PassedLicenses")! },
                    declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("PassedLicenses")! })!,
                    declaringEntityType)!,
                collection: true,
                onDependent: false,
                typeof(List<Office365User>),
                propertyInfo: typeof(Office365License).GetProperty("Users", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365License).GetField("<Users>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // If the target entity already has its Licenses skip navigation, the two are set as
            // each other's inverse on both sides; when that lookup returns null, nothing is paired
            // here.
            var licenses = targetEntityType.FindSkipNavigation("Licenses");
            if (licenses != null)
            {
                runtimeSkipNavigation.Inverse = licenses;
                licenses.Inverse = runtimeSkipNavigation;
            }

            return runtimeSkipNavigation;
        }

        /// <summary>
        /// Maps the entity to the Office365License table in schema "dbq"; the null function, SQL
        /// query and view annotations mean it is not mapped to any of those, and the false flag
        /// keeps the table under migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbq");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Office365License");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
