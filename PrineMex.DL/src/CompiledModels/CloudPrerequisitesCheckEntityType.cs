/*
 * Builds the runtime Entity Framework Core metadata for CloudPrerequisitesCheck and maps its
 * eighteen properties to columns of the dbo.CloudPrerequisitesChecks SQL Server table. Create
 * registers the entity type on a RuntimeModel and adds each property with its reflected public
 * property, backing field, nullability, sentinel and column annotations. It then makes Id the
 * single-column primary key and returns the entity type. CreateAnnotations takes that returned
 * entity type and adds the table-level mapping, so it can only run after Create.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using PrineMex.Domain.Enums;
    using PrineMex.Domain.Lec;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion.Internal;

    /// <summary>
    /// The class has only static members, so callers use it without an instance; all state it
    /// builds lives in the RuntimeModel and RuntimeEntityType passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class CloudPrerequisitesCheckEntityType
    {
        /// <summary>
        /// Passing no baseEntityType registers the entity as a root type. The property, navigation
        /// and key counts let the entity type size its collections up front, and the 18 matches the
        /// AddProperty calls below.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The string name matches the CLR type's full name and identifies the entity within
            // the model.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Lec.CloudPrerequisitesCheck",
                typeof(CloudPrerequisitesCheck),
                baseEntityType,
                propertyCount: 18,
                navigationCount: 1,
                keyCount: 1);

            // The BindingFlags include DeclaredOnly, so both lookups search
            // CloudPrerequisitesCheck itself and not its base classes. The backing field lets EF
            // read and write the value without going through the property.
            // PropertySaveBehavior.Throw makes any change to a saved key fail. With sentinel 0, an
            // entity whose Id is still 0 is treated as unset and gets its value from the database
            // on insert.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_id", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // IdentityColumn maps Id to a SQL Server IDENTITY column, so the database assigns
            // increasing keys as rows are inserted.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The property is a nullable bool with nullable: true, so the column accepts NULL as
            // well as true and false.
            var eveAppServiceCheckUsed = runtimeEntityType.AddProperty(
                "EveAppServiceCheckUsed",
                typeof(bool?),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("EveAppServiceCheckUsed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_eveAppServiceCheckUsed", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Strategy None means SQL Server generates nothing for this column; the value written
            // is whatever the entity holds.
            eveAppServiceCheckUsed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var cloudAuditTimestamp = runtimeEntityType.AddProperty(
                "CloudAuditTimestamp",
                typeof(DateTime?),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("CloudAuditTimestamp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_cloudAuditTimestamp", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // The column type datetime only stores dates from the year 1753 onward, in steps of
            // about 3.33 milliseconds. A value such as 12:00:00.001 is therefore read back
            // rounded.
            cloudAuditTimestamp.AddAnnotation("Relational:ColumnType", "datetime");
            cloudAuditTimestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The type is non-nullable DateTime, so the column is required. The sentinel is
            // default(DateTime), 0001-01-01, which lies below the range of the datetime column set
            // next, so a row can be stored only once this property has been given a real date.
            var cloudLastUpdateTimestamp = runtimeEntityType.AddProperty(
                "CloudLastUpdateTimestamp",
                typeof(DateTime),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("CloudLastUpdateTimestamp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_cloudLastUpdateTimestamp", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            cloudLastUpdateTimestamp.AddAnnotation("Relational:ColumnType", "datetime");
            cloudLastUpdateTimestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // An int with sentinel 0: EF treats the CLR default as the unset value, and the column
            // is required because no nullable flag is given.
            var onPremiseServerResetCount = runtimeEntityType.AddProperty(
                "OnPremiseServerResetCount",
                typeof(int),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("OnPremiseServerResetCount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_onPremiseServerResetCount", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            onPremiseServerResetCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same int mapping as the reset count above: required column, sentinel 0, nothing
            // generated by the store.
            var onPremiseServerTotalSynchronizations = runtimeEntityType.AddProperty(
                "OnPremiseServerTotalSynchronizations",
                typeof(int),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("OnPremiseServerTotalSynchronizations", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_onPremiseServerTotalSynchronizations", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            onPremiseServerTotalSynchronizations.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int column with sentinel 0, like the other count properties.
            var serverIntervalSynchronizations = runtimeEntityType.AddProperty(
                "ServerIntervalSynchronizations",
                typeof(int),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("ServerIntervalSynchronizations", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_serverIntervalSynchronizations", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            serverIntervalSynchronizations.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The enum property has no sentinel argument here; it is set on the next line from the
            // stored form instead.
            var aiDetectionStatus = runtimeEntityType.AddProperty(
                "AiDetectionStatus",
                typeof(PrerequisiteResultStatus),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("AiDetectionStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_aiDetectionStatus", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The provider value 0 goes back through the property's value converter to give the
            // sentinel. Whichever PrerequisiteResultStatus value is stored as 0 therefore counts
            // as unset.
            aiDetectionStatus.SetSentinelFromProviderValue(0);
            aiDetectionStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same enum mapping as AiDetectionStatus: required column, sentinel taken from
            // provider value 0.
            var certificateRenewalStatus = runtimeEntityType.AddProperty(
                "CertificateRenewalStatus",
                typeof(PrerequisiteResultStatus),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("CertificateRenewalStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_certificateRenewalStatus", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            certificateRenewalStatus.SetSentinelFromProviderValue(0);
            certificateRenewalStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same enum mapping and provider-value sentinel as the other PrerequisiteResultStatus
            // properties.
            var cloudToPremiseCommunicationStatus = runtimeEntityType.AddProperty(
                "CloudToPremiseCommunicationStatus",
                typeof(PrerequisiteResultStatus),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("CloudToPremiseCommunicationStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_cloudToPremiseCommunicationStatus", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            cloudToPremiseCommunicationStatus.SetSentinelFromProviderValue(0);
            cloudToPremiseCommunicationStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int column with sentinel 0, like the other synchronization counts.
            var onPremiseServerNewSynchronizations = runtimeEntityType.AddProperty(
                "OnPremiseServerNewSynchronizations",
                typeof(int),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("OnPremiseServerNewSynchronizations", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_onPremiseServerNewSynchronizations", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            onPremiseServerNewSynchronizations.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Although the name reads like a yes/no flag, the property is typed
            // PrerequisiteResultStatus and is mapped exactly like the other status enums.
            var certificateRenewalCanBeAutomated = runtimeEntityType.AddProperty(
                "CertificateRenewalCanBeAutomated",
                typeof(PrerequisiteResultStatus),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("CertificateRenewalCanBeAutomated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_certificateRenewalCanBeAutomated", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            certificateRenewalCanBeAutomated.SetSentinelFromProviderValue(0);
            certificateRenewalCanBeAutomated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Another PrerequisiteResultStatus property with the same sentinel and strategy
            // handling as the statuses above.
            var serviceToLecCommunicationStatus = runtimeEntityType.AddProperty(
                "ServiceToLecCommunicationStatus",
                typeof(PrerequisiteResultStatus),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("ServiceToLecCommunicationStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_serviceToLecCommunicationStatus", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            serviceToLecCommunicationStatus.SetSentinelFromProviderValue(0);
            serviceToLecCommunicationStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int column with sentinel 0.
            var aiEnabledAssetsCount = runtimeEntityType.AddProperty(
                "AiEnabledAssetsCount",
                typeof(int),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("AiEnabledAssetsCount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_aiEnabledAssetsCount", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            aiEnabledAssetsCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int column with sentinel 0, like the other synchronization counts.
            var onPremiseServerPendingSynchronizations = runtimeEntityType.AddProperty(
                "OnPremiseServerPendingSynchronizations",
                typeof(int),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("OnPremiseServerPendingSynchronizations", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_onPremiseServerPendingSynchronizations", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            onPremiseServerPendingSynchronizations.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No Relational:ColumnType annotation is added here, unlike the two timestamps above.
            // This column takes the provider's default type for DateTime, which on SQL Server is
            // datetime2 and covers the full DateTime range.
            var lastCheckTimestamp = runtimeEntityType.AddProperty(
                "LastCheckTimestamp",
                typeof(DateTime?),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("LastCheckTimestamp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_lastCheckTimestamp", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lastCheckTimestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string capped at 50 characters; maxLength is repeated in the nvarchar(50)
            // column type below.
            var cloudAuditState = runtimeEntityType.AddProperty(
                "CloudAuditState",
                typeof(string),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("CloudAuditState", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_cloudAuditState", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            // nvarchar(50) counts UTF-16 code units, so a 51-character value is rejected by SQL
            // Server with a truncation error on save.
            cloudAuditState.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            cloudAuditState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is given, so the string column is required. The field name
            // _ruleSetAssetMc differs in case from the property RuleSetAssetMC, and GetField
            // matches names case-sensitively.
            var ruleSetAssetMc = runtimeEntityType.AddProperty(
                "RuleSetAssetMC",
                typeof(string),
                propertyInfo: typeof(CloudPrerequisitesCheck).GetProperty("RuleSetAssetMC", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CloudPrerequisitesCheck).GetField("_ruleSetAssetMc", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            ruleSetAssetMc.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            ruleSetAssetMc.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds only id, so rows are identified by the identity column alone.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // AddKey only registers the key; SetPrimaryKey is what makes it the entity's primary
            // key.
            runtimeEntityType.SetPrimaryKey(key);

            // The caller passes this same instance to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the relational mapping for the entity type returned by Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name, SQL query, view name and view schema mean the entity maps only
            // to the table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together place the rows in dbo.CloudPrerequisitesChecks.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "CloudPrerequisitesChecks");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UsePropertyAccessMode", false);
        }
    }
}
