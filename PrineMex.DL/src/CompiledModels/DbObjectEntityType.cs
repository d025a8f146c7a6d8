/*
 * Builds the runtime Entity Framework Core metadata for the PrineMex.Domain.DbObject entity, so a
 * compiled model can use it without convention-based model building. Create adds the entity to a
 * RuntimeModel and registers its five string or nullable-bool properties with their CLR accessors,
 * length limits and column annotations. It then makes LNEType the single-column primary key.
 * CreateAnnotations takes the entity type that Create returned and attaches its table mapping, so
 * it must run after Create. Neither static method keeps state of its own.
 */
namespace PrineMex.DL.CompiledModels
{
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using PrineMex.Domain;

    [EntityFrameworkInternal]
    public class DbObjectEntityType
    {
        public DbObjectEntityType()
        {
        }

        /// <summary>
        /// Properties are registered before the key because AddKey takes the property objects that
        /// AddProperty returns. A non-null baseEntityType places this entity under that base in the
        /// model's hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // propertyCount and keyCount match the five AddProperty calls and the single AddKey
            // call below.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.DbObject",
                typeof(global::PrineMex.Domain.DbObject),
                baseEntityType,
                propertyCount: 5,
                keyCount: 1);

            // DeclaredOnly limits reflection to members declared on DbObject itself, not inherited
            // ones. The property lookup is asserted non-null with !, while the backing-field
            // lookup is allowed to return null. LNEType is not nullable because it is the key.
            // Throw makes EF Core raise an error if its value changes after the entity has been
            // saved.
            var lneType = runtimeEntityType.AddProperty(
                "LNEType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.DbObject).GetProperty("LNEType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.DbObject).GetField("<LNEType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: 75,
                valueConverter: null);
            lneType.AddAnnotation("Relational:ColumnType", "nvarchar(300)");
            // None means SQL Server generates no identity or sequence value for this column, so
            // the application supplies every key value.
            lneType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ltsId = runtimeEntityType.AddProperty(
                "LTSId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.DbObject).GetProperty("LTSId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.DbObject).GetField("<LTSId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 300,
                unicode: true,
                valueConverter: null);
            ltsId.AddAnnotation("Relational:ColumnType", "nvarchar(300)");
            ltsId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lcmType = runtimeEntityType.AddProperty(
                "LCMType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.DbObject).GetProperty("LCMType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.DbObject).GetField("<LCMType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 300,
                valueConverter: null);
            lcmType.AddAnnotation("Relational:ColumnType", "nvarchar(300)");
            lcmType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsDeleted has no column type or length annotation, so its store type is left to the
            // provider's default mapping for a nullable bool.
            var isDeleted = runtimeEntityType.AddProperty(
                "IsDeleted",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.DbObject).GetProperty("IsDeleted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.DbObject).GetField("<IsDeleted>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            isDeleted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lteId = runtimeEntityType.AddProperty(
                "LTEId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.DbObject).GetProperty("LTEId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.DbObject).GetField("<LTEId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: int.MaxValue,
                valueConverter: null);
            lteId.AddAnnotation("Relational:ColumnType", "nvarchar(60)");
            lteId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The one-element array makes the primary key a single column, LNEType.
            var key = runtimeEntityType.AddKey(
                new[] { lneType });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// The null function, SQL query and view annotations mean the entity is not mapped to any
        /// of those. That leaves the dbo.DbObject table as its only store object.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "DbObject");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Sqlite:TableName", false);
        }
    }
}
