#pragma warning disable 219, 612, 618
#nullable disable

using System;
using System.Reflection;
using PrineMex.Domain.AWS.EC2;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marks the class as Entity Framework internal API, so using it elsewhere draws the library's
    /// analyzer warning.
    /// </summary>
    [EntityFrameworkInternal]
    public class HostEntityType
    {
        /// <summary>
        /// Adds the Host entity type to the model, under baseEntityType when one is given, and
        /// returns it with its properties and primary key in place. The discriminator and table
        /// annotations are added separately by CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The CLR name and type tie this metadata to Host. The counts of 14 properties, 1
            // navigation and 1 key tell the model what to expect, and the 14 matches the
            // properties added below.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AWS.EC2.Host",
                typeof(Host),
                baseEntityType,
                propertyCount: 14,
                navigationCount: 1,
                keyCount: 1);

            // HostId is the key. It is required and generated when the row is added. Its
            // afterSaveBehavior is Throw, so changing it on an already saved entity fails on
            // SaveChanges instead of updating the key. PreferField means EF reads and writes the
            // backing field rather than going through the property accessors.
            var host = runtimeEntityType.AddProperty("HostId", typeof(string), typeof(Host).GetProperty("HostId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.AWS.EC2.Host).GetField("<HostId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: false, concurrencyToken: false, valueGenerated: ValueGenerated.OnAdd, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Throw, sentinel: 0);
            // The column is HostID, which differs from the property name only in case, so SQL and
            // migrations use that spelling.
            host.AddAnnotation("Relational:ColumnName", "HostID");
            host.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // A nullable flag the application sets itself. Never plus Save before and after means
            // EF sends whatever value it holds, on insert and on update alike.
            var awsMachineImage = runtimeEntityType.AddProperty("AwsMachineImage", typeof(bool?), typeof(Host).GetProperty("AwsMachineImage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(Host).GetField("<AwsMachineImage>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, valueGenerated: ValueGenerated.Never, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save);
            awsMachineImage.AddAnnotation("Relational:ColumnName", "AwsMachineImage");
            awsMachineImage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 15 is recorded as the column's length, so names longer than 15 characters
            // do not fit the column.
            var computerName = runtimeEntityType.AddProperty("ComputerName", typeof(string), typeof(Host).GetProperty("ComputerName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(Host).GetField("<ComputerName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, valueGenerated: ValueGenerated.Never, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save, maxLength: 15);
            computerName.AddAnnotation("Relational:ColumnName", "ComputerName");
            computerName.AddAnnotation("Relational:DefaultValueSql", "false");
            computerName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like the other nullable int columns below, CpuCoreCount maps to a column of the same
            // name with no value generation, so null is stored as a database NULL.
            var cpuCoreCount = runtimeEntityType.AddProperty("CpuCoreCount", typeof(int?), typeof(Host).GetProperty("CpuCoreCount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(Host).GetField("<CpuCoreCount>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, valueGenerated: ValueGenerated.Never, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save);
            cpuCoreCount.AddAnnotation("Relational:ColumnName", "CpuCoreCount");
            cpuCoreCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var cpuCores = runtimeEntityType.AddProperty("CpuCores", typeof(int?), typeof(Host).GetProperty("CpuCores", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(Host).GetField("<CpuCores>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, valueGenerated: ValueGenerated.Never, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save);
            cpuCores.AddAnnotation("Relational:ColumnName", "CpuCores");
            cpuCores.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var cpuCoreThread = runtimeEntityType.AddProperty("CpuCoreThread", typeof(int?), typeof(Host).GetProperty("CpuCoreThread", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(Host).GetField("<CpuCoreThread>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, valueGenerated: ValueGenerated.Never, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save);
            cpuCoreThread.AddAnnotation("Relational:ColumnName", "CpuCoreThread");
            cpuCoreThread.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Domain is the only required string besides the key: its column does not accept null
            // and holds at most 50 characters.
            var domain = runtimeEntityType.AddProperty("Domain", typeof(string), typeof(Host).GetProperty("Domain", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(Host).GetField("<Domain>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: false, concurrencyToken: false, valueGenerated: ValueGenerated.Never, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save, maxLength: 50);
            domain.AddAnnotation("Relational:ColumnName", "Domain");
            domain.AddAnnotation("Relational:DefaultValueSql", "false");
            domain.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FreeDiskSpace is held as text of up to 25 characters rather than as a number, so its
            // unit and format are whatever the caller stores.
            var freeDiskSpace = runtimeEntityType.AddProperty("FreeDiskSpace", typeof(string), typeof(Host).GetProperty("FreeDiskSpace", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(Host).GetField("<FreeDiskSpace>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, valueGenerated: ValueGenerated.Never, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save, maxLength: 25);
            freeDiskSpace.AddAnnotation("Relational:ColumnName", "FreeDiskSpace");
            freeDiskSpace.AddAnnotation("Relational:DefaultValueSql", "false");
            freeDiskSpace.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastSeenDateTime is required, and its sentinel is the default DateTime value,
            // 0001-01-01 00:00:00. A new Host whose LastSeenDateTime was never set still equals
            // this sentinel. EF then leaves the column out of the insert, and the getdate()
            // default below fills in the server's current time. Any other value is sent as given.
            var lastSeenDateTime = runtimeEntityType.AddProperty("LastSeenDateTime", typeof(DateTime), typeof(Host).GetProperty("LastSeenDateTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(Host).GetField("<LastSeenDateTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: false, concurrencyToken: false, valueGenerated: ValueGenerated.Never, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save, sentinel: new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified));
            lastSeenDateTime.AddAnnotation("Relational:ColumnName", "LastSeenDateTime");
            lastSeenDateTime.AddAnnotation("Relational:DefaultValueSql", "getdate()");
            lastSeenDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No maxLength is given, so no length limit is recorded for this column.
            var managementIpAddress = runtimeEntityType.AddProperty("ManagementIpAddress", typeof(string), typeof(Host).GetProperty("ManagementIpAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(Host).GetField("<ManagementIpAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, valueGenerated: ValueGenerated.Never, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save);
            managementIpAddress.AddAnnotation("Relational:ColumnName", "ManagementIpAddress");
            // A null DefaultValueSql records that this column has no SQL default.
            managementIpAddress.AddAnnotation("Relational:DefaultValueSql", null);
            managementIpAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var memoryIdentifier = runtimeEntityType.AddProperty("MemoryIdentifier", typeof(int?), typeof(Host).GetProperty("MemoryIdentifier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(Host).GetField("<MemoryIdentifier>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, valueGenerated: ValueGenerated.Never, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save);
            memoryIdentifier.AddAnnotation("Relational:ColumnName", "MemoryIdentifier");
            memoryIdentifier.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OsArchitecture is stored as text of up to 50 characters and may be null.
            var osArchitecture = runtimeEntityType.AddProperty("OsArchitecture", typeof(string), typeof(Host).GetProperty("OsArchitecture", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(Host).GetField("<OsArchitecture>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, valueGenerated: ValueGenerated.Never, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save, maxLength: 50);
            osArchitecture.AddAnnotation("Relational:ColumnName", "OsArchitecture");
            osArchitecture.AddAnnotation("Relational:DefaultValueSql", "false");
            osArchitecture.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The service pack is kept as a nullable number, not as text.
            var osServicePack = runtimeEntityType.AddProperty("OsServicePack", typeof(int?), typeof(Host).GetProperty("OsServicePack", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(Host).GetField("<OsServicePack>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, valueGenerated: ValueGenerated.Never, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save);
            osServicePack.AddAnnotation("Relational:ColumnName", "OsServicePack");
            osServicePack.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PartOfDomain is stored as a nullable int rather than a bool, so callers compare it
            // against numeric values.
            var partOfDomain = runtimeEntityType.AddProperty("PartOfDomain", typeof(int?), typeof(Host).GetProperty("PartOfDomain", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(Host).GetField("<PartOfDomain>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, valueGenerated: ValueGenerated.Never, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save);
            partOfDomain.AddAnnotation("Relational:ColumnName", "PartOfDomain");
            partOfDomain.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds only HostId, so two Hosts tracked in one context cannot share a HostId
            // value.
            var key = runtimeEntityType.AddKey(
                new[] { host });
            // Making this key primary makes it the identity EF uses when tracking Hosts and the
            // key of the Hosts table.
            runtimeEntityType.SetPrimaryKey(key);

            // The returned type still lacks its table annotations until CreateAnnotations is
            // called on it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Sets mapping annotations on the entity type passed in. The values name the Host type and
        /// the Hosts table, so they fit the type returned by Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null DiscriminatorProperty means no column tells Host rows apart from other types,
            // although the DiscriminatorValue "Host" is still recorded.
            runtimeEntityType.AddAnnotation("DiscriminatorProperty", null);
            runtimeEntityType.AddAnnotation("Relational:DiscriminatorValue", "Host");
            // Function and view names are null, so Host is mapped only to a table, not to a view
            // or a table-valued function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Hosts");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the Hosts table under migrations, so schema changes to these properties
            // reach the database through migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
