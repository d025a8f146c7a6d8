/*
 * Builds the EF Core runtime metadata for the CitrixNetwork entity and its SQL Server mapping.
 * Create registers the entity type with seven properties, a primary key on CId and an index on
 * Bitrate. CreateForeignKey1 ties Bitrate to a key on the CitrixPool type and gives the pool its
 * Networks collection. The two skip-navigation methods add many-to-many collections that pass
 * through join entity types, and CreateAnnotations maps the type to a table. The later methods
 * look up properties, keys and foreign keys by name on types that must already exist, so Create
 * and the join types' foreign keys have to be built before them.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class CitrixNetworkEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match the members added to this type: seven AddProperty calls and one key
            // and one index below, one foreign key in CreateForeignKey1, and two skip navigations
            // in the later methods.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixNetwork",
                typeof(global::PrineMex.Domain.Citrix.CitrixNetwork),
                baseEntityType,
                propertyCount: 7,
                foreignKeyCount: 1,
                skipNavigationCount: 2,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The key is generated by the database on insert. A sentinel of 0 means an entity
            // whose CId is still 0 counts as having no key yet, so the database supplies one.
            // Throw makes saving an entity whose CId changed after it was stored fail. The
            // fieldInfo lets EF read and write the auto-property's backing field without going
            // through the setter.
            var cId = runtimeEntityType.AddProperty(
                "CId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetProperty("CId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetField("<CId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // This makes CId a SQL Server IDENTITY column, which supplies the OnAdd values
            // declared above.
            cId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            // The store type is set explicitly to non-Unicode varchar instead of the default
            // string mapping. The same is done for CDeviceId, Purpose and Frequency.
            name.AddAnnotation("Relational:ColumnType", "varchar");
            // Non-key columns get no value generation strategy, so the database never fills them
            // in itself.
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var cDeviceId = runtimeEntityType.AddProperty(
                "CDeviceId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetProperty("CDeviceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetField("<CDeviceId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            cDeviceId.AddAnnotation("Relational:ColumnType", "varchar");
            cDeviceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Because the type is long?, a missing value is stored as NULL in a bigint column.
            var multicast = runtimeEntityType.AddProperty(
                "Multicast",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetProperty("Multicast", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetField("<Multicast>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            multicast.AddAnnotation("Relational:ColumnType", "bigint");
            multicast.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other string properties, this one has no nullable: true, so Purpose is
            // required and maps to a NOT NULL column of at most 150 characters.
            var purpose = runtimeEntityType.AddProperty(
                "Purpose",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetProperty("Purpose", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetField("<Purpose>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 150);
            purpose.AddAnnotation("Relational:ColumnType", "varchar");
            purpose.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bitrate is a non-nullable int that also serves as the foreign key to CitrixPool in
            // CreateForeignKey1. A sentinel of 0 marks it as unset. It gets the default int column
            // type.
            var bitrate = runtimeEntityType.AddProperty(
                "Bitrate",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetProperty("Bitrate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetField("<Bitrate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            bitrate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var frequency = runtimeEntityType.AddProperty(
                "Frequency",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetProperty("Frequency", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetField("<Frequency>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 300);
            frequency.AddAnnotation("Relational:ColumnType", "varchar");
            frequency.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key has to be added to the type before it can be promoted to the primary key on
            // the next line.
            var key = runtimeEntityType.AddKey(
                new[] { cId });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed single-column index on Bitrate covers lookups through the foreign key
            // defined in CreateForeignKey1.
            var index = runtimeEntityType.AddIndex(
                new[] { bitrate });

            return runtimeEntityType;
        }

        /// <summary>
        /// Creates the foreign key from this type's Bitrate to a key on the principal's own Bitrate
        /// property, so the principal must already have a key on that property. For example, a
        /// network with Bitrate 1000 belongs to the pool whose Bitrate is 1000. Because the key is
        /// required, every network needs a matching pool, and Cascade deletes a pool's networks
        /// along with the pool.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Bitrate") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Bitrate") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent: false puts the Networks collection on the principal (CitrixPool),
            // backed by that type's auto-property field. This method adds no navigation on the
            // network side.
            var networks = principalEntityType.AddNavigation("Networks",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.Citrix.CitrixNetwork>),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPool).GetProperty("Networks", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPool).GetField("<Networks>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the Interfaces many-to-many collection to CitrixPhysicalInterface. It reuses the
        /// join type's foreign key from its CId property to this type's CId key, so that foreign
        /// key must already exist on the join type before this call.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation1(RuntimeEntityType declaringEntityType, RuntimeEntityType targetEntityType, RuntimeEntityType joinEntityType)
        {
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation("Interfaces",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("CId") },
                    declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("CId") }),
                    declaringEntityType),
                collection: true,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.Citrix.CitrixPhysicalInterface>),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetProperty("Interfaces", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetField("<Interfaces>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance));

            // The target's Networks skip navigation is looked up so the two directions can be
            // paired. When it is not found, this method sets no inverse.
            var inverse = targetEntityType.FindSkipNavigation("Networks");
            if (inverse != null)
            {
                // Both sides are assigned so that each navigation reports the other as its
                // inverse.
                runtimeSkipNavigation.Inverse = inverse;
                inverse.Inverse = runtimeSkipNavigation;
            }

            return runtimeSkipNavigation;
        }

        /// <summary>
        /// Follows the same steps as CreateSkipNavigation1, but for the VirtualInterfaces
        /// collection to CitrixVirtualInterface through its own join type, whose foreign key also
        /// sits on a CId property.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation2(RuntimeEntityType declaringEntityType, RuntimeEntityType targetEntityType, RuntimeEntityType joinEntityType)
        {
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation("VirtualInterfaces",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("CId") },
                    declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("CId") }),
                    declaringEntityType),
                collection: true,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.Citrix.CitrixVirtualInterface>),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetProperty("VirtualInterfaces", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixNetwork).GetField("<VirtualInterfaces>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance));

            // Both skip navigations look for an inverse named Networks, each on its own target
            // type.
            var inverse = targetEntityType.FindSkipNavigation("Networks");
            if (inverse != null)
            {
                runtimeSkipNavigation.Inverse = inverse;
                inverse.Inverse = runtimeSkipNavigation;
            }

            return runtimeSkipNavigation;
        }

        /// <summary>
        /// Maps the type to the table dbo.CitrixNetwork. The null function, SQL query and view
        /// annotations mean it is read from that table only, and false keeps the table as an
        /// ordinary disk-based table rather than memory-optimized.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "CitrixNetwork");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:MemoryOptimized", false);
        }
    }
}
