/*
 * Builds the runtime metadata Entity Framework Core uses for WindowsClusterLog rows, so the model
 * does not have to be discovered by convention at startup. Create registers the twelve scalar
 * properties, the Id primary key and one index per foreign-key column. The six CreateForeignKey
 * methods then wire each key column to a principal type's Id and attach the navigations, and
 * CreateAnnotations maps the type to the mssql.WindowsClusterLogs table. The foreign-key methods
 * look up properties with FindProperty and the principal's Id key with FindKey, so this type's
 * Create and the principal type's Create must both have run first. Every property and navigation
 * is read and written through its auto-property backing field.
 */
using System;
using System.Collections.Generic;

using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.HyperV;
using PrineMex.Domain.WindowsCluster;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Static holder for this entity's metadata; it keeps no state of its own, and each method
    /// works only on the RuntimeModel or RuntimeEntityType it is handed.
    /// </summary>
    [EntityFrameworkInternal]
    public class WindowsClusterLogEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and returns it, so the caller can later pass it to the
        /// foreign-key methods and CreateAnnotations. The capacity arguments match what gets added:
        /// twelve AddProperty calls, one key and six indexes here, plus six foreign keys and six
        /// dependent-side navigations from CreateForeignKey1 through 6. Adding or removing a member
        /// means changing the matching count. baseEntityType stays null unless the caller supplies
        /// one.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.WindowsCluster.WindowsClusterLog",
                typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog),
                baseEntityType,
                propertyCount: 12,
                navigationCount: 6,
                foreignKeyCount: 6,
                unnamedIndexCount: 6,
                keyCount: 1);

            // The database fills Id on insert. With a sentinel of 0, a new entity whose Id is
            // still 0 is treated as having no key yet, and the store value is read back after
            // saving. Once the entity is saved, changing Id throws, because afterSaveBehavior is
            // Throw. PreferField makes EF write the backing field directly, so the property setter
            // is bypassed.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("Id", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<Id>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);

            // Both provider annotations sit side by side, and each provider reads only its own
            // prefix. The same model therefore gives an AUTOINCREMENT key on SQLite and an
            // IDENTITY column on SQL Server.
            id.AddAnnotation("Sqlite:Autoincrement", true);
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AuditType is an optional LogAction value; a null column loads as a null property
            // rather than as a default enum member.
            var AuditType = runtimeEntityType.AddProperty(
                "AuditType",
                typeof(Nullable<LogAction>),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("AuditType", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<AuditType>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never);

            // None tells the SQL Server provider not to turn this column into an identity or
            // sequence column. The same annotation repeats on every non-key property below for the
            // same reason.
            AuditType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ErrorCode is a required int. Its sentinel 0 only marks the CLR default, and since
            // the value is not store-generated, a 0 is saved as an ordinary value.
            var ErrorCode = runtimeEntityType.AddProperty(
                "ErrorCode",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("ErrorCode", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<ErrorCode>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);

            ErrorCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EventCode follows the same rules as ErrorCode: it is required and supplied by the
            // application, and 0 is stored as given.
            var EventCode = runtimeEntityType.AddProperty(
                "EventCode",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("EventCode", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<EventCode>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);

            EventCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LogDate must be set by the application (ValueGenerated.Never). DateTime.MinValue is
            // its sentinel, so an unset LogDate is written as DateTime.MinValue rather than being
            // replaced by the database.
            var LogDate = runtimeEntityType.AddProperty(
                "LogDate",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("LogDate", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<LogDate>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            // datetime2(0) keeps no fractional seconds, so a value such as 10:15:30.8 does not
            // come back with its .8 after a round trip. Compare LogDate values at whole-second
            // precision.
            LogDate.AddAnnotation("Relational:ColumnType", "datetime2(0)");
            LogDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // NtLogMessageId is the optional foreign key used by CreateForeignKey1; null means the
            // log row has no linked message.
            var NtLogMessageId = runtimeEntityType.AddProperty(
                "NtLogMessageId",
                typeof(Nullable<int>),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("NtLogMessageId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<NtLogMessageId>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);

            NtLogMessageId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ServiceDate follows the same rules as LogDate: it is supplied by the application,
            // uses the MinValue sentinel and is stored in a whole-second column.
            var ServiceDate = runtimeEntityType.AddProperty(
                "ServiceDate",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("ServiceDate", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<ServiceDate>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            ServiceDate.AddAnnotation("Relational:ColumnType", "datetime2(0)");
            ServiceDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ServiceEventId is the optional key behind CreateForeignKey2; a null leaves the
            // ServiceEvent navigation empty.
            var ServiceEventId = runtimeEntityType.AddProperty(
                "ServiceEventId",
                typeof(Nullable<int>),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("ServiceEventId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<ServiceEventId>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);

            ServiceEventId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WindowsClusterId is non-nullable, which makes the cluster link from
            // CreateForeignKey3 mandatory: each log row belongs to exactly one cluster.
            var WindowsClusterId = runtimeEntityType.AddProperty(
                "WindowsClusterId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("WindowsClusterId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<WindowsClusterId>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);

            WindowsClusterId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WindowsClusterNodeId, WindowsClusterNodeId1 and WindowsClusterNodeId2 are three
            // nullable node keys. Each points to a WindowsClusterNode through its own relationship
            // (CreateForeignKey4, 5 and 6). One log row can therefore reference up to three nodes
            // independently, including the same node more than once.
            var WindowsClusterNodeId = runtimeEntityType.AddProperty(
                "WindowsClusterNodeId",
                typeof(Nullable<int>),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("WindowsClusterNodeId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<WindowsClusterNodeId>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);

            WindowsClusterNodeId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Second node reference; its value and nullability are independent of
            // WindowsClusterNodeId.
            var WindowsClusterNodeId1 = runtimeEntityType.AddProperty(
                "WindowsClusterNodeId1",
                typeof(Nullable<int>),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("WindowsClusterNodeId1", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<WindowsClusterNodeId1>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);

            WindowsClusterNodeId1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Third node reference, paired with CreateForeignKey6 and the node's
            // WindowsClusterLogs2 collection.
            var WindowsClusterNodeId2 = runtimeEntityType.AddProperty(
                "WindowsClusterNodeId2",
                typeof(Nullable<int>),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("WindowsClusterNodeId2", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<WindowsClusterNodeId2>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);

            WindowsClusterNodeId2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column key on Id is both the primary key and the key that principal
            // lookups by Id resolve against; no alternate key is declared.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Each foreign-key column gets its own non-unique index, six in all. Lookups of logs
            // by message, service event, cluster or any node column, and the foreign-key checks
            // when a principal row is deleted, can then seek instead of scanning the table.
            var index = runtimeEntityType.AddIndex(
                new[] { NtLogMessageId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { ServiceEventId });

            // The cluster index also serves the cascade delete set up in CreateForeignKey3, which
            // has to find every log of a removed cluster.
            var index1 = runtimeEntityType.AddIndex(
                new[] { WindowsClusterId });

            var index2 = runtimeEntityType.AddIndex(
                new[] { WindowsClusterNodeId });

            var index3 = runtimeEntityType.AddIndex(
                new[] { WindowsClusterNodeId1 });

            var index4 = runtimeEntityType.AddIndex(
                new[] { WindowsClusterNodeId2 });

            // No foreign keys are added at this point; the returned type still has to go through
            // CreateForeignKey1 to 6 and CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links NtLogMessageId to the principal's Id key, which FindKey resolves on
        /// principalEntityType, so the caller must pass the entity type that owns that key. With
        /// ClientSetNull, deleting a tracked principal sets NtLogMessageId to null on logs loaded
        /// in the same context. Rows that are not loaded are left to the database's own rule, which
        /// does not cascade.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("NtLogMessageId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Only a dependent-side navigation is added, so the message type gets no collection of
            // logs. eagerLoaded false means NtLogMessage is loaded only through an Include or an
            // explicit load.
            var NtLogMessage = declaringEntityType.AddNavigation("NtLogMessage",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.NtlogMessage),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("NtLogMessage", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<NtLogMessage>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same optional ClientSetNull link as CreateForeignKey1, this time from ServiceEventId to
        /// the principal's Id.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ServiceEventId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // ServiceEvent is declared with the CLR type PrineMex.Domain.HyperV.HyperVGuest, so
            // principalEntityType has to be that type's metadata for the navigation and key to
            // line up. As with the message link, only this side of the relationship is mapped.
            var ServiceEvent = declaringEntityType.AddNavigation("ServiceEvent",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.HyperV.HyperVGuest),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("ServiceEvent", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<ServiceEvent>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// The only required relationship: WindowsClusterId must hold an existing cluster Id.
        /// Cascade means deleting a cluster also deletes its log rows, both for tracked entities
        /// and through the database rule that migrations create.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("WindowsClusterId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // No inverse collection is added for this relationship on the cluster side; from a
            // cluster, its logs are reached by querying on WindowsClusterId.
            var WindowsCluster = declaringEntityType.AddNavigation("WindowsCluster",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.WindowsCluster.WindowsCluster),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("WindowsCluster", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<WindowsCluster>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// First of three relationships to WindowsClusterNode. Each uses its own key column and its
        /// own pair of navigations, so EF keeps them apart. For example, a log with
        /// WindowsClusterNodeId 7 and WindowsClusterNodeId2 9 appears in node 7's
        /// WindowsClusterLogs and node 9's WindowsClusterLogs2, and in neither node's
        /// WindowsClusterLogs1.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("WindowsClusterNodeId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            var WindowsClusterNode = declaringEntityType.AddNavigation("WindowsClusterNode",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.WindowsCluster.WindowsClusterNode),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("WindowsClusterNode", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<WindowsClusterNode>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // The inverse collection is added to principalEntityType, so this call also extends
            // WindowsClusterNode's metadata. The navigation is typed as List<WindowsClusterLog>,
            // and EF fills it when a node and its logs are tracked by the same context.
            var WindowsClusterLogs = principalEntityType.AddNavigation("WindowsClusterLogs",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<PrineMex.Domain.WindowsCluster.WindowsClusterLog>),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetProperty("WindowsClusterLogs", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetField("<WindowsClusterLogs>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Second node relationship, pairing WindowsClusterNode1 with the node's
        /// WindowsClusterLogs1; its delete behaviour matches CreateForeignKey4.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("WindowsClusterNodeId1") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // The local is named WindowsClusterNode in all three node methods, but the navigation
            // registered here is WindowsClusterNode1.
            var WindowsClusterNode = declaringEntityType.AddNavigation("WindowsClusterNode1",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.WindowsCluster.WindowsClusterNode),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("WindowsClusterNode1", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<WindowsClusterNode1>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // The inverse side lands in WindowsClusterLogs1. Swapping these names between methods
            // would cross the relationships and put logs in the wrong node collection.
            var WindowsClusterLogs = principalEntityType.AddNavigation("WindowsClusterLogs1",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<PrineMex.Domain.WindowsCluster.WindowsClusterLog>),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetProperty("WindowsClusterLogs1", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetField("<WindowsClusterLogs1>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Third node relationship, from WindowsClusterNodeId2 to the node's Id, also optional with
        /// ClientSetNull.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey6(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("WindowsClusterNodeId2") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Dependent navigation WindowsClusterNode2, loaded only on request, like the other two
            // node navigations.
            var WindowsClusterNode = declaringEntityType.AddNavigation("WindowsClusterNode2",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.WindowsCluster.WindowsClusterNode),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetProperty("WindowsClusterNode2", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterLog).GetField("<WindowsClusterNode2>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // Inverse collection WindowsClusterLogs2 on the node, completing the third pair.
            var WindowsClusterLogs = principalEntityType.AddNavigation("WindowsClusterLogs2",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<PrineMex.Domain.WindowsCluster.WindowsClusterLog>),
                propertyInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetProperty("WindowsClusterLogs2", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.WindowsCluster.WindowsClusterNode).GetField("<WindowsClusterLogs2>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches table-level relational settings. It touches only annotations on the passed
        /// type, so it depends on nothing except Create having produced that type.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function, SQL query, view and view schema mean the type maps only to a table,
            // not to a table-valued function, a raw query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Queries and migrations qualify the table as mssql.WindowsClusterLogs, so this schema
            // has to exist in the target database.
            runtimeEntityType.AddAnnotation("Relational:Schema", "mssql");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "WindowsClusterLogs");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False makes the SQL Server provider save changes without an OUTPUT clause when it
            // reads back the generated Id. This is the form the provider needs when a table has
            // triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
