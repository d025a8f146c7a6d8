/*
 * Describes how EF Core maps the BootConfigurationUni domain class to a SQL Server table, as
 * ready-built runtime metadata rather than metadata assembled from model configuration at startup.
 * Create registers the entity type on a RuntimeModel, adds eight scalar properties each bound to
 * its auto-property backing field, and sets Id as the primary key. CreateAnnotations then receives
 * that same entity type and attaches the table-level mapping. Create must therefore run first, and
 * the model passed to it owns the resulting entity type.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class BootConfigurationUniEntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can hand it to CreateAnnotations;
        /// baseEntityType stays null for a root type with no inheritance parent.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts declare how many members follow; the property count matches the eight
            // AddProperty calls below.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Boot.BootConfigurationUni",
                typeof(global::PrineMex.Domain.Boot.BootConfigurationUni),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 8,
                navigationCount: 1,
                complexPropertyCount: 0,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                keyCount: 1);

            // PreferField makes EF read and write the auto-property's backing field directly,
            // skipping any setter logic. Sentinel 0 means an Id of 0 counts as unset, so on insert
            // the database supplies the value. Throw after save makes any change to an already
            // saved Id fail at SaveChanges.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetProperty("Id", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                fieldInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The CLR property Id maps to the column BootConfigurationUniV2Id, so raw SQL against
            // this table must use the column name.
            id.AddAnnotation("Relational:ColumnName", "BootConfigurationUniV2Id");
            // IdentityColumn means SQL Server assigns the key from an IDENTITY column, and EF
            // reads the new value back after the insert.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // CId, ASHIdentity, Caption, Program and Value share one shape: nullable strings
            // capped at 500 characters. A null value is stored as NULL, and a 501-character value
            // exceeds the column length.
            var cid = runtimeEntityType.AddProperty(
                "CId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetProperty("CId", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                fieldInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetField("<CId>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 500);
            cid.AddAnnotation("Relational:Nullable", true);
            // None opts this string out of SQL Server value generation; every non-key property
            // here uses the same setting.
            cid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var aSHIDENTITY = runtimeEntityType.AddProperty(
                "ASHIdentity",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetProperty("ASHIdentity", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                fieldInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetField("<ASHIdentity>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 500);
            aSHIDENTITY.AddAnnotation("Relational:Nullable", true);
            aSHIDENTITY.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var cAPTION = runtimeEntityType.AddProperty(
                "Caption",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetProperty("Caption", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                fieldInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetField("<Caption>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 500);
            cAPTION.AddAnnotation("Relational:Nullable", true);
            cAPTION.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Never, with Save before and after saving, means EF always writes whatever ChangeDate
            // holds, on both insert and update.
            var changeDate = runtimeEntityType.AddProperty(
                "ChangeDate",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetProperty("ChangeDate", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                fieldInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetField("<ChangeDate>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // getutcdate() only fills the column when an insert omits it. Because EF always sends
            // ChangeDate, an entity whose ChangeDate was never set is written as DateTime.MinValue
            // rather than the current UTC time.
            changeDate.AddAnnotation("Relational:DefaultValueSql", "(getutcdate())");
            changeDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FkGroup is the only string here not marked nullable, so EF treats null as invalid
            // and maps a NOT NULL column. It is capped at 40 characters rather than 500.
            var fKGROUP = runtimeEntityType.AddProperty(
                "FkGroup",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetProperty("FkGroup", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                fieldInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetField("<FkGroup>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 40);
            // With fixed length off, the column stays variable-length, so a 3-character value is
            // stored as 3 characters, not padded to 40.
            fKGROUP.AddAnnotation("Relational:IsFixedLength", false);
            fKGROUP.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var pROGRAM = runtimeEntityType.AddProperty(
                "Program",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetProperty("Program", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                fieldInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetField("<Program>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 500);
            pROGRAM.AddAnnotation("Relational:Nullable", true);
            pROGRAM.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var vALUE = runtimeEntityType.AddProperty(
                "Value",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetProperty("Value", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                fieldInfo: typeof(global::PrineMex.Domain.Boot.BootConfigurationUni).GetField("<Value>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 500);
            vALUE.AddAnnotation("Relational:Nullable", true);
            vALUE.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Id alone forms the primary key, which EF uses to track and resolve instances of this
            // entity.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Expects the entity type returned by Create and adds table-level mapping separately from
        /// the property definitions.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // With schema, view, function and SQL query all null, the entity maps only to the
            // table BootConfigurationUniV2 in the default schema.
            runtimeEntityType.AddAnnotation("Relational:TableName", "BootConfigurationUniV2");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("_EffectiveDiscriminatorValue", false);
        }
    }
}
