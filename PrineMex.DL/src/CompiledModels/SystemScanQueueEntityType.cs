/*
 * Registers the SystemScanQueue entity in an Entity Framework Core runtime model. Create adds four
 * properties: a database-generated long Id, which serves as the primary key, and three string
 * properties. Each property is bound to its public auto-property and that property's backing field
 * through reflection. CreateAnnotations adds table-level annotations to the entity type that
 * Create produced.
 */
using System.Reflection;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class SystemScanQueueEntityType
    {
        /// <summary>
        /// The propertyCount of 4 matches the Id, InetAddress, Username and Type properties added
        /// below, and the keyCount of 1 matches the single AddKey call.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.SystemScanQueue",
                typeof(SystemScanQueue),
                baseEntityType,
                propertyCount: 4,
                keyCount: 1);

            // The sentinel 0L is the value EF treats as unset. For example, a new entry with Id 0
            // leaves the value to the database on insert, and EF reads back the generated number.
            // A nonzero Id counts as already set. Because afterSaveBehavior is Throw, changing Id
            // after a save throws.
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(long),
                propertyInfo: typeof(SystemScanQueue).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemScanQueue).GetField("<Id>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            Id.AddAnnotation("Relational:ColumnType", "bigint");
            // IdentityColumn makes the bigint column a SQL Server identity, which supplies the
            // OnAdd value declared above.
            Id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // InetAddress is not marked nullable, so it is required. Its length limit is 300
            // characters, and EF never generates its value.
            var InetAddress = runtimeEntityType.AddProperty(
                "InetAddress",
                typeof(string),
                propertyInfo: typeof(SystemScanQueue).GetProperty("InetAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemScanQueue).GetField("<InetAddress>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 300);
            InetAddress.AddAnnotation("Relational:ColumnType", "varchar");
            InetAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Username is also required. Its length limit of 60 is the smallest among these string
            // columns.
            var Username = runtimeEntityType.AddProperty(
                "Username",
                typeof(string),
                propertyInfo: typeof(SystemScanQueue).GetProperty("Username", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemScanQueue).GetField("<Username>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 60);
            Username.AddAnnotation("Relational:ColumnType", "varchar");
            Username.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Type: the kind of scan, as a string.
            var ScanType = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(SystemScanQueue).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemScanQueue).GetField("<Type>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            // Type sets no column type annotation and no maxLength, so the SQL Server provider's
            // default mapping for a string decides its column type. The C# variable name ScanType
            // has no effect, because EF uses the name "Type".
            ScanType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is Id alone. Every queue entry gets its own key from the identity
            // column, even when another entry has the same InetAddress and Username.
            var key = runtimeEntityType.AddKey(
                new[] { Id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Records the same annotation names as the other compiled entity types: schema dbo,
        /// DefiningEntityType SystemScanQueue, and null or false for the remaining entries.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("DefaultTableName", null);
            runtimeEntityType.AddAnnotation("DefaultTableSchema", "dbo");
            runtimeEntityType.AddAnnotation("DefiningNavigationName", null);
            runtimeEntityType.AddAnnotation("DefiningEntityType", "SystemScanQueue");
            runtimeEntityType.AddAnnotation("DiscriminatorProperty", null);
            runtimeEntityType.AddAnnotation("DiscriminatorValue", null);
            runtimeEntityType.AddAnnotation("EnableOptimisticLockColumn", false);
        }
    }
}
