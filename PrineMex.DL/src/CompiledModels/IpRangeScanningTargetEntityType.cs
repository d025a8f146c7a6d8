/*
 * Registers the IpRangeScanningTarget entity in Entity Framework Core's runtime model for SQL
 * Server. It maps seventeen scalar properties to columns of dbo.IpRangeScanningTargets, adds an Id
 * primary key, an index and foreign key on ServerName, and a ScanSchedule complex value whose
 * weekday flags and times are stored as further columns of the same table. Create registers the
 * type, its properties, key and index, and calls the nested ScanScheduleComplexProperty.Create.
 * CreateForeignKey1 then links ServerName to a principal type and adds the Server navigation, and
 * CreateAnnotations sets the table mapping. The methods keep no fields and share state only
 * through the RuntimeEntityType passed between them. Every member is bound by reflection to a
 * public property and its backing field, with field access preferred.
 */
using System;
using System.Reflection;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.ScanSchedules;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static builders and no instance state. CreateForeignKey1 looks up the ServerName
    /// property by name, so Create must run on the same entity type before it.
    /// </summary>
    [EntityFrameworkInternal]
    public class IpRangeScanningTargetEntityType
    {
        /// <summary>
        /// Returns the new entity type so the same object can be handed to CreateForeignKey1 and
        /// CreateAnnotations. With baseEntityType left null the type is registered as a root.
        /// Properties declared on ScanningTarget, such as Id and Name, are still added here
        /// directly to this type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's internal collections and match the members added below:
            // 17 scalar properties, the single ScanSchedule complex property, one foreign key from
            // CreateForeignKey1, the one unnamed ServerName index and the Id key. Adding or
            // removing a member means adjusting the matching count.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargets.IpRangeScanningTarget",
                typeof(IpRangeScanningTarget),
                baseEntityType,
                propertyCount: 17,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is looked up on ScanningTarget with DeclaredOnly, so reflection finds it only on
            // the class that actually declares it; if the property moved, GetProperty and GetField
            // would return null. OnAdd with sentinel 0 means an entity whose Id is still 0 is
            // treated as new and its key is left for the database. Throw rejects any change to Id
            // after it has been saved.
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
            // Column names are given explicitly by annotation rather than derived; here the column
            // name equals the property name.
            id.AddAnnotation("Relational:ColumnName", "Id");
            // IdentityColumn makes SQL Server produce Id on insert as an IDENTITY column, and EF
            // writes the generated value back into the backing field after saving.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Identifier is optional; null is stored as NULL, and a value longer than 128
            // characters cannot fit the column.
            var identifier = runtimeEntityType.AddProperty(
                "Identifier",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("Identifier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<Identifier>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 128);
            identifier.AddAnnotation("Relational:ColumnName", "Identifier");
            // The explicit column type fixes the SQL type used for the schema instead of letting
            // EF choose one from the CLR type and maximum length.
            identifier.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            // None means the database generates nothing for this column, so its value always comes
            // from the entity.
            identifier.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 1000);
            name.AddAnnotation("Relational:ColumnName", "Name");
            name.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // First property declared on IpRangeScanningTarget itself, so its property and field
            // are looked up on the derived class rather than on ScanningTarget. The sentinel false
            // is the value EF treats as unset for this required bool; since no database default is
            // configured here, false is simply stored.
            var rescanAllScanners = runtimeEntityType.AddProperty(
                "RescanAllScanners",
                typeof(bool),
                propertyInfo: typeof(IpRangeScanningTarget).GetProperty("RescanAllScanners", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpRangeScanningTarget).GetField("<RescanAllScanners>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false);
            rescanAllScanners.AddAnnotation("Relational:ColumnName", "RescanAllScanners");
            rescanAllScanners.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status is declared on the base class like Id and Name. It is a non-nullable bit, so
            // every row holds a value, and a new target saves false unless the flag is set.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(bool),
                propertyInfo: typeof(ScanningTarget).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false);
            status.AddAnnotation("Relational:ColumnName", "Status");
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VerifyNewServers, WakeOnLan and the later VerifyNewServersNmap and PingBeforeScan
            // flags follow the same pattern: required bools on the derived class with sentinel
            // false and no database default.
            var verifyNewServers = runtimeEntityType.AddProperty(
                "VerifyNewServers",
                typeof(bool),
                propertyInfo: typeof(IpRangeScanningTarget).GetProperty("VerifyNewServers", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpRangeScanningTarget).GetField("<VerifyNewServers>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false);
            verifyNewServers.AddAnnotation("Relational:ColumnName", "VerifyNewServers");
            verifyNewServers.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var wakeOnLan = runtimeEntityType.AddProperty(
                "WakeOnLan",
                typeof(bool),
                propertyInfo: typeof(IpRangeScanningTarget).GetProperty("WakeOnLan", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpRangeScanningTarget).GetField("<WakeOnLan>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false);
            wakeOnLan.AddAnnotation("Relational:ColumnName", "WakeOnLan");
            wakeOnLan.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IpRangeStart is required, so the NOT NULL column rejects a target saved with a null
            // start. It is stored as text up to 50 characters, not as a numeric address.
            var ipRangeStart = runtimeEntityType.AddProperty(
                "IpRangeStart",
                typeof(string),
                propertyInfo: typeof(IpRangeScanningTarget).GetProperty("IpRangeStart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpRangeScanningTarget).GetField("<IpRangeStart>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 50,
                unicode: false);
            ipRangeStart.AddAnnotation("Relational:ColumnName", "IpRangeStart");
            ipRangeStart.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            ipRangeStart.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IpRangeStop has the same limits as IpRangeStart. The mapping stores the two strings
            // independently, so no ordering between start and stop is enforced at this level.
            var ipRangeStop = runtimeEntityType.AddProperty(
                "IpRangeStop",
                typeof(string),
                propertyInfo: typeof(IpRangeScanningTarget).GetProperty("IpRangeStop", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpRangeScanningTarget).GetField("<IpRangeStop>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 50,
                unicode: false);
            ipRangeStop.AddAnnotation("Relational:ColumnName", "IpRangeStop");
            ipRangeStop.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            ipRangeStop.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastScanDateUTC is the only nullable date on the entity, and null is stored as NULL.
            // The datetime column keeps no offset or DateTimeKind, so values come back with Kind
            // Unspecified, and the UTC meaning rests on whoever writes the value.
            var lastScanDateUTC = runtimeEntityType.AddProperty(
                "LastScanDateUTC",
                typeof(DateTime?),
                propertyInfo: typeof(IpRangeScanningTarget).GetProperty("LastScanDateUTC", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpRangeScanningTarget).GetField("<LastScanDateUTC>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            lastScanDateUTC.AddAnnotation("Relational:ColumnName", "LastScanDateUTC");
            lastScanDateUTC.AddAnnotation("Relational:ColumnType", "datetime");
            lastScanDateUTC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same required-bool mapping as VerifyNewServers, in its own column.
            var verifyNewServersNmap = runtimeEntityType.AddProperty(
                "VerifyNewServersNmap",
                typeof(bool),
                propertyInfo: typeof(IpRangeScanningTarget).GetProperty("VerifyNewServersNmap", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpRangeScanningTarget).GetField("<VerifyNewServersNmap>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false);
            verifyNewServersNmap.AddAnnotation("Relational:ColumnName", "VerifyNewServersNmap");
            verifyNewServersNmap.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CredentialProfileId is a required int with sentinel 0 and is mapped here as a plain
            // column; this builder declares no relationship for it.
            var credentialProfileId = runtimeEntityType.AddProperty(
                "CredentialProfileId",
                typeof(int),
                propertyInfo: typeof(IpRangeScanningTarget).GetProperty("CredentialProfileId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpRangeScanningTarget).GetField("<CredentialProfileId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            credentialProfileId.AddAnnotation("Relational:ColumnName", "CredentialProfileId");
            credentialProfileId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PingBeforeScan follows the same required-bool mapping with sentinel false.
            var pingBeforeScan = runtimeEntityType.AddProperty(
                "PingBeforeScan",
                typeof(bool),
                propertyInfo: typeof(IpRangeScanningTarget).GetProperty("PingBeforeScan", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpRangeScanningTarget).GetField("<PingBeforeScan>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false);
            pingBeforeScan.AddAnnotation("Relational:ColumnName", "PingBeforeScan");
            pingBeforeScan.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsDefault comes from ScanningTarget, so its reflection lookups target the base
            // class.
            var isDefault = runtimeEntityType.AddProperty(
                "IsDefault",
                typeof(bool),
                propertyInfo: typeof(ScanningTarget).GetProperty("IsDefault", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<IsDefault>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false);
            isDefault.AddAnnotation("Relational:ColumnName", "IsDefault");
            isDefault.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ServerName has no column name or column type annotation, unlike its neighbours, so
            // the relational defaults for a string property decide its column. Being nullable, it
            // lets a target exist without a linked server. It is the column used by both the index
            // below and the foreign key in CreateForeignKey1.
            var serverName = runtimeEntityType.AddProperty(
                "ServerName",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("ServerName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<ServerName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            serverName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Priority is a required int with sentinel 0, so a new target saves 0 unless a
            // priority is assigned.
            var priority = runtimeEntityType.AddProperty(
                "Priority",
                typeof(int),
                propertyInfo: typeof(IpRangeScanningTarget).GetProperty("Priority", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpRangeScanningTarget).GetField("<Priority>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            priority.AddAnnotation("Relational:ColumnName", "Priority");
            priority.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CentralUpgradeScannerId is a nullable int stored as NULL when unset; like
            // CredentialProfileId, it is mapped as a plain column with no relationship.
            var centralUpgradeScannerId = runtimeEntityType.AddProperty(
                "CentralUpgradeScannerId",
                typeof(int?),
                propertyInfo: typeof(IpRangeScanningTarget).GetProperty("CentralUpgradeScannerId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpRangeScanningTarget).GetField("<CentralUpgradeScannerId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            centralUpgradeScannerId.AddAnnotation("Relational:ColumnName", "CentralUpgradeScannerId");
            centralUpgradeScannerId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the ScanSchedule complex property after the scalar ones. Its 17 inner
            // properties become more columns of the same table rather than a separate entity, and
            // they are counted by the complex property, not by propertyCount above.
            ScanScheduleComplexProperty.Create(runtimeEntityType);

            // The key is built from the id property object returned earlier. Once SetPrimaryKey
            // marks it, EF uses Id for identity tracking, so two tracked instances with the same
            // Id conflict.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique, unnamed index over ServerName, the same column that CreateForeignKey1
            // uses for the relationship; it accounts for the unnamedIndexCount of 1.
            var index = runtimeEntityType.AddIndex(
                new[] { serverName });

            // The type is returned without its foreign key or table annotations; CreateForeignKey1
            // and CreateAnnotations add those.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links this type's ServerName to the principal key made of the principal's property named
        /// "Servername". FindProperty matches names exactly, so the lookup depends on that exact
        /// spelling on the principal. Both the principal property and its key must already be
        /// registered, because FindProperty and FindKey only search existing metadata. ServerName
        /// on the dependent must have been added by Create.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With ClientSetNull, deleting a principal makes EF set ServerName to null on
            // dependents it is tracking, while the database constraint takes no action. If
            // untracked rows still reference the deleted principal, the database rejects the
            // delete.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(
                new[] { declaringEntityType.FindProperty("ServerName") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Servername") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Adds the Server navigation of type AsServer on the dependent side, backed by its
            // auto-property field. eagerLoaded false keeps queries from including it
            // automatically. lazyLoadingEnabled allows it to be loaded on first access when a
            // lazy-loading mechanism is configured for the context.
            declaringEntityType.AddNavigation("Server",
                runtimeForeignKey,
                onDependent: true,
                typeof(AsServer),
                propertyInfo: typeof(IpRangeScanningTarget).GetProperty("Server", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IpRangeScanningTarget).GetField("<Server>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The foreign key is returned to the caller after its navigation is attached.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table IpRangeScanningTargets in schema dbo. The null function,
        /// SQL query, view and view schema values mean it is not mapped to a function, raw query or
        /// view, and MemoryOptimized false keeps it an ordinary disk-based table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "IpRangeScanningTargets");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:MemoryOptimized", false);
        }

        /// <summary>
        /// Nested builder for the ScanSchedule complex property; it keeps no state and works only
        /// on the entity type passed in.
        /// </summary>
        public static class ScanScheduleComplexProperty
        {
            /// <summary>
            /// Adds ScanSchedule as a single, non-collection complex value of type
            /// RecurringScanSchedule. nullable false means a target must carry a schedule instance
            /// when saved. The property lookup uses the closed generic
            /// ScanningTarget&lt;RecurringScanSchedule&gt;, which DeclaredOnly requires to be the
            /// type that declares it.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var scanSchedule = declaringType.AddComplexProperty(
                    "ScanSchedule",
                    typeof(RecurringScanSchedule),
                    "PrineMex.Domain.ScanSchedules.RecurringScanSchedule",
                    typeof(RecurringScanSchedule),
                    propertyInfo: typeof(ScanningTarget<RecurringScanSchedule>).GetProperty("ScanSchedule", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(IpRangeScanningTarget).GetField("<ScanSchedule>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    collection: false,
                    propertyCount: 17);
                // Properties added to this complex type belong to the schedule, not to the entity,
                // yet each one maps to a column in the entity's table.
                var scanScheduleType = scanSchedule.ComplexType;

                // Each weekday contributes a bool flag and a DateTime time, all declared on
                // ScanScheduleBase and required, giving 14 of the 17 inner properties.
                var friday = scanScheduleType.AddProperty(
                    "Friday",
                    typeof(bool),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Friday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("<Friday>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false);
                friday.AddAnnotation("Relational:ColumnName", "Friday");
                friday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // FridayTime is stored in the column FridayTimeUTC, so property and column names
                // differ, and raw SQL must use the suffixed name. Its sentinel is
                // default(DateTime), year 1, which SQL Server's datetime type cannot hold. Every
                // day's time therefore needs a value inside datetime's range before saving, even
                // on days whose flag is false.
                var fridayTime = scanScheduleType.AddProperty(
                    "FridayTime",
                    typeof(DateTime),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("FridayTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("<FridayTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                // The same property-to-column renaming applies to every weekday, for example
                // MondayTime maps to MondayTimeUTC.
                fridayTime.AddAnnotation("Relational:ColumnName", "FridayTimeUTC");
                fridayTime.AddAnnotation("Relational:ColumnType", "datetime");
                fridayTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var monday = scanScheduleType.AddProperty(
                    "Monday",
                    typeof(bool),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Monday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("<Monday>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false);
                monday.AddAnnotation("Relational:ColumnName", "Monday");
                monday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var mondayTime = scanScheduleType.AddProperty(
                    "MondayTime",
                    typeof(DateTime),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("MondayTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("<MondayTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                // Like FridayTime, MondayTime maps to a datetime column with no time-zone
                // information, so values read back have Kind Unspecified.
                mondayTime.AddAnnotation("Relational:ColumnName", "MondayTimeUTC");
                mondayTime.AddAnnotation("Relational:ColumnType", "datetime");
                mondayTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var saturday = scanScheduleType.AddProperty(
                    "Saturday",
                    typeof(bool),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Saturday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("<Saturday>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false);
                saturday.AddAnnotation("Relational:ColumnName", "Saturday");
                saturday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var saturdayTime = scanScheduleType.AddProperty(
                    "SaturdayTime",
                    typeof(DateTime),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("SaturdayTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("<SaturdayTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                // SaturdayTime follows the same renamed datetime mapping and needs the same
                // in-range value before saving.
                saturdayTime.AddAnnotation("Relational:ColumnName", "SaturdayTimeUTC");
                saturdayTime.AddAnnotation("Relational:ColumnType", "datetime");
                saturdayTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var sunday = scanScheduleType.AddProperty(
                    "Sunday",
                    typeof(bool),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Sunday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("<Sunday>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false);
                sunday.AddAnnotation("Relational:ColumnName", "Sunday");
                sunday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var sundayTime = scanScheduleType.AddProperty(
                    "SundayTime",
                    typeof(DateTime),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("SundayTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("<SundayTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                // SundayTime uses the same renamed datetime column pattern.
                sundayTime.AddAnnotation("Relational:ColumnName", "SundayTimeUTC");
                sundayTime.AddAnnotation("Relational:ColumnType", "datetime");
                sundayTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var thursday = scanScheduleType.AddProperty(
                    "Thursday",
                    typeof(bool),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Thursday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("<Thursday>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false);
                thursday.AddAnnotation("Relational:ColumnName", "Thursday");
                thursday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var thursdayTime = scanScheduleType.AddProperty(
                    "ThursdayTime",
                    typeof(DateTime),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("ThursdayTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("<ThursdayTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                // ThursdayTime uses the same renamed datetime column pattern.
                thursdayTime.AddAnnotation("Relational:ColumnName", "ThursdayTimeUTC");
                thursdayTime.AddAnnotation("Relational:ColumnType", "datetime");
                thursdayTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var tuesday = scanScheduleType.AddProperty(
                    "Tuesday",
                    typeof(bool),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Tuesday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("<Tuesday>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false);
                tuesday.AddAnnotation("Relational:ColumnName", "Tuesday");
                tuesday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var tuesdayTime = scanScheduleType.AddProperty(
                    "TuesdayTime",
                    typeof(DateTime),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("TuesdayTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("<TuesdayTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                // TuesdayTime uses the same renamed datetime column pattern.
                tuesdayTime.AddAnnotation("Relational:ColumnName", "TuesdayTimeUTC");
                tuesdayTime.AddAnnotation("Relational:ColumnType", "datetime");
                tuesdayTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var wednesday = scanScheduleType.AddProperty(
                    "Wednesday",
                    typeof(bool),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Wednesday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("<Wednesday>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false);
                wednesday.AddAnnotation("Relational:ColumnName", "Wednesday");
                wednesday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var wednesdayTime = scanScheduleType.AddProperty(
                    "WednesdayTime",
                    typeof(DateTime),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("WednesdayTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("<WednesdayTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                // WednesdayTime uses the same renamed datetime column pattern and is the last of
                // the seven day times.
                wednesdayTime.AddAnnotation("Relational:ColumnName", "WednesdayTimeUTC");
                wednesdayTime.AddAnnotation("Relational:ColumnType", "datetime");
                wednesdayTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // RepeatEnabled is declared on RecurringScanSchedule and backed by an explicitly
                // named field, "_RepeatEnabled", rather than an auto-property field. With
                // PreferField, EF reads and writes that field directly, so any logic in the
                // property's setter does not run when a schedule is loaded.
                var repeatEnabled = scanScheduleType.AddProperty(
                    "RepeatEnabled",
                    typeof(bool),
                    propertyInfo: typeof(RecurringScanSchedule).GetProperty("RepeatEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(RecurringScanSchedule).GetField("_RepeatEnabled", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false);
                repeatEnabled.AddAnnotation("Relational:ColumnName", "RepeatEnabled");
                repeatEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // RunMissedScans also uses its own named field, so the setter is bypassed in the
                // same way on load.
                var runMissedScans = scanScheduleType.AddProperty(
                    "RunMissedScans",
                    typeof(bool),
                    propertyInfo: typeof(RecurringScanSchedule).GetProperty("RunMissedScans", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(RecurringScanSchedule).GetField("_RunMissedScans", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false);
                runMissedScans.AddAnnotation("Relational:ColumnName", "RunMissedScans");
                runMissedScans.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ScanInterval is a required int with sentinel 0 stored in a plain int column. The
                // mapping sets no unit or range, so any limit on the interval has to come from
                // RecurringScanSchedule itself.
                var scanInterval = scanScheduleType.AddProperty(
                    "ScanInterval",
                    typeof(int),
                    propertyInfo: typeof(RecurringScanSchedule).GetProperty("ScanInterval", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(RecurringScanSchedule).GetField("_ScanInterval", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: 0);
                scanInterval.AddAnnotation("Relational:ColumnName", "ScanInterval");
                scanInterval.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the outer table mapping so its columns resolve to
                // dbo.IpRangeScanningTargets. If CreateAnnotations changes the table or schema,
                // these values must change with it.
                scanScheduleType.AddAnnotation("Relational:FunctionName", null);
                scanScheduleType.AddAnnotation("Relational:Schema", "dbo");
                scanScheduleType.AddAnnotation("Relational:SqlQuery", null);
                scanScheduleType.AddAnnotation("Relational:TableName", "IpRangeScanningTargets");
                scanScheduleType.AddAnnotation("Relational:ViewName", null);
                scanScheduleType.AddAnnotation("Relational:ViewSchema", null);

                // Create does not use the returned object; the complex property stays registered
                // on declaringType either way.
                return scanSchedule;
            }
        }
    }
}
