/*
 * Builds Entity Framework Core runtime metadata for the AzureAdObject entity and its link to
 * AzureAdContainer. Create registers the entity with three properties, a primary key on
 * ActiveDirectoryObjectId and an unnamed index on AzureAdContainerId. CreateForeignKey1 then ties
 * AzureAdContainerId to the principal's key and adds a navigation on each side. CreateAnnotations
 * maps the entity to its table. CreateForeignKey1 finds properties and keys by name, so Create
 * must already have run for both the declaring and the principal entity types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using PrineMex.Domain;
using PrineMex.Domain.AzureAd;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class AzureAdObjectEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's metadata collections: 3 matches the properties added
            // below, and 1 key and 1 unnamed index match the AddKey and AddIndex calls.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureAd.AzureAdObject",
                typeof(AzureAdObject),
                baseEntityType,
                propertyCount: 3,
                navigationCount: 6,
                namedIndexCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Generated on add with sentinel 0, so an entity whose key is still 0 is inserted and
            // gets its value from the database. The Throw save behavior makes any change to the
            // key after it is saved raise an exception.
            var ActiveDirectoryObjectId = runtimeEntityType.AddProperty(
                "ActiveDirectoryObjectId",
                typeof(int),
                propertyInfo: typeof(AzureAdObject).GetProperty("ActiveDirectoryObjectId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdObject).GetField("<ActiveDirectoryObjectId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            ActiveDirectoryObjectId.AddAnnotation("Relational:ColumnName", "ActiveDirectoryObjectId");
            // Maps the key to a SQL Server IDENTITY column, which is the source of the generated
            // values.
            ActiveDirectoryObjectId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var AzureAdContainerId = runtimeEntityType.AddProperty(
                "AzureAdContainerId",
                typeof(int),
                propertyInfo: typeof(AzureAdObject).GetProperty("AzureAdContainerId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdObject).GetField("<AzureAdContainerId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // Marks this int column as not generated by SQL Server, so the application must supply
            // a value on every insert.
            AzureAdContainerId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Type = runtimeEntityType.AddProperty(
                "Type",
                typeof(AzureAdObjectType),
                propertyInfo: typeof(AzureAdObject).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdObject).GetField("<Type>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The sentinel is given as the stored value 0 and converted to the enum, so the enum
            // member with underlying value 0 counts as "not set".
            Type.SetSentinelFromProviderValue(0);
            Type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { ActiveDirectoryObjectId });
            runtimeEntityType.SetPrimaryKey(key);

            // Indexes the foreign key column so that lookups and cascades by container avoid a
            // full scan.
            var index = runtimeEntityType.AddIndex(
                new[] { AzureAdContainerId });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required foreign key from AzureAdContainerId to the principal key on
            // ActiveDirectoryObjectId. With Cascade, deleting a container also deletes its
            // dependent AzureAdObject rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AzureAdContainerId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ActiveDirectoryObjectId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation on the dependent side, reached through the compiler-generated
            // backing field of the AzureAdContainer auto-property.
            var azureAdContainer = declaringEntityType.AddNavigation("AzureAdContainer",
                runtimeForeignKey,
                onDependent: true,
                typeof(AzureAdContainer),
                propertyInfo: typeof(AzureAdObject).GetProperty("AzureAdContainer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdObject).GetField("<AzureAdContainer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection navigation on the principal, typed List<AzureAdObject>, so loaded
            // children are placed in that list.
            var azureAdObjects = principalEntityType.AddNavigation("AzureAdObjects",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AzureAdObject>),
                propertyInfo: typeof(AzureAdContainer).GetProperty("AzureAdObjects", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdContainer).GetField("<AzureAdObjects>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table dbo.Container_AzureAd_object. The null function, query and
        /// view annotations mean no function, SQL query or view is mapped.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Container_AzureAd_object");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UpdateSproc:Count", false);
        }
    }
}
