/*
 * Builds the runtime EF Core metadata for the CitrixAppliance entity. This covers its four scalar
 * properties, its primary key and index, and its required foreign key to CitrixPool, along with
 * the pool's collection navigation and the table mapping. Create must run before
 * CreateForeignKey1, because that method finds the CitrixPoolId property and the pool's Id key by
 * name. CreateAnnotations then maps the type to the dbo.CitrixAppliances table. The methods share
 * no state beyond the RuntimeModel and entity types they are given.
 */
namespace PrineMex.DL.CompiledModels
{
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;

    [EntityFrameworkInternal]
    public class CitrixApplianceEntityType
    {
        public CitrixApplianceEntityType()
        {
        }

        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts tell the runtime type how many properties, navigations, foreign keys,
            // unnamed indexes and keys it will hold.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixAppliance",
                typeof(global::PrineMex.Domain.Citrix.CitrixAppliance),
                baseEntityType,
                propertyCount: 4,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is generated by the store on insert, and sentinel 0 marks an unsaved entity, so
            // an Id of 0 lets the database assign the value. Changing Id after saving throws.
            // PreferField reads and writes the auto-property's backing field rather than going
            // through the property.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixAppliance).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixAppliance).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps Id to a SQL Server IDENTITY column.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Name may be null and is limited to 150 characters.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixAppliance).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixAppliance).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 150);
            // The CI and AS parts of this collation make comparisons on Name case-insensitive and
            // accent-sensitive.
            name.AddAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Without nullable: true, Address is a required column, also capped at 150 characters.
            var address = runtimeEntityType.AddProperty(
                "Address",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixAppliance).GetProperty("Address", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixAppliance).GetField("<Address>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 150);
            address.AddAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS");
            address.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CitrixPoolId is never generated and serves as the foreign key column. Its sentinel 0
            // is the value it holds before a pool is assigned.
            var citrixPoolId = runtimeEntityType.AddProperty(
                "CitrixPoolId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixAppliance).GetProperty("CitrixPoolId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixAppliance).GetField("<CitrixPoolId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            citrixPoolId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key consists of Id alone.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed index over the foreign key column CitrixPoolId.
            var index = runtimeEntityType.AddIndex(
                new[] { citrixPoolId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Ties CitrixPoolId to CitrixPool's Id key, and both must already exist in the model.
        /// Because the key is required and not unique, each appliance belongs to exactly one pool
        /// and a pool can have many appliances. Deleting a pool cascades to its appliances.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CitrixPoolId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The collection navigation lives on the principal (onDependent: false), so
            // CitrixPool.CitrixAppliances holds a List of appliances. It is not loaded eagerly but
            // can be lazy-loaded.
            var citrixAppliances = principalEntityType.AddNavigation("CitrixAppliances",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.Citrix.CitrixAppliance>),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPool).GetProperty("CitrixAppliances", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPool).GetField("<CitrixAppliances>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// The null function, SQL query and view values mean the entity maps to a plain table. The
        /// false exclusion flag keeps that table under migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "CitrixAppliances");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
