/*
 * Builds Entity Framework Core runtime metadata for ScanningQueueRecord. Create adds the entity
 * type to a RuntimeModel with six properties and an Id primary key, and CreateAnnotations maps the
 * returned type to a table. The two methods share only the RuntimeEntityType that Create returns,
 * so Create must run before CreateAnnotations. The database generates Id on insert, while the
 * three string columns carry varchar types and length limits of 50, 60 and 150.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;
using System.Text.Json;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Runtime metadata for the scan request queue. It must stay in step with
    /// PrineMex.Domain.Lec.ScanningQueueRecord and the dbo.ScanningQueueRecord table.
    /// </summary>
    [EntityFrameworkInternal]
    public class ScanningQueueRecordEntityType
    {
        /// <summary>
        /// Does nothing; both methods are static and take the objects they fill as arguments.
        /// </summary>
        public ScanningQueueRecordEntityType()
        {
        }

        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // propertyCount 6 and keyCount 1 equal the six AddProperty calls and the one AddKey
            // call that follow, so they must change whenever a property or key is added or
            // removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Lec.ScanningQueueRecord",
                typeof(global::PrineMex.Domain.Lec.ScanningQueueRecord),
                baseEntityType,
                propertyCount: 6,
                keyCount: 1);

            // ValueGenerated.OnAdd, together with the IdentityColumn strategy set below, means SQL
            // Server assigns Id on insert and EF reads it back into the entity. afterSaveBehavior
            // Throw then rejects any change to Id once the row has been saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.ScanningQueueRecord).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.ScanningQueueRecord).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw);
            id.AddAnnotation("SqlServer:Identity", "1, 1");
            id.AddAnnotation("Relational:ColumnType", "bigint");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // GetProperty and GetField are called without IgnoreCase, so they match assetId
            // case-sensitively, and the domain class must keep this lower-case spelling. This is
            // the only string column marked nullable here, with a limit of 50 characters.
            var assetId = runtimeEntityType.AddProperty(
                "assetId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.ScanningQueueRecord).GetProperty("assetId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.ScanningQueueRecord).GetField("<assetId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            assetId.AddAnnotation("Relational:ColumnType", "varchar");
            // ValueGenerationStrategy None is set on every non-key property in this method and
            // tells the SQL Server provider not to generate values for that column.
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var isForcedScan = runtimeEntityType.AddProperty(
                "IsForcedScan",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.ScanningQueueRecord).GetProperty("IsForcedScan", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.ScanningQueueRecord).GetField("<IsForcedScan>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false);
            isForcedScan.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Requestor is required, limited to 60 characters, and stored as varchar according to
            // the annotation that follows.
            var requestor = runtimeEntityType.AddProperty(
                "Requestor",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.ScanningQueueRecord).GetProperty("Requestor", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.ScanningQueueRecord).GetField("<Requestor>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                maxLength: 60);
            requestor.AddAnnotation("Relational:ColumnType", "varchar");
            requestor.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This status enum is written on both insert and update. Its sentinel comes from
            // provider value 0, so the member stored as 0 is the one EF treats as unset.
            var scanItemStatus = runtimeEntityType.AddProperty(
                "ScanItemStatus",
                typeof(global::PrineMex.Domain.Enums.ScanProgressType),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.ScanningQueueRecord).GetProperty("ScanItemStatus", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.ScanningQueueRecord).GetField("<ScanItemStatus>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            scanItemStatus.SetSentinelFromProviderValue(0);
            scanItemStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TenantId is required and, at 150 characters, is the longest string column on this
            // entity.
            var tenantId = runtimeEntityType.AddProperty(
                "TenantId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.ScanningQueueRecord).GetProperty("TenantId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.ScanningQueueRecord).GetField("<TenantId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                maxLength: 150);
            tenantId.AddAnnotation("Relational:ColumnType", "varchar");
            tenantId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is Id alone, and Create returns the entity type only after the key
            // is set.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query, view name and view schema mean the entity is read and
            // written only through the dbo.ScanningQueueRecord table set below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ScanningQueueRecord");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("_EntityFrameworkInternalTypeConfigurationType", false);
        }
    }
}
