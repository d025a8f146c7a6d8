/*
 * Builds the Entity Framework Core runtime metadata for IntuneApplication. Create registers the
 * entity type with its six scalar properties and makes Id the primary key. CreateSkipNavigation1
 * then adds the many-to-many IntuneDevices collection through a join entity and pairs it with the
 * target's IntuneApplications navigation. CreateAnnotations maps the type to its table. Create
 * must run before CreateSkipNavigation1, because that method looks up this entity's Id property
 * and key, and it also expects the join entity's IntuneApplicationId foreign key to exist already.
 */
using System.Reflection;
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using PrineMex.Domain;
using PrineMex.Domain.Intune;
using Microsoft.EntityFrameworkCore.Metadata.Conventions.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations.Internal;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.Json;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class IntuneApplicationEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts match what the members below add: six AddProperty calls, the single skip
            // navigation from CreateSkipNavigation1 and the one AddKey call, so they need updating
            // whenever members are added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Intune.IntuneApplication",
                typeof(IntuneApplication),
                baseEntityType,
                propertyCount: 6,
                skipNavigationCount: 1,
                keyCount: 1);

            // The database fills Id on insert. With sentinel 0, an entity whose Id is still 0
            // counts as having no key yet and gets a generated value. Throw makes any change to Id
            // after it has been saved raise an exception.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(IntuneApplication).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IntuneApplication).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps Id to a SQL Server IDENTITY column, which is what produces the value on insert.
            id.AddAnnotation("SqlServer:Identity", SqlServerValueGenerationStrategy.IdentityColumn);

            var externalApplicationId = runtimeEntityType.AddProperty(
                "ExternalApplicationId",
                typeof(int?),
                propertyInfo: typeof(IntuneApplication).GetProperty("ExternalApplicationId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IntuneApplication).GetField("<ExternalApplicationId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Although ExternalApplicationId is an integer, it is stored only as supplied, with no
            // identity generation, and it may be null.
            externalApplicationId.AddAnnotation("SqlServer:Identity", SqlServerValueGenerationStrategy.None);

            var guid = runtimeEntityType.AddProperty(
                "Guid",
                typeof(string),
                propertyInfo: typeof(IntuneApplication).GetProperty("Guid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IntuneApplication).GetField("<Guid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 255);
            // Together with maxLength 255, this maps Guid to a fixed-length column, so SQL Server
            // pads shorter values with spaces. Guid is not marked nullable, so it is required.
            guid.AddAnnotation("Relational:IsFixedLength", true);
            guid.AddAnnotation("SqlServer:Identity", SqlServerValueGenerationStrategy.None);

            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(IntuneApplication).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IntuneApplication).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 100);
            // Name is required and fixed-length at 100 characters, so it is padded the same way as
            // Guid.
            name.AddAnnotation("Relational:IsFixedLength", true);
            name.AddAnnotation("SqlServer:Identity", SqlServerValueGenerationStrategy.None);

            // Platform is a nullable long with no length limit, and here the fixed-length flag is
            // set to false.
            var platform = runtimeEntityType.AddProperty(
                "Platform",
                typeof(long?),
                propertyInfo: typeof(IntuneApplication).GetProperty("Platform", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IntuneApplication).GetField("<Platform>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            platform.AddAnnotation("Relational:IsFixedLength", false);
            platform.AddAnnotation("SqlServer:Identity", SqlServerValueGenerationStrategy.None);

            // Publisher is the only string property that may be null, while still using a padded
            // fixed-length 100 column.
            var publisher = runtimeEntityType.AddProperty(
                "Publisher",
                typeof(string),
                propertyInfo: typeof(IntuneApplication).GetProperty("Publisher", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IntuneApplication).GetField("<Publisher>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            publisher.AddAnnotation("Relational:IsFixedLength", true);
            publisher.AddAnnotation("SqlServer:Identity", SqlServerValueGenerationStrategy.None);

            // The primary key has one column, Id, so the join entity's foreign key refers to this
            // key.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static RuntimeSkipNavigation CreateSkipNavigation1(RuntimeEntityType declaringEntityType, RuntimeEntityType targetEntityType, RuntimeEntityType joinEntityType)
        {
            // The foreign key is the one on the join entity whose IntuneApplicationId column
            // points at this entity's Id key. True marks the navigation as a collection, and false
            // marks it as not being on the dependent side. It is typed as IEnumerable of
            // IntuneDevice, and no CLR property or field is supplied.
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation(
                "IntuneDevices",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("IntuneApplicationId")! }, declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("Id")! })!, declaringEntityType)!,
                true,
                false,
                typeof(IEnumerable<IntuneDevice>),
                propertyInfo: null,
                fieldInfo: null);

            // The inverse is linked on both sides at once. If the target has no IntuneApplications
            // navigation registered yet, this call leaves Inverse unset.
            var inverse = targetEntityType.FindSkipNavigation("IntuneApplications");
            if (inverse != null)
            {
                runtimeSkipNavigation.Inverse = inverse;
                inverse.Inverse = runtimeSkipNavigation;
            }

            return runtimeSkipNavigation;
        }

        /// <summary>
        /// Sets the table-mapping annotations. The entity is placed in the Common schema, and its
        /// discriminator value is its own type name with no discriminator property.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("DiscriminatorProperty", null);
            runtimeEntityType.AddAnnotation("DiscriminatorValue", "IntuneApplication");
            // Null function, SQL query and view names leave the table named below as the only
            // mapping for this entity.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "Common");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "IntuneApplication");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        }
    }
}
