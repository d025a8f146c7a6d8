/*
 * Describes the CleanupConfiguration entity to EF Core as ready-made runtime metadata: its 41
 * mapped properties, its single-column primary key, and its mapping to the
 * dbo.CleanupConfiguration table on SQL Server. Create registers the entity type on the
 * RuntimeModel it is given, adds each property with its CLR property, backing field, nullability,
 * value-generation and sentinel settings, and then builds the key from Id. CreateAnnotations works
 * on the entity type that Create returns, so it can only run after Create, and it attaches the
 * table-level relational settings. Apart from the identity key Id and the string DutChangeTimeout,
 * every property is required, typed CleanupStatus, and gets its sentinel from the store value 0.
 * Neither method keeps state of its own; all effects land on the model objects passed in.
 */
namespace PrineMex.DL.CompiledModels
{
    using PrineMex.Domain.Configuration;
    using PrineMex.Domain.Enums;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using System.Reflection;
    
    /// <summary>
    /// Marks the type as EF Core internal surface, so referencing it directly from application code
    /// draws EF Core's internal-API analyzer warning.
    /// </summary>
    [EntityFrameworkInternal]
    public class CleanupConfigurationEntityType
    {
        /// <summary>
        /// Builds the entity type in a fixed order: entity type first, then every property, then
        /// the key, because AddKey needs the id property object that already exists. With the
        /// default null baseEntityType, CleanupConfiguration is a root type that owns its key;
        /// passing a base type would register it as a derived type instead. The finished type is
        /// returned so CreateAnnotations can decorate it.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The string is the entity type's name inside the model and equals the CLR type's full
            // name. propertyCount 41 matches the 41 AddProperty calls below (Id plus 40 others)
            // and keyCount 1 matches the single AddKey, so both numbers have to change together
            // with any property or key added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Configuration.CleanupConfiguration",
                typeof(CleanupConfiguration),
                baseEntityType,
                propertyCount: 41,
                keyCount: 1);
    
            // PreferField makes EF read and write the auto-property backing field rather than the
            // Id property. ValueGenerated.OnAdd with sentinel 0 means a new entity whose Id is 0
            // gets its value from the database; afterSaveBehavior Throw makes SaveChanges throw if
            // Id is changed on an entity that is already saved. Example: add an entity with Id 0,
            // save, SQL Server assigns 5 and EF writes 5 into the field; setting Id to 6
            // afterwards and saving throws.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                typeof(CleanupConfiguration).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The column is named CleanupConfigurationId while the property is Id, so raw SQL
            // against this table must use the column name. Id is the only property with a
            // column-name override; every other column takes its property's name.
            id.AddAnnotation("Relational:ColumnName", "CleanupConfigurationId");
            // IdentityColumn maps Id to a SQL Server IDENTITY column, so when Id equals the
            // sentinel 0 on insert, the provider leaves it out of the INSERT and reads the
            // assigned value back.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
            // Mapped with CLR type CleanupStatus, as are all later properties except
            // DutChangeTimeout. The DeclaredOnly lookups find only members declared on
            // CleanupConfiguration itself, not ones inherited from a base class, and the name
            // strings must match the member names exactly.
            var applicationName = runtimeEntityType.AddProperty(
                "ApplicationName",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("ApplicationName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<ApplicationName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            // Strategy None stops the SQL Server provider from treating this column as an identity
            // or sequence column; only Id uses a generation strategy.
            applicationName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The sentinel is the CleanupStatus value produced by converting store value 0, and EF
            // compares the property with it to decide whether a value counts as not set. Because
            // it is derived from the store value, renumbering CleanupStatus changes which member
            // is treated as unset.
            applicationName.SetSentinelFromProviderValue(0);
            // nullable false makes this property required, so the column is NOT NULL and EF
            // expects a value on every row it reads.
            var deploymentEndDate = runtimeEntityType.AddProperty(
                "DeploymentEndDate",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("DeploymentEndDate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<DeploymentEndDate>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            deploymentEndDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            deploymentEndDate.SetSentinelFromProviderValue(0);
            var deploymentLastUpdate = runtimeEntityType.AddProperty(
                "DeploymentLastUpdate",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("DeploymentLastUpdate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<DeploymentLastUpdate>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            deploymentLastUpdate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            deploymentLastUpdate.SetSentinelFromProviderValue(0);
            var deploymentStatus = runtimeEntityType.AddProperty(
                "DeploymentStatus",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("DeploymentStatus", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<DeploymentStatus>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            deploymentStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            deploymentStatus.SetSentinelFromProviderValue(0);
            // DutChangeTimeout is the only string property. It is required and limited to 255
            // characters, and it has no SetSentinelFromProviderValue call, so its sentinel stays
            // the string default, null.
            var dutChangeTimeout = runtimeEntityType.AddProperty(
                "DutChangeTimeout",
                typeof(string),
                typeof(CleanupConfiguration).GetProperty("DutChangeTimeout", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<DutChangeTimeout>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 255);
            // Pins the store type to nvarchar(255), a Unicode column whose length matches
            // maxLength 255; the two values need to change together. SQL Server rejects a save
            // that tries to store a longer value in this column.
            dutChangeTimeout.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            dutChangeTimeout.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // From here on, each block repeats the ApplicationName pattern: AddProperty with
            // CleanupStatus, the None strategy, then the sentinel from store value 0. Only the
            // property name and the backing-field name differ.
            var dutFailureTimeout = runtimeEntityType.AddProperty(
                "DutFailureTimeout",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("DutFailureTimeout", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<DutFailureTimeout>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            dutFailureTimeout.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            dutFailureTimeout.SetSentinelFromProviderValue(0);
            // GetField looks for the auto-property backing field by its exact name; if
            // DutPassiveTimeout were given an explicitly named field, this string would have to
            // name that field instead.
            var dutPassiveTimeout = runtimeEntityType.AddProperty(
                "DutPassiveTimeout",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("DutPassiveTimeout", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<DutPassiveTimeout>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            dutPassiveTimeout.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            dutPassiveTimeout.SetSentinelFromProviderValue(0);
            // The local returned by AddProperty is used only for the two calls that follow it; id
            // is the only property local used again later, to build the key.
            var dutRegisterTimeout = runtimeEntityType.AddProperty(
                "DutRegisterTimeout",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("DutRegisterTimeout", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<DutRegisterTimeout>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            dutRegisterTimeout.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            dutRegisterTimeout.SetSentinelFromProviderValue(0);
            // Because access is PreferField, EF writes the backing field directly when it loads
            // rows, so any code in this property's setter does not run during materialization.
            var lastAgentContact = runtimeEntityType.AddProperty(
                "LastAgentContact",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("LastAgentContact", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<LastAgentContact>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            lastAgentContact.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            lastAgentContact.SetSentinelFromProviderValue(0);
            var lastCallHomeResult = runtimeEntityType.AddProperty(
                "LastCallHomeResult",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("LastCallHomeResult", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<LastCallHomeResult>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            lastCallHomeResult.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            lastCallHomeResult.SetSentinelFromProviderValue(0);
            // The typeof argument fixes the CLR type EF uses to read and write this value, so it
            // has to match the declared type of the LastCallHomeTimeStamp property and its backing
            // field.
            var lastCallHomeTimeStamp = runtimeEntityType.AddProperty(
                "LastCallHomeTimeStamp",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("LastCallHomeTimeStamp", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<LastCallHomeTimeStamp>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            lastCallHomeTimeStamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Worked case for the sentinel test: a CleanupStatus that converts to store value 1
            // counts as set, while one that converts to 0 equals the sentinel and counts as not
            // set. The same test applies to each CleanupStatus property here.
            lastCallHomeTimeStamp.SetSentinelFromProviderValue(0);
            var lastConfAgentAccess = runtimeEntityType.AddProperty(
                "LastConfAgentAccess",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("LastConfAgentAccess", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<LastConfAgentAccess>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            lastConfAgentAccess.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            lastConfAgentAccess.SetSentinelFromProviderValue(0);
            // No valueGenerated argument is given for these properties, so EF sends whatever the
            // object holds on both insert and update and reads nothing back for them from the
            // database.
            var lastInventoryDateCompleted = runtimeEntityType.AddProperty(
                "LastInventoryDateCompleted",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("LastInventoryDateCompleted", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<LastInventoryDateCompleted>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            lastInventoryDateCompleted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            lastInventoryDateCompleted.SetSentinelFromProviderValue(0);
            // Non-key properties keep the default after-save behavior, so unlike Id, changes to
            // them after the first save are written out as ordinary updates.
            var lastInventoryDateStarted = runtimeEntityType.AddProperty(
                "LastInventoryDateStarted",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("LastInventoryDateStarted", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<LastInventoryDateStarted>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            lastInventoryDateStarted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            lastInventoryDateStarted.SetSentinelFromProviderValue(0);
            var lastNetworkInventoryCompleted = runtimeEntityType.AddProperty(
                "LastNetworkInventoryCompleted",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("LastNetworkInventoryCompleted", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<LastNetworkInventoryCompleted>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            lastNetworkInventoryCompleted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            lastNetworkInventoryCompleted.SetSentinelFromProviderValue(0);
            // No maxLength, precision or column-type annotation is set, so the store type comes
            // from the provider's mapping for CleanupStatus.
            var localDailyRefresh = runtimeEntityType.AddProperty(
                "LocalDailyRefresh",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("LocalDailyRefresh", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<LocalDailyRefresh>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            localDailyRefresh.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            localDailyRefresh.SetSentinelFromProviderValue(0);
            var localWeeklyRefresh = runtimeEntityType.AddProperty(
                "LocalWeeklyRefresh",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("LocalWeeklyRefresh", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<LocalWeeklyRefresh>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            localWeeklyRefresh.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            localWeeklyRefresh.SetSentinelFromProviderValue(0);
            // This is the first of eight properties whose names start with Nps, running through
            // NpsTriggerEvent. Each uses the same CleanupStatus mapping with no extra settings.
            var npsDmToken = runtimeEntityType.AddProperty(
                "NpsDmToken",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("NpsDmToken", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<NpsDmToken>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            npsDmToken.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            npsDmToken.SetSentinelFromProviderValue(0);
            // Properties are added in ordinal name order after Id, so a new property fits most
            // naturally in its alphabetical place, with propertyCount raised to match.
            var npsDmTokenDate = runtimeEntityType.AddProperty(
                "NpsDmTokenDate",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("NpsDmTokenDate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<NpsDmTokenDate>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            npsDmTokenDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            npsDmTokenDate.SetSentinelFromProviderValue(0);
            var npsPrepareConsent = runtimeEntityType.AddProperty(
                "NpsPrepareConsent",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("NpsPrepareConsent", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<NpsPrepareConsent>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            npsPrepareConsent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            npsPrepareConsent.SetSentinelFromProviderValue(0);
            var npsProduceConsent = runtimeEntityType.AddProperty(
                "NpsProduceConsent",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("NpsProduceConsent", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<NpsProduceConsent>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            npsProduceConsent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            npsProduceConsent.SetSentinelFromProviderValue(0);
            var npsSendConsent = runtimeEntityType.AddProperty(
                "NpsSendConsent",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("NpsSendConsent", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<NpsSendConsent>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            npsSendConsent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            npsSendConsent.SetSentinelFromProviderValue(0);
            var npsTextConsent = runtimeEntityType.AddProperty(
                "NpsTextConsent",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("NpsTextConsent", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<NpsTextConsent>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            npsTextConsent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            npsTextConsent.SetSentinelFromProviderValue(0);
            // Nothing in this mapping restricts which CleanupStatus values may be stored. Any
            // value that survives conversion to the store type is written as it is.
            var npsTriggerAction = runtimeEntityType.AddProperty(
                "NpsTriggerAction",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("NpsTriggerAction", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<NpsTriggerAction>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            npsTriggerAction.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            npsTriggerAction.SetSentinelFromProviderValue(0);
            var npsTriggerEvent = runtimeEntityType.AddProperty(
                "NpsTriggerEvent",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("NpsTriggerEvent", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<NpsTriggerEvent>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            npsTriggerEvent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            npsTriggerEvent.SetSentinelFromProviderValue(0);
            // Like the others, this column is not a foreign key; the entity type declares no
            // navigations or foreign keys, so EF tracks no relationships through it.
            var previousCallHome = runtimeEntityType.AddProperty(
                "PreviousCallHome",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("PreviousCallHome", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<PreviousCallHome>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            previousCallHome.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            previousCallHome.SetSentinelFromProviderValue(0);
            var psResyncSchedule = runtimeEntityType.AddProperty(
                "PsResyncSchedule",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("PsResyncSchedule", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<PsResyncSchedule>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            psResyncSchedule.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            psResyncSchedule.SetSentinelFromProviderValue(0);
            var refreshCapability = runtimeEntityType.AddProperty(
                "RefreshCapability",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("RefreshCapability", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<RefreshCapability>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            refreshCapability.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            refreshCapability.SetSentinelFromProviderValue(0);
            var refreshMode = runtimeEntityType.AddProperty(
                "RefreshMode",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("RefreshMode", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<RefreshMode>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            refreshMode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            refreshMode.SetSentinelFromProviderValue(0);
            var refreshPriority = runtimeEntityType.AddProperty(
                "RefreshPriority",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("RefreshPriority", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<RefreshPriority>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            refreshPriority.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            refreshPriority.SetSentinelFromProviderValue(0);
            // Each AddProperty call resolves its member through reflection with the same flags, so
            // renaming a property on CleanupConfiguration without updating the two strings here
            // breaks the link between model and class.
            var refreshSchedule = runtimeEntityType.AddProperty(
                "RefreshSchedule",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("RefreshSchedule", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<RefreshSchedule>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            refreshSchedule.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            refreshSchedule.SetSentinelFromProviderValue(0);
            var remoteAccessTechnologyResult = runtimeEntityType.AddProperty(
                "RemoteAccessTechnologyResult",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("RemoteAccessTechnologyResult", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<RemoteAccessTechnologyResult>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            remoteAccessTechnologyResult.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            remoteAccessTechnologyResult.SetSentinelFromProviderValue(0);
            var requestPsResync = runtimeEntityType.AddProperty(
                "RequestPsResync",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("RequestPsResync", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<RequestPsResync>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            requestPsResync.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            requestPsResync.SetSentinelFromProviderValue(0);
            var runScreenshotProcess = runtimeEntityType.AddProperty(
                "RunScreenshotProcess",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("RunScreenshotProcess", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<RunScreenshotProcess>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            runScreenshotProcess.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            runScreenshotProcess.SetSentinelFromProviderValue(0);
            var runSetupProcess = runtimeEntityType.AddProperty(
                "RunSetupProcess",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("RunSetupProcess", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<RunSetupProcess>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            runSetupProcess.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            runSetupProcess.SetSentinelFromProviderValue(0);
            // Session and SessionId are both plain required CleanupStatus columns; neither takes
            // part in the key, which consists of Id alone.
            var session = runtimeEntityType.AddProperty(
                "Session",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("Session", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<Session>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            session.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            session.SetSentinelFromProviderValue(0);
            var sessionId = runtimeEntityType.AddProperty(
                "SessionId",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("SessionId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<SessionId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            sessionId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            sessionId.SetSentinelFromProviderValue(0);
            // Same mapping as the surrounding properties: required, CleanupStatus, no value
            // generation, sentinel from store value 0.
            var sessionPassiveEnd = runtimeEntityType.AddProperty(
                "SessionPassiveEnd",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("SessionPassiveEnd", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<SessionPassiveEnd>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            sessionPassiveEnd.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            sessionPassiveEnd.SetSentinelFromProviderValue(0);
            var setupLastRun = runtimeEntityType.AddProperty(
                "SetupLastRun",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("SetupLastRun", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<SetupLastRun>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            setupLastRun.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            setupLastRun.SetSentinelFromProviderValue(0);
            // SuccessfulCalledHomeTimestamp is the 41st and last property, completing the count
            // given to AddEntityType.
            var successfulCalledHomeTimestamp = runtimeEntityType.AddProperty(
                "SuccessfulCalledHomeTimestamp",
                typeof(CleanupStatus),
                typeof(CleanupConfiguration).GetProperty("SuccessfulCalledHomeTimestamp", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(CleanupConfiguration).GetField("<SuccessfulCalledHomeTimestamp>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false);
            successfulCalledHomeTimestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Closing sentinel call; after it every CleanupStatus property has the same rule for
            // deciding whether it counts as set.
            successfulCalledHomeTimestamp.SetSentinelFromProviderValue(0);
            // The key is built from the single id property, so identity rests on the
            // CleanupConfigurationId column alone; it can only be created after id has been added.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Making this key primary means EF uses Id for identity resolution: two rows loaded
            // with the same CleanupConfigurationId in one context resolve to the same tracked
            // instance.
            runtimeEntityType.SetPrimaryKey(key);
            // The same entity type instance is what CreateAnnotations expects to receive next.
            return runtimeEntityType;
        }

        /// <summary>
        /// Attaches entity-level relational settings to the type that Create returned. These
        /// annotations describe where the rows live, not individual properties.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the entity is not mapped to a table-valued function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with the table name, this places the entity in [dbo].[CleanupConfiguration]
            // in the SQL that EF emits.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            // No raw SQL query defines this entity, so reads go against the table named below.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is given as a literal string, so renaming the CLR class leaves the
            // table mapping unchanged.
            runtimeEntityType.AddAnnotation("Relational:TableName", "CleanupConfiguration");
            // With no view name or view schema, reads and writes both target the table rather than
            // a view.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false tells the SQL Server provider not to use an OUTPUT clause on INSERT, UPDATE or
            // DELETE for this table. Generated values such as the new identity Id are read back by
            // another means.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
