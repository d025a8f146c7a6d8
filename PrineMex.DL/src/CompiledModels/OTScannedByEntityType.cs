/*
 * Builds the Entity Framework Core runtime metadata that maps the OTScannedBy class onto the SQL
 * Server table OT.ScannedBy. Create registers the entity type with its twelve scalar properties, a
 * primary key on Id and an index on MainModuleId. CreateForeignKey1 then ties MainModuleId to a
 * MainModule entity's Id key and adds the ScannedBies collection on MainModule, and
 * CreateAnnotations sets the table and schema. CreateForeignKey1 finds properties and keys by
 * name, so it only works after Create has built this type and the principal type has its Id key.
 * The counts given to AddEntityType match what Create adds: twelve properties, one key, one
 * unnamed index and one foreign key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using PrineMex.Domain.OT;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds no state: each method works only on the RuntimeModel or entity types passed to it, so
    /// any ordering between the methods comes through those arguments.
    /// </summary>
    [EntityFrameworkInternal]
    public class OTScannedByEntityType
    {
        /// <summary>
        /// With the default null baseEntityType the type has no base, and derivedTypesCount 0 with
        /// no discriminator means no hierarchy; the returned type is what CreateForeignKey1 and
        /// CreateAnnotations expect as input.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Snapshot tracking means EF compares current values with a copy taken when the entity
            // was attached, so OTScannedBy need not raise change notifications; navigationCount is
            // 0 because the only navigation is placed on MainModule.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.OT.OTScannedBy",
                typeof(OTScannedBy),
                baseEntityType,
                sharedClrType: false,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                indexerPropertyInfo: null,
                propertyBag: false,
                discriminatorProperty: null,
                discriminatorValue: null,
                derivedTypesCount: 0,
                propertyCount: 12,
                complexPropertyCount: 0,
                navigationCount: 0,
                skipNavigationCount: 0,
                servicePropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                namedIndexCount: 0,
                keyCount: 1,
                triggerCount: 0);

            // PreferField with the auto-property backing field makes EF read and write that field
            // directly rather than calling the setter; GetField returns null if the field is
            // renamed, so these names must follow the domain class.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                propertyInfo: typeof(OTScannedBy).GetProperty("Id", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.OT.OTScannedBy).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            // The column is "ID" while the property is "Id"; LINQ queries and FindProperty use the
            // property name, SQL uses the column name.
            id.AddAnnotation("Relational:ColumnName", "ID");
            // Strategy None asks SQL Server for no identity or sequence; every property here
            // carries the same setting, so no column is filled by the database.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Maps through the named field _createDate rather than an auto-property field, so any
            // logic in the CreateDate setter is skipped when EF loads a row; nothing generates the
            // value, so domain code has to set it before insert.
            var createDate = runtimeEntityType.AddProperty(
                "CreateDate",
                typeof(DateTime),
                propertyInfo: typeof(OTScannedBy).GetProperty("CreateDate", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(OTScannedBy).GetField("_createDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            createDate.AddAnnotation("Relational:ColumnName", "CreateDate");
            createDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same settings as CreateDate; Save after save lets later updates to this value be
            // written.
            var lastUpdateDate = runtimeEntityType.AddProperty(
                "LastUpdateDate",
                typeof(DateTime),
                propertyInfo: typeof(OTScannedBy).GetProperty("LastUpdateDate", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(OTScannedBy).GetField("_lastUpdateDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            lastUpdateDate.AddAnnotation("Relational:ColumnName", "LastUpdateDate");
            lastUpdateDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the foreign-key property that CreateForeignKey1 finds by the string
            // "MainModuleId"; renaming it means changing both places. Non-nullable, so every row
            // must name a module.
            var mainModuleID = runtimeEntityType.AddProperty(
                "MainModuleId",
                typeof(Guid),
                propertyInfo: typeof(OTScannedBy).GetProperty("MainModuleId", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::PrineMex.Domain.OT.OTScannedBy).GetField("<MainModuleId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            // Column name differs in case from the property name, as with Id.
            mainModuleID.AddAnnotation("Relational:ColumnName", "MainModuleID");
            mainModuleID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable string with no maxLength and no column-name annotation, so the column
            // takes the property name and its length is not limited here; reference types get no
            // sentinel argument.
            var networkProtocol = runtimeEntityType.AddProperty(
                "NetworkProtocol",
                typeof(string),
                propertyInfo: typeof(OTScannedBy).GetProperty("NetworkProtocol", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(OTScannedBy).GetField("<NetworkProtocol>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            networkProtocol.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No column-name annotation, so the column is named ScanIteration; 0 is the int
            // default used as the sentinel.
            var scanIteration = runtimeEntityType.AddProperty(
                "ScanIteration",
                typeof(int),
                propertyInfo: typeof(OTScannedBy).GetProperty("ScanIteration", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(OTScannedBy).GetField("_scanIteration", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            scanIteration.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A plain non-nullable Guid column; no key, index or foreign key refers to it in this
            // file.
            var scannedByID = runtimeEntityType.AddProperty(
                "ScannedByID",
                typeof(Guid),
                propertyInfo: typeof(OTScannedBy).GetProperty("ScannedByID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(OTScannedBy).GetField("_scannedByID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            scannedByID.AddAnnotation("Relational:ColumnName", "ScannedByID");
            scannedByID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property shares the name ScannedBy with the table; nullable, with at most 50
            // characters.
            var scannedBy = runtimeEntityType.AddProperty(
                "ScannedBy",
                typeof(string),
                propertyInfo: typeof(OTScannedBy).GetProperty("ScannedBy", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(OTScannedBy).GetField("_scannedBy", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50);
            scannedBy.AddAnnotation("Relational:ColumnName", "ScannedBy");
            scannedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a non-nullable Guid column with the same settings as the other Guid
            // columns.
            var scannedByComputerFQDN = runtimeEntityType.AddProperty(
                "ScannedByComputerFQDN",
                typeof(Guid),
                propertyInfo: typeof(OTScannedBy).GetProperty("ScannedByComputerFQDN", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(OTScannedBy).GetField("_scannedByComputerFQDN", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            scannedByComputerFQDN.AddAnnotation("Relational:ColumnName", "ScannedByComputerFQDN");
            scannedByComputerFQDN.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string column limited to 50 characters.
            var scannedByIP = runtimeEntityType.AddProperty(
                "ScannedByIP",
                typeof(string),
                propertyInfo: typeof(OTScannedBy).GetProperty("ScannedByIP", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(OTScannedBy).GetField("_scannedByIP", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50);
            scannedByIP.AddAnnotation("Relational:ColumnName", "ScannedByIP");
            scannedByIP.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable Guid column; no relationship is declared on it here.
            var siteID = runtimeEntityType.AddProperty(
                "SiteID",
                typeof(Guid),
                propertyInfo: typeof(OTScannedBy).GetProperty("SiteID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(OTScannedBy).GetField("_siteID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            siteID.AddAnnotation("Relational:ColumnName", "SiteID");
            siteID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property name is lower-case; GetProperty and FindProperty match names
            // case-sensitively, so "runAs" must be kept exactly.
            var runAs = runtimeEntityType.AddProperty(
                "runAs",
                typeof(string),
                propertyInfo: typeof(OTScannedBy).GetProperty("runAs", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(OTScannedBy).GetField("_runAs", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50);
            runAs.AddAnnotation("Relational:ColumnName", "runAs");
            runAs.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A single-column key on Id; AddKey creates it and SetPrimaryKey then marks it as the
            // primary key.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on MainModuleId, the foreign-key column, so rows for one module can be
            // looked up without a full scan.
            var index = runtimeEntityType.AddIndex(
                new[] { mainModuleID });

            return runtimeEntityType;
        }

        /// <summary>
        /// declaringEntityType is the OTScannedBy type from Create and principalEntityType is the
        /// MainModule type. FindProperty and FindKey return null when a name is missing; the !
        /// operators only silence nullability warnings and add no runtime check.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade deletes a module's scan rows when the module is deleted; required makes
            // MainModuleId point at an existing module, and unique false lets many rows share it,
            // for example three scans with the same MainModuleId.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MainModuleId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: false);

            // onDependent false puts this collection on the MainModule side; EF fills the
            // _scannedBies field directly as a List of OTScannedBy, and OTScannedBy gets no
            // navigation back to its module.
            principalEntityType.AddNavigation("ScannedBies",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<OTScannedBy>),
                propertyInfo: typeof(MainModule).GetProperty("ScannedBies", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(MainModule).GetField("_scannedBies", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                false,
                true);

            // Returned so the caller can use the relationship after this method adds it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets table-level mapping; the annotations are independent of one another, so their order
        /// does not matter.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view annotations leave the type mapped only to a table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with the table name below this gives OT.ScannedBy.
            runtimeEntityType.AddAnnotation("Relational:Schema", "OT");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ScannedBy");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the table under migrations, so schema changes to it are scripted like
            // any other table.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
