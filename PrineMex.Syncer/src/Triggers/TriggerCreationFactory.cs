/*
 * Picks and initializes the trigger generator for a table. Create looks up the table name in a map
 * of custom creator types and otherwise uses the base TriggerCreator. Both paths go through the
 * generic Create, which reads the table's creation info from TriggerInfo.CreationInfo. It then
 * builds the list of columns that the creator leaves out of change detection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Syncer.Triggers.CustomTriggers;

namespace PrineMex.Syncer.Triggers
{
    public static class TriggerCreationFactory
    {
        /// <summary>
        /// These columns are ignored for every table, and the CustomIgnoreFields entries are
        /// appended to them rather than replacing them.
        /// </summary>
        private static readonly string[] DefaultFieldsToIgnore = { "LastSeen", "LastUpdated", "LastChanged", "LastUpdateDate", "LastUpdatedDateTime", "LastScanned" };

        private static readonly IReadOnlyDictionary<string, string[]> CustomIgnoreFields = new Dictionary<string, string[]>(StringComparer.InvariantCultureIgnoreCase)
        {
            {"tblState", new[] {"CloudId"}},
            {"tblAssetRadarDevice", new[] {"DeviceId", "PacketsRetrieved", "Protocols", "PingTtl", "Rtt"}},
            {"tsysASServers", new[] {"Servicelastpolled", "SMTPPassword", "proxyPassword", "ProxyPasswordKeyHash"}},
            {"tblLinuxSoftware", new[] {"Desired"}},
            {"TsysConfig", new[] {"DefaultSharePassword" } },
            {"tsysCredentials", new[] {"Password", "Password2", "KeyHash", "SSHKey", "ApiKey", "JsonKey" } },
            {"tsysIPLocations", new[] { "SharePassword" } },
            {"tsysMailConfig", new[] {"SMTPPassword", "SMTPPasswordKeyHash" } },
            {"tsysRemoteDatabases", new[] { "Password" } },
            {"htblemailaccounts", new[] { "passwordincoming", "passwordoutgoing" } },
            {"htblsetup", new[] { "attfolderpass" } },
        };

        private static readonly IReadOnlyDictionary<string, Func<ITableInfo, ITriggerCreator>> CustomTriggerCreators = new Dictionary<string, Func<ITableInfo, ITriggerCreator>>(StringComparer.InvariantCultureIgnoreCase)
        {
            {"tblAssets", Create<AssetsTriggerCreator>},
            {"tblExtendedDisplayUni", Create<MonitorDataTriggerCreator>},
            {"tblAssetCustom", Create<AssetCustomTriggerCreator>},
            {"htblusers", Create<OnpremUsersTriggerCreator>},
            { "tsysWebUsers", Create<OnpremWebUsersTriggerCreator>},
        };
        public static ITriggerCreator Create(ITableInfo table)
        {
            // Table names match case-insensitively; a table with no creation info gets null,
            // whichever creator type was chosen.
            return CustomTriggerCreators.TryGetValue(table.TableName, out var createCustom) ? createCustom(table) : Create<TriggerCreator>(table);
        }

        private static ITriggerCreator Create<T>(ITableInfo table) where T : class, ITriggerCreator, new()
        {
            if (!TriggerInfo.CreationInfo.TryGetValue(table.TableName, out var creationInfo)) return null;
            string[] fieldsToIgnore;
            // e.g. tblState gets the six default names plus CloudId, seven in all, while tables
            // without an entry reuse the shared default array.
            if (CustomIgnoreFields.TryGetValue(table.TableName, out var additionalFields))
                fieldsToIgnore = DefaultFieldsToIgnore.Concat(additionalFields).ToArray();
            else fieldsToIgnore = DefaultFieldsToIgnore;

            var result = new T();
            result.Init(table, creationInfo, fieldsToIgnore);
            return result;
        }
    }
}
