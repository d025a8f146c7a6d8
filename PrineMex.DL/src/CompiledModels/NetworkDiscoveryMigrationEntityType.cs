/*
 * Builds the Entity Framework Core runtime metadata for the NetworkDiscoveryMigration domain
 * class, so the context can use a prebuilt model instead of discovering it by convention at
 * startup. Create registers the entity type, its eight scalar properties and a single-column
 * primary key on a RuntimeModel and returns the entity type. CreateAnnotations then attaches the
 * SQL Server table mapping to that returned object. Create has to run first, because
 * CreateAnnotations has nothing to annotate until the entity type exists.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.ValueGeneration.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class NetworkDiscoveryMigrationEntityType
    {
        /// <summary>
        /// A base entity type is optional and defaults to null. The counts passed to AddEntityType
        /// describe how many members the entity type is expected to hold. Snapshot change tracking
        /// means EF detects edits by comparing current values against a copy taken when the entity
        /// was loaded.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Lec.NetworkDiscoveryMigration",
                typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration),
                baseEntityType,
                sharedClrType: false,
                discriminatorProperty: null,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                indexerPropertyInfo: null,
                propertyCount: 8,
                navigationCount: 1,
                keyCount: 1);
                // The Guid key. ValueGenerated.OnAdd lets EF supply a value when a new entity is
                // inserted, and PropertySaveBehavior.Throw makes SaveChanges fail if the key is
                // modified after the row has been saved. Each GetProperty call looks only at
                // public instance properties declared on the class itself, and each GetField call
                // looks only at non-public instance fields with the same name. When GetField finds
                // no such field it returns null.
                var nDMId = runtimeEntityType.AddProperty(
                    "NDMId",
                    typeof(Guid),
                    propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetProperty("NDMId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetField("NDMId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    afterSaveBehavior: PropertySaveBehavior.Throw,
                    valueGenerated: ValueGenerated.OnAdd,
                    sentinel: new global::System.Guid("00000000-0000-0000-0000-000000000000"));
                nDMId.AddAnnotation("Relational:ColumnName", "NDMId");
                // ValueGenerationStrategy None tells the SQL Server provider not to use an
                // identity column or a sequence for this column. The same annotation is repeated
                // on every property below.
                nDMId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // This is the only string property declared with nullable false, so it maps to a
                // required column and a null value is not accepted for it.
                var ComponentAddr = runtimeEntityType.AddProperty(
                    "ComponentAddr",
                    typeof(string),
                    propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetProperty("ComponentAddr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetField("ComponentAddr", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    nullable: false);
                ComponentAddr.AddAnnotation("Relational:ColumnName", "ComponentAddr");
                ComponentAddr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Nullable DateTime, so the column accepts NULL. PropertySaveBehavior.Save, used
                // here and on the remaining properties, lets updated values be written on later
                // saves.
                var CreateDate = runtimeEntityType.AddProperty(
                    "CreateDate",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetProperty("CreateDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetField("CreateDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    nullable: true);
                CreateDate.AddAnnotation("Relational:ColumnName", "CreateDate");
                CreateDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var Datasource = runtimeEntityType.AddProperty(
                    "Datasource",
                    typeof(string),
                    propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetProperty("Datasource", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetField("Datasource", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    nullable: true);
                Datasource.AddAnnotation("Relational:ColumnName", "Datasource");
                Datasource.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var DetectedVendor = runtimeEntityType.AddProperty(
                    "DetectedVendor",
                    typeof(string),
                    propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetProperty("DetectedVendor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetField("DetectedVendor", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    nullable: true);
                DetectedVendor.AddAnnotation("Relational:ColumnName", "DetectedVendor");
                DetectedVendor.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // A non-nullable int. Its sentinel of 0 is the value EF treats as "not set" when
                // it decides whether the property holds a value. Unlike its siblings, it is given
                // no Relational:ColumnName annotation here.
                var MachineType = runtimeEntityType.AddProperty(
                    "MachineType",
                    typeof(int),
                    propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetProperty("MachineType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetField("MachineType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: 0);
                MachineType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var ModifyDate = runtimeEntityType.AddProperty(
                    "ModifyDate",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetProperty("ModifyDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetField("ModifyDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    nullable: true);
                ModifyDate.AddAnnotation("Relational:ColumnName", "ModifyDate");
                ModifyDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // The last of the eight properties. All properties must be added before AddKey,
                // which refers to the nDMId property object created above.
                var SerialNumber = runtimeEntityType.AddProperty(
                    "SerialNumber",
                    typeof(string),
                    propertyInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetProperty("SerialNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::PrineMex.Domain.Lec.NetworkDiscoveryMigration).GetField("SerialNumber", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    nullable: true);
                SerialNumber.AddAnnotation("Relational:ColumnName", "SerialNumber");
                SerialNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // The key consists of the single NDMId property. SetPrimaryKey marks it as the
                // primary key, which EF uses for identity resolution and for building the WHERE
                // clause of updates and deletes.
                var key = runtimeEntityType.AddKey(
                    new[] { nDMId });
                runtimeEntityType.SetPrimaryKey(key);
                return runtimeEntityType;
        }

        /// <summary>
        /// Has to be called with the entity type returned by Create. It sets table-level relational
        /// metadata only and adds no properties or keys.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view entries mean the entity is not mapped to a
            // table-valued function, a raw SQL query or a view. The table annotation below is
            // therefore its only store mapping.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Places the table in the dbo schema, so generated SQL refers to it as
            // dbo.NetworkDiscoveryMigration.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "NetworkDiscoveryMigration");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, the SQL Server provider builds the INSERT and
            // UPDATE statements for this table without an OUTPUT clause. It returns any generated
            // values by a different statement form instead.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
