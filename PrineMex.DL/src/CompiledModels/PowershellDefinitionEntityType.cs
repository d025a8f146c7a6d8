/*
 * Builds the Entity Framework Core runtime metadata that maps PowershellDefinition to the
 * PowershellDefinition table: seven scalar properties, a primary key on Id and a non-unique index
 * on AssetTypeId. Create must run before CreateForeignKey1, because the foreign key step looks up
 * AssetTypeId on the declaring type and the Id key on the principal type and expects both to exist
 * already. CreateForeignKey1 then links each definition to its AssetType, and CreateAnnotations
 * supplies the relational table mapping.
 */
namespace PrineMex.DL.CompiledModels
{
    using PrineMex.Domain;
    using PrineMex.Domain.Enums;
    using PrineMex.Domain.Powershell;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Conventions;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using System.Reflection;
    
    [EntityFrameworkInternal]
    public class PowershellDefinitionEntityType
    {
        /// <summary>
        /// Registers the entity type on the given model and returns it, so the later foreign key
        /// and annotation steps can use it.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // These capacity counts cover only the members declared for this type, for example
            // seven properties and one key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Powershell.PowershellDefinition",
                typeof(PowershellDefinition),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The property and backing-field names in these reflection lookups must match the
            // auto-properties on PowershellDefinition. Renaming a domain property means updating
            // the strings here too.
            var idPropertyId = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PowershellDefinition).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellDefinition).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // An identity column means SQL Server assigns the Id on insert. A sentinel of 0 tells
            // the context that an Id of 0 is unset, and changing Id after it has been saved
            // throws.
            idPropertyId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // ValueGenerated.Never with the None strategy means the caller must set AssetTypeId.
            // Its default of 0 is saved as it is.
            var assetTypeIdPropertyId = runtimeEntityType.AddProperty(
                "AssetTypeId",
                typeof(int),
                propertyInfo: typeof(PowershellDefinition).GetProperty("AssetTypeId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellDefinition).GetField("<AssetTypeId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            assetTypeIdPropertyId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CreatedOn is mapped as an int, so it is stored as a number and not as a date column.
            var createdOnPropertyId = runtimeEntityType.AddProperty(
                "CreatedOn",
                typeof(int),
                propertyInfo: typeof(PowershellDefinition).GetProperty("CreatedOn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellDefinition).GetField("<CreatedOn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            createdOnPropertyId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Description and Name are the only nullable properties here, so a null value is saved
            // as NULL.
            var descriptionPropertyId = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(PowershellDefinition).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellDefinition).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4000,
                sentinel: null);
            // The explicit column type decides the database column, while the 4000 limit is kept
            // as separate metadata.
            descriptionPropertyId.AddAnnotation("Relational:ColumnType", "nvarchar(max)");
            descriptionPropertyId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The two bool flags use false as their sentinel and are never generated, so the
            // stored value is whatever the entity holds.
            var isDeletedPropertyId = runtimeEntityType.AddProperty(
                "IsDeleted",
                typeof(bool),
                propertyInfo: typeof(PowershellDefinition).GetProperty("IsDeleted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellDefinition).GetField("<IsDeleted>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            isDeletedPropertyId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var namePropertyId = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(PowershellDefinition).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellDefinition).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150,
                sentinel: null);
            namePropertyId.AddAnnotation("Relational:ColumnType", "nvarchar(max)");
            namePropertyId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var userDeletedPropertyId = runtimeEntityType.AddProperty(
                "UserDeleted",
                typeof(bool),
                propertyInfo: typeof(PowershellDefinition).GetProperty("UserDeleted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellDefinition).GetField("<UserDeleted>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            userDeletedPropertyId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Id is the single-column primary key. Because CreateForeignKey1 finds keys by
            // property, other entity types can locate this one through Id.
            var key = runtimeEntityType.AddKey(
                new[] { idPropertyId });
            runtimeEntityType.SetPrimaryKey(key);

            // The index on AssetTypeId is non-unique, so many definitions can share one asset
            // type. It supports lookups and joins through the foreign key.
            var index = runtimeEntityType.AddIndex(
                new[] { assetTypeIdPropertyId },
                unique: false);

            return runtimeEntityType;
        }
    
        /// <summary>
        /// Adds the required many-to-one link from AssetTypeId to the principal's Id key, along
        /// with the AssetType navigation on the dependent side.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The null-forgiving lookups assume AssetTypeId and the principal's Id key are already
            // registered. Cascade delete removes the definitions when their asset type is deleted,
            // and required means AssetTypeId must name an existing row.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetTypeId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // onDependent is true because the AssetType navigation sits on PowershellDefinition.
            // The navigation is read and written through the auto-property's backing field.
            var assetType = declaringEntityType.AddNavigation("AssetType",
                runtimeForeignKey,
                onDependent: true,
                typeof(AssetType),
                propertyInfo: typeof(PowershellDefinition).GetProperty("AssetType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellDefinition).GetField("<AssetType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }
    
        /// <summary>
        /// Sets the relational mapping so that queries and saves target the table and not a view,
        /// function or raw SQL query.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null values here mean no function, schema, SQL query, view or view schema is mapped,
            // so the database default schema applies.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "PowershellDefinition");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves for this table do not use an OUTPUT clause to read back
            // generated values such as Id.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
