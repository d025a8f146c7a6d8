/*
 * Builds the Entity Framework Core runtime metadata for DatastoreCluster and maps it to the SQL
 * Server table dbo.vcDatastoreClusters. Create registers the entity's six properties, its primary
 * key and an index. CreateForeignKey1 then links each cluster to a DataCenter and adds the
 * DataCenter.DataStoreClusters collection. CreateAnnotations sets the table and schema names.
 * Create must run for both entity types before CreateForeignKey1, because that method looks up
 * properties and keys that Create registers.
 */
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class DatastoreClusterEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the entity's internal collections. The type is registered under
            // its full CLR name.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.vCenter.DatastoreCluster",
                typeof(DatastoreCluster),
                baseEntityType,
                propertyCount: 6,
                navigationCount: 4,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is filled by the database on insert. A value of 0, the sentinel, means "not yet
            // set", so a new cluster with Id 0 is inserted without an Id and SQL Server assigns
            // one. Throw makes saving a changed Id on an already saved entity fail.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(DatastoreCluster).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreCluster).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("Relational:ColumnName", "ID_KEY");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
            // The sentinel is 0L, but no value generation is set, so 0 is stored as an ordinary
            // value.
            var lastSummaryRefreshTime = runtimeEntityType.AddProperty(
                "LastSummaryRefreshTime",
                typeof(long),
                propertyInfo: typeof(DatastoreCluster).GetProperty("LastSummaryRefreshTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreCluster).GetField("<LastSummaryRefreshTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0L);
            lastSummaryRefreshTime.AddAnnotation("Relational:ColumnName", "LAST_SUMMARY_REFRESH_TIME");
            lastSummaryRefreshTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // This property is read and written through the field _vCenterCloudId, not an
            // auto-property backing field. It has no column-name annotation, so the column takes
            // the property name.
            var vCenterCloudId = runtimeEntityType.AddProperty(
                "vCenterCloudId",
                typeof(int),
                propertyInfo: typeof(DatastoreCluster).GetProperty("vCenterCloudId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreCluster).GetField("_vCenterCloudId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            vCenterCloudId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var vCenterCloudTimestamp = runtimeEntityType.AddProperty(
                "vCenterCloudTimestamp",
                typeof(long),
                propertyInfo: typeof(DatastoreCluster).GetProperty("vCenterCloudTimestamp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreCluster).GetField("_vCenterCloudTimestamp", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0L);
            vCenterCloudTimestamp.AddAnnotation("Relational:ColumnName", "VCENTERCLOUD_TIMESTAMP");
            vCenterCloudTimestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // vcObjId is the only nullable string here and is limited to 256 characters.
            var vcObjId = runtimeEntityType.AddProperty(
                "vcObjId",
                typeof(string),
                propertyInfo: typeof(DatastoreCluster).GetProperty("vcObjId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreCluster).GetField("<vcObjId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            vcObjId.AddAnnotation("Relational:ColumnName", "VCOBJ_ID");
            vcObjId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // No nullable argument is passed, so vCenterName is required, and it is limited to 255
            // characters.
            var vCenterName = runtimeEntityType.AddProperty(
                "vCenterName",
                typeof(string),
                propertyInfo: typeof(DatastoreCluster).GetProperty("vCenterName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DatastoreCluster).GetField("<vCenterName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 255);
            vCenterName.AddAnnotation("Relational:ColumnName", "VCENTERNAME");
            vCenterName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is Id alone. CreateForeignKey1 on the principal side finds its key
            // the same way, by the Id property.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on the foreign key column, so finding the clusters of one DataCenter
            // does not scan the table.
            var index = runtimeEntityType.AddIndex(
                new[] { vCenterCloudId });

            return runtimeEntityType;
        }

        /// <summary>
        /// principalEntityType must already have an Id property with a key on it, so the
        /// principal's Create has to run first.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The relationship is required: every cluster must reference an existing DataCenter.
            // Cascade means deleting that DataCenter also deletes its clusters.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("vCenterCloudId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation is added only on the principal side (onDependent: false), as a
            // List<DatastoreCluster>. PreferField makes EF use the backing field directly. The
            // collection is not loaded with its DataCenter unless requested, but lazy loading is
            // allowed.
            var dataStoreClusters = principalEntityType.AddNavigation("DataStoreClusters",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<DatastoreCluster>),
                typeof(DataCenter).GetProperty("DataStoreClusters", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(DataCenter).GetField("<DataStoreClusters>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries leave the entity mapped only to the
            // table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "vcDatastoreClusters");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps this table in migrations, so schema changes to it are generated and
            // applied.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
