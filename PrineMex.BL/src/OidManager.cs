/*
 * Refreshes the SNMP values stored for one asset from the OID targets the database assigns to it.
 * Process first deletes stored data whose target is missing or not marked to keep, then clears the
 * data of current targets marked DeleteOnRescan false. It then sends one SNMP GET per target with
 * all of that target's OID keys. SaveOidData turns each response into updated or new OidData rows.
 * Targets are saved only when at least one GET returned values, and every repository call shares
 * the caller's IDbContext.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.BL.SNMP;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Oid;
using PrineMex.IBL;
using PrineMex.IDL.Oid;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using SnmpSharpNet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.BL
{
    [CLSCompliant(false)]
    public class OidManager : IOidManager
    {
        private readonly IOidTargetRepository _oidTargetRepository;
        private readonly IOidDataRepository _oidDataRepository;
        #region Constructors

        public OidManager(IOidTargetRepository oidTargetRepository, IOidDataRepository oidDataRepository)
        {
            _oidTargetRepository = oidTargetRepository ?? throw new ArgumentNullException("oidTargetRepository");
            _oidDataRepository = oidDataRepository ?? throw new ArgumentNullException("oidDataRepository");
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns NoOidTargetsFound when no target applies, even though the first delete has
        /// already run. Returns Failure when every target's GET came back null or empty, and
        /// Success otherwise.
        /// </summary>
        public CustomSnmpByOidResponse Process(int assetId, AssetTypes assetType, string manufacturer, string model, int ipRangeId, SnmpProvider snmpProvider, string ipAddress, string scanServer, IDbContext dbContext)
        {
            LogSnmpByOid("Starting snmp by oid processing", null, LogLevel.Standard);
            LogSnmpByOid($"Get snmp by oid for asset {assetId} (assetType {assetType}, manufacturer {manufacturer}, model {model}, IP address {ipAddress}, snmpVersion {snmpProvider.Version}), with given snmpProvider", null, LogLevel.Standard);

            LogSnmpByOid("Gathering oidTargets and oidData from database for this asset", null, LogLevel.Standard);
            var oidTargets = _oidTargetRepository.GetOidTargets(assetId, (int)assetType, manufacturer, model, ipAddress, scanServer, dbContext);

            // The guard skips the per-target loop entirely when standard OID logging is off.
            if (Logger.ShouldBeLogged(LogSection.OID, LogLevel.Standard))
            {
                LogSnmpByOid("Logging gathered oidTargets", null, LogLevel.Standard);

                foreach (var oidTarget in oidTargets)
                {
                    LogSnmpByOid($"OidTarget with Id {oidTarget.OidTargetId} (DeleteOnRescan: {oidTarget.DeleteOnRescan})", null, LogLevel.Standard);
                }
            }

            // Distinct target ids referenced by the asset's stored data, with null ids dropped;
            // for example, rows with TargetId 3, 3, 7 and null give [3, 7].
            var allOidTargets = _oidDataRepository.GetOidDataByAssetId(assetId, dbContext).Where(oidData => oidData.TargetId != null).Select(oidData => oidData.TargetId).Distinct().ToList();

            var deleteOnRescanTargets = new List<int>();
            foreach (var oidTarget in allOidTargets)
            {
                if (_oidTargetRepository.GetOidTarget(oidTarget, dbContext)?.DeleteOnRescan != false) // get oidTarget from DB and if it is null or DeleteOnRescan is true process it
                {
                    // If target 7 no longer exists in the database, it is included here; target 3
                    // with DeleteOnRescan false is left out, so its data survives this delete.
                    deleteOnRescanTargets.Add(oidTarget);
                }
            }

            LogSnmpByOid($"Deleting {oidTargets.Count} oidTargets", null, LogLevel.Standard);
            // Runs before the empty-target check, so stale data is removed even when no target
            // applies now.
            _oidDataRepository.DeleteOidDataByAssetIdAndTargetIds(assetId, deleteOnRescanTargets, dbContext);
            if (oidTargets.Count == 0)
            {
                return CustomSnmpByOidResponse.NoOidTargetsFound;
            }

            // The DeleteOnRescan flag protects data only for targets outside this scan; the data
            // of targets being rescanned now is cleared here.
            var nonDeleteOnRescanTargets = oidTargets.Where(x => x.DeleteOnRescan == false).Select(x => x.OidTargetId).ToList();
            LogSnmpByOid($"Deleting {nonDeleteOnRescanTargets} oidTargets which have DeleteOnRescan set to false - New rescan is conducted", null, LogLevel.Standard);
            _oidDataRepository.DeleteOidDataByAssetIdAndTargetIds(assetId, nonDeleteOnRescanTargets, dbContext);
            // Existing rows are read after the deletes, so SaveOidData reuses only rows that are
            // still stored.
            var existingOidData = _oidDataRepository.GetOidDataByAssetIdAndTargetIds(assetId, oidTargets.Select(target => target.OidTargetId).ToList(), dbContext);
            
            // Starts as Failure and switches to Success on the first target with a non-empty
            // response, staying that way for the rest of the loop.
            var response = CustomSnmpByOidResponse.Failure;
            LogSnmpByOid("Start rescanning each oidTarget now", null, LogLevel.Standard);
            foreach (OidTarget oidTarget in oidTargets)
            {
                // A fresh PDU and label list are built per target, so each label sits at the same
                // index as its OID key.
                var pdu = new FixedPdu();

                var labelList = new List<string>();

                var existingOidDatas = existingOidData.Where(x => x.TargetId == oidTarget.OidTargetId).ToList();

                LogSnmpByOid($"Sending pdu with all oids of oidTarget {oidTarget.OidTargetId} to snmp provider", null, LogLevel.Standard);
                foreach (var oidKey in oidTarget.OidKeys)
                {
                    pdu.VbList.Add(oidKey.Key);
                    labelList.Add(oidKey.Label);
                    LogSnmpByOid($"Added {oidKey.Key}, {oidKey.Label}, to pdu vblist", null, LogLevel.Standard);
                }

                var snmpValues = snmpProvider.Get(pdu, string.Empty);
                // A target with no values is skipped and its stored rows are left as they are
                // after the deletes.
                if (snmpValues == null || snmpValues.Count == 0)
                {
                    continue;
                }

                response = CustomSnmpByOidResponse.Success;

                LogSnmpByOid("Snmp provider responded with valid response, processing the data now.", null, LogLevel.Standard);

                // The index starts at 0, so the first returned value takes the first key's label.
                SaveOidData(assetId, snmpValues, existingOidDatas, oidTarget, labelList, 0);
            }

            if (response == CustomSnmpByOidResponse.Success)
            {
                // Saving the targets also persists the new OidData rows that SaveOidData attached
                // to each target's OidDatas.
                _oidTargetRepository.AddOrUpdateAndSave(oidTargets, dbContext);
            }

            return response;
        }

        #endregion
        #region Private static methods
        /// <summary>
        /// Matches each returned value to an existing row by key string, or else creates a new row,
        /// and fills in asset, target, data and label. Existing rows are updated in place; new rows
        /// are attached only when they received a key. Labels go by position: with values for keys
        /// A and B and labels [L1, L2], A gets L1 and B gets L2.
        /// </summary>
        private static void SaveOidData(int assetId, Dictionary<Oid, AsnType> oidData, IList<OidData> existingOidData, OidTarget oidTarget, List<string> labelList, int i)
        {
            foreach (var data in oidData)
            {
                LogSnmpByOid($"{data}", null, LogLevel.Standard);

                var existingOid = existingOidData.FirstOrDefault(x => x.Key == data.Key.ToString());
                OidData oid = new();
                if (existingOid != null)
                {
                    oid = existingOid;
                }
                oid.AssetId = assetId;
                oid.TargetId = oidTarget.OidTargetId;
                // A null SNMP string is stored as an empty string.
                oid.Data = SnmpMethods.GetSnmpString(data.Value) ?? "";

                // A null key or the key "0" is not written, so a new row keeps no key and is not
                // attached below.
                if (data.Key != null && !string.Equals(data.Key.ToString(), "0", StringComparison.InvariantCultureIgnoreCase))
                {
                    oid.Key = data.Key.ToString();
                }

                oid.Label = labelList[i];

                if (existingOid == null && !string.IsNullOrEmpty(oid.Key))
                {
                    oidTarget.OidDatas.Add(oid);
                }

                // The label index advances once per returned value, in the order the values are
                // enumerated.
                i++;
            }
        }

        private static void LogSnmpByOid(string logText, Exception exception, LogLevel logLevel)
        {
            // Every message goes to the OID log section as a trace entry.
            Logger.LogSection(LogSection.OID, logLevel, exception, logText, LoggingType.Trace);
        }

        #endregion
    }
}
