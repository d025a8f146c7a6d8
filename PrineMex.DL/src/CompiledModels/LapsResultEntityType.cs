/*
 * Describes, as Entity Framework Core runtime metadata, how the PrineMex.Domain.LapsResult class
 * maps to a SQL Server table: its ten scalar properties, their column names and types, and its
 * single primary key. Create builds the entity type inside a RuntimeModel. It adds each property
 * together with the CLR property and backing field it reads and writes, then adds the key over
 * ResultId. CreateAnnotations adds the table-level mapping to an entity type: schema dbo and table
 * LAPSResults. Nothing here touches the database; the metadata is read by EF Core when it tracks,
 * queries and saves LapsResult instances.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage.Json;
using System;
using System.Reflection;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Static holder for the two builder steps; it keeps no state of its own, so each call works
    /// only on the model or entity type it is passed.
    /// </summary>
    [EntityFrameworkInternal]
    public class LapsResultEntityType
    {
        /// <summary>
        /// Registers LapsResult in the given model and returns the new entity type. baseEntityType
        /// is passed straight through, so the default null makes it a root type with no inheritance
        /// parent. The properties are added first and the key last, because AddKey needs the
        /// ResultId property object that an earlier step created.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // propertyCount and keyCount must match what follows: ten AddProperty calls and one
            // AddKey, so adding or removing a property means changing the count as well. Snapshot
            // tracking means EF Core keeps a copy of loaded values and compares them at save time
            // to find changes, so LapsResult needs no change-notification code.
            var runtimeEntityType = model.AddEntityType(
                /* EntityType.Name */
                "PrineMex.Domain.LapsResult",
                typeof(global::PrineMex.Domain.LapsResult),
                baseEntityType,
                sharedClrType: false,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                indexerPropertyInfo: null,
                propertyCount: 10,
                keyCount: 1);

            // Integer key filled by the database on insert. With ValueGenerated.OnAdd and sentinel
            // 0, an entity whose ResultId is still 0 is treated as having no key yet, so EF Core
            // leaves it out of the INSERT and reads the generated value back; a non-zero value is
            // sent as given. AfterSaveBehavior.Throw makes an attempt to change an already saved
            // key fail instead of updating it.
            var resultId = runtimeEntityType.AddProperty(
                /* Property.Name */
                "ResultId",
                /* Property.ClrType */
                typeof(int),
                /* Property.PropertyInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetProperty("ResultId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                /* Property.FieldInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetField("<ResultId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                /* Property.PropertyAccessMode */
                PropertyAccessMode.PreferField,
                /* Property.IsNullable */
                nullable: false,
                /* Property.IsConcurrencyToken */
                concurrencyToken: false,
                /* Property.ValueGenerated */
                valueGenerated: ValueGenerated.OnAdd,
                /* Property.BeforeSaveBehavior */
                beforeSaveBehavior: PropertySaveBehavior.Save,
                /* Property.AfterSaveBehavior */
                afterSaveBehavior: PropertySaveBehavior.Throw,
                /* Property.SentinelValue */
                sentinel: 0);
            // The column name differs from the property only in letter case (ResultID versus
            // ResultId), so SQL uses ResultID while LINQ queries keep using ResultId.
            resultId.AddAnnotation("Relational:ColumnName", "ResultID");
            // IdentityColumn ties the OnAdd generation above to a SQL Server IDENTITY column,
            // which is where new ResultId values come from.
            resultId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Required string with a maxLength of 200. As with every property here, the
            // PropertyInfo and FieldInfo lookups go by name with DeclaredOnly, so they find only
            // members declared on LapsResult itself. Renaming Computer, or giving it a
            // hand-written field, means updating both strings. PreferField makes EF Core read and
            // write the backing field directly, bypassing any logic in the property accessors.
            var computer = runtimeEntityType.AddProperty(
                /* Property.Name */
                "Computer",
                /* Property.ClrType */
                typeof(string),
                /* Property.PropertyInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetProperty("Computer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                /* Property.FieldInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetField("<Computer>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                /* Property.PropertyAccessMode */
                PropertyAccessMode.PreferField,
                /* Property.IsNullable */
                nullable: false,
                /* Property.IsConcurrencyToken */
                concurrencyToken: false,
                /* Property.ValueGenerated */
                valueGenerated: ValueGenerated.Never,
                /* Property.BeforeSaveBehavior */
                beforeSaveBehavior: PropertySaveBehavior.Save,
                /* Property.AfterSaveBehavior */
                afterSaveBehavior: PropertySaveBehavior.Save,
                /* Property.MaxLength */
                maxLength: 200);
            computer.AddAnnotation("Relational:ColumnType", "nvarchar");
            // None marks a plain column with no identity or sequence behind it; every non-key
            // property in this entity carries the same setting.
            computer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required string with a maxLength of 100; like Computer it is never generated, so the
            // application has to supply a value before saving.
            var laPSAccountName = runtimeEntityType.AddProperty(
                /* Property.Name */
                "LAPSAccountName",
                /* Property.ClrType */
                typeof(string),
                /* Property.PropertyInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetProperty("LAPSAccountName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                /* Property.FieldInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetField("<LAPSAccountName>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                /* Property.PropertyAccessMode */
                PropertyAccessMode.PreferField,
                /* Property.IsNullable */
                nullable: false,
                /* Property.IsConcurrencyToken */
                concurrencyToken: false,
                /* Property.ValueGenerated */
                valueGenerated: ValueGenerated.Never,
                /* Property.BeforeSaveBehavior */
                beforeSaveBehavior: PropertySaveBehavior.Save,
                /* Property.AfterSaveBehavior */
                afterSaveBehavior: PropertySaveBehavior.Save,
                /* Property.MaxLength */
                maxLength: 100);
            laPSAccountName.AddAnnotation("Relational:ColumnType", "nvarchar");
            laPSAccountName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int with no column type annotation, so its SQL type is left to the
            // provider's default mapping for int. Because the value is never generated, the
            // sentinel 0 plays no part in deciding what to insert, and 0 is saved like any other
            // number.
            var lapsLogon = runtimeEntityType.AddProperty(
                /* Property.Name */
                "LAPSLogon",
                /* Property.ClrType */
                typeof(int),
                /* Property.PropertyInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetProperty("LAPSLogon", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                /* Property.FieldInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetField("<LAPSLogon>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                /* Property.PropertyAccessMode */
                PropertyAccessMode.PreferField,
                /* Property.IsNullable */
                nullable: false,
                /* Property.IsConcurrencyToken */
                concurrencyToken: false,
                /* Property.ValueGenerated */
                valueGenerated: ValueGenerated.Never,
                /* Property.BeforeSaveBehavior */
                beforeSaveBehavior: PropertySaveBehavior.Save,
                /* Property.AfterSaveBehavior */
                afterSaveBehavior: PropertySaveBehavior.Save,
                /* Property.SentinelValue */
                sentinel: 0);
            lapsLogon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Held as a string with a maxLength of 150; the model applies no address format, so
            // whatever text the caller sets is what gets saved.
            var iPAddress = runtimeEntityType.AddProperty(
                /* Property.Name */
                "IPAddress",
                /* Property.ClrType */
                typeof(string),
                /* Property.PropertyInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetProperty("IPAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                /* Property.FieldInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetField("<IPAddress>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                /* Property.PropertyAccessMode */
                PropertyAccessMode.PreferField,
                /* Property.IsNullable */
                nullable: false,
                /* Property.IsConcurrencyToken */
                concurrencyToken: false,
                /* Property.ValueGenerated */
                valueGenerated: ValueGenerated.Never,
                /* Property.BeforeSaveBehavior */
                beforeSaveBehavior: PropertySaveBehavior.Save,
                /* Property.AfterSaveBehavior */
                afterSaveBehavior: PropertySaveBehavior.Save,
                /* Property.MaxLength */
                maxLength: 150);
            iPAddress.AddAnnotation("Relational:ColumnType", "nvarchar");
            iPAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable DateTime; the explicit null maxLength and the default precision, scale
            // and unicode leave those facets unset. The sentinel equals default(DateTime), the
            // value a never-assigned field holds, and since nothing generates this value it is
            // saved exactly as set.
            var insertTimestamp = runtimeEntityType.AddProperty(
                /* Property.Name */
                "InsertTimestamp",
                /* Property.ClrType */
                typeof(DateTime),
                /* Property.PropertyInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetProperty("InsertTimestamp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                /* Property.FieldInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetField("<InsertTimestamp>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                /* Property.PropertyAccessMode */
                PropertyAccessMode.PreferField,
                /* Property.IsNullable */
                nullable: false,
                /* Property.IsConcurrencyToken */
                concurrencyToken: false,
                /* Property.ValueGenerated */
                valueGenerated: ValueGenerated.Never,
                /* Property.BeforeSaveBehavior */
                beforeSaveBehavior: PropertySaveBehavior.Save,
                /* Property.AfterSaveBehavior */
                afterSaveBehavior: PropertySaveBehavior.Save,
                /* Property.MaxLength */
                maxLength: null,
                /* Property.Precision */
                precision: default(int?),
                /* Property.Scale */
                scale: default(int?),
                /* Property.IsUnicode */
                unicode: default(bool?),
                /* Property.SentinelValue */
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // datetime is SQL Server's older date-time type, which stores no time zone and rounds
            // fractional seconds, so the DateTimeKind of the CLR value is not kept.
            insertTimestamp.AddAnnotation("Relational:ColumnType", "datetime");
            insertTimestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The only nullable property: an int? whose null is stored as SQL NULL, so no sentinel
            // is given and a missing value is not an error.
            var isBulkScanResult = runtimeEntityType.AddProperty(
                /* Property.Name */
                "IsBulkScanResult",
                /* Property.ClrType */
                typeof(int?),
                /* Property.PropertyInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetProperty("IsBulkScanResult", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                /* Property.FieldInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetField("<IsBulkScanResult>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                /* Property.PropertyAccessMode */
                PropertyAccessMode.PreferField,
                /* Property.IsNullable */
                nullable: true,
                /* Property.IsConcurrencyToken */
                concurrencyToken: false,
                /* Property.ValueGenerated */
                valueGenerated: ValueGenerated.Never,
                /* Property.BeforeSaveBehavior */
                beforeSaveBehavior: PropertySaveBehavior.Save,
                /* Property.AfterSaveBehavior */
                afterSaveBehavior: PropertySaveBehavior.Save);
            isBulkScanResult.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Set by the application like InsertTimestamp. It is not a concurrency token, so EF
            // Core does not compare it in the WHERE clause of updates, and two writers will not
            // conflict on it.
            var updateTimestamp = runtimeEntityType.AddProperty(
                /* Property.Name */
                "UpdateTimestamp",
                /* Property.ClrType */
                typeof(DateTime),
                /* Property.PropertyInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetProperty("UpdateTimestamp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                /* Property.FieldInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetField("<UpdateTimestamp>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                /* Property.PropertyAccessMode */
                PropertyAccessMode.PreferField,
                /* Property.IsNullable */
                nullable: false,
                /* Property.IsConcurrencyToken */
                concurrencyToken: false,
                /* Property.ValueGenerated */
                valueGenerated: ValueGenerated.Never,
                /* Property.BeforeSaveBehavior */
                beforeSaveBehavior: PropertySaveBehavior.Save,
                /* Property.AfterSaveBehavior */
                afterSaveBehavior: PropertySaveBehavior.Save,
                /* Property.SentinelValue */
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Same datetime column type as InsertTimestamp, with the same loss of kind and
            // sub-second precision.
            updateTimestamp.AddAnnotation("Relational:ColumnType", "datetime");
            updateTimestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Largest text property, with a maxLength of 4000, which is also the longest length
            // SQL Server allows for a sized nvarchar before nvarchar(max).
            var result = runtimeEntityType.AddProperty(
                /* Property.Name */
                "Result",
                /* Property.ClrType */
                typeof(string),
                /* Property.PropertyInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetProperty("Result", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                /* Property.FieldInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetField("<Result>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                /* Property.PropertyAccessMode */
                PropertyAccessMode.PreferField,
                /* Property.IsNullable */
                nullable: false,
                /* Property.IsConcurrencyToken */
                concurrencyToken: false,
                /* Property.ValueGenerated */
                valueGenerated: ValueGenerated.Never,
                /* Property.BeforeSaveBehavior */
                beforeSaveBehavior: PropertySaveBehavior.Save,
                /* Property.AfterSaveBehavior */
                afterSaveBehavior: PropertySaveBehavior.Save,
                /* Property.MaxLength */
                maxLength: 4000);
            result.AddAnnotation("Relational:ColumnType", "nvarchar");
            result.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required string with a maxLength of 200, added last; the order of properties here
            // has no bearing on the key, which is built below from resultId alone.
            var userTestRoot = runtimeEntityType.AddProperty(
                /* Property.Name */
                "UserTestRoot",
                /* Property.ClrType */
                typeof(string),
                /* Property.PropertyInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetProperty("UserTestRoot", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                /* Property.FieldInfo */
                typeof(global::PrineMex.Domain.LapsResult).GetField("<UserTestRoot>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                /* Property.PropertyAccessMode */
                PropertyAccessMode.PreferField,
                /* Property.IsNullable */
                nullable: false,
                /* Property.IsConcurrencyToken */
                concurrencyToken: false,
                /* Property.ValueGenerated */
                valueGenerated: ValueGenerated.Never,
                /* Property.BeforeSaveBehavior */
                beforeSaveBehavior: PropertySaveBehavior.Save,
                /* Property.AfterSaveBehavior */
                afterSaveBehavior: PropertySaveBehavior.Save,
                /* Property.MaxLength */
                maxLength: 200);
            userTestRoot.AddAnnotation("Relational:ColumnType", "nvarchar");
            userTestRoot.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Single-column key over ResultId. AddKey takes property objects rather than names, so
            // it must come after the AddProperty call that created resultId.
            var key = runtimeEntityType.AddKey(
                new[] { resultId });
            // Promotes that key to the primary key, which EF Core uses for identity resolution and
            // in the WHERE clause of UPDATE and DELETE statements.
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds table-level relational mapping to the given entity type. It reads no properties or
        /// keys, so it does not depend on how many properties were added before it.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view annotations mean LapsResult is not mapped to a
            // table-valued function, raw SQL or a view, which leaves the table below as its only
            // source.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema dbo together with the table name LAPSResults gives dbo.LAPSResults as the
            // target named in generated SQL.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LAPSResults");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False means no defining query replaces the table mapping.
            runtimeEntityType.AddAnnotation("DefiningQuery", false);
        }
    }
}
