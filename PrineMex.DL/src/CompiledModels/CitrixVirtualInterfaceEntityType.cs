/*
 * Describes to Entity Framework Core how the CitrixVirtualInterface entity maps to SQL Server,
 * building the runtime model with no model-building pass at startup. Create registers the entity's
 * thirteen properties, its primary key and one index, and returns the entity type. The other
 * methods then need that returned type, because they look properties up on it by name.
 * CreateForeignKey1 links the entity to its pool, the two skip-navigation methods wire
 * many-to-many collections to guests and networks through join entities, and CreateAnnotations
 * supplies the table and schema mapping.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.SqlServer;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marked as internal to Entity Framework, so the class is meant to be called while the model
    /// is assembled, not from application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class CitrixVirtualInterfaceEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType let the runtime type size its storage ahead of time.
        /// Thirteen properties, one key and one unnamed index are added below, and two skip
        /// navigations and one foreign key are added by the other methods here. Adding a property
        /// or index without updating its count makes the two disagree.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixVirtualInterface",
                typeof(CitrixVirtualInterface),
                baseEntityType,
                propertyCount: 13,
                navigationCount: 1,
                skipNavigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The primary key is generated by the database on insert. The sentinel 0 is the value
            // that marks an unsaved Id, so a new entity with Id 0 gets a generated value.
            // PropertySaveBehavior.Throw makes any change to Id after it is saved raise an
            // exception.
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(CitrixVirtualInterface).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(int), new Type[] {  }, null),
                fieldInfo: typeof(CitrixVirtualInterface).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // Maps Id to a SQL Server IDENTITY column, which is how the OnAdd generation above is
            // carried out.
            Id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable bool, so the column accepts NULL as a third state besides true and false.
            var Active = runtimeEntityType.AddProperty(
                "Active",
                typeof(Nullable<bool>),
                propertyInfo: typeof(CitrixVirtualInterface).GetProperty("Active", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(Nullable<bool>), new Type[] {  }, null),
                fieldInfo: typeof(CitrixVirtualInterface).GetField("<Active>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Each non-key property sets its strategy to None so that SQL Server produces no
            // values for it.
            Active.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AssetUUID omits nullable: true, unlike deviceid below, so EF Core treats it as
            // required and rejects null. Values longer than 150 characters exceed the column size.
            var AssetUUID = runtimeEntityType.AddProperty(
                "AssetUUID",
                typeof(string),
                propertyInfo: typeof(CitrixVirtualInterface).GetProperty("AssetUUID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(string), new Type[] {  }, null),
                fieldInfo: typeof(CitrixVirtualInterface).GetField("<AssetUUID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 150);
            // Every string property carries this MinimumSameVersion annotation, and so do the two
            // long properties, NetworkUUID and vmUUID. None of the int or bool properties has it.
            AssetUUID.AddAnnotation("MinimumSameVersion", "10.3.2");
            AssetUUID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional, with a 50-character limit. domId and uuid below follow the same pattern.
            var deviceid = runtimeEntityType.AddProperty(
                "deviceid",
                typeof(string),
                propertyInfo: typeof(CitrixVirtualInterface).GetProperty("deviceid", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(string), new Type[] {  }, null),
                fieldInfo: typeof(CitrixVirtualInterface).GetField("<deviceid>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            deviceid.AddAnnotation("MinimumSameVersion", "10.3.2");
            deviceid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var domId = runtimeEntityType.AddProperty(
                "domId",
                typeof(string),
                propertyInfo: typeof(CitrixVirtualInterface).GetProperty("domId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(string), new Type[] {  }, null),
                fieldInfo: typeof(CitrixVirtualInterface).GetField("<domId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            domId.AddAnnotation("MinimumSameVersion", "10.3.2");
            domId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required like AssetUUID, but limited to 50 characters rather than 150.
            var GuestUUID = runtimeEntityType.AddProperty(
                "GuestUUID",
                typeof(string),
                propertyInfo: typeof(CitrixVirtualInterface).GetProperty("GuestUUID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(string), new Type[] {  }, null),
                fieldInfo: typeof(CitrixVirtualInterface).GetField("<GuestUUID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            GuestUUID.AddAnnotation("MinimumSameVersion", "10.3.2");
            GuestUUID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Despite its name this is stored as a nullable bool, not a timestamp.
            var LastSynchronized = runtimeEntityType.AddProperty(
                "LastSynchronized",
                typeof(Nullable<bool>),
                propertyInfo: typeof(CitrixVirtualInterface).GetProperty("LastSynchronized", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(Nullable<bool>), new Type[] {  }, null),
                fieldInfo: typeof(CitrixVirtualInterface).GetField("<LastSynchronized>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            LastSynchronized.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a nullable long rather than a string, even though other UUID-named
            // properties here are strings. A value that is not numeric cannot be held in this
            // column.
            var NetworkUUID = runtimeEntityType.AddProperty(
                "NetworkUUID",
                typeof(Nullable<long>),
                propertyInfo: typeof(CitrixVirtualInterface).GetProperty("NetworkUUID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(Nullable<long>), new Type[] {  }, null),
                fieldInfo: typeof(CitrixVirtualInterface).GetField("<NetworkUUID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            NetworkUUID.AddAnnotation("MinimumSameVersion", "10.3.2");
            NetworkUUID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int that serves as the foreign key to the pool in CreateForeignKey1.
            // Sentinel 0 marks the value as unset, so an interface saved while PoolUUID is still 0
            // points at no pool unless a pool has that value.
            var PoolUUID = runtimeEntityType.AddProperty(
                "PoolUUID",
                typeof(int),
                propertyInfo: typeof(CitrixVirtualInterface).GetProperty("PoolUUID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(int), new Type[] {  }, null),
                fieldInfo: typeof(CitrixVirtualInterface).GetField("<PoolUUID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            PoolUUID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var uuid = runtimeEntityType.AddProperty(
                "uuid",
                typeof(string),
                propertyInfo: typeof(CitrixVirtualInterface).GetProperty("uuid", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(string), new Type[] {  }, null),
                fieldInfo: typeof(CitrixVirtualInterface).GetField("<uuid>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            uuid.AddAnnotation("MinimumSameVersion", "10.3.2");
            uuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional and up to 150 characters, the same as AssetUUID's length but nullable.
            var VifUUID = runtimeEntityType.AddProperty(
                "VifUUID",
                typeof(string),
                propertyInfo: typeof(CitrixVirtualInterface).GetProperty("VifUUID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(string), new Type[] {  }, null),
                fieldInfo: typeof(CitrixVirtualInterface).GetField("<VifUUID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            VifUUID.AddAnnotation("MinimumSameVersion", "10.3.2");
            VifUUID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable long, like NetworkUUID.
            var vmUUID = runtimeEntityType.AddProperty(
                "vmUUID",
                typeof(Nullable<long>),
                propertyInfo: typeof(CitrixVirtualInterface).GetProperty("vmUUID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(Nullable<long>), new Type[] {  }, null),
                fieldInfo: typeof(CitrixVirtualInterface).GetField("<vmUUID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            vmUUID.AddAnnotation("MinimumSameVersion", "10.3.2");
            vmUUID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Discriminator is mapped here as an ordinary optional CLR property with a
            // 150-character limit, read and written through its backing field like the others.
            var Discriminator = runtimeEntityType.AddProperty(
                "Discriminator",
                typeof(string),
                propertyInfo: typeof(CitrixVirtualInterface).GetProperty("Discriminator", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(string), new Type[] {  }, null),
                fieldInfo: typeof(CitrixVirtualInterface).GetField("<Discriminator>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            Discriminator.AddAnnotation("MinimumSameVersion", "10.3.2");
            Discriminator.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A single-column key on Id. SetPrimaryKey then makes it the key that the entity is
            // tracked and identified by.
            var key = runtimeEntityType.AddKey(
                new[] { Id });
            runtimeEntityType.SetPrimaryKey(key);

            // The index on PoolUUID backs the foreign key, so lookups of interfaces by pool don't
            // have to scan the table.
            var index = runtimeEntityType.AddIndex(
                new[] { PoolUUID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Builds the required many-to-one link from this entity to the pool. The dependent's
        /// PoolUUID must match a key on the principal that is made of the principal's own PoolUUID
        /// property, so that key has to exist on the principal before this runs. ClientSetNull
        /// gives the database constraint no cascade action when a pool is deleted.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { (RuntimeProperty)declaringEntityType.FindProperty("PoolUUID") },
                principalEntityType.FindKey(new[] { (RuntimeProperty)principalEntityType.FindProperty("PoolUUID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true);

            // Adds the principal-side collection on CitrixPool, onDependent false, so a pool can
            // enumerate its interfaces. There is no reference navigation on the interface side.
            var citrixVirtualInterfaces = principalEntityType.AddNavigation("citrixVirtualInterfaces",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<CitrixVirtualInterface>),
                propertyInfo: typeof(CitrixPool).GetProperty("citrixVirtualInterfaces", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(List<CitrixVirtualInterface>), new Type[] {  }, null),
                fieldInfo: typeof(CitrixPool).GetField("<citrixVirtualInterfaces>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the many-to-many collection from an interface to its guests. It goes through the
        /// join entity's foreign key, whose Id column points at this entity's Id key. The
        /// null-forgiving operator only quiets the compiler. If that key were missing,
        /// FindForeignKey would receive null.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation1(RuntimeEntityType declaringEntityType, RuntimeEntityType targetEntityType, RuntimeEntityType joinEntityType)
        {
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation("CitrixGuest",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { (RuntimeProperty)joinEntityType.FindProperty("Id") },
                    declaringEntityType.FindKey(new[] { (RuntimeProperty)declaringEntityType.FindProperty("Id") })!,
                    declaringEntityType),
                collection: true,
                onDependent: false,
                typeof(List<CitrixGuest>),
                propertyInfo: typeof(CitrixVirtualInterface).GetProperty("CitrixGuest", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(List<CitrixGuest>), new Type[] {  }, null),
                fieldInfo: typeof(CitrixVirtualInterface).GetField("<CitrixGuest>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Looks up the opposite collection on the guest type by its name,
            // citrixVirtualInterfaces.
            var cfvirtualinterface = targetEntityType.FindSkipNavigation("citrixVirtualInterfaces");
            // If the guest side has not yet been given that skip navigation, the lookup returns
            // null and this call leaves Inverse unset. When it is found, both sides are pointed at
            // each other so that changes through either collection stay consistent.
            if (cfvirtualinterface != null)
            {
                runtimeSkipNavigation.Inverse = cfvirtualinterface;
                cfvirtualinterface.Inverse = runtimeSkipNavigation;
            }

            return runtimeSkipNavigation;
        }

        /// <summary>
        /// Same pattern as CreateSkipNavigation1, but for the CitrixNetwork collection and its join
        /// entity. The foreign key is again found through the join entity's Id property against
        /// this entity's Id key.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation2(RuntimeEntityType declaringEntityType, RuntimeEntityType targetEntityType, RuntimeEntityType joinEntityType)
        {
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation("CitrixNetwork",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { (RuntimeProperty)joinEntityType.FindProperty("Id") },
                    declaringEntityType.FindKey(new[] { (RuntimeProperty)declaringEntityType.FindProperty("Id") })!,
                    declaringEntityType),
                collection: true,
                onDependent: false,
                typeof(List<CitrixNetwork>),
                propertyInfo: typeof(CitrixVirtualInterface).GetProperty("CitrixNetwork", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typeof(List<CitrixNetwork>), new Type[] {  }, null),
                fieldInfo: typeof(CitrixVirtualInterface).GetField("<CitrixNetwork>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The network side's collection is expected under the same name,
            // citrixVirtualInterfaces.
            var cfnetwork = targetEntityType.FindSkipNavigation("citrixVirtualInterfaces");
            // Pairs the two skip navigations only when the network side's navigation already
            // exists. Otherwise the pairing is not made here.
            if (cfnetwork != null)
            {
                runtimeSkipNavigation.Inverse = cfnetwork;
                cfnetwork.Inverse = runtimeSkipNavigation;
            }

            return runtimeSkipNavigation;
        }

        /// <summary>
        /// Maps the entity to the dbo.CitrixVirtualInterface table. The null function, SQL query
        /// and view annotations mean queries read the table directly, and UseHistoryTable false
        /// means it is not set up as a SQL Server temporal table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "CitrixVirtualInterface");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:UseHistoryTable", false);
        }
    }
}
