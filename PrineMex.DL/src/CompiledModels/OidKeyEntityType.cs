/*
 * Registers the OidKey entity with Entity Framework Core's runtime model. Create adds four
 * properties, a primary key on Id and an index on OidTargetId, then returns the entity type that
 * the other two methods receive. CreateForeignKey1 looks properties and the principal key up by
 * name, so it must run after Create and after the principal type has its key on Id.
 * CreateAnnotations attaches type-level metadata such as the discriminator value.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class OidKeyEntityType
    {
        public OidKeyEntityType()
        {
        }

        /// <summary>
        /// baseEntityType defaults to null, meaning OidKey has no base entity in the model.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what Create and CreateForeignKey1 add: four properties, one key,
            // one unnamed index and one foreign key, with no navigations on this side.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Oid.OidKey",
                typeof(global::PrineMex.Domain.Oid.OidKey),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 4,
                navigationCount: 0,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Sentinel 0 means an entity whose Id is still 0 counts as unset, so the database
            // supplies the value on insert; changing Id after saving throws.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Oid.OidKey).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Oid.OidKey).GetField("_id", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The SQL Server identity column is what supplies Id on add.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Key goes through the auto-property backing field and is capped at 300 characters;
            // nullable is not set, so it is required.
            var key = runtimeEntityType.AddProperty(
                "Key",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Oid.OidKey).GetProperty("Key", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Oid.OidKey).GetField("<Key>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 300);
            key.AddAnnotation("Relational:DefaultValue", "");
            key.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike Key, OidObject may be null and is limited to 150 characters.
            var oidObject = runtimeEntityType.AddProperty(
                "OidObject",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Oid.OidKey).GetProperty("OidObject", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Oid.OidKey).GetField("_oidObject", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            oidObject.AddAnnotation("Relational:DefaultValue", "");
            oidObject.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OidTargetId is the foreign key column that CreateForeignKey1 looks up by this name.
            var oidTargetId = runtimeEntityType.AddProperty(
                "OidTargetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Oid.OidKey).GetProperty("OidTargetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Oid.OidKey).GetField("_oidTargetId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            oidTargetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CreateForeignKey1 finds a principal key the same way, by its Id property.
            var key0 = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key0);

            // This is the single unnamed index counted above, covering lookups by OidTargetId.
            var index = runtimeEntityType.AddIndex(
                new[] { oidTargetId });

            return runtimeEntityType;
        }

        /// <summary>
        /// FindProperty and FindKey return null when a name or key is absent, so both entity types
        /// must be fully built before this runs.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The key is required with cascade delete, so an OidKey cannot exist without its
            // principal and is removed along with it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("OidTargetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent is false, so the OidTarget collection navigation goes on the principal
            // only and OidKey gets none.
            var oidTargetNavigation = principalEntityType.AddNavigation("OidTarget",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.Oid.OidKey>),
                propertyInfo: typeof(global::PrineMex.Domain.Oid.OidTarget).GetProperty("OidTarget", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Oid.OidTarget).GetField("_oidTarget", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("DbContextType", null);
            // Rows for this type sit in a table with a Discriminator column and carry the full
            // type name as their value.
            runtimeEntityType.AddAnnotation("DiscriminatorProperty", "Discriminator");
            runtimeEntityType.AddAnnotation("EntityTypeBuilderConfigurationSource", null);
            runtimeEntityType.AddAnnotation("Relational:DiscriminatorSqlLiteral", "PrineMex.Domain.Oid.OidKey");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // The table stays under migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
