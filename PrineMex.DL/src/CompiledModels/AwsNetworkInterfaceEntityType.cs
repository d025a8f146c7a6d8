/*
 * Describes to Entity Framework Core, as a prebuilt runtime model, how the network interface
 * entity maps to the SQL Server table dbo.AwsNric. Create registers the entity type with its 18
 * scalar properties, their column names and SQL types, the Id primary key and an index on
 * InstanceId, and returns the type for the other two methods. CreateForeignKey1 then ties
 * InstanceId to the Id key of the principal Instance entity type and gives Instance a collection
 * navigation to these rows. It finds both properties by name, so Create must already have run for
 * both entity types. CreateAnnotations finishes by setting the schema and table mapping.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain.AWS.EC2;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The class keeps no state of its own. Its three static methods share data only through the
    /// RuntimeModel and RuntimeEntityType objects passed into them.
    /// </summary>
    [EntityFrameworkInternal]
    public class AwsNetworkInterfaceEntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can pass the same object to CreateForeignKey1
        /// and CreateAnnotations. baseEntityType stays null unless the type is placed in an
        /// inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts agree with what this type receives. Eighteen AddProperty calls, one
            // AddKey and one AddIndex follow, and CreateForeignKey1 adds the one foreign key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AWS.EC2.AwsNetworkInterface",
                typeof(AwsNetworkInterface),
                baseEntityType,
                propertyCount: 18,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is a database identity. With ValueGenerated.OnAdd and sentinel 0, an entity added
            // with Id still 0 counts as unset, so the INSERT leaves the column out and SQL Server
            // assigns the number, which EF writes back onto the object after SaveChanges.
            // PropertySaveBehavior.Throw makes any change to Id after that raise an exception
            // instead of updating the key.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsNetworkInterface).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The column name is ID, not the property name. Queries and raw SQL see only the names
            // given in these Relational:ColumnName annotations.
            id.AddAnnotation("Relational:ColumnName", "ID");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each property is bound to both its public property and its backing field. EF Core's
            // default access mode reads and writes through the field, so entity setter logic does
            // not run when rows are loaded.
            var awsLastScanned = runtimeEntityType.AddProperty(
                "AWSLastScanned",
                typeof(DateTime?),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("AWSLastScanned", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsNetworkInterface).GetField("<AWSLastScanned>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            awsLastScanned.AddAnnotation("Relational:ColumnName", "AWSLastScanned");
            awsLastScanned.AddAnnotation("Relational:ColumnType", "datetime");
            // Setting the strategy to None on each non-key property keeps SQL Server from applying
            // identity or any other generation to these columns.
            awsLastScanned.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Where a Relational:ColumnType annotation is present, as nvarchar(50) here, it sets
            // the database type. maxLength is kept alongside it as model metadata.
            var availabilityZone = runtimeEntityType.AddProperty(
                "AvailabilityZone",
                typeof(string),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("AvailabilityZone", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsNetworkInterface).GetField("<AvailabilityZone>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            availabilityZone.AddAnnotation("Relational:ColumnName", "AvailabilityZone");
            availabilityZone.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            availabilityZone.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // InstanceId is the foreign key to the owning instance. It binds to the hand-named
            // field instanceId rather than an auto-property backing field, as SourceDestCheck, Vpc
            // and Type also do. The field is found by a string lookup, so renaming it in the
            // entity class is not caught at compile time.
            var instanceId = runtimeEntityType.AddProperty(
                "InstanceId",
                typeof(int),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("InstanceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsNetworkInterface).GetField("instanceId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // The value is stored in the column named columb64, and any SQL written against this
            // table must use that name.
            instanceId.AddAnnotation("Relational:ColumnName", "columb64");
            instanceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var macAddress = runtimeEntityType.AddProperty(
                "MacAddress",
                typeof(string),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("MacAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsNetworkInterface).GetField("<MacAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            // Column names are taken exactly as written. MACAddress here, and lastUpdated and
            // sourceDestCheck below, differ in case from their properties.
            macAddress.AddAnnotation("Relational:ColumnName", "MACAddress");
            macAddress.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            macAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsNetworkInterface).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            name.AddAnnotation("Relational:ColumnName", "Name");
            name.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // NetworkInterfaceId has no max length and no column type, so the SQL Server provider
            // maps it to nvarchar(max).
            var networkInterfaceId = runtimeEntityType.AddProperty(
                "NetworkInterfaceId",
                typeof(string),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("NetworkInterfaceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsNetworkInterface).GetField("<NetworkInterfaceId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            networkInterfaceId.AddAnnotation("Relational:ColumnName", "NetworkInterfaceId");
            networkInterfaceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastUpdated and SourceDestCheck are nullable booleans. In the nullable bit column,
            // null stays distinct from false.
            var lastUpdated = runtimeEntityType.AddProperty(
                "LastUpdated",
                typeof(bool?),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("LastUpdated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsNetworkInterface).GetField("<LastUpdated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lastUpdated.AddAnnotation("Relational:ColumnName", "lastUpdated");
            lastUpdated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var sourceDestCheck = runtimeEntityType.AddProperty(
                "SourceDestCheck",
                typeof(bool?),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("SourceDestCheck", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsNetworkInterface).GetField("sourceDestCheck", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            sourceDestCheck.AddAnnotation("Relational:ColumnName", "sourceDestCheck");
            sourceDestCheck.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The variable is named created but maps the AwsCreatedDate property. Because DateTime
            // is not nullable here, the sentinel is default(DateTime), which EF treats as the
            // value meaning not set.
            var created = runtimeEntityType.AddProperty(
                "AwsCreatedDate",
                typeof(DateTime),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("AwsCreatedDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsNetworkInterface).GetField("<AwsCreatedDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            created.AddAnnotation("Relational:ColumnName", "AwsCreatedDate");
            created.AddAnnotation("Relational:ColumnType", "datetime");
            created.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var vpc = runtimeEntityType.AddProperty(
                "Vpc",
                typeof(string),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("Vpc", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsNetworkInterface).GetField("vpc", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            vpc.AddAnnotation("Relational:ColumnName", "VPC");
            vpc.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            vpc.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status is the only string property not marked nullable, so the model treats its
            // column as NOT NULL. Saving a null Status is rejected by the database.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(string),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsNetworkInterface).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            status.AddAnnotation("Relational:ColumnName", "Status");
            status.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var subnetId = runtimeEntityType.AddProperty(
                "SubnetId",
                typeof(string),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("SubnetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsNetworkInterface).GetField("<SubnetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            subnetId.AddAnnotation("Relational:ColumnName", "SubnetId");
            subnetId.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            subnetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property name starts in lower case and GetProperty matches case exactly, so the
            // entity must keep the name ipv6Addresses. The column is named Ipv6Addresses.
            var ipv6Addresses = runtimeEntityType.AddProperty(
                "ipv6Addresses",
                typeof(string),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("ipv6Addresses", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsNetworkInterface).GetField("<ipv6Addresses>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            ipv6Addresses.AddAnnotation("Relational:ColumnName", "Ipv6Addresses");
            ipv6Addresses.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            ipv6Addresses.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var addressAssociationAllocationId = runtimeEntityType.AddProperty(
                "AddressAssociationAllocationId",
                typeof(string),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("AddressAssociationAllocationId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsNetworkInterface).GetField("<AddressAssociationAllocationId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            addressAssociationAllocationId.AddAnnotation("Relational:ColumnName", "addressAssociationAllocationId");
            addressAssociationAllocationId.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            addressAssociationAllocationId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsNetworkInterface).GetField("type", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            type.AddAnnotation("Relational:ColumnName", "Type");
            type.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsNetworkInterface).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            description.AddAnnotation("Relational:ColumnName", "Description");
            description.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var privateIpAddress = runtimeEntityType.AddProperty(
                "PrivateIpAddress",
                typeof(string),
                propertyInfo: typeof(AwsNetworkInterface).GetProperty("PrivateIpAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsNetworkInterface).GetField("<PrivateIpAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            privateIpAddress.AddAnnotation("Relational:ColumnName", "PrivateIpAddress");
            privateIpAddress.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            privateIpAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key covers Id alone. Making it the primary key lets change tracking identify
            // each row by Id, and it is the key that other relationships find through FindKey.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index covers InstanceId, so its name comes from conventions. It serves
            // the lookup of all interfaces for one instance, the path that the foreign key and
            // cascade delete use.
            runtimeEntityType.AddIndex(
                new[] { instanceId });

            // The returned type already holds every property, the key and the index. The foreign
            // key and table annotations are still missing until the two methods below run.
            return runtimeEntityType;
        }

        /// <summary>
        /// Must run after Create for both this type and the principal, because it looks up
        /// InstanceId and the principal's Id key by name. If either name were missing, FindProperty
        /// or FindKey would yield null here.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The relationship is required and uses Cascade. EF deletes tracked interfaces when
            // their instance is deleted, and an interface cannot be saved without an InstanceId
            // pointing at an existing key.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("InstanceId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation lives on the principal (onDependent: false) as a List of interfaces
            // on Instance. No navigation from an interface back to its instance is added here, so
            // that direction is reached only through InstanceId.
            principalEntityType.AddNavigation("awsNetworkInterface",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AwsNetworkInterface>),
                propertyInfo: typeof(Instance).GetProperty("awsNetworkInterface", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Instance).GetField("<awsNetworkInterface>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The caller receives the foreign key. It is already attached to both entity types
            // through AddForeignKey and AddNavigation.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Runs once the type exists and sets its relational mapping. The null function, SQL query
        /// and view entries leave the type mapped only to the table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Rows live in dbo.AwsNric. The table name differs from the entity class name, so SQL
            // against the database must use this name.
            runtimeEntityType.AddAnnotation("Relational:TableName", "AwsNric");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, the SQL Server provider gets the generated Id
            // after an insert by another statement form. This works on tables that have triggers,
            // where a plain OUTPUT clause is not allowed.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
