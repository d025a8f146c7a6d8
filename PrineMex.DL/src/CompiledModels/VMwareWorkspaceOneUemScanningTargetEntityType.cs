/*
 * Builds the SQL Server runtime mapping of VMwareWorkspaceOneUemScanningTarget for Entity
 * Framework Core: its columns, key, index, its link to ScanSchedule and its table. Create adds the
 * nine properties, the primary key on Id and an index on ScanningTargetScheduleId.
 * CreateForeignKey1 then looks up that property by name and adds the foreign key and the
 * ScanningTargetSchedule navigation, so it depends on Create having run on the declaring type and
 * on the principal already having a key on Id. CreateAnnotations sets the schema, table and the
 * null function, query and view mappings for the same entity type.
 */
using System;
using System.Reflection;
using PrineMex.Domain.ScanSchedules;
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds no state; its three static methods each take the runtime types to work on and only add
    /// metadata to them.
    /// </summary>
    [EntityFrameworkInternal]
    public class VMwareWorkspaceOneUemScanningTargetEntityType
    {
        /// <summary>
        /// Returns the entity type so the caller can pass it to CreateForeignKey1 and
        /// CreateAnnotations; baseEntityType is passed straight to AddEntityType.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The property, key and index counts (9, 1, 1) match what is added below, so a
            // property added or removed needs the matching count changed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargets.VMwareWorkspaceOneUemScanningTarget",
                typeof(VMwareWorkspaceOneUemScanningTarget),
                baseEntityType,
                propertyCount: 9,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id, Name, Address, ForceConnection, Remarks, LastScan and IsAzureAdJoined are looked
            // up on ScanningTarget rather than the derived type because DeclaredOnly finds only
            // members declared on the type searched; the backing field names are those of
            // auto-properties.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // The ScanningTarget_ prefix is the column name used in the shared table; EF reads and
            // writes this name, not the property name.
            id.AddAnnotation("Relational:ColumnName", "ScanningTarget_Id");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("Name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<Name>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 128,
                nullable: true);
            name.AddAnnotation("Relational:ColumnName", "ScanningTarget_Name");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var address = runtimeEntityType.AddProperty(
                "Address",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("Address", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<Address>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 1000,
                nullable: true);
            address.AddAnnotation("Relational:ColumnName", "ScanningTarget_Address");
            address.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var forceConnection = runtimeEntityType.AddProperty(
                "ForceConnection",
                typeof(bool),
                propertyInfo: typeof(ScanningTarget).GetProperty("ForceConnection", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<ForceConnection>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            // ForceConnection and IsAzureAdJoined get no column name annotation, so their columns
            // keep the property names; sentinel false is their unset value.
            forceConnection.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var remarks = runtimeEntityType.AddProperty(
                "Remarks",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("Remarks", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<Remarks>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 500,
                nullable: true);
            remarks.AddAnnotation("Relational:ColumnName", "ScanningTarget_Remarks");
            remarks.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime, so a target that has never been scanned can hold no date.
            var lastScan = runtimeEntityType.AddProperty(
                "LastScan",
                typeof(DateTime?),
                propertyInfo: typeof(ScanningTarget).GetProperty("LastScan", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<LastScan>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Stored under DateOfLastScan, a name that differs from the property.
            lastScan.AddAnnotation("Relational:ColumnName", "DateOfLastScan");
            lastScan.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var isAzureAdJoined = runtimeEntityType.AddProperty(
                "IsAzureAdJoined",
                typeof(bool),
                propertyInfo: typeof(ScanningTarget).GetProperty("IsAzureAdJoined", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<IsAzureAdJoined>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            isAzureAdJoined.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Declared on the derived type and read back by name in CreateForeignKey1, so renaming
            // it means changing both places; as a non-nullable int with sentinel 0 it always holds
            // a value.
            var scanningTargetScheduleId = runtimeEntityType.AddProperty(
                "ScanningTargetScheduleId",
                typeof(int),
                propertyInfo: typeof(VMwareWorkspaceOneUemScanningTarget).GetProperty("ScanningTargetScheduleId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VMwareWorkspaceOneUemScanningTarget).GetField("<ScanningTargetScheduleId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            scanningTargetScheduleId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Not nullable and capped at 60 characters; unlike the inherited columns it is named
            // without a prefix.
            var scanTargetType = runtimeEntityType.AddProperty(
                "ScanTargetType",
                typeof(string),
                propertyInfo: typeof(VMwareWorkspaceOneUemScanningTarget).GetProperty("ScanTargetType", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VMwareWorkspaceOneUemScanningTarget).GetField("<ScanTargetType>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 60);
            scanTargetType.AddAnnotation("Relational:ColumnName", "ScanTargetType");
            scanTargetType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A single-column key on Id, the same property the foreign key in CreateForeignKey1
            // targets on the principal side.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // The unnamed index on the foreign key column supports lookups of targets by schedule.
            var index = runtimeEntityType.AddIndex(
                new[] { scanningTargetScheduleId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Must run after Create for both types, because FindProperty and FindKey return only
        /// metadata that has already been added.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ScanningTargetScheduleId on this type refers to the key on the principal's Id;
            // ClientSetNull gives the database constraint no cascade action on delete.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ScanningTargetScheduleId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // onDependent true places the navigation on this type, pointing from a target to its
            // ScanSchedule through the foreign key just created.
            var scanningTargetSchedule = declaringEntityType.AddNavigation("ScanningTargetSchedule",
                runtimeForeignKey,
                onDependent: true,
                typeof(ScanSchedule),
                typeof(VMwareWorkspaceOneUemScanningTarget).GetProperty("ScanningTargetSchedule", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(VMwareWorkspaceOneUemScanningTarget).GetField("<ScanningTargetSchedule>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Called with the entity type returned by Create; each annotation names the mapping this
        /// type uses.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name, together with the null SQL query, view name and view schema
            // below, means the type maps only to the table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and table name place this type in the shared Ralvorix_ScanningTargets
            // table. The column prefixes and the ScanTargetType column exist so that several
            // target kinds can share one table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "Hosting");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Ralvorix_ScanningTargets");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False leaves property values unencrypted in this mapping.
            runtimeEntityType.AddAnnotation("SqlServer:EncryptConfidentialPropertyValues", false);
        }
    }
}
