/*
 * Describes to Entity Framework Core, at run time, how the SccmSite class maps to a SQL Server
 * table. Create registers the type in the shared RuntimeModel with its columns, primary key and an
 * index on ServerID. CreateForeignKey1 then links ServerID to the Id key of a second entity type,
 * SccmServer, and adds navigations on both sides. CreateAnnotations sets the schema and table
 * name. Create must have run for both entity types before CreateForeignKey1, because that method
 * finds properties and keys by name.
 */
namespace PrineMex.DL.CompiledModels
{
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    [EntityFrameworkInternal]
    public class SccmSiteEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts state how many members the type will get; seven properties, one key, one
            // foreign key and one index are added below. A null baseEntityType means SccmSite has
            // no mapped base type.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Sccm.SccmSite",
                typeof(global::PrineMex.Domain.Sccm.SccmSite),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 7,
                navigationCount: 2,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Values are read and written through the ksiteId field rather than the property. With
            // a sentinel of 0, a new SccmSite whose SiteId is still 0 counts as unset, so the
            // database supplies the value on insert. Once the row is saved, changing SiteId makes
            // SaveChanges throw.
            var siteId = runtimeEntityType.AddProperty(
                "SiteId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetProperty("SiteId", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetField("ksiteId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            siteId.AddAnnotation("Relational:ColumnName", "SiteID");
            // Makes SiteID an IDENTITY column, which is where the OnAdd value comes from.
            siteId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable int, so a site can be stored with no code; the strategy None below keeps
            // SQL Server from generating values for it.
            var SiteCode = runtimeEntityType.AddProperty(
                "SiteCode",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetProperty("SiteCode", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetField("kSiteCode", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            SiteCode.AddAnnotation("Relational:ColumnName", "SiteCode");
            SiteCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Not marked nullable, so Description is a required column limited to 25 characters.
            var Description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetProperty("Description", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetField("kDescription", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 25);
            Description.AddAnnotation("Relational:ColumnName", "Description");
            Description.AddAnnotation("Relational:ColumnType", "nvarchar(25)");
            Description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var SiteServerFQDN = runtimeEntityType.AddProperty(
                "SiteServerFQDN",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetProperty("SiteServerFQDN", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetField("kSiteServerFQDN", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 100);
            SiteServerFQDN.AddAnnotation("Relational:ColumnName", "SiteServerFQDN");
            SiteServerFQDN.AddAnnotation("Relational:ColumnType", "nvarchar(25)");
            SiteServerFQDN.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Plain int, so every site needs a ServerID. This is the foreign key that
            // CreateForeignKey1 looks up by this exact name.
            var ServerID = runtimeEntityType.AddProperty(
                "ServerID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetProperty("ServerID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetField("kServerID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            ServerID.AddAnnotation("Relational:ColumnName", "ServerID");
            ServerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var SiteServerName = runtimeEntityType.AddProperty(
                "SiteServerName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetProperty("SiteServerName", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetField("kSiteServerName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 20);
            SiteServerName.AddAnnotation("Relational:ColumnName", "SiteServerName");
            SiteServerName.AddAnnotation("Relational:ColumnType", "nvarchar(25)");
            SiteServerName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like Description, but nullable, so a site may have no match string.
            var SiteCodeMatch = runtimeEntityType.AddProperty(
                "SiteCodeMatch",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetProperty("SiteCodeMatch", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetField("kSiteCodeMatch", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 25);
            SiteCodeMatch.AddAnnotation("Relational:ColumnName", "SiteCodeMatch");
            SiteCodeMatch.AddAnnotation("Relational:ColumnType", "nvarchar(25)");
            SiteCodeMatch.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds only SiteId and becomes the primary key, so each SiteID value
            // identifies one row.
            var key = runtimeEntityType.AddKey(
                new[] { siteId });
            runtimeEntityType.SetPrimaryKey(key);

            // Indexes the foreign-key column so that finding the sites of one server does not scan
            // the whole table.
            var index = runtimeEntityType.AddIndex(
                new[] { ServerID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Expects the SccmServer entity type to already have a key on a property named Id; if it
        /// does not, FindKey returns null and no valid relationship can be built. Returns the key
        /// so the caller can keep it in the model.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade plus required: deleting a server also deletes its sites, and a site cannot
            // be saved without a matching server. unique false allows one server to own many
            // sites.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ServerID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // onDependent true puts this reference navigation on SccmSite, the side that holds
            // ServerID. It is stored in the backing field of the Sccm_server auto-property.
            var Sccm_server = declaringEntityType.AddNavigation("Sccm_server",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Sccm.SccmServer),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetProperty("Sccm_server", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmSite).GetField("<Sccm_server>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection on SccmServer. Because it is a List of SccmSite, loading one
            // server can fill in all of its sites, for example three rows with ServerID 5 under
            // server 5.
            var Sccm_Site = principalEntityType.AddNavigation("Sccm_Site",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.Sccm.SccmSite>),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmServer).GetProperty("Sccm_Site", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmServer).GetField("<Sccm_Site>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Called after Create for the same entity type; it only sets table-level facts.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Setting the function, query and view entries to null maps the type to a table only,
            // not to a function, raw SQL or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Together with the schema above, this puts rows in dbo.SccmSites.
            runtimeEntityType.AddAnnotation("Relational:TableName", "SccmSites");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, inserts and updates on this table do not use the OUTPUT clause to read
            // back values such as the new SiteID; EF Core uses another statement form instead.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
