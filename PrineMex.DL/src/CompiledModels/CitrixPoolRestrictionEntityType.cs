/*
 * Builds Entity Framework Core runtime metadata for CitrixPoolRestriction rows: four properties,
 * an identity primary key on ID, an index on PoolId, a required cascading foreign key to
 * CitrixPool, and the table mapping. Create registers the entity type and its properties on a
 * RuntimeModel. CreateForeignKey1 must run after both this type and the pool type exist, because
 * it looks up PoolId and the pool's ID key by name. CreateAnnotations then maps the type to the
 * dbo.CitrixPoolRestrictions table.
 */
namespace PrineMex.DL.CompiledModels
{
    using PrineMex.Domain.Citrix;

    /// <summary>
    /// Represents the runtime entity and metadata configuration for the <see cref="CitrixPoolRestriction" /> class.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class CitrixPoolRestrictionEntityType
    {
        /// <summary>
        /// Creates the runtime entity type for the <see cref="CitrixPoolRestriction" /> entity type.
        /// </summary>
        /// <param name="model">The model to which the entity type will be added.</param>
        /// <param name="baseEntityType">For derived types, the type that the derived type derives from.</param>
        /// <returns>The runtime entity type.</returns>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts declare what will be added and match the code below: four properties, one
            // key and one unnamed index here, plus the single foreign key that CreateForeignKey1
            // adds later.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixPoolRestriction",
                typeof(PrineMex.Domain.Citrix.CitrixPoolRestriction),
                baseEntityType,
                propertyCount: 4,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The value is read and written through the auto-property backing field. Throw makes
            // any change to ID after the entity is saved raise an error. OnAdd with sentinel 0
            // means an entity whose ID is still 0 is treated as having no key yet, so the database
            // supplies one on insert.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Citrix.CitrixPoolRestriction).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Citrix.CitrixPoolRestriction).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                sentinel: 0);
            // SQL Server fills ID from an IDENTITY column, so new rows get their key on insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // DateCreated is held as text of at most 150 characters. No nullable flag is passed,
            // so the column is required.
            var dateCreated = runtimeEntityType.AddProperty(
                "DateCreated",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Citrix.CitrixPoolRestriction).GetProperty("DateCreated", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Citrix.CitrixPoolRestriction).GetField("<DateCreated>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 150);
            // Marks the column as variable-length rather than fixed-width, so values are not
            // padded to 150 characters.
            dateCreated.AddAnnotation("Relational:IsFixedLength", false);
            // None means SQL Server generates no value here; the application must set it.
            dateCreated.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // PoolId is a non-nullable int with sentinel 0 and no value generation.
            // CreateForeignKey1 later uses it as the foreign key column.
            var poolID = runtimeEntityType.AddProperty(
                "PoolId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Citrix.CitrixPoolRestriction).GetProperty("PoolId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Citrix.CitrixPoolRestriction).GetField("<PoolId>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            poolID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // RestrictionName is the only nullable column, with the same 150-character limit as
            // DateCreated.
            var restrictionName = runtimeEntityType.AddProperty(
                "RestrictionName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Citrix.CitrixPoolRestriction).GetProperty("RestrictionName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Citrix.CitrixPoolRestriction).GetField("<RestrictionName>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            restrictionName.AddAnnotation("Relational:IsFixedLength", false);
            restrictionName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key consists of ID alone.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on PoolId, because no unique flag is set. It serves lookups of a
            // pool's restrictions and the foreign key.
            var index = runtimeEntityType.AddIndex(
                new[] { poolID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Creates the <see cref="global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey" /> for the given navigation property.
        /// </summary>
        /// <param name="declaringEntityType">The entity type for which the foreign key will be created.</param>
        /// <param name="principalEntityType">The entity type to which the foreign key will target.</param>
        /// <returns>The foreign key.</returns>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Links PoolId to the principal's ID key. Cascade means deleting a pool also deletes
            // its restrictions. Required matches the non-nullable PoolId, so every restriction
            // must belong to a pool.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PoolId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Adds the collection navigation CitrixPool.DataRestrictions on the principal side
            // (onDependent false), backed by a List. No navigation from a restriction back to its
            // pool is added here.
            var dataRestrictions = principalEntityType.AddNavigation("DataRestrictions",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<PrineMex.Domain.Citrix.CitrixPoolRestriction>),
                propertyInfo: typeof(PrineMex.Domain.Citrix.CitrixPool).GetProperty("DataRestrictions", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Citrix.CitrixPool).GetField("<DataRestrictions>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The caller receives the key so the relationship can be wired into the rest of the
            // model.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets relational mapping on an entity type that Create has already built.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function, query and view annotations mean the entity maps to a plain table and
            // not to a function, SQL query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Together with the dbo schema, rows live in dbo.CitrixPoolRestrictions.
            runtimeEntityType.AddAnnotation("Relational:TableName", "CitrixPoolRestrictions");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Under the SQLite provider, saves will not use a RETURNING clause to read back
            // generated values.
            runtimeEntityType.AddAnnotation("Sqlite:UseSqlReturningClause", false);
        }
    }
}
