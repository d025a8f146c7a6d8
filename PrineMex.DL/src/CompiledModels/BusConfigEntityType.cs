/*
 * Builds Entity Framework Core runtime metadata for the BusConfig entity: its eight mapped
 * properties, its primary key on Id, and indexes on the two foreign-key columns. Create must run
 * first, because CreateForeignKey1 and CreateForeignKey2 look up DiscoveryEventID and
 * DiscoveryModuleID by name on the entity it returns. Those two methods link BusConfig to
 * MainModule and Module through their Id keys, and add a BusConfig collection navigation on each
 * principal. CreateAnnotations then maps the entity to the dbo.OT_BusConfigTbl table.
 */
#pragma warning disable 219, 612, 618
#nullable enable
using System;
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain.OT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class BusConfigEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType size the metadata storage: this method adds eight
        /// properties, one key and two unnamed indexes, while the two foreign keys are added later
        /// by the CreateForeignKey methods.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.OT.BusConfig",
                typeof(BusConfig),
                baseEntityType,
                propertyCount: 8,
                navigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // Id is never generated by the database or by EF, so the application must assign it
            // before insert; PropertySaveBehavior.Throw makes any change to Id after the row is
            // saved an error.
            var idProperty = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                propertyInfo: typeof(BusConfig).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(BusConfig).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.Never,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            // ValueGenerationStrategy None stops SQL Server from treating this key as an identity
            // column.
            idProperty.AddAnnotation("Relational:ColumnName", "Id");
            idProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BusIdentifier is a non-nullable int with no column-name annotation, so its column
            // takes the property name.
            var busIdentifierProperty = runtimeEntityType.AddProperty(
                "BusIdentifier",
                typeof(int),
                propertyInfo: typeof(BusConfig).GetProperty("BusIdentifier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(BusConfig).GetField("<BusIdentifier>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            busIdentifierProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DiscoveryEventID is nullable, which lets a bus config exist with no link to a
            // MainModule; CreateForeignKey1 makes it the foreign key.
            var discoveryEventIDProperty = runtimeEntityType.AddProperty(
                "DiscoveryEventID",
                typeof(Guid?),
                propertyInfo: typeof(BusConfig).GetProperty("DiscoveryEventID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(BusConfig).GetField("<DiscoveryEventID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            discoveryEventIDProperty.AddAnnotation("Relational:ColumnName", "DiscoveryEventID");
            discoveryEventIDProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DiscoveryEventIDInternal is a plain non-nullable int, separate from the Guid link;
            // no key or index uses it.
            var discoveryEventIDInternalProperty = runtimeEntityType.AddProperty(
                "DiscoveryEventIDInternal",
                typeof(int),
                propertyInfo: typeof(BusConfig).GetProperty("DiscoveryEventIDInternal", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(BusConfig).GetField("<DiscoveryEventIDInternal>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            discoveryEventIDInternalProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DiscoveryModuleID is the nullable foreign-key column that CreateForeignKey2 ties to
            // Module.Id.
            var discoveryModuleIDProperty = runtimeEntityType.AddProperty(
                "DiscoveryModuleID",
                typeof(Guid?),
                propertyInfo: typeof(BusConfig).GetProperty("DiscoveryModuleID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(BusConfig).GetField("<DiscoveryModuleID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            discoveryModuleIDProperty.AddAnnotation("Relational:ColumnName", "DiscoveryModuleID");
            discoveryModuleIDProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like DiscoveryEventIDInternal, this int stands apart from the Guid link and no key
            // or index uses it.
            var discoveryModuleIDInternalProperty = runtimeEntityType.AddProperty(
                "DiscoveryModuleIDInternal",
                typeof(int),
                propertyInfo: typeof(BusConfig).GetProperty("DiscoveryModuleIDInternal", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(BusConfig).GetField("<DiscoveryModuleIDInternal>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            discoveryModuleIDInternalProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 50 limits the DisplayName column, so the SQL Server provider maps it to a
            // bounded string column rather than an unlimited one.
            var displayNameProperty = runtimeEntityType.AddProperty(
                "DisplayName",
                typeof(string),
                propertyInfo: typeof(BusConfig).GetProperty("DisplayName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(BusConfig).GetField("<DisplayName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            displayNameProperty.AddAnnotation("Relational:ColumnName", "DisplayName");
            displayNameProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable, so a bus with no known type can still be stored.
            var typeProperty = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(BusConfig).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(BusConfig).GetField("<Type>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Type sets no maxLength, so unlike DisplayName its column is not length-limited by
            // this model.
            typeProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Id alone forms the primary key, so no two rows may share an Id.
            var key = runtimeEntityType.AddKey(
                new[] { idProperty });
            runtimeEntityType.SetPrimaryKey(key);

            // Both indexes are unnamed and cover one foreign-key column each, which speeds up
            // finding the bus configs of a given MainModule or Module.
            var index = runtimeEntityType.AddIndex(
                new[] { discoveryEventIDProperty });

            var index0 = runtimeEntityType.AddIndex(
                new[] { discoveryModuleIDProperty });

            return runtimeEntityType;
        }

        /// <summary>
        /// Precondition: principalEntityType must already have an Id property with a key on it.
        /// DeleteBehavior.Restrict means a MainModule cannot be deleted while bus configs still
        /// point at it. required false lets DiscoveryEventID stay null.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DiscoveryEventID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                unique: false,
                required: false);

            // onDependent false puts the navigation on the principal, so MainModule.BusConfig is a
            // List<BusConfig> of all configs whose DiscoveryEventID equals that module's Id.
            // FieldDuringConstruction makes EF write the backing field while it builds an entity
            // and go through the property afterward. The list loads lazily, not eagerly.
            var busConfigCollection = principalEntityType.AddNavigation("BusConfig",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<BusConfig>),
                propertyInfo: typeof(MainModule).GetProperty("BusConfig", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(MainModule).GetField("<BusConfig>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// DeleteBehavior.Cascade means deleting a Module also deletes every bus config whose
        /// DiscoveryModuleID holds that Module's Id. The principal must already carry an Id key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DiscoveryModuleID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false);

            // Module gets its own BusConfig collection. It shares its name with the one on
            // MainModule, but the two sit on different types and follow different foreign keys.
            var busConfigCollection = principalEntityType.AddNavigation("BusConfig",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<BusConfig>),
                propertyInfo: typeof(PrineMex.Domain.OT.Module).GetProperty("BusConfig", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.OT.Module).GetField("<BusConfig>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view annotations leave the entity mapped only to
            // the dbo.OT_BusConfigTbl table. IsTableExcludedFromMigrations false keeps that table
            // under migrations.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "OT_BusConfigTbl");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
