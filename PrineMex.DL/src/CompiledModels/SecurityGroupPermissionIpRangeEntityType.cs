/*
 * Describes to Entity Framework Core's runtime model how the SecurityGroupPermissionIpRange domain
 * class maps to the dbo.AmazonSecurityGroupPermissionIpRanges table on SQL Server. Create
 * registers the entity type with its five properties, primary key and index. CreateForeignKey1
 * then ties it to a principal entity type through SecurityGroupPermissionKey and gives
 * SecurityGroupPermission a collection navigation to its ranges. CreateAnnotations sets the table
 * and schema. Create has to run before CreateForeignKey1, because the foreign key looks up a
 * property by name that only Create adds.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using DL = PrineMex.DL;
using Domain = PrineMex.Domain;
namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class SecurityGroupPermissionIpRangeEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts match what this class adds: five properties, one key and one unnamed
            // index here, plus the single foreign key from CreateForeignKey1. Keep them in step
            // when a member is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AWS.EC2.SecurityGroupPermissionIpRange",
                typeof(Domain.AWS.EC2.SecurityGroupPermissionIpRange),
                baseEntityType,
                propertyCount: 5,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each property is bound both to its public property and to its auto-property backing
            // field, so EF Core can set values without calling a setter. AssetKey is filled on
            // insert, and its sentinel of 0 marks it as unset. For example, a new range with
            // AssetKey 0 gets a value from the database. Because afterSaveBehavior is Throw,
            // changing the key of a saved row raises an exception on the next save.
            var assetKey = runtimeEntityType.AddProperty(
                "AssetKey",
                typeof(int),
                propertyInfo: typeof(Domain.AWS.EC2.SecurityGroupPermissionIpRange).GetProperty("AssetKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Domain.AWS.EC2.SecurityGroupPermissionIpRange).GetField("<AssetKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The CLR name AssetKey differs from the column name, so queries and migrations use
            // SecurityGroupPermissionIpRangeKey.
            assetKey.AddAnnotation("Relational:ColumnName", "SecurityGroupPermissionIpRangeKey");
            assetKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // This is the foreign key column. It is never generated, so the caller or navigation
            // fixup must supply it, and 0 counts as unset.
            var securityGroupPermissionKey = runtimeEntityType.AddProperty(
                "SecurityGroupPermissionKey",
                typeof(int),
                propertyInfo: typeof(Domain.AWS.EC2.SecurityGroupPermissionIpRange).GetProperty("SecurityGroupPermissionKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Domain.AWS.EC2.SecurityGroupPermissionIpRange).GetField("<SecurityGroupPermissionKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            securityGroupPermissionKey.AddAnnotation("Relational:ColumnName", "SecurityGroupPermissionKey");
            securityGroupPermissionKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CidrIp may be null and is limited to 50 characters. A longer value is rejected by
            // SQL Server when saving.
            var cidrIp = runtimeEntityType.AddProperty(
                "CidrIp",
                typeof(string),
                propertyInfo: typeof(Domain.AWS.EC2.SecurityGroupPermissionIpRange).GetProperty("CidrIp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Domain.AWS.EC2.SecurityGroupPermissionIpRange).GetField("<CidrIp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50);
            cidrIp.AddAnnotation("Relational:ColumnName", "CidrIp");
            cidrIp.AddAnnotation("Relational:ColumnType", "nvarchar");
            cidrIp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Description may be null and is capped at 255 characters.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(Domain.AWS.EC2.SecurityGroupPermissionIpRange).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Domain.AWS.EC2.SecurityGroupPermissionIpRange).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 255);
            description.AddAnnotation("Relational:ColumnName", "Description");
            description.AddAnnotation("Relational:ColumnType", "nvarchar");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The DateTime is stored in a SQL Server date column, which holds no time of day. For
            // example, 14:30 on a given day reads back as midnight of that day.
            var lastModified = runtimeEntityType.AddProperty(
                "LastModified",
                typeof(DateTime),
                propertyInfo: typeof(Domain.AWS.EC2.SecurityGroupPermissionIpRange).GetProperty("LastModified", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Domain.AWS.EC2.SecurityGroupPermissionIpRange).GetField("<LastModified>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            lastModified.AddAnnotation("Relational:ColumnName", "LastModified");
            lastModified.AddAnnotation("Relational:ColumnType", "date");
            lastModified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is AssetKey alone, so each range row is identified independently of
            // its parent permission.
            var key = runtimeEntityType.AddKey(
                new[] { assetKey });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on the foreign key column supports lookups of all ranges
            // belonging to one permission.
            var index = runtimeEntityType.AddIndex(
                new[] { securityGroupPermissionKey });

            return runtimeEntityType;
        }

        /// <summary>
        /// The range is the dependent side and points at the principal's AssetKey key. The !
        /// operators only silence nullable warnings, so a missing property or key is not caught at
        /// this point. The relationship is required and non-unique, which allows many ranges per
        /// permission, and Cascade deletes the ranges together with their permission.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SecurityGroupPermissionKey")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AssetKey")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The navigation is added only on the principal, as
            // SecurityGroupPermission.SecurityGroupPermissionIpRanges. The range type gets no
            // reference back to its permission.
            var securityGroupPermissionIpRanges = principalEntityType.AddNavigation("SecurityGroupPermissionIpRanges",
                runtimeForeignKey,
                onDependent: false,
                typeof(ICollection<Domain.AWS.EC2.SecurityGroupPermissionIpRange>),
                propertyInfo: typeof(Domain.AWS.EC2.SecurityGroupPermission).GetProperty("SecurityGroupPermissionIpRanges", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Domain.AWS.EC2.SecurityGroupPermission).GetField("\u003CSecurityGroupPermissionIpRanges\u003Ek__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// The null function, SQL query and view annotations leave the entity mapped only to its
        /// table, which sits in the dbo schema.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AmazonSecurityGroupPermissionIpRanges");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("RelationalModel:RootEntityType", false);
        }
    }
}
