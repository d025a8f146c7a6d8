/*
 * Builds the EF Core runtime metadata for the Office365V2ScanningTarget entity: its ten mapped
 * properties, a primary key, an index, one required foreign key with its navigation, and
 * entity-level relational annotations. Create registers the entity in the given RuntimeModel and
 * returns it. CreateForeignKey1 then links it to a principal entity, and CreateAnnotations
 * attaches the query and naming settings. CreateForeignKey1 finds ScanServerId and the principal's
 * Id by name, so Create must already have run for both entity types. Most properties bind to
 * members declared on the base ScanningTarget type; TenantId, ScanServerId and ScanServer bind to
 * Office365V2ScanningTarget itself.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class Office365V2ScanningTargetEntityType
    {
        /// <summary>
        /// Registers the entity and all of its scalar properties, then its key and index. When
        /// baseEntityType is supplied, the entity is added as a derived type of it. The count
        /// arguments declare how many members follow: propertyCount 10 matches the ten AddProperty
        /// calls below, and keyCount and unnamedIndexCount match the single AddKey and AddIndex.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget",
                typeof(Office365V2ScanningTarget),
                baseEntityType,
                propertyCount: 10,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // DeclaredOnly means the property and its backing field must be declared directly on
            // ScanningTarget, not inherited. With PreferField, EF reads and writes the
            // auto-property's backing field rather than going through the accessors. With sentinel
            // 0 and OnAdd, an Id of 0 counts as unset and the store supplies the value on insert.
            // A later change to a saved Id throws.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("IdAnnotation", "IdAnnotationValue");
            // Tells the SQL Server provider that the Id value comes from an identity column.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Name is optional and capped at 128 characters, and its column type is fixed to
            // match.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 128);
            // Pinning the store type here means the provider does not infer the column type from
            // the CLR type and length.
            name.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            // None turns off SQL Server value generation, so the value is always taken from the
            // entity as set.
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 1000);
            description.AddAnnotation("Relational:ColumnType", "nvarchar(1000)");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is given because bool cannot hold null. Sentinel false marks
            // false as the CLR default, so EF treats a false value as not set.
            var isActive = runtimeEntityType.AddProperty(
                "IsActive",
                typeof(bool),
                propertyInfo: typeof(ScanningTarget).GetProperty("IsActive", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<IsActive>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            isActive.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LatestScan is an optional string of up to 500 characters.
            var latestScan = runtimeEntityType.AddProperty(
                "LatestScan",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("LatestScan", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<LatestScan>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 500);
            latestScan.AddAnnotation("Relational:ColumnType", "nvarchar(500)");
            latestScan.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable DateTime, so a target that has never been scanned can store NULL; the
            // column type is fixed to datetime2.
            var latestScanTime = runtimeEntityType.AddProperty(
                "LatestScanTime",
                typeof(DateTime?),
                propertyInfo: typeof(ScanningTarget).GetProperty("LatestScanTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<LatestScanTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            latestScanTime.AddAnnotation("Relational:ColumnType", "datetime2");
            latestScanTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TenantId is declared on the derived type and is required, so saving a target whose
            // TenantId is null is rejected.
            var tenantId = runtimeEntityType.AddProperty(
                "TenantId",
                typeof(string),
                propertyInfo: typeof(Office365V2ScanningTarget).GetProperty("TenantId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365V2ScanningTarget).GetField("<TenantId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 100);
            tenantId.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            tenantId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required bool that binds to the base type, with false as its sentinel value.
            var requiresUpdate = runtimeEntityType.AddProperty(
                "RequiresUpdate",
                typeof(bool),
                propertyInfo: typeof(ScanningTarget).GetProperty("RequiresUpdate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<RequiresUpdate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false);
            requiresUpdate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ScanServerId is the foreign-key column used by CreateForeignKey1. With sentinel 0, a
            // target whose ScanServerId is still 0 is treated as having no value assigned.
            var scanServerId = runtimeEntityType.AddProperty(
                "ScanServerId",
                typeof(int),
                propertyInfo: typeof(Office365V2ScanningTarget).GetProperty("ScanServerId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365V2ScanningTarget).GetField("<ScanServerId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            scanServerId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Type is a required string and is the column the entity's SQL query filters on.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<Type>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 60);
            type.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column key on Id becomes the primary key. Change tracking relies on it to
            // tell entities apart.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // The index is non-unique, so many targets may share the same ScanServerId value.
            var index = runtimeEntityType.AddIndex(
                new[] { scanServerId },
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the required link from ScanServerId to the principal's Id key and returns it. The
        /// null-forgiving lookups assume that Create has already added ScanServerId here and that
        /// the principal entity has a key on Id. With Cascade, deleting a principal row also
        /// deletes its dependent targets. With required set to true, every target must reference a
        /// principal.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ScanServerId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Exposes the relationship as the ScanServer property on the dependent side, typed as
            // ScanSchedule. Because eagerLoaded is false, the navigation is only filled when a
            // query asks for it.
            declaringEntityType.AddNavigation("ScanServer",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.ScanSchedules.ScanSchedule),
                propertyInfo: typeof(Office365V2ScanningTarget).GetProperty("ScanServer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365V2ScanningTarget).GetField("<ScanServer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the entity-level relational mapping. The table, view and schema names are null, so
        /// the entity's source is the function name and SQL query text given here.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:ExceptionProcessor", null);
            runtimeEntityType.AddAnnotation("Relational:FunctionName", "ScanningTargets");
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            // The query reads ScanningTargets under the alias s and keeps only rows whose Type is
            // NULL or equals N'Office365_2'. Each column is returned under its own name, together
            // with the constant columns Discriminator and DCT. A renamed column or a new Type
            // value must be changed in this text as well, or reads of this entity will fail or
            // return the wrong rows.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", "SELECT\r\n    [Id] AS [Id],\r\n    [AdditionalData] AS [AdditionalData],\r\n    [Assets] AS [Assets],\r\n    [DateAdded] AS [DateAdded],\r\n         N'Office365V2ScanningTarget.Assets#Office365V2AssetEntity.ScanningTargetId' AS [Discriminator],\r\n    [Name] AS [Name],\r\n    [Description] AS [Description],\r\n    [IsActive] AS [IsActive],\r\n    [LatestScan] AS [LatestScan],\r\n    [LatestScanTime] AS [LatestScanTime],\r\n    [TenantId] AS [TenantId],\r\n    [RequiresUpdate] AS [RequiresUpdate],\r\n    [ScanServerId] AS [ScanServerId],\r\n    [ScanServer] AS [ScanServer],\r\n    [VMManagersScheduleId] AS [VMManagersScheduleId],\r\n    [Type] AS [Type],\r\n    23 AS [DCT]\r\nFROM [ScanningTargets] AS [s]\r\nWHERE [s].[Type] IS NULL OR [s].[Type] = N'Office365_2'");
            runtimeEntityType.AddAnnotation("Relational:TableName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
