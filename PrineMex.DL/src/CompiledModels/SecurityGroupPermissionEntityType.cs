/*
 * Builds the runtime Entity Framework Core metadata for SecurityGroupPermission: its seven mapped
 * properties, primary key, index, its required cascading link to SecurityGroup and its SQL Server
 * table mapping. Create must run first, because CreateForeignKey1 looks up the SecurityGroupId
 * property it adds and also needs the principal entity's key on Id to exist already.
 * CreateAnnotations then attaches the table and schema settings to the same RuntimeEntityType.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using PrineMex.Domain.AWS.EC2;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static builders that take a RuntimeModel or RuntimeEntityType and return nothing
    /// of their own beyond the metadata objects they add.
    /// </summary>
    [EntityFrameworkInternal]
    public class SecurityGroupPermissionEntityType
    {
        /// <summary>
        /// Registers the entity on the given model and returns it so the caller can pass it on to
        /// CreateForeignKey1 and CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The property count of 7 matches the seven AddProperty calls that follow.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AWS.EC2.SecurityGroupPermission",
                typeof(SecurityGroupPermission),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The backing-field FieldInfo lets EF Core read and write the auto-property's field
            // directly. A sentinel of 0 means an unsaved entity with Id 0 has no key yet, so the
            // identity column assigns one on insert. Throw makes any change to Id after the entity
            // has been saved fail.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(SecurityGroupPermission).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroupPermission).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("Relational:ColumnName", "Id");
            // IdentityColumn ties ValueGenerated.OnAdd to SQL Server IDENTITY, so EF Core never
            // sends an Id value in the INSERT.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // This property becomes the dependent side of the foreign key in CreateForeignKey1,
            // which finds it by this exact name. Its CLR type is int? but it is not marked
            // nullable, and it has a sentinel of 0.
            var securityGroupId = runtimeEntityType.AddProperty(
                "SecurityGroupId",
                typeof(int?),
                propertyInfo: typeof(SecurityGroupPermission).GetProperty("SecurityGroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroupPermission).GetField("<SecurityGroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            securityGroupId.AddAnnotation("Relational:ColumnName", "SecurityGroupId");
            securityGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FromPort and ToPort are independent nullable ints, and nothing here relates one to
            // the other.
            var fromPort = runtimeEntityType.AddProperty(
                "FromPort",
                typeof(int?),
                propertyInfo: typeof(SecurityGroupPermission).GetProperty("FromPort", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroupPermission).GetField("<FromPort>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            fromPort.AddAnnotation("Relational:ColumnName", "FromPort");
            fromPort.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 50 limits the column size, so a value of 51 characters does not fit it.
            var ipProtocol = runtimeEntityType.AddProperty(
                "IpProtocol",
                typeof(string),
                propertyInfo: typeof(SecurityGroupPermission).GetProperty("IpProtocol", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroupPermission).GetField("<IpProtocol>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 50);
            // The column name is IPProtocol, spelled differently from the IpProtocol property, so
            // raw SQL must use the column spelling.
            ipProtocol.AddAnnotation("Relational:ColumnName", "IPProtocol");
            ipProtocol.AddAnnotation("CosmosDB:PropertyName", "IPProtocol");
            ipProtocol.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A null IsEgress is stored as NULL, so it is a third state alongside true and false.
            var isEgress = runtimeEntityType.AddProperty(
                "IsEgress",
                typeof(bool?),
                propertyInfo: typeof(SecurityGroupPermission).GetProperty("IsEgress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroupPermission).GetField("<IsEgress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            isEgress.AddAnnotation("Relational:ColumnName", "IsEgress");
            isEgress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UpdatedOnUtc is not nullable, and a value equal to default(DateTime) is treated as
            // unset. No value is generated for it here, so callers must set it themselves.
            var updatedOnUtc = runtimeEntityType.AddProperty(
                "UpdatedOnUtc",
                typeof(DateTime),
                propertyInfo: typeof(SecurityGroupPermission).GetProperty("UpdatedOnUtc", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroupPermission).GetField("<UpdatedOnUtc>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            updatedOnUtc.AddAnnotation("Relational:ColumnName", "UpdatedOnUtc");
            updatedOnUtc.AddAnnotation("CosmosDB:PropertyName", "UpdatedOnUtc");
            updatedOnUtc.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var toPort = runtimeEntityType.AddProperty(
                "ToPort",
                typeof(int?),
                propertyInfo: typeof(SecurityGroupPermission).GetProperty("ToPort", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroupPermission).GetField("<ToPort>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            toPort.AddAnnotation("Relational:ColumnName", "ToPort");
            toPort.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column key on Id becomes the primary key, which matches keyCount 1.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // The index on SecurityGroupId lets EF Core look up a group's permissions by that
            // column.
            var index = runtimeEntityType.AddIndex(
                new[] { securityGroupId });

            return runtimeEntityType;
        }

        /// <summary>
        /// This runs after both entity types exist. It links SecurityGroupId to the principal's Id
        /// key and returns the new foreign key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With required set to true, a permission must belong to a group. Cascade means
            // deleting a SecurityGroup also deletes its permissions, both in tracked entities and
            // through the database constraint.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SecurityGroupId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation is added on the principal only (onDependent false). It exposes a
            // collection of permissions through SecurityGroup's Security_Group property, and
            // SecurityGroupPermission gets no reference back to the group.
            var security_Group = principalEntityType.AddNavigation("Security_Group",
                runtimeForeignKey,
                onDependent: false,
                typeof(ICollection<SecurityGroupPermission>),
                propertyInfo: typeof(SecurityGroup).GetProperty("Security_Group", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SecurityGroup).GetField("<Security_Group>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to a plain table rather than to a function, SQL query or view, which is
        /// why those annotations are null.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Together with the schema above, this maps the entity to dbo.SecurityGroupPermission.
            runtimeEntityType.AddAnnotation("Relational:TableName", "SecurityGroupPermission");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, EF Core saves to this table without a SQL OUTPUT clause, so
            // values such as the identity Id are read back another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
