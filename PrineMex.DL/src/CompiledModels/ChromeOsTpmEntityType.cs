/*
 * Builds the Entity Framework Core runtime metadata for the `ChromeOsTpm` entity, which maps to
 * the table `dbo.ChromeOsTpm`. `Create` registers the entity's nine properties, with their
 * columns, lengths and value generation, plus a primary key on Id and an index on
 * ChromeOsGuidHost. `CreateForeignKey1` then links ChromeOsGuidHost to the principal type's Id and
 * adds that type's `ChromeOsTpms` collection navigation. It finds these properties by name, so
 * `Create` must already have run for both entity types. `CreateAnnotations` sets the table-level
 * mapping.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marked as internal to Entity Framework Core, so its members are not meant to be called
    /// directly by application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class ChromeOsTpmEntityType
    {
        /// <summary>
        /// The counts passed here size the entity type up front and must match what is added below:
        /// nine properties, one key, one unnamed index and one foreign key. Adding or removing a
        /// member means changing the matching count. A null base type means the entity is
        /// registered without an inheritance parent.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ChromeOs.ChromeOsTpm",
                typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm),
                baseEntityType,
                propertyCount: 9,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is read and written through its auto-property backing field. With OnAdd and
            // sentinel 0, an entity whose Id is still 0 is treated as having no key yet, so the
            // database supplies one on insert. The Throw after-save behavior makes SaveChanges
            // fail if Id is changed once the row exists.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOsTpm).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("Relational:ColumnName", "Id");
            // With an identity column, SQL Server assigns Id on insert, and the value is read back
            // into the entity.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // ChromeOsGuidHost is the non-nullable foreign key column used by `CreateForeignKey1`
            // and the index below. It is accessed through the private field `_chromeOsGuidHost`.
            // Its sentinel of 0 is the unset value for this int.
            var chromeOsGuidHost = runtimeEntityType.AddProperty(
                "ChromeOsGuidHost",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetProperty("ChromeOsGuidHost", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetField("_chromeOsGuidHost", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            chromeOsGuidHost.AddAnnotation("Relational:ColumnName", "ChromeOsGuidHost");
            chromeOsGuidHost.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The nullable strings in this type each pair maxLength 100 with an nvarchar(100)
            // column type. If either the length or the type is changed, the other must be changed
            // to match, or validation and the schema will disagree.
            var manufacturer = runtimeEntityType.AddProperty(
                "Manufacturer",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetProperty("Manufacturer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetField("_manufacturer", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            manufacturer.AddAnnotation("Relational:ColumnName", "Manufacturer");
            manufacturer.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            manufacturer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var model_ = runtimeEntityType.AddProperty(
                "Model",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetProperty("Model", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetField("_model", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            model_.AddAnnotation("Relational:ColumnName", "Model");
            model_.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            model_.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property `created` cannot be null, and its sentinel is default(DateTime). It is
            // stored as a SQL Server datetime column, which covers a narrower range than .NET
            // DateTime (starting in 1753) and rounds to about 3 ms. Values can therefore come back
            // slightly different from what was saved.
            var created = runtimeEntityType.AddProperty(
                "created",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetProperty("created", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetField("_created", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            created.AddAnnotation("Relational:ColumnName", "created");
            created.AddAnnotation("Relational:ColumnType", "datetime");
            created.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // `modifiedBy`, `modifiedByType`, `state` and `version` follow the same pattern as
            // Manufacturer: nullable, read through a private underscore field, never generated,
            // and limited to 100 characters.
            var modifiedBy = runtimeEntityType.AddProperty(
                "modifiedBy",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetProperty("modifiedBy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetField("_modifiedBy", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            modifiedBy.AddAnnotation("Relational:ColumnName", "modifiedBy");
            modifiedBy.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            modifiedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var modifiedByType = runtimeEntityType.AddProperty(
                "modifiedByType",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetProperty("modifiedByType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetField("_modifiedByType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            modifiedByType.AddAnnotation("Relational:ColumnName", "modifiedByType");
            modifiedByType.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            modifiedByType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var state = runtimeEntityType.AddProperty(
                "state",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetProperty("state", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetField("_state", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            state.AddAnnotation("Relational:ColumnName", "state");
            state.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var version = runtimeEntityType.AddProperty(
                "version",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetProperty("version", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOsTpm).GetField("_version", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            version.AddAnnotation("Relational:ColumnName", "version");
            version.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            version.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key on Id must be added before `CreateForeignKey1` runs, because that method
            // looks it up with FindKey on the principal's Id. `SetPrimaryKey` makes it the key
            // used for identity tracking.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index covers the foreign key column, so lookups of rows by their
            // principal stay indexed. It is the single unnamed index counted in `Create`.
            runtimeEntityType.AddIndex(
                new[] { chromeOsGuidHost });

            return runtimeEntityType;
        }

        /// <summary>
        /// The declaring type's ChromeOsGuidHost is tied to the principal type's primary key on Id.
        /// Because the relationship is required, every row must reference an existing principal.
        /// Cascade means deleting a principal also deletes its dependent rows. FindProperty and
        /// FindKey return null when a name is missing, so both entity types must be fully built by
        /// their `Create` calls first.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ChromeOsGuidHost") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation is added only on the principal side (onDependent false), as a
            // List-typed `ChromeOsTpms` collection reached through its backing field. This method
            // adds no reference navigation back on the dependent. The collection is not
            // eager-loaded with queries, but lazy loading of it is allowed.
            principalEntityType.AddNavigation("ChromeOsTpms",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<PrineMex.Domain.ChromeOs.ChromeOsTpm>),
                propertyInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("ChromeOsTpms", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ChromeOs.ChromeOs).GetField("<ChromeOsTpms>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// These annotations place the entity in the `dbo` schema under the table name shown. The
        /// null function, SQL query and view values mean it is mapped only to that table. The false
        /// flag keeps the table included in migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ChromeOsTpm");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
