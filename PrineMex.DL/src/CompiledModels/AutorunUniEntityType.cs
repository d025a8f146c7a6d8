/*
 * Registers the AutorunUni class with an Entity Framework Core runtime model and maps it to the
 * autorun_uni table. Create adds the entity type and four properties: an int identity key Id,
 * optional RegistryPath and ReportPath strings of different maximum lengths, and a required
 * BackupModifiedDateTime. It then sets Id as the primary key and returns the type.
 * CreateAnnotations takes that returned type and adds the table mapping, so the two calls must run
 * in that order against the same object.
 */
using System;
using System.Reflection;
using PrineMex.Domain.Autorun;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Metadata.Internal;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class AutorunUniEntityType
    {
        public AutorunUniEntityType()
        {
        }

        /// <summary>
        /// Adds AutorunUni to the model; a non-null baseEntityType makes it a derived type of that
        /// parent.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name must match the CLR type's full name. Snapshot tracking finds changes by
            // comparing current values with a copy taken when the entity was attached or loaded.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Autorun.AutorunUni",
                typeof(AutorunUni),
                baseEntityType,
                sharedClrType: false,
                ChangeTrackingStrategy.Snapshot,
                indexerPropertyInfo: null,
                false,
                null,
                null,
                0,
                4,
                0,
                1,
                0,
                0,
                0,
                0,
                0,
                1,
                0);

            // Reflection finds both the Id property and its compiler-generated backing field,
            // which EF uses directly under PreferField. Renaming Id or giving it a hand-written
            // body breaks the field lookup. Sentinel 0 means a new entity with Id 0 gets its value
            // from the identity column, and Throw rejects any later change to a saved Id.
            var idProperty = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                typeof(AutorunUni).GetProperty("Id", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                typeof(AutorunUni).GetField("<Id>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            idProperty.AddAnnotation("Relational:ColumnType", "int");
            idProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // RegistryPath may be null. Its maxLength of 100 is kept in step with the varchar(100)
            // column type below, so the two must be edited together.
            var registryPathProperty = runtimeEntityType.AddProperty(
                "RegistryPath",
                typeof(string),
                typeof(AutorunUni).GetProperty("RegistryPath", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                typeof(AutorunUni).GetField("<RegistryPath>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            registryPathProperty.AddAnnotation("Relational:ColumnType", "varchar(100)");
            registryPathProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ReportPath allows 1000 characters here, so the same property name carries a
            // different limit than it does on AutorunLoc.
            var reportPathProperty = runtimeEntityType.AddProperty(
                "ReportPath",
                typeof(string),
                typeof(AutorunUni).GetProperty("ReportPath", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                typeof(AutorunUni).GetField("<ReportPath>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 1000);
            reportPathProperty.AddAnnotation("Relational:ColumnType", "varchar(1000)");
            reportPathProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This value is not nullable and never generated, so the application must set it
            // before saving. The sentinel is default(DateTime), the value an unassigned field
            // holds.
            var backupModifiedDateTimeProperty = runtimeEntityType.AddProperty(
                "BackupModifiedDateTime",
                typeof(DateTime),
                typeof(AutorunUni).GetProperty("BackupModifiedDateTime", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                typeof(AutorunUni).GetField("<BackupModifiedDateTime>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // The column type is datetime with no Unicode or precision options. Values go to and
            // from this column through the property's DateTime.
            backupModifiedDateTimeProperty.AddAnnotation("Relational:ColumnType", "datetime");
            backupModifiedDateTimeProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Id alone forms the primary key. Each tracked AutorunUni instance must therefore have
            // a distinct Id.
            var key = runtimeEntityType.AddKey(
                new[] { idProperty });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Called with the object Create returned. The null schema and view names keep the table in
        /// the default schema with no view mapping, and history tables stay disabled.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Comment", null);
            runtimeEntityType.AddAnnotation("Relational:Name", "AutorunUni");
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "autorun_uni");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UseHistoryTable", false);
        }
    }
}
