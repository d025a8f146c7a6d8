/*
 * Builds the EF Core RuntimeEntityType that maps the ExchangeGroup domain class to storage. It
 * binds 25 scalar properties to their auto-property backing fields, keys the type on
 * Entity_Created_DateTime and indexes ExchangeServerId. The three static methods work on one
 * shared RuntimeModel, and their order matters. Create registers the type and its properties.
 * CreateForeignKey1 then looks properties up by name to link ExchangeServerId to ExchangeServer
 * and add the ExchangeServer.ExchangeGroups collection. CreateAnnotations attaches table-level
 * settings such as the table name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The EntityFrameworkInternal attribute flags this type as using EF Core internal metadata
    /// APIs, such as RuntimeModel.AddEntityType, whose shapes can change between EF Core releases
    /// without the usual compatibility guarantees.
    /// </summary>
    [EntityFrameworkInternal]
    public class ExchangeGroupEntityType
    {
        /// <summary>
        /// Registers ExchangeGroup in the model and returns the new entity type, which the caller
        /// passes on to CreateForeignKey1 and CreateAnnotations. A null baseEntityType means
        /// ExchangeGroup has no mapped parent type. Each property must be added here before any
        /// later code can find it by name.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts are declared up front so the runtime type can size its internal
            // collections. The 25 AddProperty calls below match propertyCount, so adding or
            // removing a property means changing this number as well.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Exchange.ExchangeGroup",
                typeof(global::PrineMex.Domain.Exchange.ExchangeGroup),
                baseEntityType,
                propertyCount: 25,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // This int property is the primary key (see AddKey below). OnAdd with sentinel 0 means
            // an entity whose value is still 0 is treated as having no key yet, so the value comes
            // from the database on insert. For example, a new group with 0 gets its key assigned
            // by SQL Server, while a value of 7 counts as already set. Throw for afterSaveBehavior
            // makes SaveChanges fail if the key is modified after the row exists.
            var entityType_Created_DateTime = runtimeEntityType.AddProperty(
                "Entity_Created_DateTime",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("Entity_Created_DateTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<Entity_Created_DateTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            entityType_Created_DateTime.AddAnnotation("CosmosDB:TimeToLive", @"");
            // IdentityColumn makes the SQL Server provider map the key to an IDENTITY column,
            // which is what produces the OnAdd value declared above.
            entityType_Created_DateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each lookup uses DeclaredOnly, so it finds only members declared on ExchangeGroup
            // itself and not inherited ones. The field name follows the C# auto-property backing
            // field pattern, so EF can read and write the value without going through the property
            // accessors.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            // This provider-specific annotation is stored as-is in the metadata and is read only
            // by code that queries the Aerospike:Name key.
            name.AddAnnotation("Aerospike:Name", @"name");
            // None tells the SQL Server provider that this column uses no identity or sequence, so
            // the value saved is whatever the entity holds. The same setting is repeated for every
            // non-key property below.
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A maxLength of 1024, against 256 on most strings, sizes the SQL Server column type,
            // for example nvarchar(1024) instead of nvarchar(256).
            var department = runtimeEntityType.AddProperty(
                "Department",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("Department", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<Department>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1024);
            department.AddAnnotation("Aerospike:Name", @"name");
            department.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string capped at 256 characters. Null is stored as a database NULL.
            var email = runtimeEntityType.AddProperty(
                "Email",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("Email", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<Email>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            email.AddAnnotation("Aerospike:Name", @"name");
            email.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Another nullable string with the 256-character cap used by most string properties
            // here.
            var globallyDistributedAddressList = runtimeEntityType.AddProperty(
                "GloballyDistributedAddressList",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("GloballyDistributedAddressList", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<GloballyDistributedAddressList>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            globallyDistributedAddressList.AddAnnotation("Aerospike:Name", @"name");
            globallyDistributedAddressList.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable Guid column. It has no maxLength because length applies only to string
            // and binary mappings.
            var exchangeGroup_AssetId = runtimeEntityType.AddProperty(
                "ExchangeGroup_AssetId",
                typeof(Guid?),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("ExchangeGroup_AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<ExchangeGroup_AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // The annotation value differs from the value most other properties carry. It is kept
            // as an opaque string for whichever consumer reads this key.
            exchangeGroup_AssetId.AddAnnotation("Aerospike:Name", @"wkey_1");
            exchangeGroup_AssetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a bounded string, not as a Guid like ExchangeGroup_AssetId above, so
            // values are compared as text of up to 256 characters.
            var exchangeGroup_TenantId = runtimeEntityType.AddProperty(
                "ExchangeGroup_TenantId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("ExchangeGroup_TenantId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<ExchangeGroup_TenantId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            exchangeGroup_TenantId.AddAnnotation("Aerospike:Name", @"name");
            exchangeGroup_TenantId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable bool, so the column has three states: true, false and NULL.
            var exchangeGroupType = runtimeEntityType.AddProperty(
                "ExchangeGroupType",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("ExchangeGroupType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<ExchangeGroupType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            exchangeGroupType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Despite its name, Id is not the primary key and has no value generation. The key is
            // Entity_Created_DateTime, and Id is an ordinary column that EF writes from the
            // entity.
            var iD = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable bool like ExchangeGroupType. It carries no Aerospike:Name annotation,
            // unlike most string properties.
            var membershipType = runtimeEntityType.AddProperty(
                "MembershipType",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("MembershipType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<MembershipType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            membershipType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ModifiedBy is the only string here declared non-nullable. Its column is NOT NULL, so
            // saving a group whose ModifiedBy is null fails at the database.
            var modifiedBy = runtimeEntityType.AddProperty(
                "ModifiedBy",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("ModifiedBy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<ModifiedBy>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                maxLength: 256);
            modifiedBy.AddAnnotation("Aerospike:Name", @"name");
            modifiedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Shares the larger 1024-character limit with Department.
            var officeName = runtimeEntityType.AddProperty(
                "OfficeName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("OfficeName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<OfficeName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1024);
            officeName.AddAnnotation("Aerospike:Name", @"name");
            officeName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A plain string column. It has no relationship configured in this model even though
            // its name suggests a reference.
            var reportsTo = runtimeEntityType.AddProperty(
                "ReportsTo",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("ReportsTo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<ReportsTo>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            reportsTo.AddAnnotation("Aerospike:Name", @"name");
            reportsTo.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable string of up to 256 characters, stored as given.
            var runspaceId = runtimeEntityType.AddProperty(
                "RunspaceId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("RunspaceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<RunspaceId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            runspaceId.AddAnnotation("Aerospike:Name", @"name");
            runspaceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The change timestamp is stored as a string and not a DateTime, so ordering and
            // comparisons on this column are textual.
            var whenChanged = runtimeEntityType.AddProperty(
                "WhenChanged",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("WhenChanged", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<WhenChanged>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            whenChanged.AddAnnotation("Aerospike:Name", @"name");
            whenChanged.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The creation timestamp is also stored as text. It is separate from the generated key
            // Entity_Created_DateTime.
            var whenCreated = runtimeEntityType.AddProperty(
                "WhenCreated",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("WhenCreated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<WhenCreated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            whenCreated.AddAnnotation("Aerospike:Name", @"name");
            whenCreated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The CLR property name starts with a lowercase letter, and reflection lookups are
            // case-sensitive, so this string must match the member exactly or GetProperty returns
            // null.
            var groupSID = runtimeEntityType.AddProperty(
                "groupSID",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("groupSID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<groupSID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            groupSID.AddAnnotation("Aerospike:Name", @"name");
            groupSID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The narrowest column in the type: a 20-character value does not fit the 16-character
            // limit declared here.
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("State", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<State>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 16);
            state.AddAnnotation("Aerospike:Name", @"name");
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The foreign-key column that CreateForeignKey1 links to ExchangeServer. It is a
            // non-nullable int with no value generation. Sentinel 0 marks it as unset, which lets
            // EF fill it from a tracked ExchangeServer during relationship fixup instead of saving
            // 0.
            var exchangeServerId = runtimeEntityType.AddProperty(
                "ExchangeServerId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("ExchangeServerId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<ExchangeServerId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            exchangeServerId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The names starting with an underscore are kept exactly as the CLR property names.
            // The lookup fails if either side is renamed on its own.
            var exchangeGroup_ASId = runtimeEntityType.AddProperty(
                "_ExchangeGroup_ASId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("_ExchangeGroup_ASId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<_ExchangeGroup_ASId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            exchangeGroup_ASId.AddAnnotation("Aerospike:Name", @"name");
            exchangeGroup_ASId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable string of up to 256 characters. The lookup relies on the exact
            // underscore-prefixed CLR name.
            var exchangeGroup_ASKey = runtimeEntityType.AddProperty(
                "_ExchangeGroup_ASKey",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("_ExchangeGroup_ASKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<_ExchangeGroup_ASKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            exchangeGroup_ASKey.AddAnnotation("Aerospike:Name", @"name");
            exchangeGroup_ASKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Another underscore-prefixed string property, capped at 256 characters and nullable.
            var exchangeGroup_AssetKey = runtimeEntityType.AddProperty(
                "_ExchangeGroup_AssetKey",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("_ExchangeGroup_AssetKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<_ExchangeGroup_AssetKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            exchangeGroup_AssetKey.AddAnnotation("Aerospike:Name", @"name");
            exchangeGroup_AssetKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Typed as a nullable DateTime, so it maps to a date-time column and not to text.
            var exchangeGroup_ExchangeKey = runtimeEntityType.AddProperty(
                "_ExchangeGroup_ExchangeKey",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("_ExchangeGroup_ExchangeKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<_ExchangeGroup_ExchangeKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // The annotation value is an opaque string. The same value appears again on
            // _ExchangeGroup_InventoryDate below.
            exchangeGroup_ExchangeKey.AddAnnotation("Aerospike:Name", @"exchange_group_exchangeKey");
            exchangeGroup_ExchangeKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable DateTime column. Null represents a missing date.
            var exchangeGroup_InventoryDate = runtimeEntityType.AddProperty(
                "_ExchangeGroup_InventoryDate",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("_ExchangeGroup_InventoryDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<_ExchangeGroup_InventoryDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            exchangeGroup_InventoryDate.AddAnnotation("Aerospike:Name", @"exchange_group_exchangeKey");
            exchangeGroup_InventoryDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The last of the 25 properties. Any new property needs its own AddProperty call plus
            // an update to propertyCount above.
            var exchangeGroup_UserDomain = runtimeEntityType.AddProperty(
                "_ExchangeGroup_UserDomain",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetProperty("_ExchangeGroup_UserDomain", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeGroup).GetField("<_ExchangeGroup_UserDomain>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            exchangeGroup_UserDomain.AddAnnotation("Aerospike:Name", @"name");
            exchangeGroup_UserDomain.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key has a single column, Entity_Created_DateTime. Identity resolution and Find
            // operate on this value, so two tracked instances with the same value conflict.
            var key = runtimeEntityType.AddKey(
                new[] { entityType_Created_DateTime });
            // Marking this key as primary is what CreateForeignKey1-style lookups on other types
            // rely on when they call FindKey with this property.
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on the foreign-key column, so many groups can share one
            // ExchangeServerId. It speeds up loading all groups of a server.
            var index = runtimeEntityType.AddIndex(
                new[] { exchangeServerId });

            // The caller needs this instance to run CreateForeignKey1 (as the declaring type) and
            // CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the required many-to-one relationship from ExchangeGroup to ExchangeServer and
        /// returns it. Both entity types must already exist, because properties and the principal
        /// key are located by name and do not work until Create has run for each side.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ExchangeServerId points at the principal key whose single property is
            // Entity_Created_DateTime on ExchangeServer. With required set to true, every group
            // must reference an existing server. With Cascade, deleting a server also deletes its
            // groups: removing a server that has three groups removes four rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ExchangeServerId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Entity_Created_DateTime") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent false puts this navigation on the principal, so
            // ExchangeServer.ExchangeGroups exposes its groups as a List. Its backing field is
            // used for access in the same way as the scalar properties. No inverse navigation is
            // added to ExchangeGroup in this method.
            var exchangeGroups = principalEntityType.AddNavigation("ExchangeGroups",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.Exchange.ExchangeGroup>),
                propertyInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeServer).GetProperty("ExchangeGroups", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeServer).GetField("<ExchangeGroups>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The returned foreign key identifies this relationship for any further model setup.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches type-level annotations that providers read when mapping ExchangeGroup. Call it
        /// on the type returned by Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The Cosmos DB container annotation is present but has no value.
            runtimeEntityType.AddAnnotation("CosmosDB:Container", null);
            // Gives the Aerospike set name under the provider-specific key that consumers of
            // Aerospike annotations read.
            runtimeEntityType.AddAnnotation("Aerospike:SetName", "tMSExchangeGroups");
            // With the SQL query, view name and view schema all null, the relational mapping uses
            // only the table named next.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Queries and saves for ExchangeGroup go to the exchange_groups table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "exchange_groups");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Setting this to false makes the SQL Server provider fetch generated values, such as
            // the IDENTITY key, without an OUTPUT clause on the save statements. That approach
            // still works when the table has triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
