/*
 * Registers the PrinterDriverDevice entity in an Entity Framework Core runtime model and maps it
 * to dbo.tblAssetPrinterDrivers. Create adds four properties and a primary key on assetkey, then
 * returns the entity type. CreateAnnotations takes that returned type to attach the table mapping,
 * so the two calls run in that order on the same instance. The two string properties have length
 * limits and database-side defaults, and the key comes from a SQL Server identity column.
 */
using System.Reflection;
using PrineMex.Domain.DriverScanning;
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
    public class PrinterDriverDeviceEntityType
    {
        /// <summary>
        /// baseEntityType goes straight to AddEntityType. The declared counts match four
        /// properties, no foreign keys or indexes, and one key.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.DriverScanning.PrinterDriverDevice",
                typeof(PrinterDriverDevice),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 4,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                keyCount: 1);

            // assetkey is a 64-bit key. A value of 0L marks a new entity, so inserts leave the
            // value to the identity column, and any change after saving throws.
            var assetkey = runtimeEntityType.AddProperty(
                "assetkey",
                typeof(long),
                propertyInfo: typeof(PrinterDriverDevice).GetProperty("assetkey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrinterDriverDevice).GetField("_assetkey", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0L);
            // The column name assetKey differs from the property name only in letter case.
            assetkey.AddAnnotation("Relational:ColumnName", "assetKey");
            assetkey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The string column is limited to 200 characters.
            var assetnameOrFQDN = runtimeEntityType.AddProperty(
                "AssetnameOrFQDN",
                typeof(string),
                propertyInfo: typeof(PrinterDriverDevice).GetProperty("AssetnameOrFQDN", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrinterDriverDevice).GetField("_assetnameOrFQDN", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 200);
            // The database supplies a default for this column when an insert does not provide a
            // value.
            assetnameOrFQDN.AddAnnotation("Relational:DefaultValueSql", "''");
            assetnameOrFQDN.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var operatingsystem = runtimeEntityType.AddProperty(
                "Operatingsystem",
                typeof(string),
                propertyInfo: typeof(PrinterDriverDevice).GetProperty("Operatingsystem", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrinterDriverDevice).GetField("_operatingsystem", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 100);
            // Operatingsystem follows the same pattern, with a 100-character limit.
            operatingsystem.AddAnnotation("Relational:DefaultValueSql", "''");
            operatingsystem.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Scanned is a plain int. Its unset value is 0 and nothing generates it.
            var scanned = runtimeEntityType.AddProperty(
                "Scanned",
                typeof(int),
                propertyInfo: typeof(PrinterDriverDevice).GetProperty("Scanned", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrinterDriverDevice).GetField("<scanned>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            scanned.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is assetkey alone, and it must be added before SetPrimaryKey can use
            // it.
            var key = runtimeEntityType.AddKey(
                new[] { assetkey });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Takes the entity type returned by Create and records its schema and table. The null
        /// function, SQL query and view entries leave it mapped only to a table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "tblAssetPrinterDrivers");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // A false history-table flag keeps this an ordinary, non-temporal table.
            runtimeEntityType.AddAnnotation("Relational:UseHistoryTable", false);
        }
    }
}
