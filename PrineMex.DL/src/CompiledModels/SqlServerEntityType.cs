/*
 * Builds the EF Core runtime metadata for the SqlServer entity and maps it to the
 * dbo.compare_server table. Create registers the entity type on a RuntimeModel with its 18 scalar
 * properties, the identity primary key on ServerId and an index on ClusterId. CreateForeignKey1
 * links ClusterId to a key on a ServerInstanceName property of a principal type and adds the
 * Cluster navigation. That call can run only after Create has returned this type and the principal
 * type's key exists. CreateAnnotations attaches the table, schema and save-behaviour annotations
 * to the type Create produced.
 */
using System;
using System.Reflection;
using PrineMex.Domain.SQL_Server;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using SqlServer = PrineMex.Domain.SQL_Server.SqlServer;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks these members as EF Core infrastructure, so EF's analyzer warns when
    /// ordinary application code uses them directly.
    /// </summary>
    [EntityFrameworkInternal]
    public class SqlServerEntityType
    {
        /// <summary>
        /// Each property is registered against both its public property and its auto-property
        /// backing field, so EF can materialise rows by writing fields directly. DeclaredOnly means
        /// the reflection lookups find members declared on SqlServer itself, not inherited ones. A
        /// member moved to a base class would make the lookup return null.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts declare how many members this type carries. 18 matches the AddProperty
            // calls below, and the key count and unnamed index count match the single AddKey and
            // AddIndex at the end. Adding or removing a property needs this number kept in step.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.SQL_Server.SqlServer",
                typeof(SqlServer),
                baseEntityType,
                propertyCount: 18,
                navigationCount: 3,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ServerId is generated on insert, and a value of 0L counts as "not yet set". Any
            // other value is sent as an explicit key. Throw after save means changing the key of a
            // saved, tracked entity raises an exception instead of issuing an update.
            var serverId = runtimeEntityType.AddProperty(
                "ServerId",
                typeof(long),
                propertyInfo: typeof(SqlServer).GetProperty("ServerId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<ServerId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            serverId.AddAnnotation("Relational:ColumnType", "bigint");
            // The identity strategy lets SQL Server assign ServerId, and EF reads the generated
            // value back after the insert.
            serverId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
            // ServerInstanceName is an ordinary required int with no generated value. A sentinel
            // of 0 marks it as unset in the same way as the key.
            var serverInstanceName = runtimeEntityType.AddProperty(
                "ServerInstanceName",
                typeof(int),
                propertyInfo: typeof(SqlServer).GetProperty("ServerInstanceName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<ServerInstanceName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // An explicit None on every non-key property stops the SQL Server provider from
            // treating any of them as an identity or sequence column.
            serverInstanceName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // ClusterId is the nullable foreign key used in CreateForeignKey1. Null means the
            // server belongs to no cluster, and the index added at the end covers this column.
            var clusterId = runtimeEntityType.AddProperty(
                "ClusterId",
                typeof(int?),
                propertyInfo: typeof(SqlServer).GetProperty("ClusterId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<ClusterId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            clusterId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // maxLength is part of the model, so EF can check string lengths and size parameters
            // without reading the database column. Here a value longer than 1024 characters
            // exceeds the declared limit.
            var serverInstance = runtimeEntityType.AddProperty(
                "ServerInstance",
                typeof(string),
                propertyInfo: typeof(SqlServer).GetProperty("ServerInstance", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<ServerInstance>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1024);
            // The explicit varchar column type makes this a non-Unicode column rather than the
            // provider's default nvarchar mapping for strings.
            serverInstance.AddAnnotation("Relational:ColumnType", "varchar");
            serverInstance.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var host = runtimeEntityType.AddProperty(
                "Host",
                typeof(string),
                propertyInfo: typeof(SqlServer).GetProperty("Host", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<Host>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            host.AddAnnotation("Relational:ColumnType", "varchar");
            host.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var displayName = runtimeEntityType.AddProperty(
                "DisplayName",
                typeof(string),
                propertyInfo: typeof(SqlServer).GetProperty("DisplayName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<DisplayName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            displayName.AddAnnotation("Relational:ColumnType", "varchar");
            displayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var pathConnectionString = runtimeEntityType.AddProperty(
                "PathConnectionString",
                typeof(string),
                propertyInfo: typeof(SqlServer).GetProperty("PathConnectionString", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<PathConnectionString>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1024);
            pathConnectionString.AddAnnotation("Relational:ColumnType", "varchar");
            pathConnectionString.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var fullConnectionString = runtimeEntityType.AddProperty(
                "FullConnectionString",
                typeof(string),
                propertyInfo: typeof(SqlServer).GetProperty("FullConnectionString", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<FullConnectionString>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            fullConnectionString.AddAnnotation("Relational:ColumnType", "varchar");
            fullConnectionString.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var username = runtimeEntityType.AddProperty(
                "Username",
                typeof(string),
                propertyInfo: typeof(SqlServer).GetProperty("Username", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<Username>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            username.AddAnnotation("Relational:ColumnType", "varchar");
            username.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // IsAllowedEdit is a required bool. A value of false is the sentinel, so EF treats
            // false the same as an unset value.
            var isAllowedEdit = runtimeEntityType.AddProperty(
                "IsAllowedEdit",
                typeof(bool),
                propertyInfo: typeof(SqlServer).GetProperty("IsAllowedEdit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<IsAllowedEdit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            isAllowedEdit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // IsListener, IsActive and IsOldVersion are held as nullable ints, not bools, so they
            // can store null as well as any integer.
            var isListener = runtimeEntityType.AddProperty(
                "IsListener",
                typeof(int?),
                propertyInfo: typeof(SqlServer).GetProperty("IsListener", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<IsListener>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            isListener.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var isActive = runtimeEntityType.AddProperty(
                "IsActive",
                typeof(int?),
                propertyInfo: typeof(SqlServer).GetProperty("IsActive", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<IsActive>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            isActive.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The datetime column type maps the nullable DateTime to SQL Server's older datetime
            // type instead of the provider's default for DateTime.
            var lastActiveDate = runtimeEntityType.AddProperty(
                "LastActiveDate",
                typeof(DateTime?),
                propertyInfo: typeof(SqlServer).GetProperty("LastActiveDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<LastActiveDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lastActiveDate.AddAnnotation("Relational:ColumnType", "datetime");
            lastActiveDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Unlike the other string properties, LastActiveServer has no nullable flag, so the
            // model treats it as required and a null value is rejected when saving.
            var lastActiveServer = runtimeEntityType.AddProperty(
                "LastActiveServer",
                typeof(string),
                propertyInfo: typeof(SqlServer).GetProperty("LastActiveServer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<LastActiveServer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 255);
            lastActiveServer.AddAnnotation("Relational:ColumnType", "varchar");
            lastActiveServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var lastActiveListener = runtimeEntityType.AddProperty(
                "LastActiveListener",
                typeof(string),
                propertyInfo: typeof(SqlServer).GetProperty("LastActiveListener", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<LastActiveListener>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            lastActiveListener.AddAnnotation("Relational:ColumnType", "varchar");
            lastActiveListener.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var isOldVersion = runtimeEntityType.AddProperty(
                "IsOldVersion",
                typeof(int?),
                propertyInfo: typeof(SqlServer).GetProperty("IsOldVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<IsOldVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            isOldVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The enum property has no column type annotation, so its column type comes from the
            // provider's default mapping for the enum's stored value.
            var authMode = runtimeEntityType.AddProperty(
                "SqlAuthMode",
                typeof(SqlAuthenticationMode),
                propertyInfo: typeof(SqlServer).GetProperty("SqlAuthMode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<SqlAuthMode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The sentinel is given as the stored provider value 0 and converted through the
            // property's value conversion. Whatever enum member is stored as 0 therefore counts as
            // "not set".
            authMode.SetSentinelFromProviderValue(0);
            // The column name overrides the default, so this property reads and writes the
            // sql_auth_mode column rather than one named after the property.
            authMode.AddAnnotation("Relational:ColumnName", "sql_auth_mode");
            authMode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var installHost = runtimeEntityType.AddProperty(
                "InstallHost",
                typeof(string),
                propertyInfo: typeof(SqlServer).GetProperty("InstallHost", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<InstallHost>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            installHost.AddAnnotation("Relational:ColumnType", "varchar");
            installHost.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The primary key is the single ServerId property. It is added as a key first and then
            // promoted, because SetPrimaryKey needs a key already registered on the type.
            var key = runtimeEntityType.AddKey(
                new[] { serverId });
            runtimeEntityType.SetPrimaryKey(key);
            // The unnamed index on ClusterId backs lookups from a cluster to its servers. It
            // accounts for the one unnamed index declared in the counts above.
            runtimeEntityType.AddIndex(
                new[] { clusterId });
            // The returned type still has no foreign key or table mapping. Those come from
            // CreateForeignKey1 and CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Both entity types must already exist in the runtime model. The principal must also have
        /// a key made of its ServerInstanceName property, because FindKey looks that key up here
        /// instead of creating it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The null-forgiving operators assume ClusterId exists on this type and that the
            // principal's property and key are found. ClientSetNull means that when a tracked
            // cluster is deleted, EF sets ClusterId to null on loaded servers but asks the
            // database for no cascading action.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ClusterId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ServerInstanceName")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // The navigation is declared on the dependent side, so each SqlServer exposes its
            // cluster through the Cluster property. That property is backed by its auto-property
            // field like the scalar properties.
            declaringEntityType.AddNavigation("Cluster",
                runtimeForeignKey,
                onDependent: true,
                typeof(SqlServerCluster),
                propertyInfo: typeof(SqlServer).GetProperty("Cluster", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServer).GetField("<Cluster>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The foreign key is returned so the caller can use it when wiring the principal side
            // of the relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// These annotations take effect only on the type Create returned. They tell the relational
        /// provider which table the entity reads from and writes to.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query, view name and view schema annotations state that the
            // entity maps to a plain table and not to a function, query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Together with the dbo schema, this maps the entity to dbo.compare_server, whatever
            // the class or DbSet is named.
            runtimeEntityType.AddAnnotation("Relational:TableName", "compare_server");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, the SQL Server provider saves changes to this table without
            // an OUTPUT clause, including when it reads back generated values such as ServerId
            // after an insert.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
