/*
 * Builds the read-only Entity Framework Core metadata for the AdComputer entity: its six columns,
 * primary key, an index and a required cascading link to a principal entity. Create must run
 * first, because CreateForeignKey1 looks up LastAdSyncId on the type it returns. CreateForeignKey1
 * also needs the principal type to already have a key on its "Id" property. CreateAnnotations then
 * adds table-level settings such as the dbo schema and the discriminator value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain.ActiveDirectory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Static helpers with no state of their own; everything they build is stored in the
    /// RuntimeModel and the entity types passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class AdComputerEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts tell the runtime type how many members the calls below will add: six
            // properties, one key, one foreign key and one unnamed index. Adding or removing a
            // member below means updating these numbers too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ActiveDirectory.AdComputer",
                typeof(AdComputer),
                baseEntityType,
                propertyCount: 6,
                keyCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1);

            // The backing field lets EF read and write the auto-property directly, without going
            // through its setter.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(AdComputer).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdComputer).GetField("<Id>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("SqlServer:HiLoSequenceName", "AdObjectHiLo");
            // The IdentityColumn strategy makes SQL Server assign Id on insert; the HiLo sequence
            // name annotation is also recorded on the property.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var lastAdSyncId = runtimeEntityType.AddProperty(
                "LastAdSyncId",
                typeof(int),
                propertyInfo: typeof(AdComputer).GetProperty("LastAdSyncId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdComputer).GetField("<LastAdSyncId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // Setting strategy None keeps this plain foreign-key int from being treated as
            // database-generated.
            lastAdSyncId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var tenantId = runtimeEntityType.AddProperty(
                "TenantId",
                typeof(int),
                propertyInfo: typeof(AdComputer).GetProperty("TenantId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdComputer).GetField("<TenantId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0);
            tenantId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var deletedByClient = runtimeEntityType.AddProperty(
                "DeletedByClient",
                typeof(bool),
                propertyInfo: typeof(AdComputer).GetProperty("DeletedByClient", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdComputer).GetField("<DeletedByClient>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: false);
            deletedByClient.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Guid? makes the column nullable, so rows without an object GUID can be stored as
            // null.
            var objectGuid = runtimeEntityType.AddProperty(
                "ObjectGUID",
                typeof(Guid?),
                propertyInfo: typeof(AdComputer).GetProperty("ObjectGUID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdComputer).GetField("<ObjectGUID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true);
            // When an insert leaves this column out, SQL Server fills in this fixed default value.
            objectGuid.AddAnnotation("SqlServer:DefaultValue", "1b59cd4b-0671-471b-8094-60064a4cf9b3");
            objectGuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A maxLength of 450 gives the column a bounded length rather than an unbounded string
            // type.
            var cloudIdentifier = runtimeEntityType.AddProperty(
                "CloudIdentifier",
                typeof(string),
                propertyInfo: typeof(AdComputer).GetProperty("CloudIdentifier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdComputer).GetField("<CloudIdentifier>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 450);
            cloudIdentifier.AddAnnotation("SqlServer:DefaultValue", "");
            cloudIdentifier.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key uses Id alone, and CreateForeignKey1 relies on a key on a property named
            // "Id" existing on the principal side.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on LastAdSyncId backs lookups through the foreign key created in
            // CreateForeignKey1.
            var index = runtimeEntityType.AddIndex(
                new[] { lastAdSyncId });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The FindProperty and FindKey results are forced non-null with "!". If Create has not
            // run, or the principal has no key on "Id", a null flows into AddForeignKey instead of
            // failing at the lookup. With Cascade, deleting a principal row deletes its AdComputer
            // rows. With required true, LastAdSyncId must point at an existing principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LastAdSyncId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The collection navigation is added to the principal side only (onDependent false).
            // Its property and backing field are read from AdObject, so the principal's CLR type
            // must declare ADComputers.
            var aDComputers = principalEntityType.AddNavigation("ADComputers",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AdComputer>),
                propertyInfo: typeof(AdObject).GetProperty("ADComputers", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdObject).GetField("<ADComputers>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // With no discriminator property but a discriminator value set, the entity carries the
            // name "AdComputer" without a discriminator column being configured here.
            runtimeEntityType.AddAnnotation("Relational:DiscriminatorProperty", null);
            runtimeEntityType.AddAnnotation("Relational:DiscriminatorValue", "AdComputer");
            // Null function, SQL query and view names leave the entity mapped to a table in the
            // dbo schema.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("UseLocalSchemaForeignKey", false);
        }
    }
}
