/*
 * Describes the CitrixHostExtraInfo entity to Entity Framework Core as runtime model metadata, so
 * the context can use it without building the model by convention at startup. Create registers the
 * entity type with its five properties, an identity primary key and a non-unique index on HostId.
 * CreateForeignKey1 then ties HostId to the principal entity's HostId key and adds the matching
 * collection navigation on CitrixHost. CreateAnnotations maps the entity to the
 * dbo.CitrixHostExtraInfo table. CreateForeignKey1 looks up HostId on both entity types by name,
 * so both must already hold their properties and keys when it runs.
 */
namespace PrineMex.DL.CompiledModels
{
    using System.Linq.Expressions;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.ChangeTracking;

    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class CitrixHostExtraInfoEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType match what this class registers: five properties, one
        /// key and one unnamed index here, plus the single foreign key added in CreateForeignKey1.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixHostExtraInfo",
                typeof(PrineMex.Domain.Citrix.CitrixHostExtraInfo),
                baseEntityType,
                propertyCount: 5,
                keyCount: 1,
                unnamedIndexCount: 1,
                foreignKeyCount: 1);

            // The sentinel of 0 marks an unset key, so a new entity whose id is still 0 gets its
            // value from the database on insert. The Throw after-save behavior makes EF raise an
            // error if the key is changed once the row is saved.
            var citrixHostExtraInfoId = runtimeEntityType.AddProperty(
                "CitrixHostExtraInfoId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Citrix.CitrixHostExtraInfo).GetProperty("CitrixHostExtraInfoId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Citrix.CitrixHostExtraInfo).GetField("<CitrixHostExtraInfoId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                valueGeneratorFactory: null,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                sentinel: ((int)0),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            // Uses a SQL Server IDENTITY column as the source of the OnAdd value.
            citrixHostExtraInfoId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // HostId is the foreign key column. Its value is never generated, so the caller or
            // relationship fixup must supply it.
            var hostId = runtimeEntityType.AddProperty(
                "HostId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Citrix.CitrixHostExtraInfo).GetProperty("HostId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Citrix.CitrixHostExtraInfo).GetField("<HostId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                valueGeneratorFactory: null,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                sentinel: ((int)0),
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            hostId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The lookup targets a field named HostOrder rather than an auto-property backing
            // field. Under PreferField, EF reads and writes that field directly instead of going
            // through the property.
            var hostOrder = runtimeEntityType.AddProperty(
                "HostOrder",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Citrix.CitrixHostExtraInfo).GetProperty("HostOrder", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Citrix.CitrixHostExtraInfo).GetField("HostOrder", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                valueGeneratorFactory: null,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                sentinel: ((int)0),
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            hostOrder.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Keywords is optional and capped at 150 characters, so a null value is stored as
            // NULL.
            var keywords = runtimeEntityType.AddProperty(
                "Keywords",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Citrix.CitrixHostExtraInfo).GetProperty("Keywords", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Citrix.CitrixHostExtraInfo).GetField("<Keywords>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                valueGeneratorFactory: null,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                maxLength: 150,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: null);
            // The base type nvarchar is combined with maxLength 150, which gives an nvarchar(150)
            // column.
            keywords.AddAnnotation("Relational:ColumnType", "nvarchar");
            keywords.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Note follows the same pattern as Keywords but with a 300-character limit.
            var note = runtimeEntityType.AddProperty(
                "Note",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Citrix.CitrixHostExtraInfo).GetProperty("Note", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Citrix.CitrixHostExtraInfo).GetField("<Note>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                valueGeneratorFactory: null,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                maxLength: 300,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: null);
            note.AddAnnotation("Relational:ColumnType", "nvarchar");
            note.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key consists only of the identity column, so HostId and HostOrder can
            // repeat across rows.
            var key = runtimeEntityType.AddKey(
                new[] { citrixHostExtraInfoId });
            runtimeEntityType.SetPrimaryKey(key);

            // The index on HostId is not unique, so one host can have many extra-info rows. This
            // matches the collection navigation added in CreateForeignKey1.
            var index = runtimeEntityType.AddIndex(
                new[] { hostId },
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// FindKey needs a key on the principal's HostId property. If the principal entity type has
        /// no such key, FindKey returns null and the foreign key has no principal key to point at.
        /// Cascade means that deleting the principal host row also deletes its extra-info rows.
        /// Because required is true, every row must reference an existing host.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("HostId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("HostId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // onDependent false puts this navigation on the principal. Each CitrixHost exposes its
            // extra-info rows as a List, which EF accesses through the backing field.
            var citrixHostExtraInfo = principalEntityType.AddNavigation("CitrixHostExtraInfo",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<PrineMex.Domain.Citrix.CitrixHostExtraInfo>),
                propertyInfo: typeof(PrineMex.Domain.Citrix.CitrixHost).GetProperty("CitrixHostExtraInfo", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Citrix.CitrixHost).GetField("<CitrixHostExtraInfo>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Setting the function, SQL query and view annotations to null leaves the entity mapped
        /// only to a table, not to a view, function or raw query.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name equals the entity's short name, and the dbo schema is set on the line
            // above.
            runtimeEntityType.AddAnnotation("Relational:TableName", "CitrixHostExtraInfo");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("RowDataImportedExistsInDatabase", false);
        }
    }
}
