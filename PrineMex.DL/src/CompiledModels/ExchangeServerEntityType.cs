/*
 * Supplies Entity Framework Core with prebuilt runtime metadata for the ExchangeServer domain
 * class, mapped to SQL Server. Create registers the entity type with the RuntimeModel and adds
 * each property in turn. For each one it gives the name, the CLR type, the public property and its
 * auto-property backing field found by reflection, and nullability and length. It then sets the
 * column type where one is given and a SQL Server value-generation strategy, and last builds the
 * Id key and marks it primary. CreateAnnotations takes the RuntimeEntityType that Create returns
 * and adds the table-level mapping. Every mapping here is fixed, so a change to ExchangeServer
 * needs the matching change in this file.
 */
using System;
using PrineMex.Domain.Exchange;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The type is marked as internal to Entity Framework, so the framework calls it while loading
    /// the compiled model and application code does not call it directly.
    /// </summary>
    [EntityFrameworkInternal]
    public class ExchangeServerEntityType
    {
        /// <summary>
        /// Builds the runtime metadata for ExchangeServer with a fixed, ordered list of column
        /// mappings. baseEntityType is null unless the type sits in an inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts given here must match what is actually added below: the 48 properties,
            // the 5 navigations and the single key. Adding or removing a member without updating
            // these counts leaves the runtime model inconsistent.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Exchange.ExchangeServer",
                typeof(ExchangeServer),
                baseEntityType,
                propertyCount: 48,
                navigationCount: 5,
                keyCount: 1);

            // Id is generated on add and its after-save behaviour is Throw, so changing the key of
            // an entity that has already been saved raises an exception instead of issuing an
            // update.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(ExchangeServer).GetProperty("Id", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<Id>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The key column is named ExchangeServers_Id, not Id, so raw SQL and migrations must
            // use that name.
            id.AddAnnotation("Relational:ColumnName", "ExchangeServers_Id");
            // IdentityColumn leaves the numbering to SQL Server; the application never chooses key
            // values itself.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // DisplayName shows the shape most string columns here follow: nullable, a max length
            // and an nvarchar column type. The reflection lookups use DeclaredOnly, so they find
            // the property and backing field only when ExchangeServer declares them itself. A
            // property moved to a base class would not be found under these flags.
            var displayName = runtimeEntityType.AddProperty(
                "DisplayName",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("DisplayName", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<DisplayName>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 256);
            // With the column type set to nvarchar and a max length of 256, the column is
            // nvarchar(256), and longer strings fail when saved.
            displayName.AddAnnotation("Relational:ColumnType", "nvarchar");
            // Strategy None tells the SQL Server provider that this column gets no identity or
            // sequence value. The value written is whatever the entity holds, including null.
            displayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ComputerFK is a non-nullable int with a sentinel of 0, so every row must carry a
            // value, and 0 is read as the unset default.
            var computerFK = runtimeEntityType.AddProperty(
                "ComputerFK",
                typeof(int),
                propertyInfo: typeof(ExchangeServer).GetProperty("ComputerFK", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<ComputerFK>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                sentinel: 0);
            // No value generation is set, so a ComputerFK that was never assigned keeps the int
            // default 0, and that 0 is what gets written.
            computerFK.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ExchangeDisplayName has the same 256-character nvarchar shape as DisplayName. The
            // two are separate columns, and nothing here ties one value to the other.
            var exchangeDisplayName = runtimeEntityType.AddProperty(
                "ExchangeDisplayName",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("ExchangeDisplayName", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<ExchangeDisplayName>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 256);
            // The nvarchar column type carries no length of its own; the maxLength of 256 passed
            // to AddProperty sets the bound. For example, a 257-character name is one character
            // over this column's limit.
            exchangeDisplayName.AddAnnotation("Relational:ColumnType", "nvarchar");
            exchangeDisplayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The path, connection, version and log-location strings use a max length of 1024
            // instead of 256 to hold longer values.
            var databaseServer = runtimeEntityType.AddProperty(
                "DatabaseServer",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("DatabaseServer", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<DatabaseServer>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 1024);
            // DatabaseServer takes up to 1024 characters, four times the 256 of the name columns.
            // For example, a 600-character value fits here but not in DisplayName.
            databaseServer.AddAnnotation("Relational:ColumnType", "nvarchar");
            databaseServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ExchangeServerVersion is free text rather than a numeric or version type, so
            // ordering or comparing versions in a query compares strings character by character.
            // For example, a value starting with '9' sorts after one starting with '15'.
            var exchangeServerVersion = runtimeEntityType.AddProperty(
                "ExchangeServerVersion",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("ExchangeServerVersion", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<ExchangeServerVersion>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 1024);
            exchangeServerVersion.AddAnnotation("Relational:ColumnType", "nvarchar");
            exchangeServerVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Each flag is a nullable bool, so a row can record true, false, or null for not
            // determined.
            var isDatabaseMailBoxServer = runtimeEntityType.AddProperty(
                "IsDatabaseMailBoxServer",
                typeof(bool?),
                propertyInfo: typeof(ExchangeServer).GetProperty("IsDatabaseMailBoxServer", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<IsDatabaseMailBoxServer>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            // IsDatabaseMailBoxServer has no column type annotation, so its SQL type comes from
            // the provider's default mapping for bool?. The strings, by contrast, state nvarchar
            // explicitly. The same holds for every other bool? flag below.
            isDatabaseMailBoxServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ConnectionString is stored as nvarchar text of up to 1024 characters. No value
            // converter is passed to AddProperty, so the value is written and read as the same
            // string.
            var connectionString = runtimeEntityType.AddProperty(
                "ConnectionString",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("ConnectionString", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<ConnectionString>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 1024);
            connectionString.AddAnnotation("Relational:ColumnType", "nvarchar");
            connectionString.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DatabaseVersion, like ExchangeServerVersion, is a 1024-character string, so
            // filtering or sorting on it follows string order, not version order.
            var databaseVersion = runtimeEntityType.AddProperty(
                "DatabaseVersion",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("DatabaseVersion", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<DatabaseVersion>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 1024);
            databaseVersion.AddAnnotation("Relational:ColumnType", "nvarchar");
            databaseVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The name DB is used exactly as written, both in the property lookup and in the
            // <DB>k__BackingField lookup. Renaming the property on ExchangeServer means updating
            // both strings.
            var dB = runtimeEntityType.AddProperty(
                "DB",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("DB", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<DB>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 256);
            dB.AddAnnotation("Relational:ColumnType", "nvarchar");
            dB.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsClientAccessServer is independent of the other role flags. Nothing in this mapping
            // stops several flags from being true on the same row.
            var isClientAccessServer = runtimeEntityType.AddProperty(
                "IsClientAccessServer",
                typeof(bool?),
                propertyInfo: typeof(ExchangeServer).GetProperty("IsClientAccessServer", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<IsClientAccessServer>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            isClientAccessServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ExchangeServerFeatures holds up to 1024 characters as one string. Any list it
            // contains is not split into separate rows or columns by this mapping.
            var exchangeServerFeatures = runtimeEntityType.AddProperty(
                "ExchangeServerFeatures",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("ExchangeServerFeatures", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<ExchangeServerFeatures>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 1024);
            exchangeServerFeatures.AddAnnotation("Relational:ColumnType", "nvarchar");
            exchangeServerFeatures.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Connections is the only int? property here. A null means no count was stored, which
            // is distinct from a stored 0.
            var connections = runtimeEntityType.AddProperty(
                "Connections",
                typeof(int?),
                propertyInfo: typeof(ExchangeServer).GetProperty("Connections", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<Connections>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            // With strategy None and no value generation, Connections is never filled by the
            // database; it stays null unless the application sets it.
            connections.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Channel is a 256-character nvarchar column. As with the other strings, an empty
            // string and null are stored as different values.
            var channel = runtimeEntityType.AddProperty(
                "Channel",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("Channel", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<Channel>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 256);
            channel.AddAnnotation("Relational:ColumnType", "nvarchar");
            channel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DomainId maps to uniqueidentifier and may be null.
            var domainId = runtimeEntityType.AddProperty(
                "DomainId",
                typeof(Guid?),
                propertyInfo: typeof(ExchangeServer).GetProperty("DomainId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<DomainId>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            // The uniqueidentifier column type matches the Guid? property. Unlike Id, nothing
            // generates a value here, so a new row's DomainId is null until the application
            // assigns one.
            domainId.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            domainId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RelayAddress is capped at 256 characters, shorter than the 1024 used for most path
            // columns.
            var relayAddress = runtimeEntityType.AddProperty(
                "RelayAddress",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("RelayAddress", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<RelayAddress>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 256);
            relayAddress.AddAnnotation("Relational:ColumnType", "nvarchar");
            relayAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MessageTrackingLogPath is one of the 1024-character path columns. For example, a
            // 700-character path fits here but would not fit LogFilePath's 300.
            var messageTrackingLogPath = runtimeEntityType.AddProperty(
                "MessageTrackingLogPath",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("MessageTrackingLogPath", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<MessageTrackingLogPath>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 1024);
            messageTrackingLogPath.AddAnnotation("Relational:ColumnType", "nvarchar");
            messageTrackingLogPath.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsHubTransportServer and every flag after it through Healthy share the same shape:
            // bool?, nullable, reflected property and backing field, and strategy None.
            var isHubTransportServer = runtimeEntityType.AddProperty(
                "IsHubTransportServer",
                typeof(bool?),
                propertyInfo: typeof(ExchangeServer).GetProperty("IsHubTransportServer", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<IsHubTransportServer>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            isHubTransportServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Code reading these flags must handle null on its own. For example, IsEdgeServer ==
            // true evaluates to false both for a stored false and for a stored null.
            var isEdgeServer = runtimeEntityType.AddProperty(
                "IsEdgeServer",
                typeof(bool?),
                propertyInfo: typeof(ExchangeServer).GetProperty("IsEdgeServer", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<IsEdgeServer>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            isEdgeServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsUnifiedMessagingServer and IsUMCallAnsweringServer are separate columns, and no
            // link between their values is enforced here.
            var isUnifiedMessagingServer = runtimeEntityType.AddProperty(
                "IsUnifiedMessagingServer",
                typeof(bool?),
                propertyInfo: typeof(ExchangeServer).GetProperty("IsUnifiedMessagingServer", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<IsUnifiedMessagingServer>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            isUnifiedMessagingServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The lookup strings use IsMailBoxTransportServer with an upper-case B, so the
            // property on ExchangeServer must use that exact casing.
            var isMailBoxTransportServer = runtimeEntityType.AddProperty(
                "IsMailBoxTransportServer",
                typeof(bool?),
                propertyInfo: typeof(ExchangeServer).GetProperty("IsMailBoxTransportServer", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<IsMailBoxTransportServer>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            isMailBoxTransportServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The local variable is spelled isFrontEndTransportServer, but the mapping follows the
            // string IsFrontendTransportServer. Reflection name lookups without IgnoreCase are
            // case-sensitive, so this string must match the ExchangeServer property exactly.
            var isFrontEndTransportServer = runtimeEntityType.AddProperty(
                "IsFrontendTransportServer",
                typeof(bool?),
                propertyInfo: typeof(ExchangeServer).GetProperty("IsFrontendTransportServer", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<IsFrontendTransportServer>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            isFrontEndTransportServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsRoleInherited is stored next to the role flags, but nothing in this mapping links
            // its value to theirs.
            var isRoleInherited = runtimeEntityType.AddProperty(
                "IsRoleInherited",
                typeof(bool?),
                propertyInfo: typeof(ExchangeServer).GetProperty("IsRoleInherited", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<IsRoleInherited>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            isRoleInherited.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsSourceServer and IsTargetServer are two separate nullable columns. Each can be
            // true, false or null, so the pair can hold any of 3 × 3 = 9 combinations.
            var isSourceServer = runtimeEntityType.AddProperty(
                "IsSourceServer",
                typeof(bool?),
                propertyInfo: typeof(ExchangeServer).GetProperty("IsSourceServer", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<IsSourceServer>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            isSourceServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var isTargetServer = runtimeEntityType.AddProperty(
                "IsTargetServer",
                typeof(bool?),
                propertyInfo: typeof(ExchangeServer).GetProperty("IsTargetServer", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<IsTargetServer>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            isTargetServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var isUMCallAnsweringServer = runtimeEntityType.AddProperty(
                "IsUMCallAnsweringServer",
                typeof(bool?),
                propertyInfo: typeof(ExchangeServer).GetProperty("IsUMCallAnsweringServer", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<IsUMCallAnsweringServer>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            isUMCallAnsweringServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsDatabaseMounted is written only from the entity, so the column holds whatever
            // value the application last saved.
            var isDatabaseMounted = runtimeEntityType.AddProperty(
                "IsDatabaseMounted",
                typeof(bool?),
                propertyInfo: typeof(ExchangeServer).GetProperty("IsDatabaseMounted", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<IsDatabaseMounted>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            isDatabaseMounted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var similarToMailbox = runtimeEntityType.AddProperty(
                "SimilarToMailbox",
                typeof(bool?),
                propertyInfo: typeof(ExchangeServer).GetProperty("SimilarToMailbox", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<SimilarToMailbox>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            // SimilarToMailbox follows the same true, false or null reading as the role flags
            // above it.
            similarToMailbox.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // HealthMonitoring and Healthy are separate columns. A row can hold Healthy as null
            // while HealthMonitoring is true, and nothing here prevents that.
            var healthMonitoring = runtimeEntityType.AddProperty(
                "HealthMonitoring",
                typeof(bool?),
                propertyInfo: typeof(ExchangeServer).GetProperty("HealthMonitoring", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<HealthMonitoring>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            healthMonitoring.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var healthy = runtimeEntityType.AddProperty(
                "Healthy",
                typeof(bool?),
                propertyInfo: typeof(ExchangeServer).GetProperty("Healthy", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<Healthy>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            healthy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastScanDate is generated on both insert and update and its before- and after-save
            // behaviour is Ignore, so any value the application assigns is never written; the
            // database supplies it on every save and it is read back afterwards. Setting it in
            // code has no effect on the stored row.
            var lastScanDate = runtimeEntityType.AddProperty(
                "LastScanDate",
                typeof(DateTime?),
                propertyInfo: typeof(ExchangeServer).GetProperty("LastScanDate", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<LastScanDate>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                beforeSaveBehavior: PropertySaveBehavior.Ignore,
                afterSaveBehavior: PropertySaveBehavior.Ignore);
            // The column is SQL Server datetime rather than datetime2, so stored values lose
            // precision beyond roughly three milliseconds and cannot hold dates before the year
            // 1753.
            lastScanDate.AddAnnotation("Relational:ColumnType", "datetime");
            // Strategy None only rules out an identity column or sequence. It does not undo the
            // OnAddOrUpdate setting given to the property above.
            lastScanDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // N1oDetails, LogFileDirectory and LogFilePath are capped at 300 characters, fewer
            // than the 1024 allowed for the other paths.
            var n1oDetails = runtimeEntityType.AddProperty(
                "N1oDetails",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("N1oDetails", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<N1oDetails>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 300);
            // N1oDetails is used exactly as written in both the property and backing-field
            // lookups, and its column is nvarchar with the 300-character cap.
            n1oDetails.AddAnnotation("Relational:ColumnType", "nvarchar");
            n1oDetails.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DatabaseNotificationEmail is a 256-character string. This mapping applies no format
            // check, so any text within the limit is stored.
            var databaseNotificationEmail = runtimeEntityType.AddProperty(
                "DatabaseNotificationEmail",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("DatabaseNotificationEmail", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<DatabaseNotificationEmail>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 256);
            databaseNotificationEmail.AddAnnotation("Relational:ColumnType", "nvarchar");
            databaseNotificationEmail.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike its neighbours, ApplicationPoolUser is not declared nullable, so saving a row
            // with a null value here is rejected.
            var applicationPoolUser = runtimeEntityType.AddProperty(
                "ApplicationPoolUser",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("ApplicationPoolUser", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<ApplicationPoolUser>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                maxLength: 256);
            // A new ExchangeServer must have ApplicationPoolUser set to a non-null string of at
            // most 256 characters before it is saved.
            applicationPoolUser.AddAnnotation("Relational:ColumnType", "nvarchar");
            applicationPoolUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ReceiveProtocolLogPath allows 1024 characters, the same as SendProtocolLogPath
            // below.
            var receiveProtocolLogPath = runtimeEntityType.AddProperty(
                "ReceiveProtocolLogPath",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("ReceiveProtocolLogPath", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<ReceiveProtocolLogPath>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 1024);
            receiveProtocolLogPath.AddAnnotation("Relational:ColumnType", "nvarchar");
            receiveProtocolLogPath.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ServiceAccount is nullable, unlike ApplicationPoolUser above, so a row may leave it
            // empty.
            var serviceAccount = runtimeEntityType.AddProperty(
                "ServiceAccount",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("ServiceAccount", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<ServiceAccount>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 256);
            serviceAccount.AddAnnotation("Relational:ColumnType", "nvarchar");
            serviceAccount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LogFileDirectory is capped at 300 while ExchangeLogPath below allows 1024. For
            // example, a 400-character directory fits the latter but not this column.
            var logFileDirectory = runtimeEntityType.AddProperty(
                "LogFileDirectory",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("LogFileDirectory", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<LogFileDirectory>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 300);
            logFileDirectory.AddAnnotation("Relational:ColumnType", "nvarchar");
            logFileDirectory.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OsVersion is free text of up to 256 characters, so it is compared as a string, not
            // as a version number.
            var osVersion = runtimeEntityType.AddProperty(
                "OsVersion",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("OsVersion", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<OsVersion>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 256);
            osVersion.AddAnnotation("Relational:ColumnType", "nvarchar");
            osVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The ports are stored as strings capped at 50 characters, so values are not checked
            // as numbers at the database level.
            var rpcPort = runtimeEntityType.AddProperty(
                "RpcPort",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("RpcPort", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<RpcPort>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 50);
            // A port such as '443' is stored as text, and a value like 'abc' is accepted too.
            // Sorting on this column places '80' after '443' because the comparison is by
            // characters.
            rpcPort.AddAnnotation("Relational:ColumnType", "nvarchar");
            rpcPort.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MapiPort has the same 50-character text shape as RpcPort. Turning it into a number
            // is up to the code that reads it.
            var mapiPort = runtimeEntityType.AddProperty(
                "MapiPort",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("MapiPort", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<MapiPort>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 50);
            mapiPort.AddAnnotation("Relational:ColumnType", "nvarchar");
            mapiPort.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MbxBalance is capped at 100 characters.
            var mbxBalance = runtimeEntityType.AddProperty(
                "MbxBalance",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("MbxBalance", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<MbxBalance>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 100);
            // This is the only 100-character cap in the entity, between the 50 of the ports and
            // the 256 of the name columns.
            mbxBalance.AddAnnotation("Relational:ColumnType", "nvarchar");
            mbxBalance.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LogFilePath is limited to 300 characters. For example, a 301-character path exceeds
            // this column, though it would fit SendProtocolLogPath or ExchangeLogPath.
            var logFilePath = runtimeEntityType.AddProperty(
                "LogFilePath",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("LogFilePath", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<LogFilePath>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 300);
            logFilePath.AddAnnotation("Relational:ColumnType", "nvarchar");
            logFilePath.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Exchange365Link is a 256-character string, shorter than the 1024 of the path
            // columns, so a longer link value does not fit.
            var exchange365Link = runtimeEntityType.AddProperty(
                "Exchange365Link",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("Exchange365Link", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<Exchange365Link>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 256);
            exchange365Link.AddAnnotation("Relational:ColumnType", "nvarchar");
            exchange365Link.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SendProtocolLogPath matches ReceiveProtocolLogPath in type and length, so a path
            // that fits one always fits the other.
            var sendProtocolLogPath = runtimeEntityType.AddProperty(
                "SendProtocolLogPath",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("SendProtocolLogPath", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<SendProtocolLogPath>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 1024);
            sendProtocolLogPath.AddAnnotation("Relational:ColumnType", "nvarchar");
            sendProtocolLogPath.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ExchangeLogPath is another 1024-character nvarchar path column.
            var exchangeLogPath = runtimeEntityType.AddProperty(
                "ExchangeLogPath",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("ExchangeLogPath", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<ExchangeLogPath>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 1024);
            exchangeLogPath.AddAnnotation("Relational:ColumnType", "nvarchar");
            exchangeLogPath.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MailboxDatabaseLimits is stored as a single string of up to 1024 characters. Any
            // structure inside it is not visible to this mapping.
            var mailboxDatabaseLimits = runtimeEntityType.AddProperty(
                "MailboxDatabaseLimits",
                typeof(string),
                propertyInfo: typeof(ExchangeServer).GetProperty("MailboxDatabaseLimits", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<MailboxDatabaseLimits>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true,
                maxLength: 1024);
            mailboxDatabaseLimits.AddAnnotation("Relational:ColumnType", "nvarchar");
            mailboxDatabaseLimits.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastUpdateDate and LastProcessedDate are also datetime columns but have no value
            // generation, so the application must set them itself, unlike LastScanDate.
            var lastUpdateDate = runtimeEntityType.AddProperty(
                "LastUpdateDate",
                typeof(DateTime?),
                propertyInfo: typeof(ExchangeServer).GetProperty("LastUpdateDate", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<LastUpdateDate>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            // The datetime column type applies here too, so LastUpdateDate has the same range and
            // precision as LastScanDate.
            lastUpdateDate.AddAnnotation("Relational:ColumnType", "datetime");
            lastUpdateDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lastProcessedDate = runtimeEntityType.AddProperty(
                "LastProcessedDate",
                typeof(DateTime?),
                propertyInfo: typeof(ExchangeServer).GetProperty("LastProcessedDate", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(ExchangeServer).GetField("<LastProcessedDate>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance),
                nullable: true);
            // LastProcessedDate is nullable, so null means no date was stored. The application
            // writes it like any ordinary column.
            lastProcessedDate.AddAnnotation("Relational:ColumnType", "datetime");
            lastProcessedDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the single Id column. The key has to exist before SetPrimaryKey
            // can point to it.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // SetPrimaryKey takes the key object that AddKey returned, here a one-element key over
            // id. Each ExchangeServer is therefore identified by its Id alone.
            runtimeEntityType.SetPrimaryKey(key);
            // CreateAnnotations takes a RuntimeEntityType, and this is the instance for
            // ExchangeServer to hand it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Places the entity in the dbo.ExchangeServers table. The null function, SQL query and
        /// view entries mean it is mapped only to that table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Raw SQL against this entity must use the table ExchangeServers in schema dbo. The
            // key column there is ExchangeServers_Id, while the other columns have no column-name
            // annotation and keep their property names.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            // With SqlQuery null, queries for ExchangeServer are built against the table rather
            // than a defining SQL statement.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ExchangeServers");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // No temporal history table is kept, so earlier row values are lost when a row is
            // updated.
            runtimeEntityType.AddAnnotation("Relational:UseHistoryTable", false);
        }
    }
}
