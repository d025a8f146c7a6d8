/*
 * Describes how the SubnetIpv6Cidr class maps to a relational table in a runtime model, so that
 * Entity Framework Core can use it without building the model from configuration at startup.
 * Create registers five scalar properties, an int identity primary key, and an index on SubnetId.
 * CreateForeignKey1 then ties SubnetId to the principal's key and adds the collection navigation
 * on AwsSubnet. CreateAnnotations sets the table and schema mapping. Create must run for this type
 * and its principal before CreateForeignKey1, because that method looks up properties and keys by
 * name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain.AWS.EC2;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Infrastructure.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class SubnetIpv6CidrEntityType
    {
        public SubnetIpv6CidrEntityType()
        {
        }

        /// <summary>
        /// Builds the entity type inside the given model and returns it with its properties, key
        /// and index in place. Foreign keys and table annotations are added later, by the other two
        /// methods.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts pre-size the type's collections and should match what is added below:
            // five properties, one key, one unnamed index and the single foreign key from
            // CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AWS.EC2.SubnetIpv6Cidr",
                typeof(SubnetIpv6Cidr),
                baseEntityType,
                propertyCount: 5,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // PreferField makes EF read and write the backing field, found by reflection under its
            // fixed name, instead of calling the property. If the property stops being an
            // auto-property, GetField returns null. Sentinel 0 marks the key as unset, so a new
            // entity with id 0 gets its value from the database. After save, any change to this
            // key throws.
            var subnetIpv6CidrId = runtimeEntityType.AddProperty(
                "SubnetIpv6CidrId",
                typeof(int),
                propertyInfo: typeof(SubnetIpv6Cidr).GetProperty("SubnetIpv6CidrId", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(SubnetIpv6Cidr).GetField("<SubnetIpv6CidrId>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            subnetIpv6CidrId.AddAnnotation("Relational:ColumnName", "SubnetIpv6CidrId");
            // Ties the OnAdd generation above to a SQL Server identity column.
            subnetIpv6CidrId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Plain required int holding the foreign key value. No generation is configured, so
            // its value must come from the application or from relationship fixup through the
            // navigation.
            var subnetId = runtimeEntityType.AddProperty(
                "SubnetId",
                typeof(int),
                propertyInfo: typeof(SubnetIpv6Cidr).GetProperty("SubnetId", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(SubnetIpv6Cidr).GetField("<SubnetId>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            subnetId.AddAnnotation("Relational:ColumnName", "SubnetId");
            subnetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string column of at most 50 characters.
            var cidrBlock = runtimeEntityType.AddProperty(
                "CidrBlock",
                typeof(string),
                propertyInfo: typeof(SubnetIpv6Cidr).GetProperty("CidrBlock", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(SubnetIpv6Cidr).GetField("<CidrBlock>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            cidrBlock.AddAnnotation("Relational:ColumnName", "CidrBlock");
            cidrBlock.AddAnnotation("COLUMN_ANNOTATION", "STRING_COLUMN_VALUE");
            cidrBlock.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Without nullable: false this is still a non-nullable DateTime. DateTime.MinValue,
            // the default, is the value EF treats as not set.
            var createdOn = runtimeEntityType.AddProperty(
                "CreatedOn",
                typeof(DateTime),
                propertyInfo: typeof(SubnetIpv6Cidr).GetProperty("CreatedOn", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(SubnetIpv6Cidr).GetField("<CreatedOn>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            createdOn.AddAnnotation("Relational:ColumnName", "CreatedOn");
            createdOn.AddAnnotation("COLUMN_ANNOTATION", "DATE_COLUMN_VALUE");
            createdOn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ipv6CidrBlockState = runtimeEntityType.AddProperty(
                "Ipv6CidrBlockState",
                typeof(string),
                propertyInfo: typeof(SubnetIpv6Cidr).GetProperty("Ipv6CidrBlockState", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(SubnetIpv6Cidr).GetField("<Ipv6CidrBlockState>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            ipv6CidrBlockState.AddAnnotation("Relational:ColumnName", "Ipv6CidrBlockState");
            ipv6CidrBlockState.AddAnnotation("COLUMN_ANNOTATION", "STRING_COLUMN_VALUE");
            ipv6CidrBlockState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column key on SubnetIpv6CidrId is the type's only key and becomes its
            // primary key.
            var key = runtimeEntityType.AddKey(
                new[] { subnetIpv6CidrId });
            runtimeEntityType.SetPrimaryKey(key);

            // Indexes the foreign key column so lookups by subnet, and cascade deletes, do not
            // scan the table.
            var index = runtimeEntityType.AddIndex(
                new[] { subnetId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the required, cascading relationship from this type's SubnetId to the principal,
        /// and returns the foreign key. Both entity types must already exist in the model.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindKey must find a key on the principal made of exactly its SubnetId property. If
            // no such key exists, it returns null rather than a key. With Cascade, deleting a
            // subnet deletes its rows here.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SubnetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("SubnetId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation sits on the principal (onDependent: false) as a List of these
            // entities, read from the AwsSubnet class. No navigation back to the subnet is added
            // on this side.
            var subnet1 = principalEntityType.AddNavigation("Subnet1",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<SubnetIpv6Cidr>),
                propertyInfo: typeof(AwsSubnet).GetProperty("Subnet1", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(AwsSubnet).GetField("<Subnet1>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping to the table SubnetIpv6Cidr under a fixed schema name. The
        /// null entries state outright that the type maps to no function, SQL query or view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "SCHEMA_NAME");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SubnetIpv6Cidr");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("TABLE_ANNOTATION", false);
        }
    }
}
