/*
 * Builds the Entity Framework Core runtime metadata for the LinuxMemoryController domain class, so
 * the context can load a precompiled model instead of building one by convention when it starts.
 * Create registers the entity, its eleven scalar properties, a primary key on Id and a non-unique
 * index on AssetId, then returns the entity type. CreateForeignKey1 links AssetId to the Id key of
 * the principal entity and adds the Asset navigation, and CreateAnnotations maps the entity to its
 * table. Order matters: Create must have run for this entity and for the principal before
 * CreateForeignKey1, because that method looks up properties and a key by name.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using PrineMex.Domain;

    /// <summary>
    /// Marks the class as part of EF Core's internal API surface, so the EF Core analyzers warn
    /// when application code calls it directly.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class LinuxMemoryControllerEntityType
    {
        public LinuxMemoryControllerEntityType()
        {
        }

        /// <summary>
        /// Passing no baseEntityType registers LinuxMemoryController as a root type with no
        /// inheritance mapping. Every property is bound through both its public property and a
        /// private backing field. With PreferField set, EF Core reads and writes the field
        /// directly, so setter logic in the domain class does not run during materialization.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // These counts match what this class adds: eleven AddProperty calls here, one key, one
            // unnamed index, and the one foreign key and one navigation added in
            // CreateForeignKey1. Update them together whenever a property or relationship is added
            // or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxMemoryController",
                typeof(PrineMex.Domain.Linux.LinuxMemoryController),
                baseEntityType,
                propertyCount: 11,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is the store-generated key. ValueGenerated.OnAdd with a sentinel of 0 means an
            // entity whose Id is still 0 is treated as new, and the database supplies the value on
            // insert. For example, a new controller with Id 0 is inserted without an Id, and the
            // generated number is read back. AfterSaveBehavior.Throw makes SaveChanges fail if
            // code changes Id on an entity that is already saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetProperty("Id", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryController).GetField("<Id>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: 0);
            // Column order 0 places Id first when migrations create the table.
            id.AddAnnotation("Relational:ColumnOrder", 0);
            // IdentityColumn is what makes SQL Server generate Id on insert. If it is removed,
            // OnAdd has no store-side generator to rely on.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetId is a required int with no value generation, so the caller must set it before
            // saving. The sentinel of 0 means an unset AssetId looks like "no value". Because this
            // property is the foreign key added in CreateForeignKey1, it must point at an existing
            // Asset row.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetProperty("AssetId", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxMemoryController).GetField("<AssetId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: 0);
            // None keeps SQL Server from treating AssetId as an identity column. It is a plain
            // value supplied by the application.
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // An optional string bound to the explicit field _unknownProperty1 rather than an
            // auto-property backing field. The field name must match the domain class exactly,
            // because the reflection lookup finds it by that string. maxLength 50 sizes the column
            // and its parameters. Longer values will not fit a column created with that length.
            var unknownProperty1 = runtimeEntityType.AddProperty(
                "UnknownProperty1",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetProperty("UnknownProperty1", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetField("_unknownProperty1", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: null);
            // A custom annotation copied into the runtime model as is. The string-typed columns in
            // this file carry UnknownStringColumnValue, while Date carries a different value.
            unknownProperty1.AddAnnotation("UnknownColumnAnnotation", "UnknownStringColumnValue");
            unknownProperty1.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Date is a non-nullable DateTime. Its sentinel is default(DateTime), midnight of 1
            // January year 1 with Unspecified kind, which EF Core treats as "not set". The kind is
            // Unspecified, so no time-zone conversion is applied when the value is stored or read.
            var date = runtimeEntityType.AddProperty(
                "Date",
                typeof(System.DateTime),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetProperty("Date", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetField("_date", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Same custom annotation key as the string columns, but with UnknownDateColumnValue as
            // the value.
            date.AddAnnotation("UnknownColumnAnnotation", "UnknownDateColumnValue");
            date.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string capped at 20 characters and bound to _type. It is unrelated to Type0
            // except by name. Each is a separate column with its own field and length.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetProperty("Type", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetField("_type", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 20,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: null);
            type.AddAnnotation("UnknownColumnAnnotation", "UnknownStringColumnValue");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string capped at 20 characters and bound to _data. Despite the name, it is
            // stored as a bounded string column, not as binary or unlimited text.
            var data = runtimeEntityType.AddProperty(
                "Data",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetProperty("Data", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetField("_data", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 20,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: null);
            data.AddAnnotation("UnknownColumnAnnotation", "UnknownStringColumnValue");
            data.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string capped at 10 characters and bound to _type0. That cap is half the
            // length allowed for Type. Values valid for Type can therefore exceed this column.
            var type0 = runtimeEntityType.AddProperty(
                "Type0",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetProperty("Type0", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetField("_type0", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 10,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: null);
            type0.AddAnnotation("UnknownColumnAnnotation", "UnknownStringColumnValue");
            type0.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string capped at 10 characters and bound to _data0. Like Data, it is
            // nullable with a null sentinel, so a missing value is stored as NULL.
            var data0 = runtimeEntityType.AddProperty(
                "Data0",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetProperty("Data0", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetField("_data0", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 10,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: null);
            data0.AddAnnotation("UnknownColumnAnnotation", "UnknownStringColumnValue");
            data0.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string capped at 50 characters and bound to _unknownProperty2. It has the
            // same shape as UnknownProperty1 but maps to its own column.
            var unknownProperty2 = runtimeEntityType.AddProperty(
                "UnknownProperty2",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetProperty("UnknownProperty2", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetField("_unknownProperty2", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: null);
            unknownProperty2.AddAnnotation("UnknownColumnAnnotation", "UnknownStringColumnValue");
            unknownProperty2.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string capped at 100 characters and bound to _memoryController. This and
            // IcenterSoftwareInformation are the longest string columns on the entity.
            var memoryController = runtimeEntityType.AddProperty(
                "MemoryController",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetProperty("MemoryController", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetField("_memoryController", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 100,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: null);
            memoryController.AddAnnotation("UnknownColumnAnnotation", "UnknownStringColumnValue");
            memoryController.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional string capped at 100 characters and bound to _icenterSoftwareInformation.
            // It is the last of the eleven properties counted in the AddEntityType call.
            var icenterSoftwareInformation = runtimeEntityType.AddProperty(
                "IcenterSoftwareInformation",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetProperty("IcenterSoftwareInformation", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetField("_icenterSoftwareInformation", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 100,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: null);
            icenterSoftwareInformation.AddAnnotation("UnknownColumnAnnotation", "UnknownStringColumnValue");
            icenterSoftwareInformation.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key holds only Id, so each row is identified by its generated number alone. The
            // principal side of other relationships would find this key through FindKey on the
            // same single property.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Promoting the key to primary is what lets EF Core track instances by Id and decide
            // between insert and update using the Id sentinel.
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique index on AssetId, left unnamed so the provider's naming convention picks
            // the database name. Because unique is false, one Asset can have many
            // LinuxMemoryController rows, matching the non-unique foreign key below.
            var index = runtimeEntityType.AddIndex(
                new[] { assetId },
                name: null,
                unique: false);

            // The caller keeps this entity type and passes it to CreateForeignKey1 as the
            // declaring entity and to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Called after both entity types exist. declaringEntityType must already contain AssetId,
        /// and principalEntityType must already have a key made of its Id property. The
        /// null-forgiving operators only silence compiler warnings, so a missing property or key is
        /// not handled here.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Required, non-unique, cascading relationship: each controller row must reference one
            // Asset, an Asset may have many controllers, and deleting an Asset also deletes its
            // LinuxMemoryController rows. Changing Cascade changes what happens to these rows when
            // an Asset is removed.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Adds the Asset reference on the dependent side, bound to the Asset auto-property's
            // backing field. It is not eager-loaded, so queries leave it unset unless they include
            // it. It is loaded on first access only when lazy loading is turned on for the
            // context.
            var asset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.Asset),
                propertyInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetProperty("Asset", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Linux.LinuxMemoryController).GetField("<Asset>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The foreign key is returned so the caller can wire the matching inverse navigation
            // on the principal, if it defines one.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table LinuxMemoryController in the Ralvorix schema. The null
        /// function, SQL query and view entries mean rows are read and written only through that
        /// table. Renaming the table or schema here without a matching database change breaks every
        /// query on this entity.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "Ralvorix");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LinuxMemoryController");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the table under migrations, so schema changes to the columns above are
            // expected to arrive through migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
