/*
 * Describes the EC2 IpAddress entity to Entity Framework Core as runtime metadata, so the model
 * can be used without building it from conventions at startup. Create registers the entity type
 * with its five properties, primary key and one index. CreateForeignKey1 must run after Create has
 * been called for both IpAddress and AwsNetworkInterface, because it looks up their properties and
 * key by name. It then links the two types and adds the IpAddresses collection on the interface.
 * CreateAnnotations maps the type to the dbo.IpAddresses table.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.ValueGeneration;
    using PrineMex.Domain.AWS.EC2;

    [EntityFrameworkInternal]
    public class IpAddressEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType match what the rest of this file adds: five
        /// AddProperty calls, one key, one index and one foreign key. If members are added or
        /// removed, these counts need to change with them.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AWS.EC2.IpAddress",
                typeof(PrineMex.Domain.AWS.EC2.IpAddress),
                baseEntityType,
                propertyCount: 5,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // A sentinel of 0 together with ValueGenerated.OnAdd means an Id of 0 is read as "not
            // set". For example, a new IpAddress with Id 0 is inserted without an Id, and the
            // identity column supplies one. PropertySaveBehavior.Throw makes changing Id on an
            // entity that is already saved raise an error instead of writing the new value.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.IpAddress).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.IpAddress).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);

            id.AddAnnotation("Relational:ColumnName", "Id");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // InterfaceId has no value generation, so the caller must set it to the Id of an
            // existing interface. CreateForeignKey1 finds this property by its name,
            // "InterfaceId".
            var interfaceId = runtimeEntityType.AddProperty(
                "InterfaceId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.IpAddress).GetProperty("InterfaceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.IpAddress).GetField("<InterfaceId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);

            // The CLR property is InterfaceId, but the column is AwsNetworkInterfaceId, so raw SQL
            // has to use the column name.
            interfaceId.AddAnnotation("Relational:ColumnName", "AwsNetworkInterfaceId");
            interfaceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var privateIpAddress = runtimeEntityType.AddProperty(
                "PrivateIpAddress",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.IpAddress).GetProperty("PrivateIpAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.IpAddress).GetField("<PrivateIpAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);

            privateIpAddress.AddAnnotation("Relational:ColumnName", "PrivateIpAddress");
            privateIpAddress.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            privateIpAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PreferField makes EF read and write the compiler backing field directly, so any
            // logic in the property accessors is bypassed when entities are loaded or saved. The
            // sentinel is default(DateTime).
            var createdAt = runtimeEntityType.AddProperty(
                "CreatedAt",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.IpAddress).GetProperty("CreatedAt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.IpAddress).GetField("<CreatedAt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            createdAt.AddAnnotation("Relational:ColumnName", "CreatedAt");
            createdAt.AddAnnotation("Relational:ColumnType", "datetime");
            createdAt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No backing field is supplied for this property, unlike the others in this file.
            var primaryAddressType = runtimeEntityType.AddProperty(
                "PrimaryAddressType",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.IpAddress).GetProperty("PrimaryAddressType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: null,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 50);

            primaryAddressType.AddAnnotation("Relational:ColumnName", "PrimaryAddressType");
            primaryAddressType.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            primaryAddressType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on InterfaceId backs the foreign key that CreateForeignKey1 adds
            // over the same column.
            var index = runtimeEntityType.AddIndex(
                new[] { interfaceId });

            return runtimeEntityType;
        }

        /// <summary>
        /// The principal must already have a key on its Id property, because FindKey looks that key
        /// up. Because the key is required and deletes cascade, deleting an AwsNetworkInterface row
        /// also deletes its IpAddresses rows. Every IpAddress must point at an existing interface.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(
                new[] { declaringEntityType.FindProperty("InterfaceId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent is false, so the navigation is added to AwsNetworkInterface as a List of
            // IpAddress. No navigation from IpAddress back to the interface is defined here.
            var ipAddresses = principalEntityType.AddNavigation(
                "IpAddresses",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<PrineMex.Domain.AWS.EC2.IpAddress>),
                propertyInfo: typeof(PrineMex.Domain.AWS.EC2.AwsNetworkInterface).GetProperty("IpAddresses", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.AWS.EC2.AwsNetworkInterface).GetField("<IpAddresses>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view annotations leave the entity mapped only to the
            // table. The IsTableExcludedFromMigrations value of false keeps the table under
            // migrations.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "IpAddresses");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
