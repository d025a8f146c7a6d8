    /*
     * Builds Entity Framework Core runtime metadata for the SqlServerService entity. Create
     * registers the entity type with its five scalar properties, a primary key on Id and an index
     * on LastChangeDt. CreateForeignKey1 then links this type to the SqlServer principal and adds
     * a navigation on each side. CreateAnnotations maps the type to the dbo.Services table. Both
     * entity types must exist before CreateForeignKey1 runs, because it finds properties and the
     * principal key by name and passes those results straight into the relationship.
     */
    using System.Collections.Generic;
    using System.Reflection;
    using PrineMex.Domain.SQL_Server;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    
    #pragma warning disable 219, 612, 618
    #nullable disable
    
    namespace PrineMex.DL.CompiledModels
    {
        [EntityFrameworkInternal]
        public class SqlServerServiceEntityType
        {
            public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
            {
                // The declared counts match what is added to this type: five AddProperty calls,
                // one key, one unnamed index, and one foreign key and one navigation from
                // CreateForeignKey1. The Services navigation is added to the principal type, not
                // this one.
                var runtimeEntityType = model.AddEntityType(
                    "PrineMex.Domain.SQL_Server.SqlServerService",
                    typeof(SqlServerService),
                    baseEntityType,
                    propertyCount: 5,
                    navigationCount: 1,
                    foreignKeyCount: 1,
                    unnamedIndexCount: 1,
                    keyCount: 1);
    
                // With OnAdd and a sentinel of 0, an entity whose Id is still 0 counts as unset,
                // so the database supplies the value on insert. The Throw save behavior makes
                // SaveChanges fail if Id is changed after the row has been saved.
                var id = runtimeEntityType.AddProperty(
                    "Id",
                    typeof(int),
                    propertyInfo: typeof(SqlServerService).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(SqlServerService).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.OnAdd,
                    afterSaveBehavior: PropertySaveBehavior.Throw,
                    sentinel: 0);
                // Tells the SQL Server provider that Id comes from an IDENTITY column rather than
                // a sequence or a client-side generator.
                id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
    
                // A nullable string capped at 255 characters, bound to the auto-property and its
                // backing field so values can be read and written without going through the
                // setter.
                var displayName = runtimeEntityType.AddProperty(
                    "DisplayName",
                    typeof(string),
                    propertyInfo: typeof(SqlServerService).GetProperty("DisplayName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(SqlServerService).GetField("<DisplayName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 255);
                // This default is applied by the database only when an INSERT leaves the column
                // out.
                displayName.AddAnnotation("Relational:ColumnDefaultValueSql", "Microsoft.SqlServer.Server.SqlMethod::GetNameFromResource()");
                displayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
                // The property is not nullable, and its sentinel is 0L, the CLR default for long.
                var lastChangeDt = runtimeEntityType.AddProperty(
                    "LastChangeDt",
                    typeof(long),
                    propertyInfo: typeof(SqlServerService).GetProperty("LastChangeDt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(SqlServerService).GetField("<LastChangeDt>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: 0L);
                // DATEDIFF_BIG returns bigint, which fits a long. A row written one second after
                // the base instant from dbo.Get_mssqlDateBase() gets 1,000,000,000.
                lastChangeDt.AddAnnotation("Relational:ColumnDefaultValueSql", "DATEDIFF_BIG(NanoSecond, [dbo].[Get_mssqlDateBase](), SYSUTCDATETIME())");
                lastChangeDt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
                // Nullable enum, so null is stored as SQL NULL. No value converter is configured,
                // so the provider's default enum mapping applies.
                var serviceStartupType = runtimeEntityType.AddProperty(
                    "ServiceStartupType",
                    typeof(ServiceStartupType?),
                    propertyInfo: typeof(SqlServerService).GetProperty("ServiceStartupType", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(SqlServerService).GetField("<ServiceStartupType>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                serviceStartupType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
                // Nullable like ServiceStartupType, and also without a converter.
                var serviceState = runtimeEntityType.AddProperty(
                    "ServiceState",
                    typeof(ServiceState?),
                    propertyInfo: typeof(SqlServerService).GetProperty("ServiceState", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(SqlServerService).GetField("<ServiceState>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                serviceState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
                // The primary key consists of Id alone.
                var key = runtimeEntityType.AddKey(
                    new[] { id });
                runtimeEntityType.SetPrimaryKey(key);
    
                // A non-unique index on LastChangeDt, which is also the column that
                // CreateForeignKey1 uses as the dependent side of the relationship.
                var index = runtimeEntityType.AddIndex(
                    new[] { lastChangeDt });
    
                // The returned type is what callers pass to CreateForeignKey1 as the declaring
                // type and to CreateAnnotations.
                return runtimeEntityType;
            }
    
            /// <summary>
            /// declaringEntityType must be the type returned by Create, and principalEntityType the
            /// SqlServer type. The returned foreign key backs both navigations added below.
            /// </summary>
            public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
            {
                // Required with DeleteBehavior.NoAction, so removing the principal row cascades
                // nothing; dependent rows must be dealt with before the principal is deleted.
                // FindKey returns null unless the principal already declares its key on ServerId,
                // so the principal type's keys must be built before this runs.
                var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LastChangeDt") },
                    principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ServerId") }),
                    principalEntityType,
                    deleteBehavior: DeleteBehavior.NoAction,
                    required: true);
    
                // Reference navigation on the dependent side, so each SqlServerService points to
                // one SqlServer.
                var sqlServer = declaringEntityType.AddNavigation("SqlServer",
                    runtimeForeignKey,
                    onDependent: true,
                    typeof(SqlServer),
                    propertyInfo: typeof(SqlServerService).GetProperty("SqlServer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(SqlServerService).GetField("<SqlServer>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
    
                // Collection navigation on the principal, typed List<SqlServerService>. It shares
                // the same foreign key as SqlServer, so fix-up keeps the two sides consistent.
                var services = principalEntityType.AddNavigation("Services",
                    runtimeForeignKey,
                    onDependent: false,
                    typeof(List<SqlServerService>),
                    propertyInfo: typeof(SqlServer).GetProperty("Services", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(SqlServer).GetField("<Services>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
    
                return runtimeForeignKey;
            }
    
            public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
            {
                // The null function, SQL query and view annotations leave the table as the type's
                // only mapping.
                runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
                runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
                runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
                // Together with the schema above, this maps the type to dbo.Services.
                runtimeEntityType.AddAnnotation("Relational:TableName", "Services");
                runtimeEntityType.AddAnnotation("Relational:ViewName", null);
                runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
                // Only the SQLite provider reads this annotation. The SQL Server mapping relies on
                // the IdentityColumn strategy set on Id instead.
                runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
            }
        }
    }
