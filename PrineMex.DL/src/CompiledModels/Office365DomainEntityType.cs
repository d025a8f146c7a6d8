/*
 * Describes to an Entity Framework Core runtime model how the Office365Domain class maps to the
 * SQL Server table dbo.office365Domain. Create registers the entity with its twelve properties, a
 * primary key on Id and a non-unique index on Office365OrganizationId, then returns the entity
 * type. CreateForeignKey1 ties that column to the Id key of a principal entity and gives the
 * principal a Domains collection. It looks both sides up by name, so it only works once this type
 * and the principal already exist. CreateAnnotations adds table-level relational settings to the
 * entity type that Create returned.
 */
namespace PrineMex.DL.CompiledModels {
    using System;
    using System.Collections.Generic;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    
    /// <summary>
    /// Marks the class as an Entity Framework Core internal API, which the library may change
    /// between releases without keeping compatibility.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute()]
    public class Office365DomainEntityType {
        
        /// <summary>
        /// baseEntityType goes straight to AddEntityType and stays null when the entity has no
        /// mapped base type. The counts passed there match the code below: twelve AddProperty
        /// calls, one key, one unnamed index, and the single foreign key that CreateForeignKey1
        /// adds later. Keep the counts in step when members are added or removed.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null) {
            RuntimeEntityType runtimeEntityType = model.AddEntityType("PrineMex.Domain.Office365.Office365Domain", typeof(global::PrineMex.Domain.Office365.Office365Domain), baseEntityType, propertyCount: 12, foreignKeyCount: 1, unnamedIndexCount: 1, keyCount: 1);
            // PreferField makes EF read and write the auto-property's backing field directly
            // rather than going through the property. With sentinel 0 and OnAdd, an Id of 0 counts
            // as unset, so the database supplies the value on insert. Throw rejects any change to
            // Id once the row has been saved.
            RuntimeProperty idProperty = runtimeEntityType.AddProperty("Id", typeof(int), propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, afterSaveBehavior: PropertySaveBehavior.Throw, valueGenerated: ValueGenerated.OnAdd, sentinel: 0);
            idProperty.AddAnnotation("Relational:ColumnName", "id");
            // Maps Id to a SQL Server IDENTITY column, so a new row's key comes back from the
            // database after the insert.
            idProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
            // Maps OrganizationId to the column organizationId. It plays no part in the key, the
            // index or the foreign key defined in this class; those use Office365OrganizationId
            // instead.
            RuntimeProperty organizationIdProperty = runtimeEntityType.AddProperty("OrganizationId", typeof(int), propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetProperty("OrganizationId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetField("<OrganizationId>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, valueGenerated: ValueGenerated.Never, maxLength: 32);
            organizationIdProperty.AddAnnotation("Relational:ColumnName", "organizationId");
            // Setting the strategy to None on every non-key property keeps SQL Server identity or
            // sequence generation off for those columns.
            organizationIdProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Name may be null, and the model caps it at 150 characters in the column name.
            RuntimeProperty nameProperty = runtimeEntityType.AddProperty("Name", typeof(string), propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, valueGenerated: ValueGenerated.Never, maxLength: 150);
            nameProperty.AddAnnotation("Relational:ColumnName", "name");
            nameProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Type is the one string property without nullable: true, so the model treats it as
            // required, up to 256 characters.
            RuntimeProperty typeProperty = runtimeEntityType.AddProperty("Type", typeof(string), propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetProperty("Type", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetField("<Type>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, valueGenerated: ValueGenerated.Never, maxLength: 256);
            typeProperty.AddAnnotation("Relational:ColumnName", "type");
            typeProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The four flag properties from here on are nullable booleans with no column-name
            // annotation. Each column therefore takes its property name, for example IsDefault,
            // instead of the camel-case names used for the annotated columns.
            runtimeEntityType.AddProperty("IsDefault", typeof(Nullable<bool>), propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetProperty("IsDefault", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetField("<IsDefault>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, valueGenerated: ValueGenerated.Never).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            runtimeEntityType.AddProperty("IsInitialDomain", typeof(Nullable<bool>), propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetProperty("IsInitialDomain", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetField("<IsInitialDomain>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, valueGenerated: ValueGenerated.Never).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            runtimeEntityType.AddProperty("IsVerified", typeof(Nullable<bool>), propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetProperty("IsVerified", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetField("<IsVerified>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, valueGenerated: ValueGenerated.Never).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            runtimeEntityType.AddProperty("SupportsEmail", typeof(Nullable<bool>), propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetProperty("SupportsEmail", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetField("<SupportsEmail>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, valueGenerated: ValueGenerated.Never).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            runtimeEntityType.AddProperty("SupportsOffice365", typeof(Nullable<bool>), propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetProperty("SupportsOffice365", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetField("<SupportsOffice365>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, valueGenerated: ValueGenerated.Never).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Office365OrganizationId is a non-nullable int and is the dependent side of the
            // foreign key built in CreateForeignKey1. It has no column-name annotation, so its
            // column keeps the name Office365OrganizationId. Sentinel 0 treats an unassigned value
            // as unset.
            RuntimeProperty office365OrganizationIdProperty = runtimeEntityType.AddProperty("Office365OrganizationId", typeof(int), propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetProperty("Office365OrganizationId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetField("<Office365OrganizationId>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, valueGenerated: ValueGenerated.Never, sentinel: 0);
            office365OrganizationIdProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // SubscriptionName is optional and limited to 256 characters, mapped to
            // subscriptionName.
            RuntimeProperty subscriptionNameProperty = runtimeEntityType.AddProperty("SubscriptionName", typeof(string), propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetProperty("SubscriptionName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetField("<SubscriptionName>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, valueGenerated: ValueGenerated.Never, maxLength: 256);
            subscriptionNameProperty.AddAnnotation("Relational:ColumnName", "subscriptionName");
            subscriptionNameProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // WindowsTenantId is optional and allows up to 512 characters, the widest string limit
            // on this entity.
            RuntimeProperty windowsTenantIdProperty = runtimeEntityType.AddProperty("WindowsTenantId", typeof(string), propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetProperty("WindowsTenantId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Domain).GetField("<WindowsTenantId>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, valueGenerated: ValueGenerated.Never, maxLength: 512);
            windowsTenantIdProperty.AddAnnotation("Relational:ColumnName", "windowsTenantId");
            windowsTenantIdProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The key holds Id alone. SetPrimaryKey then makes it the identity EF uses to track
            // and update rows.
            RuntimeKey key = runtimeEntityType.AddKey(new RuntimeProperty[] {
                        idProperty});
            runtimeEntityType.SetPrimaryKey(key);
            // This non-unique index on the foreign key column backs joins and lookups from an
            // organization to its domains. Because it is not unique, many domains can share one
            // organization id.
            runtimeEntityType.AddIndex(new RuntimeProperty[] {
                        office365OrganizationIdProperty}, unique: false);
            return runtimeEntityType;
        }
        
        /// <summary>
        /// Both entity types must already be in the model when this runs. Here the declaring side
        /// is Office365Domain, and the principal is the type that owns the Domains property,
        /// Office365Organization.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType) {
            // FindProperty and FindKey resolve the columns by name. If Create has not added
            // Office365OrganizationId, or the principal has no key on Id, these lookups return
            // nothing and the foreign key cannot be built. Cascade means deleting an organization
            // also deletes its domains. required: true makes every domain need an organization,
            // and unique: false makes the relationship one-to-many.
            RuntimeForeignKey runtimeForeignKey = declaringEntityType.AddForeignKey(new RuntimeProperty[] {
                        declaringEntityType.FindProperty("Office365OrganizationId")}, principalEntityType.FindKey(new RuntimeProperty[] {
                            principalEntityType.FindProperty("Id")}), principalEntityType, deleteBehavior: DeleteBehavior.Cascade, required: true, unique: false);
            // Only the principal gets a navigation, a List of domains reached through the Domains
            // property's backing field. onDependent: false says it sits on the organization side.
            // eagerLoaded: false means queries load the list only when asked, for example through
            // Include.
            principalEntityType.AddNavigation("Domains", runtimeForeignKey, onDependent: false, typeof(List<global::PrineMex.Domain.Office365.Office365Domain>), typeof(global::PrineMex.Domain.Office365.Office365Organization).GetProperty("Domains", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Office365.Office365Organization).GetField("<Domains>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), eagerLoaded: false, propertyAccessMode: PropertyAccessMode.PreferField);
            // The caller gets the foreign key back so it can refer to the relationship later.
            return runtimeForeignKey;
        }
        
        /// <summary>
        /// The annotations are added to the entity type returned by Create and do not depend on
        /// CreateForeignKey1 having run.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType) {
            // A null function name, SQL query and view name and schema leave the entity mapped
            // only to its table, not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Together with the schema annotation above, this maps the entity to
            // dbo.office365Domain.
            runtimeEntityType.AddAnnotation("Relational:TableName", "office365Domain");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Records SqlMergeEnabled as false on this entity's table mapping.
            runtimeEntityType.AddAnnotation("Relational:SqlMergeEnabled", false);
        }
    }
}
