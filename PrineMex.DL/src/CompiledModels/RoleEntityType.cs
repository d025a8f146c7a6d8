/*
 * Builds the Entity Framework Core runtime metadata for the Role domain class, which is mapped to
 * the dbo.Role table. Create registers the entity type with its Id and Name properties and makes
 * Id the primary key. CreateSkipNavigation1 adds the many-to-many Permissions collection through a
 * join entity, and CreateAnnotations adds the table mapping. Both later methods take the entity
 * type that Create returns. CreateSkipNavigation1 also needs the target and join entity types to
 * exist already, because it looks up the join entity's foreign key.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class RoleEntityType
    {
        /// <summary>
        /// The skipNavigationCount of 1 matches the Permissions skip navigation that
        /// CreateSkipNavigation1 adds later.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Role",
                typeof(global::PrineMex.Domain.Role),
                baseEntityType,
                propertyCount: 2,
                skipNavigationCount: 1,
                keyCount: 1);

            // Id is assigned by the database on insert, 0 marks an unsaved entity, and changing Id
            // after it is saved throws.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Role).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Role).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("Relational:ColumnType", "int");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Name records a maximum length of 300 alongside the explicit column type set below.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Role).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Role).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                maxLength: 300);
            name.AddAnnotation("Relational:ColumnType", "nvarchar(max)");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links Role to Permission through joinEntityType. The foreign key is found on the join
        /// entity by its Name property and Role's Id key, so the join entity and that foreign key
        /// must already be in the model.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation1(RuntimeEntityType declaringEntityType, RuntimeEntityType targetEntityType, RuntimeEntityType joinEntityType)
        {
            // The collection is typed List<Permission>, is not loaded eagerly, and allows lazy
            // loading.
            var skipNavigation = declaringEntityType.AddSkipNavigation(
                "Permissions",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("Name")! }, declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("Id")! })!, declaringEntityType)!,
                collection: true,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.Permission>),
                propertyInfo: typeof(global::PrineMex.Domain.Role).GetProperty("Permissions", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Role).GetField("<Permissions>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The pair is linked only if Permission already has its Roles skip navigation.
            // Otherwise Permissions is returned here without an inverse.
            var inverse = targetEntityType.FindSkipNavigation("Roles");
            if (inverse != null)
            {
                // Setting both directions lets each side of the many-to-many reach the other.
                skipNavigation.Inverse = inverse;
                inverse.Inverse = skipNavigation;
            }

            return skipNavigation;
        }

        /// <summary>
        /// Maps Role to the table dbo.Role with no function, SQL query or view mapping, and keeps
        /// the table under migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Role");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
