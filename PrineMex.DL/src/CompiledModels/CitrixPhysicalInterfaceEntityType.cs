/*
 * Describes the CitrixPhysicalInterface entity to Entity Framework Core's runtime model through
 * static builder methods. Create adds the entity type with its scalar properties, the ID primary
 * key and an index on Metrics, and returns the type that the other methods then work on.
 * CreateForeignKey1 ties Metrics to a pool's key and gives the pool a PhysicalInterfaces
 * collection. The two skip navigation methods link interfaces to hosts and to networks through
 * join entities, and pair each link with an inverse when the target already has one. Those methods
 * find ID, Metrics and the join foreign keys by name, so Create and the join entities' keys must
 * exist before they run, and CreateAnnotations sets the table and schema mapping.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PrineMex.DL;
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The class holds no state of its own: each method works only on the model objects passed to
    /// it, so the methods can run in any order their name lookups allow. EntityFrameworkInternal
    /// marks the type as tied to EF Core internals rather than ordinary public API.
    /// </summary>
    [EntityFrameworkInternal]
    public class CitrixPhysicalInterfaceEntityType
    {
        /// <summary>
        /// Registers the interface entity with its 29 scalar properties, the key and the Metrics
        /// index; the counts passed up front must equal what is added below, so adding or removing
        /// a property means changing them too.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The first argument is the entity's full type name, which the model uses to identify
            // it, and a null baseEntityType means the entity has no parent type. The counts line
            // up with the rest of this class: skipNavigationCount 2 for CreateSkipNavigation1 and
            // CreateSkipNavigation2, foreignKeyCount 1 for CreateForeignKey1, unnamedIndexCount 1
            // for the Metrics index built with name null, and keyCount 1 for the ID key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixPhysicalInterface",
                typeof(CitrixPhysicalInterface),
                baseEntityType,
                propertyCount: 29,
                skipNavigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Identity key: SQL Server assigns the value on insert, 0 marks it as not yet set, and
            // changing it after save throws.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks the key as an IDENTITY column; every other property is set to None so none of
            // them is database-generated.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each AddProperty call finds the public property declared directly on
            // CitrixPhysicalInterface (DeclaredOnly skips inherited members) and the auto-property
            // backing field C# names <Name>k__BackingField, which lets EF read and write the field
            // directly. If a property is rewritten with its own hand-named field, that GetField
            // lookup returns null. A bool? with no column type annotation takes the provider's
            // default mapping, bit on SQL Server, and nullable: true lets a C# null be stored as
            // NULL.
            var autoNegotiationEnabled = runtimeEntityType.AddProperty(
                "AutoNegotiationEnabled",
                typeof(bool?),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("AutoNegotiationEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<AutoNegotiationEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            // Together with ValueGenerated.Never above, this means EF sends whatever value the
            // entity holds on insert, null included, and expects nothing back from the database
            // for this column.
            autoNegotiationEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BDFHConfiguration follows the same nullable-flag pattern as AutoNegotiationEnabled,
            // with no column type given, so its SQL type comes from the provider default.
            var bDFHConfiguration = runtimeEntityType.AddProperty(
                "BDFHConfiguration",
                typeof(bool?),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("BDFHConfiguration", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<BDFHConfiguration>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            bDFHConfiguration.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // As a nullable flag, the column holds true, false or NULL; code reading it has to
            // handle the third state rather than treat a missing value as false.
            var bondDuplexSetting = runtimeEntityType.AddProperty(
                "BondDuplexSetting",
                typeof(bool?),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("BondDuplexSetting", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<BondDuplexSetting>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            bondDuplexSetting.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Length limits here mirror the nvarchar column type; a longer string fails at save
            // time on SQL Server, not when it is assigned.
            var bondMacAddress = runtimeEntityType.AddProperty(
                "BondMacAddress",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("BondMacAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<BondMacAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 50,
                nullable: true);
            // The column type is fixed as nvarchar(50), matching maxLength 50 on the property; if
            // one is changed without the other, the two describe different sizes for the same
            // column. nvarchar stores Unicode, so the limit counts characters: a colon-separated
            // MAC address is 17 characters, well within 50.
            bondMacAddress.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            bondMacAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BondMode is free text of up to 50 characters; no set of allowed values is enforced
            // here, so any string that fits is accepted.
            var bondMode = runtimeEntityType.AddProperty(
                "BondMode",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("BondMode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<BondMode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 50,
                nullable: true);
            bondMode.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            bondMode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other strings, BondSlaveOf omits nullable: true, so it is a required
            // column and must be set before saving.
            var bondSlaveOf = runtimeEntityType.AddProperty(
                "BondSlaveOf",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("BondSlaveOf", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<BondSlaveOf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 150);
            // The 150 matches maxLength 150 on the property, three times the width of the
            // 50-character text columns, and without a nullable flag the column is NOT NULL
            // nvarchar(150).
            bondSlaveOf.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            bondSlaveOf.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CurrentlyAttached is another nullable flag with the provider's default column type.
            var currentlyAttached = runtimeEntityType.AddProperty(
                "CurrentlyAttached",
                typeof(bool?),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("CurrentlyAttached", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<CurrentlyAttached>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            currentlyAttached.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DeviceName is optional text, so null is stored as NULL and strings up to 50
            // characters fit.
            var deviceName = runtimeEntityType.AddProperty(
                "DeviceName",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("DeviceName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<DeviceName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 50,
                nullable: true);
            deviceName.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            deviceName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DNSDescription is declared bool? rather than string, so it maps to a flag column
            // with no length limit and no column type annotation.
            var dNSDescription = runtimeEntityType.AddProperty(
                "DNSDescription",
                typeof(bool?),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("DNSDescription", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<DNSDescription>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            dNSDescription.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The gateway is kept as text, so no address format is checked here; a dotted IPv4
            // address is at most 15 characters, well under the 50 allowed.
            var ipv4Gate = runtimeEntityType.AddProperty(
                "IPv4Gate",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("IPv4Gate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<IPv4Gate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 50,
                nullable: true);
            ipv4Gate.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            ipv4Gate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The netmask is also plain text; a dotted mask is at most 15 characters, and nothing
            // here checks that the stored string is a valid mask.
            var ipv4Netmask = runtimeEntityType.AddProperty(
                "IPv4Netmask",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("IPv4Netmask", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<IPv4Netmask>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 50,
                nullable: true);
            ipv4Netmask.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            ipv4Netmask.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IPv6 address and gateway get 100 characters, twice the 50 used for the IPv4 fields.
            var ipv6Address = runtimeEntityType.AddProperty(
                "IPv6Address",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("IPv6Address", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<IPv6Address>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 100,
                nullable: true);
            // A full-form IPv6 address is 8 groups of 4 hex digits plus 7 colons, 4×8+7 = 39
            // characters, which fits the 100 allowed here with room to spare.
            ipv6Address.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            ipv6Address.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IPv6Configuration stays at 50 characters, half the width given to the IPv6 address
            // and gateway columns.
            var ipv6Configuration = runtimeEntityType.AddProperty(
                "IPv6Configuration",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("IPv6Configuration", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<IPv6Configuration>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 50,
                nullable: true);
            ipv6Configuration.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            ipv6Configuration.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IPv6Gate has the same 100-character limit as IPv6Address, and the nvarchar(100)
            // annotation below must stay in step with maxLength 100.
            var ipv6Gate = runtimeEntityType.AddProperty(
                "IPv6Gate",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("IPv6Gate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<IPv6Gate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 100,
                nullable: true);
            ipv6Gate.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            ipv6Gate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The prefix length is stored as text up to 50 characters, so comparisons are string
            // comparisons, not numeric ones.
            var ipv6PrefixLength = runtimeEntityType.AddProperty(
                "IPv6PrefixLength",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("IPv6PrefixLength", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<IPv6PrefixLength>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 50,
                nullable: true);
            // The nvarchar(50) annotation matches maxLength 50 on the property, as for the other
            // 50-character text columns.
            ipv6PrefixLength.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            ipv6PrefixLength.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // datetime2 keeps the full DateTime range and precision; a plain datetime column would
            // reject years before 1753.
            var lastUpdate = runtimeEntityType.AddProperty(
                "LastUpdate",
                typeof(DateTime?),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("LastUpdate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<LastUpdate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            lastUpdate.AddAnnotation("Relational:ColumnType", "datetime2");
            lastUpdate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LinkSpeed is also required, with no nullable flag, though it holds text rather than
            // a number.
            var linkSpeed = runtimeEntityType.AddProperty(
                "LinkSpeed",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("LinkSpeed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<LinkSpeed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 50);
            // Because maxLength is 50 and no nullable flag is passed, this maps to a NOT NULL
            // nvarchar(50) column, so an entity with a null LinkSpeed cannot be stored.
            linkSpeed.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            linkSpeed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as bigint, so the nullable long maps with no narrowing.
            var logicalPort = runtimeEntityType.AddProperty(
                "LogicalPort",
                typeof(long?),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("LogicalPort", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<LogicalPort>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            logicalPort.AddAnnotation("Relational:ColumnType", "bigint");
            logicalPort.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The variable is named mAC but the model uses the string "Mac"; the property, backing
            // field and default column name are all found by that string, not by the variable
            // name.
            var mAC = runtimeEntityType.AddProperty(
                "Mac",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("Mac", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<Mac>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 50,
                nullable: true);
            mAC.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            mAC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ManagedByCloud is an optional flag; null, true and false are all stored as given.
            var managedByCloud = runtimeEntityType.AddProperty(
                "ManagedByCloud",
                typeof(bool?),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("ManagedByCloud", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<ManagedByCloud>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            managedByCloud.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Metrics is a non-nullable int with sentinel 0, so an unset value reads as 0; because
            // it is also the required foreign key, 0 only works if a pool with that key value
            // exists.
            var metrics = runtimeEntityType.AddProperty(
                "Metrics",
                typeof(int),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("Metrics", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<Metrics>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            // Metrics holds a value taken from a pool's key, so it must not be database-generated.
            // When an interface is added through a pool's PhysicalInterfaces collection, change
            // tracking sets Metrics from that pool's key before saving.
            metrics.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PhysicalBasePort is optional text of up to 50 characters, stored as nvarchar(50).
            var physicalBasePort = runtimeEntityType.AddProperty(
                "PhysicalBasePort",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("PhysicalBasePort", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<PhysicalBasePort>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 50,
                nullable: true);
            physicalBasePort.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            physicalBasePort.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SlaveMacAddress has the same 50-character width as Mac and BondMacAddress.
            var slaveMacAddress = runtimeEntityType.AddProperty(
                "SlaveMacAddress",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("SlaveMacAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<SlaveMacAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 50,
                nullable: true);
            slaveMacAddress.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            slaveMacAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Station allows 150 characters, matching BondSlaveOf.
            var station = runtimeEntityType.AddProperty(
                "Station",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("Station", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<Station>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 150,
                nullable: true);
            station.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            station.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VLAN is a nullable long; the bigint annotation below covers the same range as long,
            // so any value stored here comes back unchanged.
            var vLAN = runtimeEntityType.AddProperty(
                "VLAN",
                typeof(long?),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("VLAN", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<VLAN>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            vLAN.AddAnnotation("Relational:ColumnType", "bigint");
            vLAN.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VLANID is text while VLAN above is a bigint; they are separate columns and nothing
            // here keeps them in step.
            var vLANID = runtimeEntityType.AddProperty(
                "VLANID",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("VLANID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<VLANID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 50,
                nullable: true);
            vLANID.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            vLANID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VLANSlaveOf is optional and 50 wide, while BondSlaveOf is required and 150 wide, so
            // the two are not interchangeable.
            var vLANSlaveOf = runtimeEntityType.AddProperty(
                "VLANSlaveOf",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("VLANSlaveOf", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<VLANSlaveOf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 50,
                nullable: true);
            vLANSlaveOf.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            vLANSlaveOf.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property and column name are used exactly as spelled, including the lower-case
            // first letter; the reflection lookups find nothing if the entity property name
            // differs.
            var cloudLevelDesigation = runtimeEntityType.AddProperty(
                "cloudLevelDesigation",
                typeof(bool?),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("cloudLevelDesigation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<cloudLevelDesigation>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            // This is the 29th AddProperty call, matching propertyCount: 29 passed to
            // AddEntityType.
            cloudLevelDesigation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from the iD object that AddProperty returned, so that property must
            // be added first; CreateSkipNavigation1 and CreateSkipNavigation2 later find this same
            // key with FindKey on ID.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // AddKey only registers the key; SetPrimaryKey makes it the identity EF tracks
            // entities by, so two tracked instances with the same ID conflict.
            runtimeEntityType.SetPrimaryKey(key);
            // This non-unique index on Metrics backs the pool foreign key lookups and joins; many
            // interfaces may share one pool value.
            runtimeEntityType.AddIndex(
                new[] { metrics },
                name: null,
                unique: false);

            // The returned type is what the caller passes on as the declaring entity type to the
            // foreign key, skip navigation and annotation methods.
            return runtimeEntityType;
        }

        /// <summary>
        /// The foreign key reuses Metrics as the dependent column and binds it to the principal key
        /// on the pool's own Metrics property, so each interface row's Metrics value must match an
        /// existing pool key value or the insert fails.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required with cascade delete: removing a pool deletes every interface whose Metrics
            // points at it, and an interface cannot be saved without a matching pool.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Metrics") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Metrics") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Adds the pool's PhysicalInterfaces collection as the principal side of this key; it
            // is lazy-loaded, not eagerly included.
            principalEntityType.AddNavigation("PhysicalInterfaces",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<CitrixPhysicalInterface>),
                propertyInfo: typeof(CitrixPool).GetProperty("PhysicalInterfaces", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPool).GetField("<PhysicalInterfaces>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The foreign key is returned with the pool's navigation already attached to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Builds the many-to-many link from an interface to hosts through the join entity; the
        /// join's ID property is taken as the foreign key to this interface's ID, so both must keep
        /// those names for the lookup to resolve.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation1(
            RuntimeEntityType declaringEntityType,
            RuntimeEntityType targetEntityType,
            RuntimeEntityType joinEntityType)
        {
            // The positional true and false are the collection and onDependent flags: the
            // navigation is a collection, and it sits on the principal side of the join's foreign
            // key, because the join entity's ID is what refers back to this interface. The
            // navigation named NetworkPhysicalInterfaces is typed List<CitrixHost>. If
            // FindForeignKey finds no match on the join entity, null reaches AddSkipNavigation, so
            // the join's foreign key to ID has to be added first.
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation(
                "NetworkPhysicalInterfaces",
                targetEntityType,
                joinEntityType.FindForeignKey(
                    new[] { joinEntityType.FindProperty("ID") },
                    declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("ID") }),
                    declaringEntityType),
                true,
                false,
                typeof(List<CitrixHost>),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("NetworkPhysicalInterfaces", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<NetworkPhysicalInterfaces>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse is wired only if the host type already has its PhysicalInterfaces skip
            // navigation; when it is created later, that side must do the pairing, otherwise the
            // two directions are not linked.
            var inverse = targetEntityType.FindSkipNavigation("PhysicalInterfaces");
            if (inverse != null)
            {
                // Both Inverse links are set so each navigation can reach the other; setting only
                // one would leave the host side unaware of this navigation.
                runtimeSkipNavigation.Inverse = inverse;
                inverse.Inverse = runtimeSkipNavigation;
            }

            // The caller gets the navigation whether or not an inverse was found.
            return runtimeSkipNavigation;
        }

        /// <summary>
        /// Same shape as the host link, but targets networks through a separate join entity; the
        /// two methods differ only in navigation name, target list type and join entity.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation2(
            RuntimeEntityType declaringEntityType,
            RuntimeEntityType targetEntityType,
            RuntimeEntityType joinEntityType)
        {
            // The join lookup by ID is the same as in CreateSkipNavigation1, but it runs on a
            // different join entity, so the foreign key found is that join's link to this
            // interface, not the host join's.
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation(
                "PhysicalInterfacesNetworks",
                targetEntityType,
                joinEntityType.FindForeignKey(
                    new[] { joinEntityType.FindProperty("ID") },
                    declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("ID") }),
                    declaringEntityType),
                true,
                false,
                typeof(List<CitrixNetwork>),
                propertyInfo: typeof(CitrixPhysicalInterface).GetProperty("PhysicalInterfacesNetworks", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalInterface).GetField("<PhysicalInterfacesNetworks>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Both targets name their inverse PhysicalInterfaces, so renaming it on either the
            // host or the network type breaks the pairing here silently, since a null result is
            // just skipped.
            var inverse = targetEntityType.FindSkipNavigation("PhysicalInterfaces");
            if (inverse != null)
            {
                // As with the host link, both sides are pointed at each other so the pair is
                // symmetric.
                runtimeSkipNavigation.Inverse = inverse;
                inverse.Inverse = runtimeSkipNavigation;
            }

            // Returned whether or not the network side had an inverse to pair with.
            return runtimeSkipNavigation;
        }

        /// <summary>
        /// Maps the entity to the dbo.CitrixPhysicalInterface table; the null function, query and
        /// view entries mean it is read only from that table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the entity is not mapped to a database function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together give the mapped table dbo.CitrixPhysicalInterface;
            // renaming the table means changing both lines here and the database.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            // A null SqlQuery means no raw SQL query defines this entity's rows.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "CitrixPhysicalInterface");
            // Null view name and view schema mean no view mapping is set alongside the table.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSwitches", false);
        }
    }
}
