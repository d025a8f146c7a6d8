/*
 * Builds Entity Framework Core runtime metadata for the SnmpArp domain class. Create registers the
 * entity type on the given RuntimeModel, adds its properties bound to the fields EF reads and
 * writes, and makes Id the primary key. CreateAnnotations then adds the table mapping to the
 * entity type that Create returned, so Create has to run first.
 */
namespace PrineMex.DL.CompiledModels
{
    using PrineMex.Domain;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using System;
    using System.Reflection;

    [EntityFrameworkInternalAttribute]
    public class SnmpArpEntityType
    {
        /// <summary>
        /// A null baseEntityType means no inheritance parent. The returned entity type is what
        /// CreateAnnotations expects.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.SnmpArp",
                typeof(SnmpArp),
                baseEntityType,
                propertyCount: 7,
                keyCount: 1);

            // Id is a store-generated long. With sentinel 0L, an entity whose Id is 0 is inserted
            // without an Id, and the database assigns one. Throw makes SaveChanges fail if Id is
            // changed after the row exists. fieldInfo lets EF set _id directly rather than going
            // through the property.
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(long),
                propertyInfo: typeof(SnmpArp).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SnmpArp).GetField("_id", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            Id.AddAnnotation("Relational:ColumnName", "Id");
            // IdentityColumn makes the SQL Server provider treat Id as an IDENTITY column.
            Id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // DeviceId is optional: a null int is stored as NULL, and the value is always written
            // as given.
            var DeviceId = runtimeEntityType.AddProperty(
                "DeviceId",
                typeof(int?),
                propertyInfo: typeof(SnmpArp).GetProperty("DeviceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SnmpArp).GetField("_deviceId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            DeviceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The value is never generated, so 0 is written like any other value rather than
            // triggering generation.
            var SnmpMasterId = runtimeEntityType.AddProperty(
                "SnmpMasterId",
                typeof(int),
                propertyInfo: typeof(SnmpArp).GetProperty("SnmpMasterId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SnmpArp).GetField("_snmpMasterId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            SnmpMasterId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MacAddress binds to the auto-property's backing field. It has no column-name
            // annotation, so its column takes the property name.
            var MacAddress = runtimeEntityType.AddProperty(
                "MacAddress",
                typeof(string),
                propertyInfo: typeof(SnmpArp).GetProperty("MacAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpArp).GetField("<MacAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            MacAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The column is limited to 50 characters, and its name differs in casing from the
            // property (IPAddress versus IpAddress).
            var Ipaddress = runtimeEntityType.AddProperty(
                "IpAddress",
                typeof(string),
                propertyInfo: typeof(SnmpArp).GetProperty("IpAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SnmpArp).GetField("<IpAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            Ipaddress.AddAnnotation("Relational:ColumnName", "IPAddress");
            Ipaddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The database produces LastUpdated on both insert and update. With Ignore before and
            // after save, EF leaves the value out of INSERT and UPDATE statements. After saving,
            // it reads back the database's value.
            var LastUpdated = runtimeEntityType.AddProperty(
                "LastUpdated",
                typeof(DateTime),
                propertyInfo: typeof(SnmpArp).GetProperty("LastUpdated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SnmpArp).GetField("_lastUpdated", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                beforeSaveBehavior: PropertySaveBehavior.Ignore,
                afterSaveBehavior: PropertySaveBehavior.Ignore,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            LastUpdated.AddAnnotation("Relational:ColumnName", "lastupdated");
            LastUpdated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is Id alone. As primary key, it is what the change tracker uses to tell
            // entity instances apart.
            var key = runtimeEntityType.AddKey(
                new[] { Id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity to the table dbo.SNMP_ARP. The null function, query and view annotations
        /// mean no function, SQL query or view is used. Autoincrement applies only under the SQLite
        /// provider.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SNMP_ARP");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
