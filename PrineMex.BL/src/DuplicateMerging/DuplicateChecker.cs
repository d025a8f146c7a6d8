/*
 * Decides whether a freshly scanned non-Windows asset matches assets already stored, and folds
 * stored duplicates together before the caller continues. CheckForDuplicates drives every step
 * while holding a static lock. It sets AssetUnique, then asks ExistsByMac whether the device was
 * already scanned. Next, FindDuplicate gathers candidate ids by MAC (or by IP as a fallback),
 * loads and filters them, picks a best one and merges the rest into it. EvaluateDuplicate and
 * CheckIpStatus then decide whether merging is allowed and whether the stored IP changes, and the
 * outcome maps onto a DuplicateCheckResult. Duplicate objects carry state between steps: the
 * AllMacs and shared-MAC lists set by the preload and resolve methods are read later by the
 * comment and IP logic.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using Ralvorix.PassiveScanning.Identity;
using Ralvorix.Scanning;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.DuplicateMerging;
using PrineMex.IBL.NetworkDiscovery.OT;
using PrineMex.IDL;
using PrineMex.IDL.Vmware;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Filters;
using PrineMex.Utilities.Strings;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace PrineMex.BL.DuplicateMerging
{
    /// <inheritdoc cref="IDuplicateChecker"/>
    [CLSCompliant(false)]
    public partial class DuplicateChecker : IDuplicateChecker
    {
        /// <summary>
        /// Supplies SiteId, which IpListHasDuplicate parses as a decimal, and
        /// MacAddressBlackListFilter, which IsValidMacAddress uses to drop MACs before they are
        /// searched.
        /// </summary>
        private readonly IScanConfig _scanConfig;
        private readonly IAssetFactory _assetFactory;
        private readonly IAssetMerger _assetMerger;
        private readonly IDateTimeService _dateTimeService;
        /// <summary>
        /// Used in two ways: ResolveSharedMacs creates a context on the caller's connection, while
        /// RemoveStaleDataFromDb creates one without passing a connection.
        /// </summary>
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IVcenterRepository _vcenterRepository;
        private readonly IAssetMacAddressRepository _assetMacAddressRepository;
        private readonly IAssetRepository _assetRepository;
        /// <summary>
        /// Consulted both in CheckForDuplicates and in SelectBestDuplicate. A true
        /// IsExistingDataMoreImportant answer makes that candidate the chosen duplicate and
        /// produces the protected-merge result.
        /// </summary>
        private readonly IDeduplicationManagerOT _deduplicationManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="DuplicateChecker"/> class.
        /// Resolves dependencies.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <exception cref="ArgumentNullException">serviceProvider</exception>
        public DuplicateChecker(IServiceProvider serviceProvider)
        {
            // Checked up front so a missing provider fails as ArgumentNullException.
            // GetRequiredService below throws for any unregistered service, so an incomplete
            // container fails at construction rather than during a scan.
            if (serviceProvider is null)
            {
                throw new ArgumentNullException(nameof(serviceProvider));
            }

            _scanConfig = serviceProvider.GetRequiredService<IScanConfig>();
            _assetFactory = serviceProvider.GetRequiredService<IAssetFactory>();
            _assetMerger = serviceProvider.GetRequiredService<IAssetMerger>();
            _dateTimeService = serviceProvider.GetRequiredService<IDateTimeService>();
            _vcenterRepository = serviceProvider.GetRequiredService<IVcenterRepository>();
            _assetMacAddressRepository = serviceProvider.GetRequiredService<IAssetMacAddressRepository>();
            _assetRepository = serviceProvider.GetRequiredService<IAssetRepository>();
            _dbContextFactory = serviceProvider.GetRequiredService<IDbContextFactory>();
            _deduplicationManager = serviceProvider.GetRequiredService<IDeduplicationManagerOT>();
        }

        /// <summary>
        /// Static, so one lock is shared by every instance: the read-then-merge sequence in
        /// CheckForDuplicates never interleaves between two assets checked at once in the process.
        /// </summary>
        private static readonly object _lock = new object();

        /// <inheritdoc cref="IDuplicateChecker.CheckForDuplicates"/>
        public DuplicateCheckResult CheckForDuplicates(IScanningAsset scanningAsset, IDbConnection dbConnection)
        {
            // Any exception from lookups, merging or the queries is logged and converted into
            // UniqueAssetProcessAsNewAssetFound, so the caller treats the asset as new instead of
            // receiving the exception.
            try
            {
                // string.Join throws when MacAddresses is null; that lands in the catch below and
                // yields the new-asset result.
                Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                    "Checking non-windows duplicates for " + string.Join(",", scanningAsset.MacAddresses));

                lock (_lock)
                {
                    // Must run before the lookups because CheckIpStatus later compares this
                    // AssetUnique with the stored one.
                    SetAssetUnique(scanningAsset);

                    // Quotes and joins the MACs, e.g. A and B become 'A','B'. An empty MAC list
                    // gives an empty string, which makes ExistsByMac fall back to an IP check;
                    // otherwise the string mostly feeds log text.
                    string macListString = string.Join(",",
                        scanningAsset.MacAddresses.Select(macAddress => $"'{macAddress}'"));

                    // Already known by NetBIOS name, MAC or IP: returned before any candidate
                    // search or merge happens.
                    if (ExistsByMac(dbConnection, scanningAsset, macListString))
                    {
                        return DuplicateCheckResult.AssetAlreadyScanned;
                    }

                    // Besides choosing a candidate, FindDuplicate already merges every other
                    // candidate into the chosen one, so database writes have happened by the time
                    // any result below is returned.
                    Duplicate? potentialDuplicate =
                        FindDuplicate(scanningAsset, dbConnection, macListString);

                    // SelectBestDuplicate stops on the first protected candidate, so when one
                    // exists it is the one tested here. Returning now skips EvaluateDuplicate and
                    // CheckIpStatus, leaving AssetID and the stored IP untouched.
                    if (potentialDuplicate != null && _deduplicationManager.IsExistingDataMoreImportant(potentialDuplicate.AssetId, potentialDuplicate.AssetType))
                    {
                        return DuplicateCheckResult.UniqueAssetProcessAsNewAssetFoundWithProtectedMerge;
                    }

                    // Same early exit for a medical Windows duplicate, only while the
                    // medical-protocols toggle is on; checked after the protected case, so
                    // protection wins when both apply.
                    if (FeatureTogglesProvider.IsMedicalProtocolsEnabled &&
                        potentialDuplicate != null && potentialDuplicate.AssetType == AssetTypes.MedicalWindows)
                    {
                        return DuplicateCheckResult.UniqueAssetProcessAsNewAssetFoundWithMedicalMerge;
                    }

                    // EvaluateDuplicate also writes the duplicate's id into scanningAsset.AssetID
                    // and fills the shared-MAC lists that CheckIpStatus relies on, so it has to
                    // run first.
                    var (canMerge, isUnreachableSnmp) =
                        EvaluateDuplicate(dbConnection, scanningAsset, potentialDuplicate);

                    // Runs before canMerge is looked at, so an IP update can be written even when
                    // the result below says new asset or ignore.
                    bool ipStatusUpdated = CheckIpStatus(dbConnection, scanningAsset, potentialDuplicate);

                    // Blocked merges split on the SNMP flag: unreachable SNMP postpones the asset,
                    // anything else treats it as new.
                    if (!canMerge)
                    {
                        return isUnreachableSnmp
                            ? DuplicateCheckResult.UniqueAssetIgnoreForNowDueToUnreachableSnmp
                            : DuplicateCheckResult.UniqueAssetProcessAsNewAssetFound;
                    }

                    // Reached for the (true, true) pair that WriteUnreachableIpError returns for
                    // SNMP scan methods.
                    if (isUnreachableSnmp)
                    {
                        return DuplicateCheckResult.UniqueAssetIgnoreForNowDueToUnreachableSnmp;
                    }

                    // ipStatusUpdated is true both when the IP column was rewritten and when
                    // tblIpChangedFromDiscovery already held the new value; false when there were
                    // no shared MACs or the AssetUnique values were empty or equal.
                    return ipStatusUpdated
                        ? DuplicateCheckResult.DuplicateAssetFoundButHasSameIP
                        : DuplicateCheckResult.DuplicateAssetFoundAndDifferentIp;
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Error, scanningAsset, 
                    $"CheckForDuplicates failed: {ex}");
                // Falling back to the new-asset result means a failed check still lets the asset
                // be stored.
                return DuplicateCheckResult.UniqueAssetProcessAsNewAssetFound;
            }
        }

        /// <summary>
        /// Sets <see cref="IAssetIdentifiable.AssetUnique"/> on scanningAsset, based on <see cref="IScanningAsset.Mac"/>.
        /// Will have no effect if <paramref name="scanningAsset"/>.<see cref="IScanningAsset.Mac"/> is not set.
        /// Uses <see cref="FeatureTogglesProvider.IsNewNonWindowsMergingLogicEnabled"/> to determine if the new logic should be used.
        /// </summary>
        /// <param name="scanningAsset"></param>
        public void SetAssetUnique(IScanningAsset scanningAsset)
        {
            // A blank Mac leaves AssetUnique as it was. Example: Mac 001122334455, serial SN1 and
            // the toggle on give 001122334455 followed by the literal three characters quote, dot,
            // quote, then SN1; with the toggle off or no serial it is just the Mac.
            if (!string.IsNullOrWhiteSpace(scanningAsset.Mac))
            {
                scanningAsset.AssetUnique = FeatureTogglesProvider.IsNewNonWindowsMergingLogicEnabled &&
                                            !string.IsNullOrWhiteSpace(scanningAsset.SerialNumber)
                    ? scanningAsset.Mac + "'.'" + scanningAsset.SerialNumber
                    : scanningAsset.Mac;
            }
        }

        //Check internally if there is an asset with the same netbios name and domain as the scanningAsset. If so, skip this asset.
        //Check internally if one of the mac addresses of the scanningAsset was already scanned.
        internal bool ExistsByMac(IDbConnection conn, IScanningAsset scanningAsset, string macListString)
        {
            DB.Instance.OpenConn(conn);
            // The NetBIOS check runs before the asset-type test, so it applies to assets of every
            // type.
            if (IpListHasDuplicate(conn, scanningAsset))
                return true;

            // Only assets of type Unknown get the MAC and IP already-scanned checks; typed assets
            // go on to FindDuplicate.
            if (scanningAsset.AssetType != AssetTypes.Unknown)
            {
                Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                    $"Asset Type is {scanningAsset.AssetType}, NOT checking if asset: {scanningAsset.IpAddress} was already scanned with macs {macListString}");
                return false;
            }

            // An empty MAC list produces an empty macListString, so the decision rests on whether
            // the IP was seen in tblScannedComputers.
            if (string.IsNullOrWhiteSpace(macListString))
            {
                return AssetHasIpedButNotMac(conn, scanningAsset, macListString);
            }

            // Returns at the first MAC found in either table; a null entry is searched as an empty
            // string.
            foreach (string? macAddress in scanningAsset.MacAddresses ?? Enumerable.Empty<string>())
            {
                // A siteid of -1 makes every "tblAssetCustom.siteid = @siteid or @siteid = -1"
                // condition true, so no site restriction applies there.
                var parAssetId = DB.Instance.NewDBParameter("@siteid", -1);
                var parMac = DB.Instance.NewDBParameter("@mac", macAddress ?? string.Empty);

                // Compares against the trimmed stored MAC; the LEFT JOIN means a MAC row counts
                // even without a matching tblAssetCustom row.
                if (DB.Instance.ExecuteScalar(conn,
                        $"SELECT sc.id FROM tblAssetMacAddresses sc LEFT JOIN dbo.tblAssetCustom ON sc.assetid  = tblAssetCustom.ID WHERE LTRIM(rtrim(sc.macaddress)) = @mac and (tblAssetCustom.siteid = @siteid or @siteid = -1)",
                        parAssetId, parMac) != null)
                {
                    Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                        $"Asset: {scanningAsset.IpAddress} was already scanned with macs {macListString}");
                    return true;
                }

                // The join strips the first two characters of sc.assetid before comparing with
                // tblAssetCustom.ID, e.g. an assetid of AB123 joins to ID 123. This query also
                // compares sc.mac, and sc.siteid directly with @siteid.
                if (DB.Instance.ExecuteScalar(conn,
                        $"SELECT sc.id FROM tblScannedComputers sc LEFT JOIN dbo.tblAssetCustom ON substring(sc.assetid, 3, len(sc.assetid)-2)  = tblAssetCustom.ID WHERE sc.mac = @mac and sc.siteid = @siteid and (tblAssetCustom.siteid = @siteid or @siteid = -1)",
                        parAssetId, parMac) != null)
                {
                    Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                        $"Asset: {scanningAsset.IpAddress} was already scanned with macs {macListString}");
                    return true;
                }
            }

            Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                $"Asset: {scanningAsset.IpAddress} have macs {macListString}, no 100% match found");

            return false;
        }

        private bool IpListHasDuplicate(IDbConnection conn, IScanningAsset scanningAsset)
        {
            // Both NetBIOS name and domain are needed; either one blank skips the check entirely.
            if (string.IsNullOrWhiteSpace(scanningAsset.NetbiosName) ||
                string.IsNullOrWhiteSpace(scanningAsset.NetbiosDomain))
            {
                return false;
            }

            // SiteId is stored as a string; an unparsable value is logged as a warning and the
            // check is skipped rather than throwing.
            if (!decimal.TryParse(_scanConfig.SiteId, out decimal siteId))
            {
                Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Warning, scanningAsset,
                    $"SiteId: {_scanConfig.SiteId} cannot be converted to a decimal, you cannot check if asset af name {scanningAsset.NetbiosDomain}\\{scanningAsset.NetbiosName}");
                return false;
            }

            // Matches one site by exact domain and name, hints the NetbiosName index, and ignores
            // assets listed in tblUnreachableIPs.
            const string Query =
                "select id from dbo.tblAssetCustom WITH (INDEX (NetbiosName)) where siteid=@siteid and NetbiosDomain=@NetbiosDomain and NetbiosName=@NetbiosName and AssetID not in (SELECT assetid FROM [dbo].[tblUnreachableIPs] where assetid = tblAssetCustom.id)";
            object? result = DB.Instance.ExecuteScalarNoErrorHandling(conn, Query,
                DB.Instance.NewDBParameter("@NetbiosName", scanningAsset.NetbiosName),
                DB.Instance.NewDBParameter("@NetbiosDomain", scanningAsset.NetbiosDomain),
                DB.Instance.NewDBParameter("@siteid", siteId));
            // A DBNull scalar counts the same as no row.
            if (result == null || Convert.IsDBNull(result))
            {
                Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                    $"Could not find another asset with netbios name {scanningAsset.NetbiosDomain}\\{scanningAsset.NetbiosName}");
                return false;
            }

            Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Information, scanningAsset,
                $"Asset {result} is scanned with netbios name {scanningAsset.NetbiosDomain}\\{scanningAsset.NetbiosName} and a {scanningAsset.AssetType} next to the new asset with ip {scanningAsset.IpAddress}, skipping asset");
            return true;
        }

        private static bool AssetHasIpedButNotMac(IDbConnection conn, IScanningAsset scanningAsset,
            string macListString)
        {
            // Any row in tblScannedComputers with the same IP counts, and top 1 stops at the first
            // one; the LEFT JOIN strips two characters from assetid as in ExistsByMac.
            if (DB.Instance.ExecuteScalar(conn,
                    $"SELECT top 1 s.id FROM tblScannedComputers s LEFT JOIN dbo.tblAssetCustom ON substring(s.assetid, 3, len(s.assetid)-2)  = tblAssetCustom.ID WHERE s.IpAddress = @IpAddress and (tblAssetCustom.siteid = @siteid or @siteid = -1)",
                    DB.Instance.NewDBParameter("@siteid", -1),
                    DB.Instance.NewDBParameter("@IpAddress", scanningAsset.IpAddress)) != null)
            {
                Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                    $"Asset: {scanningAsset.IpAddress} was already scanned with macs {macListString}");
                return true;
            }

            Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                $"Asset: {scanningAsset.IpAddress} IP not seen before, NOT checking if asset was already scanned with macs {macListString}");
            
            return false;
        }

        internal List<Duplicate> FindDuplicates(IDbConnection conn, IScanningAsset scanningAsset,
            string macListString)
        {
            DB.Instance.OpenConn(conn);
            // Returned empty when no candidate ids were found.
            List<Duplicate> potentialDuplicates = new();

            // candidateAssetIds is the union of every hit. macAssetIds holds MAC hits, split into
            // technicalMacAssetIds and dynamicMacAssetIds by the kind of MAC that found them.
            // ipAssetIds holds IP hits, which are only searched when no technical MAC hit exists.
            HashSet<int> candidateAssetIds = new();
            HashSet<int> macAssetIds = new();
            HashSet<int> technicalMacAssetIds = new();
            HashSet<int> dynamicMacAssetIds = new();
            HashSet<int> ipAssetIds = new();

            SearchIpAndMacAssets(conn, scanningAsset, candidateAssetIds, macAssetIds, technicalMacAssetIds,
                dynamicMacAssetIds, ipAssetIds);

            Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                $"Found {candidateAssetIds.Count} duplicate candidates, {macAssetIds.Count} MAC based duplicates, {technicalMacAssetIds.Count} technical MAC based duplicates, {ipAssetIds.Count} duplicate candidates by IP");

            if (candidateAssetIds.Count == 0)
            {
                return potentialDuplicates;
            }

            // Filters run in a fixed order: MAC-sharing rule, MAC-only restriction, then serial
            // number after the MAC lists are loaded, and finally shared-MAC resolution.
            potentialDuplicates = GetAssetsById(conn, scanningAsset, candidateAssetIds);
            // technicalMacAssetIds is passed as FilterByMacSharing's scanAssetIds argument.
            potentialDuplicates = FilterByMacSharing(scanningAsset, potentialDuplicates, technicalMacAssetIds, dynamicMacAssetIds);

            Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                $"{potentialDuplicates.Count} duplicates by IP and MAC");

            // Blank entries do not count as a MAC.
            bool hasMac = scanningAsset.MacAddresses != null &&
                          scanningAsset.MacAddresses.Any(mac => !string.IsNullOrWhiteSpace(mac));

            // When the asset has any MAC, candidates found only by IP are dropped here. Example:
            // the asset's only MAC matches nothing technical, the IP search finds asset 7, but 7
            // has no MAC hit, so it is removed.
            potentialDuplicates = FilterBySharedMacs(potentialDuplicates, macAssetIds, hasMac);

            Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                $"{potentialDuplicates.Count} duplicates by IP, MAC and Serial");

            // Filling AllMacs with one query first lets ResolveSharedMacs skip its per-duplicate
            // repository lookup.
            PreloadAllMacsForDuplicates(conn, potentialDuplicates);
            // Removes entries from potentialDuplicates in place.
            FilterBySerialNumber(scanningAsset, potentialDuplicates);
            ResolveSharedMacs(scanningAsset, potentialDuplicates, conn);

            return potentialDuplicates;
        }

        private static List<Duplicate> FilterBySharedMacs(List<Duplicate> potentialDuplicates,
            HashSet<int> macAssetIds, bool hasMac)
        {
            // Without a MAC every candidate passes; with one, only ids found by a MAC query stay.
            potentialDuplicates = potentialDuplicates
                .Where(duplicate => !hasMac || macAssetIds.Contains(duplicate.AssetId))
                .ToList();
            return potentialDuplicates;
        }

        private static List<Duplicate> GetAssetsById(IDbConnection conn, IScanningAsset scanningAsset,
            HashSet<int> assetIds)
        {
            List<Duplicate> duplicates = new();
            string query = ConvertIntHashSetToString(assetIds);

            using var command = DB.Instance.NewDbCommand(query, conn);
            // -1 disables the site filter in the same way as the MAC queries.
            DB.Instance.AddParameterWithValue(command, "@siteid", -1);
            using var reader = command.ExecuteReader();

            while (reader.Read())
            {
                // Columns are read by position 0 to 13, so the row layout must match
                // CreateDuplicate's ordinals.
                Duplicate duplicate = CreateDuplicate(reader);
                duplicates.Add(duplicate);

                Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                    $"Found duplicate {duplicate.AssetId} and assetunique {duplicate.AssetUnique} with mac {duplicate.Mac}");
            }

            return duplicates;
        }

        private static bool ExtractFromIp(IScanningAsset scanningAsset, Duplicate duplicate)
        {
            // True when the IPs match, or when the normalized serial numbers match; blank values
            // never match.
            return AreStringsNotEmptyAndEquals(scanningAsset.IpAddress, duplicate.IpAddress) ||
                   AreStringsNotEmptyAndEquals(Normalize(scanningAsset.SerialNumber), Normalize(duplicate.SerialNumberScanned));
        }

        private static bool AreStringsNotEmptyAndEquals(string? str1, string? str2)
        {
            // Both values must be non-blank and equal ignoring case, e.g. two empty strings give
            // false.
            return !string.IsNullOrWhiteSpace(str1) && !string.IsNullOrWhiteSpace(str2) &&
                   str1.Equals(str2, StringComparison.OrdinalIgnoreCase);
        }

        private void SearchIpAndMacAssets(IDbConnection conn, IScanningAsset scanningAsset,
            HashSet<int> candidateAssetIds, HashSet<int> macAssetIds, HashSet<int> technicalMacAssetIds,
            HashSet<int> dynamicMacAssetIds, HashSet<int> ipAssetIds)
        {
            bool hasMac = scanningAsset.MacAddresses != null &&
                          scanningAsset.MacAddresses.Any(mac => !string.IsNullOrWhiteSpace(mac));

            if (hasMac)
            {
                // Blank and blacklisted MACs are not searched. If every MAC is skipped,
                // technicalMacAssetIds stays empty and the IP search below runs.
                foreach (string macAddress in scanningAsset.MacAddresses.Where(IsValidMacAddress))
                {
                    // A fresh set per MAC classifies hits by the MAC that found them, so an asset
                    // found by both kinds of MAC lands in both the dynamic and the technical set.
                    HashSet<int> newMacAssetIds = new();
                    FillAssetIdHashSetWithQuery(conn, candidateAssetIds, macAddress, newMacAssetIds);

                    macAssetIds.UnionWith(newMacAssetIds);

                    // MACs that MacAddressFlags.IsLocallyAdministered reports go to the dynamic
                    // set; all other valid MACs go to the technical set.
                    if (MacAddressFlags.IsLocallyAdministered(macAddress))
                    {
                        dynamicMacAssetIds.UnionWith(newMacAssetIds);
                    }
                    else
                    {
                        technicalMacAssetIds.UnionWith(newMacAssetIds);
                    }
                }
            }

            // The IP fallback also runs when the asset has MACs but only locally administered ones
            // produced hits.
            if (!hasMac || technicalMacAssetIds.Count == 0)
            {
                if (!string.IsNullOrWhiteSpace(scanningAsset.IpAddress))
                {
                    searchIpDuplicates(conn, candidateAssetIds, scanningAsset.IpAddress, ipAssetIds);
                }
            }
        }

        private static Duplicate CreateDuplicate(IDataReader duplicateReader)
        {
            // Columns 0, 5, 12 and 13 are read without DBNull checks, so the query must return
            // values there; other text columns turn NULL into an empty string, and OidFound is
            // true only for the value 1.
            return new Duplicate
            {
                AssetId = duplicateReader.GetInt32(0),
                AssetUnique = duplicateReader.IsDBNull(1) ? string.Empty : duplicateReader.GetString(1),
                IpAddress = duplicateReader.IsDBNull(2) ? string.Empty : duplicateReader.GetString(2),
                Mac = duplicateReader.IsDBNull(3) ? string.Empty : duplicateReader.GetString(3),
                SerialNumberScanned = duplicateReader.IsDBNull(4) ? string.Empty : duplicateReader.GetString(4),
                AssetType = (AssetTypes)duplicateReader.GetInt32(5),
                HttpServer = duplicateReader.IsDBNull(6) ? string.Empty : duplicateReader.GetString(6),
                HttpsServer = duplicateReader.IsDBNull(7) ? string.Empty : duplicateReader.GetString(7),
                HttpTitle = duplicateReader.IsDBNull(8) ? string.Empty : duplicateReader.GetString(8),
                FTPheader = duplicateReader.IsDBNull(9) ? string.Empty : duplicateReader.GetString(9),
                SMTPheader = duplicateReader.IsDBNull(10) ? string.Empty : duplicateReader.GetString(10),
                SSHServer = duplicateReader.IsDBNull(11) ? string.Empty : duplicateReader.GetString(11),
                MacCount = duplicateReader.GetInt32(12),
                OidFound = duplicateReader.GetInt32(13) == 1
            };
        }

        /// <summary>
        /// Produces a parenthesised list in the set's enumeration order, e.g. {4, 9} gives "(4,9)"
        /// and an empty set gives "()".
        /// </summary>
        private static string ConvertIntHashSetToString(HashSet<int> intHashSet)
        {
            StringBuilder stringBuilder = new();
            foreach (var i in intHashSet)
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(',');
                }

                stringBuilder.Append(i);
            }

            return $"({stringBuilder})";
        }

        private static bool IsNetworkServiceEqual(IScanningAsset scanningAsset, Duplicate duplicate)
        {
            // Every banner, title, header and serial on both sides goes through Normalize before
            // comparison.
            string sNew = Normalize(scanningAsset.HttpServer);
            string sNewHttps = Normalize(scanningAsset.HttpsServer);
            string sNewTitle = Normalize(scanningAsset.HttpTitle);
            string sNewFTP = Normalize(scanningAsset.FtpHeader);
            string sNewSMTP = Normalize(scanningAsset.SMTPHeader);
            string sNewSSH = Normalize(scanningAsset.SSHServer);
            string sNewSN = Normalize(scanningAsset.SerialNumber);

            string sOld = Normalize(duplicate.HttpServer);
            string soldHttps = Normalize(duplicate.HttpsServer);
            string sOldTitle = Normalize(duplicate.HttpTitle);
            string sOldFTP = Normalize(duplicate.FTPheader);
            string sOldSMTP = Normalize(duplicate.SMTPheader);
            string sOldSSH = Normalize(duplicate.SSHServer);
            string sOldSN = Normalize(duplicate.SerialNumberScanned);

            // A blank value on either side counts as a match; only two non-blank values that
            // differ ignoring case fail.
            bool isNetworkServiceInfoEqual(string service1, string service2, string newService)
            {
                return string.IsNullOrWhiteSpace(service1) || string.IsNullOrWhiteSpace(service2) ||
                       service2.Equals(service1, StringComparison.OrdinalIgnoreCase);
            }

            // All seven fields must pass. Example: new HttpServer empty and stored one "Apache"
            // passes that field, while differing non-empty SSH banners fail the whole check.
            return isNetworkServiceInfoEqual(sNew, sOld, sOld) &&
                   isNetworkServiceInfoEqual(sNewHttps, soldHttps, soldHttps) &&
                   isNetworkServiceInfoEqual(sNewTitle, sOldTitle, sOldTitle) &&
                   isNetworkServiceInfoEqual(sNewFTP, sOldFTP, sOldFTP) &&
                   isNetworkServiceInfoEqual(sNewSMTP, sOldSMTP, sOldSMTP) &&
                   isNetworkServiceInfoEqual(sNewSSH, sOldSSH, sOldSSH) &&
                   isNetworkServiceInfoEqual(sNewSN, sOldSN, sOldSN);
        }

        // This function normalizes HTTP banners because they can contain anything and are not predictable
        private static string Normalize(string? httpBannerInput)
        {
            // Comparisons in this class depend on MyStrings.NormalizeBanner's output, so changing
            // it alters which banners and serials count as equal.
            return MyStrings.NormalizeBanner(httpBannerInput);
        }

        // Adds the ids of the assets having the given ip address to both 'setIds' and 'setIpLinks'
        private void searchIpDuplicates(IDbConnection conn, HashSet<int> setIds, string ipAddress, HashSet<int> setIpLinks)
        {
            // Uses siteid=@siteid with -1 directly, without the "or @siteid = -1" clause used
            // elsewhere, and excludes assets listed in tblUnreachableIPs.
            DataTable ipListAsset = DB.Instance.ExecuteDataset(conn,
                "select id from tblAssetCustom WHERE siteid=@siteid and IpAddress = @IpAddress and AssetID not in (SELECT assetid FROM [dbo].[tblUnreachableIPs] where assetid = tblAssetCustom.id)",
                DB.Instance.NewDBParameter("@siteid", -1),
                DB.Instance.NewDBParameter("@IpAddress", ipAddress));

            foreach (DataRow? dr in ipListAsset.Rows)
            {
                // The cast requires the id column to come back as a boxed int; any other type
                // throws InvalidCastException.
                var id = (int)dr[0];

                setIds.Add(id);
                setIpLinks.Add(id);
            }
        }

        private void FillAssetIdHashSetWithQuery(IDbConnection conn, HashSet<int> assetIdHashSet, string macAddress,
            HashSet<int> setIpLinks)
        {
            // Inner join on the trimmed stored MAC, skipping assets listed in tblUnreachableIPs.
            // Each id goes into both the shared candidate set and the per-MAC set.
            DataTable macListAssetCustom = DB.Instance.ExecuteDataset(conn,
                "SELECT tblAssetCustom.id FROM tblAssetMacAddresses sc JOIN dbo.tblAssetCustom ON sc.assetid  = tblAssetCustom.ID WHERE LTRIM(rtrim(sc.macaddress)) = @mac and (tblAssetCustom.siteid = @siteid or @siteid = -1) and AssetID not in (SELECT assetid FROM [dbo].[tblUnreachableIPs] where assetid = tblAssetCustom.id)",
                DB.Instance.NewDBParameter("@siteid", -1),
                DB.Instance.NewDBParameter("@mac", macAddress));

            foreach (DataRow? dr in macListAssetCustom.Rows)
            {
                var id = (int)dr[0];

                assetIdHashSet.Add(id);
                setIpLinks.Add(id);
            }

            // Second source: exact macaddress match in tblScannedComputers, returning assetid with
            // its first two characters removed.
            DataTable macListScanned = DB.Instance.ExecuteDataset(conn,
                "SELECT substring(sc.assetid, 3, len(sc.assetid)-2) FROM tblScannedComputers sc LEFT JOIN dbo.tblAssetCustom ON substring(sc.assetid, 3, len(sc.assetid)-2)  = tblAssetCustom.ID WHERE sc.macaddress = @mac and sc.siteid = @siteid and (tblAssetCustom.siteid = @siteid or @siteid = -1)",
                DB.Instance.NewDBParameter("@siteid", -1),
                DB.Instance.NewDBParameter("@mac", macAddress));

            foreach (DataRow? dr in macListScanned.Rows)
            {
                var id = (int)dr[0];

                assetIdHashSet.Add(id);
                setIpLinks.Add(id);
            }
        }

        internal static List<Duplicate> FilterByMacSharing(IScanningAsset scanningAsset,
            List<Duplicate> duplicates,
            HashSet<int> scanAssetIds,
            HashSet<int> dynamicMacAssetIds
        )
        {
            // True when any asset found through a locally administered MAC was also found through
            // a technical MAC; in that case every duplicate below is kept.
            var assetOrDiscoveryDataAvailable = dynamicMacAssetIds.Any(id => scanAssetIds.Contains(id));
            // A duplicate stays when it was found by a technical MAC, when its primary Mac equals
            // one of the scanned MACs ignoring case, or when the flag above is set. Example: no
            // technical hits and a primary Mac not in the scan means removal.
            duplicates = duplicates
                .Where(duplicate => scanAssetIds.Contains(duplicate.AssetId) ||
                                    (scanningAsset.MacAddresses != null &&
                                     scanningAsset.MacAddresses.Any(macAddress =>
                                         macAddress.Equals(duplicate.Mac, StringComparison.OrdinalIgnoreCase)))
                                    || assetOrDiscoveryDataAvailable)
                .ToList();
            return duplicates;
        }

        private void FilterBySerialNumber(IScanningAsset scanningAsset, List<Duplicate> duplicates)
        {
            Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                "Filtering duplicates on serial number " + scanningAsset.SerialNumber);

            // A blank scanned serial means no serial filtering at all.
            if (string.IsNullOrWhiteSpace(scanningAsset.SerialNumber))
            {
                return;
            }

            // Iterates over a copy because RemoveOnSerialNumberMismatch removes from the list
            // being filtered.
            foreach (Duplicate duplicate in duplicates.ToList())
            {
                RemoveOnSerialNumberMismatch(scanningAsset, duplicates, duplicate);
            }

            // Second pass only when some remaining duplicate carries the exact scanned serial;
            // otherwise duplicates with blank serials stay.
            if (!duplicates.Any(duplicate => string.Equals(duplicate.SerialNumberScanned, scanningAsset.SerialNumber,
                    StringComparison.InvariantCultureIgnoreCase)))
            {
                return;
            }

            // Drops everything not equal to the scanned serial, including blank ones. Example:
            // scanned S1 with candidates S1, blank and s1 keeps S1 and s1 and removes the blank
            // one.
            foreach (Duplicate duplicate in duplicates
                         .Where(d => !string.Equals(d.SerialNumberScanned, scanningAsset.SerialNumber,
                             StringComparison.InvariantCultureIgnoreCase))
                         .ToList())
            {
                duplicates.Remove(duplicate);
                Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                    $"Removed duplicate {duplicate.AssetId} because other duplicates match the serial number of the scanned asset");
            }
        }

        private static void RemoveOnSerialNumberMismatch(IScanningAsset scanningAsset, List<Duplicate> duplicates,
            Duplicate duplicate)
        {
            string duplicateSerial = duplicate.SerialNumberScanned;
            string scannedSerial = scanningAsset.SerialNumber;

            // Only two non-blank serials that differ ignoring case cause removal; a blank on
            // either side keeps the duplicate.
            if (!string.IsNullOrWhiteSpace(duplicateSerial) && !string.IsNullOrWhiteSpace(scannedSerial) &&
                !duplicateSerial.Equals(scannedSerial, StringComparison.InvariantCultureIgnoreCase))
            {
                duplicates.Remove(duplicate);
                Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                    $"Removed duplicate {duplicate.AssetId} because its serial number differs: {duplicateSerial}");
            }
        }

        internal void ResolveSharedMacs(IScanningAsset scanningAsset, List<Duplicate> potentialDuplicates,
            IDbConnection conn)
        {
            // Without scanned MACs the shared-MAC lists are left unchanged.
            if (scanningAsset.MacAddresses == null || !scanningAsset.MacAddresses.Any())
            {
                return;
            }

            foreach (var duplicate in potentialDuplicates)
            {
                // AllMacs is usually set by PreloadAllMacsForDuplicates; when it is null the MACs
                // are read through the repository on the caller's connection.
                var technicalAssetMacs = duplicate.AllMacs;

                if (technicalAssetMacs == null)
                {
                    technicalAssetMacs = GetTechnicalAssetMacs(duplicate.AssetId,
                        _dbContextFactory.Create(conn));
                }

                // With no known MACs for the stored asset, every scanned MAC is treated as shared.
                if (technicalAssetMacs == null || technicalAssetMacs.Count == 0)
                {
                    if (scanningAsset.MacAddresses.Any())
                    {
                        duplicate.SharedMacsWithScanningAsset = scanningAsset.MacAddresses.ToList();
                        continue;
                    }
                }

                // technicalAssetMacs may be the AllMacs list itself, so adding the primary Mac
                // here also changes AllMacs; after a preload it is normally already present.
                if (!string.IsNullOrWhiteSpace(duplicate.Mac) &&
                    !technicalAssetMacs.CaseInsensitiveContains(duplicate.Mac))
                {
                    technicalAssetMacs.Add(duplicate.Mac);
                }

                // Keeps the stored MACs that also appear in the scanned list, in the stored order.
                duplicate.SharedMacsWithScanningAsset =
                    technicalAssetMacs.Where(mac => scanningAsset.MacAddresses.Contains(mac)).ToList();
            }
        }

        /// <inheritdoc cref="IDuplicateChecker.PreloadAllMacsForDuplicates"/>
        public void PreloadAllMacsForDuplicates(IDbConnection conn, List<Duplicate> duplicates)
        {
            // Distinct ids keep the IN list free of repeats.
            var assetIds = duplicates
                .Select(d => d.AssetId)
                .Distinct()
                .ToList();

            // An empty list skips the query, since "IN ()" is not valid SQL.
            if (assetIds.Count == 0) return;

            var technicalMacs = LoadTechnicalMacsSingleQuery(conn, assetIds);

            // Assign mac-cache and set
            foreach (var d in duplicates)
            {
                // Every duplicate's AllMacs is replaced, including duplicates with no stored MAC
                // rows.
                SetAllMacsForDuplicate(technicalMacs, d);
            }
        }

        private static void SetAllMacsForDuplicate(Dictionary<int, List<string>> technicalMacs, Duplicate d)
        {
            // Duplicates with the same AssetId receive the same list instance, so the primary Mac
            // added for one shows up for the other.
            technicalMacs.TryGetValue(d.AssetId, out var macs);
            // An asset with no rows gets a new list holding at most its primary Mac.
            macs ??= new List<string>();

            if (!string.IsNullOrWhiteSpace(d.Mac) && !macs.CaseInsensitiveContains(d.Mac))
            {
                macs.Add(d.Mac);
            }

            d.AllMacs = macs;
        }

        private static Dictionary<int, List<string>> LoadTechnicalMacsSingleQuery(IDbConnection conn, List<int> assetIds)
        {
            // The ids are integers joined into the text, e.g. ids 3 and 7 give "IN (3,7)"; NOLOCK
            // lets the read proceed without waiting on locks.
            string query =
                "SELECT am.assetid, am.macaddress " +
                "FROM tblAssetMacAddresses am WITH (NOLOCK) " +
                "WHERE am.assetid IN (" + string.Join(",", assetIds) + ")";

            var result = new Dictionary<int, List<string>>();

            using var cmd = DB.Instance.NewDbCommand(query, conn);
            using var reader = cmd.ExecuteReader();

            while (reader.Read())
            {
                var assetId = reader.GetInt32(0);
                // NULL and blank MACs are skipped, but the asset still gets a dictionary entry,
                // possibly empty.
                var mac = reader.IsDBNull(1) ? string.Empty : reader.GetString(1);

                if (!result.TryGetValue(assetId, out var list))
                {
                    result[assetId] = list = new List<string>();
                }

                if (!string.IsNullOrWhiteSpace(mac))
                {
                    list.Add(mac);
                }
            }

            return result;
        }

        internal Duplicate? FindDuplicate(IScanningAsset scanningAsset, IDbConnection conn, string macListString)
        {
            // FindDuplicates never returns null here; the null check only guards the count.
            List<Duplicate> duplicates = FindDuplicates(conn, scanningAsset, macListString);
            if (duplicates == null || duplicates.Count == 0)
            {
                return null;
            }

            Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                $"Found {duplicates.Count} duplicates");

            // Chosen before any merge; the rest of the list is merged into it.
            var duplicate = SelectBestDuplicate(scanningAsset, duplicates);

            // With no primary Mac the chosen duplicate leaves the list, so the preload below does
            // not reset its AllMacs. MergeDuplicates would skip it by id in either case.
            if (string.IsNullOrEmpty(scanningAsset.Mac))
            {
                duplicates = duplicates.Where(d => d.AssetId != duplicate.AssetId).ToList();
                Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                    $"No Mac address found for new asset/discovery data, setting duplicates to top priority one.({duplicates.Count} other found.");
            }

            // AllMacs is loaded a second time after the serial filter and shared-MAC resolution,
            // replacing the lists those steps may have extended.
            PreloadAllMacsForDuplicates(conn, duplicates);

            // Writes to the database before CheckForDuplicates evaluates the result.
            MergeDuplicates(conn, scanningAsset, duplicates, duplicate);

            return duplicate;
        }

        internal Duplicate SelectBestDuplicate(IScanningAsset scanningAsset, IEnumerable<Duplicate> duplicates)
        {
            // The sentinel's MacCount of -1 lets any real candidate with a count of 0 or more
            // replace it; an empty input returns the sentinel itself.
            Duplicate duplicate = new Duplicate { MacCount = -1 };

            foreach (var potentialDuplicate in duplicates)
            {
                // The first protected or medical candidate wins outright regardless of MAC count,
                // and the loop stops, so later candidates are neither compared nor logged.
                if (_deduplicationManager.IsExistingDataMoreImportant(potentialDuplicate.AssetId, potentialDuplicate.AssetType) ||
                    (FeatureTogglesProvider.IsMedicalProtocolsEnabled && potentialDuplicate.AssetType == AssetTypes.MedicalWindows))
                {
                    duplicate = potentialDuplicate;
                    break;
                }

                // A higher MacCount wins, and on a tie a found OID beats none; otherwise the
                // earlier choice stays. Example: A(2 MACs, no OID), B(2, OID), C(1, OID) picks B.
                if (potentialDuplicate.MacCount > duplicate.MacCount ||
                    (potentialDuplicate.MacCount == duplicate.MacCount && 
                     potentialDuplicate.OidFound && !duplicate.OidFound))
                {
                    duplicate = potentialDuplicate;
                }

                Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                    $"Choosing {potentialDuplicate.AssetId} ({potentialDuplicate.AssetUnique}) with {potentialDuplicate.MacCount} mac(s), oid: {(potentialDuplicate.OidFound ? "found" : "not found")}");
            }

            if (duplicate.AssetUnique != null)
            {
                Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                    $"Best duplicate chosen is {duplicate.AssetId}, {duplicate.AssetUnique}, {duplicate.MacCount} mac(s), oid: {(duplicate.OidFound ? "found" : "not found")}");
            }

            return duplicate;
        }

        internal void MergeDuplicates(IDbConnection conn, IScanningAsset scanningAsset,
            IEnumerable<Duplicate> duplicates, Duplicate chosenDuplicate)
        {
            Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                $"Duplicate iteration count {duplicates.Count()}");

            foreach (Duplicate duplicate in duplicates)
            {
                // The chosen duplicate is only logged; every other entry is merged into it.
                if (duplicate.AssetId == chosenDuplicate.AssetId)
                {
                    Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                        $"Chosen duplicate {scanningAsset.IpAddress} has assetId {duplicate.AssetId} and assetunique {duplicate.AssetUnique}");
                }
                else
                {
                    Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                        $"Duplicate {duplicate.AssetId}, {duplicate.AssetUnique} is choosen duplicate {chosenDuplicate.AssetId}");
                    // Each merged-away asset goes through logging, the merge, VMware cleanup and
                    // finally clearing its remarks.
                    LogNewAssetsToMerge(scanningAsset, duplicate, chosenDuplicate, conn);
                    MergeIntoChosenDuplicate(conn, scanningAsset, chosenDuplicate, duplicate);
                    RemoveStaleDataFromDb(conn, duplicate);
                    DB.Instance.ExecuteNonQuery(conn, "UPDATE tblAssetCustom SET remarks = '' WHERE id = @assetid",
                        DB.Instance.NewDBParameter("@assetid", duplicate.AssetId));
                    Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                        $"Removed {duplicate.AssetId} state from DB");
                }
            }
        }

        private void RemoveStaleDataFromDb(IDbConnection conn, Duplicate duplicate)
        {
            // Finds the VMware rows of the merged-away asset and passes each id to RemoveVCenter.
            using var dt = DB.Instance.ExecuteDataset(conn,
                "SELECT id FROM dbo.tblVMwareAsset WHERE AssetId = @assetId",
                DB.Instance.NewDBParameter("@assetId", duplicate.AssetId));

            // This context is created without passing conn, unlike the one in ResolveSharedMacs.
            using var db = _dbContextFactory.Create();
            foreach (DataRow row in dt.Rows)
            {
                _vcenterRepository.RemoveVCenter(row["id"].FixDbNullInt(), db);
            }
        }

        private void MergeIntoChosenDuplicate(IDbConnection conn, IScanningAsset latestAsset,
            Duplicate chosenDuplicate, Duplicate duplicate)
        {
            // Two lightweight assets built from a few fields serve only the merge log and comment;
            // the actual merge works by id.
            var assetToMerge = _assetFactory.Create();
            assetToMerge.AssetID = duplicate.AssetId.ToString();
            assetToMerge.AssetUnique = duplicate.AssetUnique;
            assetToMerge.IpAddress = duplicate.IpAddress;
            // The duplicate's primary Mac is the only MAC placed in its list.
            assetToMerge.MacAddresses.AddFirst(duplicate.Mac);
            assetToMerge.SerialNumber = duplicate.SerialNumberScanned;

            var convertedMergedAsset = _assetFactory.Create();
            convertedMergedAsset.AssetID = latestAsset.AssetID;
            convertedMergedAsset.AssetUnique = latestAsset.AssetUnique;
            convertedMergedAsset.IpAddress = latestAsset.IpAddress;
            convertedMergedAsset.MacAddresses.AddFirst(latestAsset.Mac);
            convertedMergedAsset.SerialNumber = latestAsset.SerialNumber;

            Logger.Info(
                $"Found scanning or gateway asset with ID {duplicate.AssetId} and assetunique {duplicate.AssetUnique}, merging...");

            // Receives SharedMacsWithRemainingAsset, which can be null for duplicates that never
            // went through CleanUpSharedMacs.
            _assetMerger.LogNonWindowsAssetsToMerge(assetToMerge, convertedMergedAsset,
                duplicate.SharedMacsWithRemainingAsset);

            var comment = CreateComment(latestAsset, duplicate);
            _assetMerger.AddMergeLoggingAndComment(assetToMerge, convertedMergedAsset, conn, comment);
            // Called with the merged-away asset id first and the chosen asset id second.
            _assetMerger.MergeAssets(duplicate.AssetId, chosenDuplicate.AssetId, conn, string.Empty);
        }

        internal (bool canMerge, bool isUnreachableSnmp) EvaluateDuplicate(IDbConnection conn,
            IScanningAsset scanningAsset,
            Duplicate? potentialDuplicateAsset)
        {
            Logger.LogSection(LogSection.General, LogLevel.Debug, scanningAsset,
                $"Potential duplicate {potentialDuplicateAsset?.AssetId.ToString() ?? "not set"} has no 100% match dynamic technical asset; but we might find a technical asset via mac and or serial number");

            if (potentialDuplicateAsset != null)
            {
                // Set before any check, so even a blocked result leaves scanningAsset carrying the
                // duplicate's id.
                scanningAsset.AssetID = potentialDuplicateAsset.AssetId.ToString();
                // Fills SharedMacsWithScanningAsset and SharedMacsWithRemainingAsset, which
                // CheckIpStatus reads next.
                CleanUpSharedMacs(conn, scanningAsset, potentialDuplicateAsset);
            }

            // Any logging-error entry allows merging with no SNMP flag, ahead of the OID test
            // below.
            if (scanningAsset.AssetErrors.Any(a => a.IsLoggingError))
            {
                Logger.LogSection(LogSection.General, LogLevel.Debug, scanningAsset,
                    $"SNMP login error, allowing merging really close but probably valid duplicate. This happens when we only receive a DHCP offer from an asset or because it didn't allow a SNMP login. Adding asset.");

                return (true, false); //can merge, isUnreachableSnmp
            }

            // Blocks only when the stored duplicate had an OID and the new scan has none.
            if (potentialDuplicateAsset != null && potentialDuplicateAsset.OidFound && 
                string.IsNullOrWhiteSpace(scanningAsset.ObjectID))
            {
                Logger.LogSection(LogSection.General, LogLevel.Debug, scanningAsset,
                    $"No OID found yet since active SNMP scan maybe active after. Blocking adding asset now but log reason unreachable IP");

                return WriteUnreachableIpError(conn, scanningAsset, potentialDuplicateAsset);
            }

            Logger.LogSection(LogSection.General, LogLevel.Debug, scanningAsset,
                $"No SNMP error, allowing adding asset");
            return (true, false); //can merge, isUnreachableSnmp
        }

        private (bool canMerge, bool isUnreachableSnmp) WriteUnreachableIpError(IDbConnection conn,
            IScanningAsset scanningAsset, Duplicate duplicateAsset)
        {
            var errortype = scanningAsset.ScanMethod;
            // Both branches end in UniqueAssetIgnoreForNowDueToUnreachableSnmp at the caller; only
            // the non-SNMP branch records an error and updates the last-tried time.
            if (errortype is ScanMethod.Snmp or ScanMethod.SnmpWithFtpNoData)
            {
                Logger.LogSection(LogSection.General, LogLevel.Debug, scanningAsset,
                    $"Mac address of technical asset is found in new non windows scan, resulting in a error(40). Blocking merge and logging for further data gathering.");

                return (true, true);
            }
            else
            {
                Logger.LogSection(LogSection.General, LogLevel.Debug, scanningAsset,
                    Constants.SnmpErrorMessage);
                // The error is added to scanningAsset itself, so the caller sees it in
                // AssetErrors.
                scanningAsset.AssetErrors.Add(new AssetError
                {
                    Errortype = AssetErrorType.UnreachableNonWindowsDevice,
                    ErrorText = Constants.SnmpErrorMessage
                });
                // Uses the database clock from _dateTimeService rather than local time.
                _assetRepository.UpdateLastTriedforAsset(duplicateAsset.AssetId,
                    _dateTimeService.GetDatabaseDateTime(),
                    conn);
                return (false, true);
            }
        }

        private void CleanUpSharedMacs(IDbConnection conn, IScanningAsset scanningAsset,
            Duplicate asset)
        {
            // A one-element list lets ResolveSharedMacs set SharedMacsWithScanningAsset on this
            // duplicate alone.
            ResolveSharedMacs(scanningAsset, new List<Duplicate>() { asset }, conn);
            // Keeps the stored MACs that are also shared with the scan, in AllMacs order. Example:
            // AllMacs A, B, C with shared B, C gives B, C; a null shared list gives an empty
            // result.
            asset.SharedMacsWithRemainingAsset = asset.AllMacs
                .Where(mac => asset.SharedMacsWithScanningAsset != null &&
                              asset.SharedMacsWithScanningAsset.Contains(mac))
                .ToList();
        }

        private static bool CheckIpStatus(IDbConnection conn, IScanningAsset scanningAsset, Duplicate? asset)
        {
            // Without at least one shared MAC no IP update is attempted.
            if (asset == null || asset.SharedMacsWithScanningAsset == null ||
                asset.SharedMacsWithScanningAsset.Count == 0)
            {
                return false;
            }

            // AssetUnique values are compared, so with the new merging toggle each side can be a
            // MAC or a MAC plus serial.
            var scanningIp = scanningAsset.AssetUnique;
            var dbIp = asset.AssetUnique;

            //same ip can not be updated
            if (string.IsNullOrEmpty(scanningIp) ||
                string.IsNullOrEmpty(dbIp) ||
                scanningIp.Equals(dbIp, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                $"Scanned IP {dbIp} should be updated to {scanningIp}.");

            // A stored row for this asset and value counts as already changed: nothing is written,
            // but true is still returned.
            var ipAddressChanged = MarkIpAddressAsChanged(conn, asset, scanningIp);

            if (ipAddressChanged)
            {
                Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                    $"Can't update ip {scanningIp} as its already changed by itself.");

                return true;
            }

            // The value written into the IpAddress column is the scanning asset's AssetUnique.
            UpdateAssetId(conn, asset, scanningIp);

            Logger.LogSection(LogSection.DuplicateMerging, LogLevel.Debug, scanningAsset,
                $"Saved and updated IP {dbIp} to {scanningIp} for asset with asset id {asset.AssetId}");
            return true;
        }

        private static void UpdateAssetId(IDbConnection conn, Duplicate asset, string scanningIp)
        {
            DB.Instance.ExecuteNonQuery(conn, "update tblAssetCustom set IpAddress = @IpAddress where id = @id",
                DB.Instance.NewDBParameter("@IpAddress", scanningIp),
                DB.Instance.NewDBParameter("@id", asset.AssetId));
        }

        private static bool MarkIpAddressAsChanged(IDbConnection conn, Duplicate asset, string scanningIp)
        {
            // Any row for that asset id and value makes this true.
            return DB.Instance.ExecuteScalar(conn,
                       "select 1 from tblIpChangedFromDiscovery where assetid = @assetId and ipaddress = @scanningIp",
                       DB.Instance.NewDBParameter("@scanningIp", scanningIp),
                       DB.Instance.NewDBParameter("@assetId", asset.AssetId)) != null;
        }

        private string CreateComment(IScanningAsset assetNew, Duplicate assetDuplicate)
        {
            var sb = new StringBuilder();
            sb.AppendLine($"Found non Windows asset with ip {assetNew.IpAddress}.");
            // Falls back to the primary Mac when SharedMacsWithRemainingAsset is null.
            sb.AppendLine($"Found macs: {string.Join(",", assetDuplicate.SharedMacsWithRemainingAsset ?? new List<string> { assetDuplicate.Mac })}");
            sb.Append("Possible serialnumbers found: ");

            // The stored serial comes first and the scanned one second, each passed through
            // ToStringNullChecked and trimmed.
            List<string> listSerialNumbers = new List<string> { assetDuplicate.SerialNumberScanned.ToStringNullChecked().Trim(), assetNew.SerialNumber.ToStringNullChecked().Trim() };

            // One distinct value ignoring case prints once; otherwise both are numbered. Example:
            // stored A and scanned blank give `A`[1]`Not found`[2] and then a period.
            if (listSerialNumbers.Distinct(StringComparer.OrdinalIgnoreCase).Count() == 1)
            {
                sb.Append(!string.IsNullOrWhiteSpace(listSerialNumbers.FirstOrDefault()) ? ($"`{listSerialNumbers.FirstOrDefault()}`.") : ($"`Not found`.")); 
            }
            else
            {
                for (int i = 0; i < listSerialNumbers.Count; i++)
                {
                    sb.Append($"`");
                    sb.Append(!string.IsNullOrWhiteSpace(listSerialNumbers[i]) ? ($"{listSerialNumbers[i]}") : ("Not found"));
                    sb.Append($"`");
                    sb.Append($"[{i + 1}]");
                }
            }
            
            sb.Append('.');
            return sb.ToString();
        }

        private List<string> GetTechnicalAssetMacs(int assetId, IDbContext db)
        {
            // Returns each MAC string once, as stored.
            var allMacs = _assetMacAddressRepository.GetAllMacAddressesByAssetId(assetId, db).Select(amac=>amac.MacAddress).Distinct().ToList();
            return allMacs;
        }

        private bool IsValidMacAddress(string? mac)
        {
            // A MAC is usable only when it is non-blank and not matched by the configured
            // blacklist filter.
            return !string.IsNullOrWhiteSpace(mac) &&
                   !_scanConfig.MacAddressBlackListFilter.IsMatch(mac);
        }
    }
}
