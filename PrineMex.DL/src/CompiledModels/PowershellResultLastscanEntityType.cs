/*
 * Registers the PowershellResultLastscan entity in an Entity Framework Core runtime model. It
 * describes five mapped properties, the backing fields used to reach them, their value generation
 * and SQL Server column behaviour, and a primary key on Id. Create must run first against the
 * model being built, because CreateAnnotations takes the RuntimeEntityType that Create returns and
 * adds the table mapping to it. None of this touches the database; the metadata only shapes how
 * later queries, inserts and updates are built.
 */
using System;
using System.Reflection;
using PrineMex.Domain.Powershell;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 162

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class PowershellResultLastscanEntityType
    {
        /// <summary>
        /// Adds the entity type, then its properties, then the key, and returns the type.
        /// baseEntityType is passed through unchanged, so the type is registered as derived only
        /// when a caller supplies a base.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // These declared counts have to agree with what follows: five AddProperty calls, no
            // foreign keys or indexes, and one key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Powershell.PowershellResultLastscan",
                typeof(PowershellResultLastscan),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 5,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                keyCount: 1);

            // Id has a sentinel of 0, which marks an entity that has not been saved yet, so the
            // database assigns the value on insert. Changing Id after the entity has been saved
            // throws.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PowershellResultLastscan).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellResultLastscan).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // SQL Server fills Id as an identity column, so the client never chooses the number
            // for a new row.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var scansessionID = runtimeEntityType.AddProperty(
                "ScansessionID",
                typeof(int),
                propertyInfo: typeof(PowershellResultLastscan).GetProperty("ScansessionID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellResultLastscan).GetField("_scansessionID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            scansessionID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EF ignores ScanStarted both before and after save, so any value set in code is never
            // written. Because the property is marked as generated on add or update, EF reads the
            // value the database holds back after each save.
            var scanStarted = runtimeEntityType.AddProperty(
                "ScanStarted",
                typeof(DateTime),
                propertyInfo: typeof(PowershellResultLastscan).GetProperty("ScanStarted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellResultLastscan).GetField("_scanStarted", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Ignore,
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                beforeSaveBehavior: PropertySaveBehavior.Ignore,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // The default uses getutcdate(), so a new row records the database server's current
            // UTC time rather than the client's clock.
            scanStarted.AddAnnotation("Relational:DefaultValueSql", "getutcdate()");
            scanStarted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var version = runtimeEntityType.AddProperty(
                "Version",
                typeof(int),
                propertyInfo: typeof(PowershellResultLastscan).GetProperty("Version", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellResultLastscan).GetField("_version", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            version.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var scanDuration = runtimeEntityType.AddProperty(
                "ScanDuration",
                typeof(double),
                propertyInfo: typeof(PowershellResultLastscan).GetProperty("ScanDuration", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PowershellResultLastscan).GetField("<ScanDuration>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0.0);
            // The explicit column name is the same as the property name, so the column is still
            // called ScanDuration.
            scanDuration.AddAnnotation("Relational:ColumnName", "ScanDuration");
            scanDuration.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is Id alone. SetPrimaryKey needs the key object that AddKey returns,
            // so AddKey must come first.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the table-level mapping to the type that Create returned. The null function, SQL
        /// query and view entries leave the type mapped only to a plain table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Rows are stored in dbo.powershellResultLastscan.
            runtimeEntityType.AddAnnotation("Relational:TableName", "powershellResultLastscan");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // A false history-table flag keeps this an ordinary, non-temporal table.
            runtimeEntityType.AddAnnotation("Relational:UseHistoryTable", false);
        }
    }
}
