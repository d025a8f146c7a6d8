/*
 * Describes the CitrixHostPatch entity to Entity Framework Core as runtime metadata. Create
 * registers seven column properties, a primary key on ID and an index on LicenseID, and returns
 * the entity type. CreateForeignKey1 links that type's LicenseID to a principal type's key and
 * adds the principal's HostPatches collection. CreateAnnotations maps the type to the
 * dbo.CitrixHostPatches table. CreateForeignKey1 finds properties by name, so Create must already
 * have run for this type, and the principal type must already have a key over its own LicenseID
 * property.
 */
namespace PrineMex.DL.CompiledModels
{
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class CitrixHostPatchEntityType
    {
        /// <summary>
        /// Builds every scalar property, the key and the index in one pass. The returned type is
        /// the input that CreateForeignKey1 and CreateAnnotations expect. Pass baseEntityType only
        /// when CitrixHostPatch is mapped under another entity type.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // These counts match what is added below: seven properties, one key, one unnamed index
            // and one foreign key. If a property or index is added or removed, update them to
            // match.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixHostPatch",
                typeof(global::PrineMex.Domain.Citrix.CitrixHostPatch),
                baseEntityType,
                propertyCount: 7,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is generated on add with sentinel 0, so an inserted entity whose ID is 0 gets its
            // value from the database, while a nonzero ID is sent as given. Throw makes
            // SaveChanges fail if ID is changed on an entity that is already saved. PreferField
            // reads and writes the auto-property's backing field directly.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHostPatch).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHostPatch).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks ID as a SQL Server IDENTITY column, which is where the value for an ID left at
            // 0 comes from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // AuditStamp is a nullable DateTime, so its sentinel is null rather than a default
            // date.
            var auditStamp = runtimeEntityType.AddProperty(
                "AuditStamp",
                typeof(global::System.Nullable<global::System.DateTime>),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHostPatch).GetProperty("AuditStamp", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHostPatch).GetField("<AuditStamp>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null);
            // Records a column default that makes SQL Server store the current UTC date and time
            // when an INSERT supplies no value for this column.
            auditStamp.AddAnnotation("Relational:DefaultValueSql", "(getutcdate())");
            // None means no identity or sequence feeds this column, so its value comes only from
            // the entity or the column default.
            auditStamp.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // CreatedBy is nullable and limited to 150 characters. A longer value is rejected by
            // the database rather than cut short by this metadata.
            var createdBy = runtimeEntityType.AddProperty(
                "CreatedBy",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHostPatch).GetProperty("CreatedBy", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHostPatch).GetField("<CreatedBy>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 150,
                sentinel: null);
            createdBy.AddAnnotation("Relational:DefaultValueSql", "dbo.");
            createdBy.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LicenseID is a required int with no value generation. It is the foreign key column
            // wired up in CreateForeignKey1 and the only indexed column.
            var licenseID = runtimeEntityType.AddProperty(
                "LicenseID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHostPatch).GetProperty("LicenseID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHostPatch).GetField("<LicenseID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            licenseID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Name omits nullable, so it is a required column: saving a null Name fails, and
            // values are limited to 150 characters.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHostPatch).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHostPatch).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 150,
                sentinel: null);
            name.AddAnnotation("Relational:DefaultValueSql", "dbo.");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The sentinel has to match the CLR type, which is why SiteID, a long, uses 0L instead
            // of 0.
            var siteID = runtimeEntityType.AddProperty(
                "SiteID",
                typeof(long),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHostPatch).GetProperty("SiteID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHostPatch).GetField("<SiteID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0L);
            siteID.AddAnnotation("Relational:DefaultValueSql", "DEFAULT_VALUE_SQL");
            siteID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // State is nullable and allows at most 30 characters, the tightest limit of the string
            // columns here.
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHostPatch).GetProperty("State", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHostPatch).GetField("<State>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 30,
                sentinel: null);
            state.AddAnnotation("Relational:DefaultValueSql", "dbo.");
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key is created first and then promoted to primary key. EF uses it to track
            // entity identity, so two tracked instances with the same ID conflict.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index over LicenseID is the one counted in unnamedIndexCount and serves
            // lookups and joins through the foreign key.
            var index = runtimeEntityType.AddIndex(
                new[] { licenseID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Takes this entity type as the dependent and the principal type, and returns the foreign
        /// key it creates.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Required with Cascade: every host patch must point at an existing principal row, and
            // deleting that principal deletes its host patches too.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LicenseID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("LicenseID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // onDependent false puts the navigation on the principal, CitrixHost, as a List of
            // patches. No reverse navigation is added on CitrixHostPatch. With eagerLoaded false,
            // the list fills only through Include, explicit loading or lazy loading.
            var hostPatches = principalEntityType.AddNavigation("HostPatches",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.Citrix.CitrixHostPatch>),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("HostPatches", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<HostPatches>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping on the entity type returned by Create.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null FunctionName, SqlQuery, ViewName and ViewSchema mean the type maps to none of
            // these. The table name and schema alone decide where rows are read and written.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "CitrixHostPatches");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False means the type is not mapped to an updatable view, so updates go to the table
            // itself.
            runtimeEntityType.AddAnnotation("UpdatableViewType:Relational:UpdatableDefault", false);
        }
    }
}
