/*
 * Builds Entity Framework Core runtime metadata for the AssetRelation domain class, mapping it to
 * the AssetRelations table in the CloudActor schema on SQL Server. Create registers the entity
 * with its eleven scalar properties, the Id primary key and an index on AssetId. CreateForeignKey1
 * then links AssetId to the Asset entity's Id key and adds the eagerly loaded Asset navigation.
 * CreateAnnotations attaches the table mapping. Create must run before CreateForeignKey1, because
 * that method looks up the AssetId property that Create adds.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using PrineMex.Domain;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.ValueGeneration;

    [EntityFrameworkInternal]
    public class AssetRelationEntityType
    {
        /// <summary>
        /// Declares every property, the key and the index of AssetRelation on the given model and
        /// returns the entity type for the later foreign-key and annotation steps. The counts
        /// passed to AddEntityType match what follows: eleven properties, one navigation (Asset),
        /// one foreign key, one unnamed index on AssetId and one key. Changing a property, key or
        /// index here means updating these counts as well.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AssetRelation",
                typeof(AssetRelation),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 11,
                navigationCount: 1,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                namedIndexCount: 0,
                keyCount: 1);

            // The property is read and written through the auto-property backing field named here,
            // not only through the public getter and setter. Identity value: a value equal to the
            // sentinel 0 counts as unset, so on insert SQL Server supplies the number. For
            // example, a new relation with Id 0 gets the next identity value. Because
            // afterSaveBehavior is Throw, changing Id on an entity that is already saved raises an
            // exception when saving.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(AssetRelation).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRelation).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("Relational:Name", "Id");
            // The IdentityColumn strategy makes SQL Server generate Id. Every other property sets
            // the strategy to None, so their values come only from the application.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var createModType = runtimeEntityType.AddProperty(
                "CreateModType",
                typeof(int?),
                propertyInfo: typeof(AssetRelation).GetProperty("CreateModType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRelation).GetField("<CreateModType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            createModType.AddAnnotation("Relational:Name", "CreateModType");
            createModType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The value may be null. It is limited to 128 characters, and the column uses the
            // case-insensitive, accent-insensitive Latin1_General_CI_AI collation. Comparisons in
            // the database therefore treat "Abc" and "abc" as equal.
            var commonOrganizationalUnit = runtimeEntityType.AddProperty(
                "CommonOrganizationalUnit",
                typeof(string),
                propertyInfo: typeof(AssetRelation).GetProperty("CommonOrganizationalUnit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRelation).GetField("<CommonOrganizationalUnit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            commonOrganizationalUnit.AddAnnotation("Relational:Name", "CommonOrganizationalUnit");
            commonOrganizationalUnit.AddAnnotation("Relational:Collation", "Latin1_General_CI_AI");
            commonOrganizationalUnit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same rules as CommonOrganizationalUnit, except that the limit is 150 characters.
            var computerName = runtimeEntityType.AddProperty(
                "ComputerName",
                typeof(string),
                propertyInfo: typeof(AssetRelation).GetProperty("ComputerName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRelation).GetField("<ComputerName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            computerName.AddAnnotation("Relational:Name", "ComputerName");
            computerName.AddAnnotation("Relational:Collation", "Latin1_General_CI_AI");
            computerName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var creationDate = runtimeEntityType.AddProperty(
                "CreationDate",
                typeof(DateTime?),
                propertyInfo: typeof(AssetRelation).GetProperty("CreationDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRelation).GetField("<CreationDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            creationDate.AddAnnotation("Relational:Name", "CreationDate");
            creationDate.AddAnnotation("Relational:Collation", "DATETIME_ANNOTATION_PLACEHOLDER");
            creationDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This property is the only non-nullable date. Its sentinel is DateTime.MinValue
            // (0001-01-01), so EF Core treats that value as not set.
            var lastChanged = runtimeEntityType.AddProperty(
                "Lastchanged",
                typeof(DateTime),
                propertyInfo: typeof(AssetRelation).GetProperty("Lastchanged", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRelation).GetField("<Lastchanged>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // The column name "LastChanged" differs in case from the CLR property name
            // "Lastchanged". Queries and raw SQL must use the column spelling.
            lastChanged.AddAnnotation("Relational:Name", "LastChanged");
            lastChanged.AddAnnotation("Relational:Collation", "DATETIME_ANNOTATION_PLACEHOLDER");
            lastChanged.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable foreign key to Asset. CreateForeignKey1 finds it by the name "AssetId", so
            // renaming it here breaks that lookup.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int?),
                propertyInfo: typeof(AssetRelation).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRelation).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            assetId.AddAnnotation("Relational:Name", "AssetId");
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var modDate = runtimeEntityType.AddProperty(
                "ModDate",
                typeof(DateTime?),
                propertyInfo: typeof(AssetRelation).GetProperty("ModDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRelation).GetField("<ModDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            modDate.AddAnnotation("Relational:Name", "ModDate");
            modDate.AddAnnotation("Relational:Collation", "DATETIME_ANNOTATION_PLACEHOLDER");
            modDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var modIndAvailability = runtimeEntityType.AddProperty(
                "ModIndAvailability",
                typeof(int?),
                propertyInfo: typeof(AssetRelation).GetProperty("ModIndAvailability", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRelation).GetField("<ModIndAvailability>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            modIndAvailability.AddAnnotation("Relational:Name", "ModIndAvailability");
            modIndAvailability.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var modUser = runtimeEntityType.AddProperty(
                "ModUser",
                typeof(int?),
                propertyInfo: typeof(AssetRelation).GetProperty("ModUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRelation).GetField("<ModUser>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            modUser.AddAnnotation("Relational:Name", "ModUser");
            modUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var relationType = runtimeEntityType.AddProperty(
                "RelationType",
                typeof(int?),
                propertyInfo: typeof(AssetRelation).GetProperty("RelationType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRelation).GetField("<RelationType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            relationType.AddAnnotation("Relational:Name", "RelationType");
            relationType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Id alone forms the primary key. CreateForeignKey1 uses the principal's key in the
            // same way, finding it through the "Id" property.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on AssetId is the one counted in unnamedIndexCount. It lets
            // lookups of relations by asset avoid a full table scan.
            var index = runtimeEntityType.AddIndex(
                new[] { assetId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Call this only after Create has run for both entity types. The principal entity must
        /// expose an "Id" property that forms a key, or FindKey cannot return the key this foreign
        /// key points to. AssetRelation is the dependent side: its AssetId values must match Asset
        /// Id values.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType);
            // onDependent true puts the Asset navigation on AssetRelation. eagerLoaded true makes
            // queries for AssetRelation load the linked Asset without an explicit Include.
            var asset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                propertyInfo: typeof(AssetRelation).GetProperty("Asset", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRelation).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table CloudActor.AssetRelations. The null function, SQL query and
        /// view annotations mean the entity is read from that table and not from a function, raw
        /// query or view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "CloudActor");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AssetRelations");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:ViewDefinitionSql", null);
        }
    }
}
