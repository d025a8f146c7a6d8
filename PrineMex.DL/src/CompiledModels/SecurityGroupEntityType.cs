/*
 * Builds the Entity Framework Core runtime metadata that maps the SecurityGroup class to the
 * dbo.SecurityGroups table. Create must run first: it adds the seven scalar properties, the
 * primary key on Id and an index on InstanceCount. CreateForeignKey1 and CreateSkipNavigation1
 * then find that key and those properties by name, so calling them earlier would leave their
 * lookups with nothing to find. CreateForeignKey1 ties InstanceCount to a principal's Id key, and
 * CreateSkipNavigation1 adds the many-to-many Instances collection through a join entity.
 * CreateAnnotations supplies the table, schema and migration settings.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using PrineMex.Domain.AWS.EC2;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class SecurityGroupEntityType
    {
        /// <summary>
        /// Declares the entity type with preset member counts. The seven AddProperty calls, one key
        /// and one unnamed index below account for the property, key and index counts.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AWS.EC2.SecurityGroup",
                typeof(SecurityGroup),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 1,
                skipNavigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is the primary key. The sentinel of 0 means an Id still at 0 counts as unset, so
            // the database supplies it on insert. PropertySaveBehavior.Throw makes any change to
            // it after saving throw.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(SecurityGroup).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroup).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // The property is named Id in code, but it is stored in the column SecurityGroupId as
            // a SQL Server identity column.
            id.AddAnnotation("Relational:ColumnName", "SecurityGroupId");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // InstanceCount is the nullable foreign key column used by CreateForeignKey1.
            // PreferField makes EF read and write the compiler-generated backing field rather than
            // the property accessors.
            var instanceCount = runtimeEntityType.AddProperty(
                "InstanceCount",
                typeof(int?),
                propertyInfo: typeof(SecurityGroup).GetProperty("InstanceCount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroup).GetField("<InstanceCount>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            instanceCount.AddAnnotation("Relational:ColumnName", "InstanceCount");
            instanceCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 255 matches the varchar(255) column type set just below.
            var GroupId = runtimeEntityType.AddProperty(
                "GroupId",
                typeof(string),
                propertyInfo: typeof(SecurityGroup).GetProperty("GroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroup).GetField("<GroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 255);
            GroupId.AddAnnotation("Relational:ColumnName", "GroupId");
            GroupId.AddAnnotation("Relational:ColumnType", "varchar(255)");
            GroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is passed, so the default of false applies and GroupName is
            // required, unlike the other string columns.
            var GroupName = runtimeEntityType.AddProperty(
                "GroupName",
                typeof(string),
                propertyInfo: typeof(SecurityGroup).GetProperty("GroupName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroup).GetField("<GroupName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: null,
                maxLength: 50);
            GroupName.AddAnnotation("Relational:ColumnName", "GroupName");
            GroupName.AddAnnotation("Relational:ColumnType", "varchar(50)");
            GroupName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The explicit nulls leave comparer, converter and type mapping at their defaults. The
            // sentinel equals default(DateTime), so an unassigned value counts as not set.
            var LastInventoried = runtimeEntityType.AddProperty(
                "LastInventoried",
                typeof(DateTime),
                propertyInfo: typeof(SecurityGroup).GetProperty("LastInventoried", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroup).GetField("<LastInventoried>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: null,
                precision: null,
                scale: null,
                propertyAccessMode: PropertyAccessMode.PreferField,
                keyValueComparer: null,
                valueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                providerPropertyType: null,
                valueConverter: null,
                valueGeneratorFactory: null,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            LastInventoried.AddAnnotation("Relational:ColumnName", "LastInventoried");
            LastInventoried.AddAnnotation("Relational:ColumnType", "datetime");
            LastInventoried.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Tag is a nullable string stored as varchar(255).
            var Tag = runtimeEntityType.AddProperty(
                "Tag",
                typeof(string),
                propertyInfo: typeof(SecurityGroup).GetProperty("Tag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroup).GetField("<Tag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 255);
            Tag.AddAnnotation("Relational:ColumnName", "Tag");
            Tag.AddAnnotation("Relational:ColumnType", "varchar(255)");
            Tag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VpcId is a nullable string capped at 50 characters, matching varchar(50).
            var VpcId = runtimeEntityType.AddProperty(
                "VpcId",
                typeof(string),
                propertyInfo: typeof(SecurityGroup).GetProperty("VpcId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroup).GetField("<VpcId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 50);
            VpcId.AddAnnotation("Relational:ColumnName", "VpcId");
            VpcId.AddAnnotation("Relational:ColumnType", "varchar(50)");
            VpcId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This single-column key on Id is the one that CreateForeignKey1 and
            // CreateSkipNavigation1 look up with FindKey.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index covers InstanceCount, the column that CreateForeignKey1 later
            // uses as the foreign key.
            var index = runtimeEntityType.AddIndex(
                new[] { instanceCount });

            return runtimeEntityType;
        }

        /// <summary>
        /// Makes SecurityGroup the dependent and points its InstanceCount at the principal's key on
        /// Id. Both entity types must already have been built by their Create methods. With
        /// ClientSetNull, deleting a tracked principal makes EF set InstanceCount to null on the
        /// dependents it has loaded.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("InstanceCount") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // The collection navigation lives on the principal and is read through Container's
            // SecurityGroups property and backing field, so the principal passed in is expected to
            // represent Container. No navigation back to the principal is added on SecurityGroup
            // here.
            var securityGroups = principalEntityType.AddNavigation("SecurityGroups",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<SecurityGroup>),
                propertyInfo: typeof(Container).GetProperty("SecurityGroups", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Container).GetField("<SecurityGroups>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the many-to-many Instances collection. Its foreign key is found on the join entity
        /// by that entity's SecurityGroupId property and this type's Id key, so the join entity's
        /// foreign keys must exist before this runs.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation1(
            RuntimeEntityType declaringEntityType,
            RuntimeEntityType targetEntityType,
            RuntimeEntityType joinEntityType)
        {
            var instances = declaringEntityType.AddSkipNavigation(
                "Instances",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("SecurityGroupId") },
                    declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("Id") }),
                    declaringEntityType),
                collection: true,
                onDependent: false,
                typeof(System.Collections.Generic.ICollection<Instance>),
                propertyInfo: typeof(SecurityGroup).GetProperty("Instances", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroup).GetField("<Instances>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // The two skip navigations are linked as inverses only when the target already has a
            // SecurityGroups skip navigation. If it is absent, Instances is returned without an
            // inverse.
            var securityGroupsSkipNavigation = targetEntityType.FindSkipNavigation("SecurityGroups");
            if (securityGroupsSkipNavigation != null)
            {
                instances.Inverse = securityGroupsSkipNavigation;
                securityGroupsSkipNavigation.Inverse = instances;
            }

            return instances;
        }

        /// <summary>
        /// Maps the entity to the table dbo.SecurityGroups. The null function, SQL query and view
        /// annotations mean it is not mapped to a function, raw query or view.
        /// IsTableExcludedFromMigrations set to false keeps the table under migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SecurityGroups");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
