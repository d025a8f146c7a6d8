/*
 * Tells Entity Framework Core at runtime how the NetworkInterface domain type maps to the
 * dbo.NetworkInterface table on SQL Server. Create registers the entity type with its 18 scalar
 * properties, its primary key and three indexes. The three CreateForeignKey methods then link it
 * to a virtual machine, a network security group and a resource group, and add the matching
 * collection or reference navigations. CreateAnnotations attaches the table-level mapping. The
 * foreign-key methods look columns and keys up by name, so Create must have run on this type, and
 * each principal must already have its AzureBaseTypeId key, before they are called.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore.Query.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.ValueGeneration.Internal;
using Microsoft.EntityFrameworkCore.Diagnostics.Internal;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.Update.Internal;
using System.Net.NetworkInformation;
using System.Text.Json;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static builders and keeps no state between calls; every method works on the
    /// RuntimeModel objects passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class NetworkInterfaceEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and returns it, so the caller can later pass it to the
        /// foreign-key and annotation methods. When baseEntityType is left null, the type is
        /// registered without an EF base type, even though its CLR members come from
        /// NetworkInterfaceBase and AzureBaseType.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts declare what the type will hold and should agree with what this file
            // adds: 18 properties, 3 foreign keys, 3 unnamed indexes and 1 key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureScanning.NetworkInterface",
                typeof(global::PrineMex.Domain.AzureScanning.NetworkInterface),
                baseEntityType,
                propertyCount: 18,
                navigationCount: 2,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // Surrogate key, declared on AzureBaseType. ValueGenerated.OnAdd with sentinel 0 means
            // an entity whose id is still 0 counts as new, and the database supplies the value on
            // insert. PropertySaveBehavior.Throw makes saving fail if the id is changed after the
            // row exists. DeclaredOnly binding means the lookup type must be the class that
            // declares the member; if the property moved to another class, GetProperty would
            // return null.
            var azureBaseTypeId = runtimeEntityType.AddProperty(
                "AzureBaseTypeId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("AzureBaseTypeId", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<AzureBaseTypeId>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps the key to a SQL Server IDENTITY column, which produces the value promised by
            // ValueGenerated.OnAdd; every other property in this file opts out with None.
            azureBaseTypeId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // PropertyAccessMode.Property makes EF read and write through the public getter and
            // setter rather than the auto-property backing field, so any logic in those accessors
            // runs when entities are loaded or saved. The length of 500 agrees with the
            // nvarchar(500) column type set below.
            var availabilityZone = runtimeEntityType.AddProperty(
                "AvailabilityZone",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetProperty("AvailabilityZone", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetField("<AvailabilityZone>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.Property,
                nullable: true,
                maxLength: 500);
            // The column name is stated explicitly here rather than left to be derived from the
            // property name.
            availabilityZone.AddAnnotation("Relational:ColumnName", "AvailabilityZone");
            availabilityZone.AddAnnotation("Relational:ColumnType", "nvarchar(500)");
            availabilityZone.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable flag is passed, so AzureType maps to a NOT NULL column and a row with a
            // null value cannot be stored.
            var azureType = runtimeEntityType.AddProperty(
                "AzureType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("AzureType", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<AzureType>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                maxLength: 500);
            azureType.AddAnnotation("Relational:ColumnType", "nvarchar(500)");
            azureType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable foreign key to an AzureVirtualMachine row (see CreateForeignKey1); null
            // means the interface references no virtual machine.
            var azureVirtualMachineId = runtimeEntityType.AddProperty(
                "AzureVirtualMachineId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterface).GetProperty("AzureVirtualMachineId", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterface).GetField("<AzureVirtualMachineId>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            azureVirtualMachineId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Follows the same rules as AvailabilityZone: it is read and written through the
            // property and holds at most 500 characters.
            var dNSName = runtimeEntityType.AddProperty(
                "DNSName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetProperty("DNSName", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetField("<DNSName>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.Property,
                nullable: true,
                maxLength: 500);
            dNSName.AddAnnotation("Relational:ColumnName", "DNSName");
            dNSName.AddAnnotation("Relational:ColumnType", "nvarchar(500)");
            dNSName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Addresses are stored as plain text capped at 100 characters, not as a binary address
            // type, so no format is checked at this layer.
            var innerIpAddress = runtimeEntityType.AddProperty(
                "InnerIpAddress",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetProperty("InnerIpAddress", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetField("<InnerIpAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 100);
            innerIpAddress.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            innerIpAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ipAddress = runtimeEntityType.AddProperty(
                "IpAddress",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetProperty("IpAddress", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetField("<IpAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 100);
            ipAddress.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            ipAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ipv6Address = runtimeEntityType.AddProperty(
                "IpV6Address",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetProperty("IpV6Address", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetField("<IpV6Address>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 100);
            ipv6Address.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            ipv6Address.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable flags map to NOT NULL columns; the sentinel false is simply the CLR
            // default for bool.
            var isPrimary = runtimeEntityType.AddProperty(
                "IsPrimary",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetProperty("IsPrimary", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetField("<IsPrimary>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: false);
            isPrimary.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var isPrivate = runtimeEntityType.AddProperty(
                "IsPrivate",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetProperty("IsPrivate", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetField("<IsPrivate>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: false);
            isPrivate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var isPublic = runtimeEntityType.AddProperty(
                "IsPublic",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetProperty("IsPublic", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetField("<IsPublic>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: false);
            isPublic.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the bool flags around it, this is a nullable string of at most 20 characters.
            var isVmAttach = runtimeEntityType.AddProperty(
                "IsVmAttach",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetProperty("IsVmAttach", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetField("<IsVmAttach>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 20);
            isVmAttach.AddAnnotation("Relational:ColumnType", "nvarchar(20)");
            isVmAttach.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required column limited to 255 characters, bound to the member declared on
            // AzureBaseType.
            var location = runtimeEntityType.AddProperty(
                "Location",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("Location", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<Location>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                maxLength: 255);
            location.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            location.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable foreign key to a NetworkSecurityGroup row (see CreateForeignKey2), given an
            // explicit column name and its own index below.
            var networkSecurityGroupId = runtimeEntityType.AddProperty(
                "NetworkSecurityGroupId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetProperty("NetworkSecurityGroupId", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetField("<NetworkSecurityGroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            networkSecurityGroupId.AddAnnotation("Relational:ColumnName", "NetworkSecurityGroupId");
            networkSecurityGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ownerTenant = runtimeEntityType.AddProperty(
                "OwnerTenant",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("OwnerTenant", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<OwnerTenant>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 50);
            ownerTenant.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            ownerTenant.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var publicIpAddress = runtimeEntityType.AddProperty(
                "PublicIpAddress",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("PublicIpAddress", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<PublicIpAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 50);
            publicIpAddress.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            publicIpAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int foreign key to the owning resource group (see CreateForeignKey3),
            // so every row must reference one.
            var resourceGroupId = runtimeEntityType.AddProperty(
                "ResourceGroupId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterface).GetProperty("ResourceGroupId", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterface).GetField("<ResourceGroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: 0);
            resourceGroupId.AddAnnotation("Relational:ColumnName", "ResourceGroupId");
            resourceGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Mapped as a single nullable string stored in an nvarchar(max) column and accessed
            // through the property's getter and setter.
            var primitiveCollection = runtimeEntityType.AddProperty(
                "vmIpAddresses",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetProperty("vmIpAddresses", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureBaseType).GetField("<vmIpAddresses>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.Property,
                nullable: true,
                maxLength: 2000);
            primitiveCollection.AddAnnotation("Relational:ColumnName", "vmIpAddresses");
            primitiveCollection.AddAnnotation("Relational:ColumnType", "nvarchar(max)");
            primitiveCollection.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Primary key on the identity column. The foreign-key methods below find each
            // principal's key the same way, by passing FindKey the principal's AzureBaseTypeId
            // property.
            var key = runtimeEntityType.AddKey(
                new[] { azureBaseTypeId });
            runtimeEntityType.SetPrimaryKey(key);
            // There is one index per foreign-key column, so looking up a VM's, security group's or
            // resource group's interfaces can use an index; all three are unnamed, matching
            // unnamedIndexCount.
            runtimeEntityType.AddIndex(new[] { azureVirtualMachineId });
            runtimeEntityType.AddIndex(new[] { networkSecurityGroupId });
            var iX_NetworkInterface_ResourceGroupId = runtimeEntityType.AddIndex(
                new[] { resourceGroupId });

            // The returned type still lacks its foreign keys and table annotations; the methods
            // below add them.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AzureVirtualMachineId to the primary key of the principal type, whose navigation
        /// shows it to be AzureVirtualMachine. declaringEntityType must be the type returned by
        /// Create. With ClientSetNull, deleting a VM sets AzureVirtualMachineId to null on the
        /// interfaces EF is tracking instead of deleting them.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AzureVirtualMachineId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AzureBaseTypeId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Adds the collection AzureVirtualMachine.NetworkInterfaces on the principal side
            // (onDependent false); no navigation back to the VM is added on the interface here.
            principalEntityType.AddNavigation(
                "NetworkInterfaces",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.AzureScanning.NetworkInterface>),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureVirtualMachine).GetProperty("NetworkInterfaces", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureVirtualMachine).GetField("<NetworkInterfaces>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links NetworkSecurityGroupId to a NetworkSecurityGroup's key with the same optional,
        /// ClientSetNull rule as the VM link: removing a tracked security group nulls the column on
        /// tracked interfaces rather than deleting them.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("NetworkSecurityGroupId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AzureBaseTypeId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Unlike the other two links, the navigation here is a reference on the dependent side
            // (onDependent true), NetworkInterfaceBase.networkSecurityGroup; no collection is
            // added to the security group.
            declaringEntityType.AddNavigation(
                "networkSecurityGroup",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.AzureScanning.NetworkSecurityGroup),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetProperty("networkSecurityGroup", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.NetworkInterfaceBase).GetField("<networkSecurityGroup>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links ResourceGroupId to a ResourceGroup's key. required true matches the non-nullable
        /// int column, and DeleteBehavior.Cascade makes EF delete the tracked interfaces of a
        /// resource group when that group is deleted.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ResourceGroupId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AzureBaseTypeId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Adds ResourceGroup.NetworkInterfaces as the collection side. Both principals expose
            // a navigation with this name, which works because each navigation belongs to a
            // different entity type.
            principalEntityType.AddNavigation(
                "NetworkInterfaces",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.AzureScanning.NetworkInterface>),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.ResourceGroup).GetProperty("NetworkInterfaces", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.ResourceGroup).GetField("<NetworkInterfaces>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets table-level mapping on the entity type returned by Create, placing its rows in
        /// dbo.NetworkInterface.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view entries mean the type maps only to the table,
            // never to a function, a raw query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "NetworkInterface");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False tells the SQL Server provider not to put an OUTPUT clause in the statements
            // that save this table, so generated identity values are read back another way. This
            // matters for tables with triggers, which do not allow a plain OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
