/*
 * Describes the HubLink domain class to Entity Framework Core's runtime model as a keyed entity
 * read through a SQL Server view. Create registers the entity type, its eleven scalar properties
 * with their column types, lengths and nullability, and its primary key, then returns the entity
 * type. CreateAnnotations takes that returned entity type and adds the relational mapping to the
 * view. Each property is bound both to its public property and to the compiler-named auto-property
 * backing field, so EF can read and write values through either.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace PrineMex.DL.CompiledModels
{
    #pragma warning disable 219, 612, 618
    #nullable disable

    /// <summary>
    /// The class holds no state; its two static methods only build metadata on the RuntimeModel and
    /// RuntimeEntityType objects passed to them.
    /// </summary>
    [EntityFrameworkInternal]
    public class HubLinkEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The propertyCount and keyCount arguments must match the calls that follow: 11
            // properties and 1 key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.OT.HubLink",
                typeof(global::PrineMex.Domain.OT.HubLink),
                baseEntityType,
                propertyCount: 11,
                keyCount: 1);

            // DeclaredOnly means a property or field inherited from a base class is not found, and
            // the lookup then yields null. The Id property is generated on insert, and changing it
            // after a save throws. With sentinel 0, a new entity whose Id is 0 lets the database
            // assign the value, while a nonzero Id is sent as given.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Makes Id a SQL Server IDENTITY column, which is what supplies the OnAdd value.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var linkStatus = runtimeEntityType.AddProperty(
                "ApprovalStatus",
                typeof(global::PrineMex.Domain.OT.LinkStatus),
                propertyInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetProperty("ApprovalStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetField("<ApprovalStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The sentinel is given as the stored value 0 and converted back to the LinkStatus
            // type, not written as an enum member.
            linkStatus.SetSentinelFromProviderValue(0);
            // None on each non-key property keeps SQL Server from treating the column as an
            // identity.
            linkStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable varchar(50). EF does not check the length itself, so the column limit is
            // enforced only by the database.
            var sourceFieldname = runtimeEntityType.AddProperty(
                "SourceFieldname",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetProperty("SourceFieldname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetField("<SourceFieldname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            sourceFieldname.AddAnnotation("Relational:ColumnType", "varchar");
            sourceFieldname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable Guid, so a missing value is stored as the empty Guid rather than NULL.
            var SourceId = runtimeEntityType.AddProperty(
                "SourceId",
                typeof(Guid),
                propertyInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetProperty("SourceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetField("<SourceId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            SourceId.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            SourceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable flag, so SourceIp is a required varchar(255) column.
            var sourceIp = runtimeEntityType.AddProperty(
                "SourceIp",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetProperty("SourceIp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetField("<SourceIp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 255);
            sourceIp.AddAnnotation("Relational:ColumnType", "varchar");
            sourceIp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SQL Server's datetime type rounds to about 3 ms and starts in 1753, so a DateTime
            // read back can differ slightly from the value written.
            var targetFirstSeen = runtimeEntityType.AddProperty(
                "TargetFirstSeen",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetProperty("TargetFirstSeen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetField("<TargetFirstSeen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            targetFirstSeen.AddAnnotation("Relational:ColumnType", "datetime");
            targetFirstSeen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same nullable datetime mapping and rounding as TargetFirstSeen.
            var targetLastUpdated = runtimeEntityType.AddProperty(
                "TargetLastUpdated",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetProperty("TargetLastUpdated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetField("<TargetLastUpdated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            targetLastUpdated.AddAnnotation("Relational:ColumnType", "datetime");
            targetLastUpdated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same nullable datetime mapping and rounding as TargetFirstSeen.
            var targetLastVisited = runtimeEntityType.AddProperty(
                "TargetLastVisited",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetProperty("TargetLastVisited", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetField("<TargetLastVisited>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            targetLastVisited.AddAnnotation("Relational:ColumnType", "datetime");
            targetLastVisited.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // 8000 is the largest fixed varchar length SQL Server allows below varchar(max).
            var tstId = runtimeEntityType.AddProperty(
                "TstId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetProperty("TstId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetField("<TstId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 8000);
            tstId.AddAnnotation("Relational:ColumnType", "varchar");
            tstId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required varchar(60), with no nullable flag.
            var assetIpAddress = runtimeEntityType.AddProperty(
                "AssetIpAddress",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetProperty("AssetIpAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetField("<AssetIpAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 60);
            assetIpAddress.AddAnnotation("Relational:ColumnType", "varchar");
            assetIpAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Plain int column with no value generation and no part in the key. Sentinel 0 only
            // marks the CLR default value.
            var idIndex = runtimeEntityType.AddProperty(
                "idIndex",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetProperty("idIndex", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.HubLink).GetField("<idIndex>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            idIndex.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key has one part, Id. No other property here is unique or indexed.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Makes that key the primary key, which change tracking uses to identify each HubLink
            // instance.
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Must receive the entity type returned by Create, because it only adds annotations to an
        /// entity type that already exists.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null view SQL means the view already exists in the database and is only mapped by
            // name.
            runtimeEntityType.AddAnnotation("Relational:ViewDefinitionSql", null);
            // Queries for HubLink read from the view named HubLink.
            runtimeEntityType.AddAnnotation("Relational:ViewName", "HubLink");
            // A null schema leaves the view in the database's default schema.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Null function and SQL-query annotations mean the rows come from the view, not from a
            // table-valued function or raw SQL.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // False keeps this entity type included when migrations are built.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
